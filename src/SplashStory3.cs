/*
 * Logs a Firebase event and zooms the camera by 0.0004 per frame. Once ZoomFactor reaches 1.08 it
 * loads the next scene in build order with no input; starting from 1.0, that takes 200 frames.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class SplashStory3 : MonoBehaviour {
	public GameObject mycam,Dog,Charac;
	private bool isZoom;
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("SplashStory");
		isZoom=true;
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
			mycam.GetComponent<tk2dCamera>().ZoomFactor=mycam.GetComponent<tk2dCamera>().ZoomFactor+0.0004f;
			if(mycam.GetComponent<tk2dCamera>().ZoomFactor>=1.08f)
			{
				Application.LoadLevel (Application.loadedLevel+1);
				isZoom=false;
			}
		}
	}
}
