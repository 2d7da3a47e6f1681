/*
 * Logs a scene event, shows Loading when ShowInterstitial returns true, and removes the box
 * colliders from the first two children of Masks; the buttons load the neighbouring scene by build
 * index.
 */
using UnityEngine;

public class CheckUpScript : MonoBehaviour {

	#region Public Variables
	public 	GameObject 			Loading;
	public 	GameObject 			Masks;
	#endregion

	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("Scene_3");
		if(DMAD.Instance.ShowInterstitial("3")){
			Loading.SetActive(true);
		}
		Destroy(Masks.transform.GetChild(0).GetComponent<BoxCollider>());
		Destroy(Masks.transform.GetChild(1).GetComponent<BoxCollider>());
	}

	public void onNextClick()
	{
			Application.LoadLevel(Application.loadedLevel + 1);
	}
	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
