/*
 * Logs Scene_2 and shows the loading overlay if ShowInterstitial("2") returns true. The camera
 * zoom starts at once, or three seconds later while the overlay is up. ZoomFactor then grows by
 * 0.0002 per frame until it reaches 1.04, which reveals the next button. Next and Back step
 * through build order.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class SplashStory : MonoBehaviour {
	public GameObject nextButton,mycam,Loading;
	private bool isZoom;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("Scene_2");
		if(DMAD.Instance.ShowInterstitial("2")){
			Loading.SetActive(true);
		}
		if(Loading.activeSelf==true)
		{
			Invoke("ShowAnim",3f);
		}
	  else
		{
			isZoom=true;
		}
	}

	public void ShowAnim()
	{
		isZoom = true;
	}

	public void ShowNextButton()
	{
		nextButton.SetActive (true);
	}

	public void NextButton()
	{
		Application.LoadLevel (Application.loadedLevel+1);

	}
	public void BackButton()
	{
		Application.LoadLevel (Application.loadedLevel -1);

	}

	void Update()
	{
		if(isZoom)
		{
			mycam.GetComponent<tk2dCamera>().ZoomFactor=mycam.GetComponent<tk2dCamera>().ZoomFactor+0.0002f;
			if(mycam.GetComponent<tk2dCamera>().ZoomFactor>=1.04f)
			{
				ShowNextButton();
				isZoom=false;
			}
		}
	}
}
