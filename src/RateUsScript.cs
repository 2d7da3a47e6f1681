/*
 * Counts scene starts in GameManager.RateUsCounter and shows the rating dialog when the count
 * equals DMAD's frequency, then resets it. For example, with a frequency of 3 the dialog appears
 * on every third start.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

//Rate Us Class
public class RateUsScript : MonoBehaviour {

	public GameObject rateUsDialog;

	void Start () {
		
		rateUsDialog.SetActive (false);
		GameManager.Instance.RateUsCounter++;
		if (GameManager.Instance.RateUsCounter==DMAD.Instance.getRateUsFrequency ()) {
			rateUsDialog.SetActive (true);
			GameManager.Instance.RateUsCounter = 0;
		}
	}

	public void rateUs(){
		rateUsDialog.SetActive(false);
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void ClosePopUp(){
		rateUsDialog.SetActive(false);
	}
}
