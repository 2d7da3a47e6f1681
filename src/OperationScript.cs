/*
 * Logs Scene_5 and shows the loading overlay when ShowInterstitial("5") returns true. Back and
 * Next load the neighbouring scenes in build order.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class OperationScript : MonoBehaviour {
	public GameObject Loading;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("Scene_5");
		if(DMAD.Instance.ShowInterstitial("5")){
			Loading.SetActive(true);
		}
	}

	public void onBackClick()
	{
		Application.LoadLevel (Application.loadedLevel-1);
	}

	public void onNextClick()
	{
        Application.LoadLevel (Application.loadedLevel+1);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
