/*
 * Activates the child of characters at index GameManager.Instance.characterID to show the chosen
 * patient, logs a Firebase event and shows the loading overlay. Its buttons open links from DMAD,
 * reload character selection or the main menu, or open a popup that Escape closes.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

public class LastScene : MonoBehaviour {
	
	public GameObject characters,popup,Loading;
	// Use this for initialization
	void Start () {
		characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		FirebaseAnalytics.LogEvent("HappyFaceScene");
		Loading.SetActive (true);
	}

	public void MoreFun()
	{
		Application.OpenURL (DMAD.Instance.ShowMoreFun());
	}

	public void RateUs()
	{
		Debug.Log ("RateUs");
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}

	public void onYesClick()
	{
		Application.LoadLevel ("CharactersSelection");
	}

	public void NextPatient()
	{
		popup.SetActive (true);
	}
	public void Home()
	{
		Application.LoadLevel ("MainMenu");
	}
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			popup.SetActive(false);
		}
	}
}
