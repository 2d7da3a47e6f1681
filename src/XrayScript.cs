using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class XrayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("XrayScene");
	}

	/// <summary>
	/// These scene names must match entries in Build Settings.
	/// </summary>
	public void onNextClick()
	{
		Application.LoadLevel ("Operation");
	}
	public void onBackClick()
	{
		Application.LoadLevel ("CheckUp");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
