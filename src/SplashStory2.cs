/*
 * Logs Scene_7 and shows the loading overlay when ShowInterstitial("7") returns true. Its buttons
 * log and open the rating or more-fun links from DMAD, go to MainMenu, or load the previous scene
 * in build order.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class SplashStory2 : MonoBehaviour {
	private bool isZoom;
	public GameObject Loading;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("Scene_7");
		if(DMAD.Instance.ShowInterstitial("7")){
			Loading.SetActive(true);
		}
	}

	public void RateUs()
	{
		Debug.Log ("RateUs");
		DMAD.Instance.LogEvent ("RateUsClickedClicked");
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void MoreFun()
	{
		Debug.Log ("More Fun");
		DMAD.Instance.LogEvent ("MoreFunClickedClicked");
		Application.OpenURL (DMAD.Instance.ShowMoreFun());
	}

	public void NextButton()
	{
		Application.LoadLevel ("MainMenu");
	}
	public void BackButton()
	{
		Application.LoadLevel (Application.loadedLevel -1);

	}

	void Update()
	{
	}
}
