/*
 * Stretches the first child's x scale to 1 over three seconds, then deactivates this loading
 * overlay at that moment.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ScaleTo (gameObject.transform.GetChild (0).transform.gameObject, iTween.Hash ("x", 1f, "time", 3.0f, "easetype", iTween.EaseType.linear));
		Invoke ("SetLoadingFalse", 3f);
	}
	
	public void SetLoadingFalse()
	{
		gameObject.SetActive (false);
	}
}
