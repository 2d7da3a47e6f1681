/*
 * Runs the main menu. Start logs Scene_1, may call ShowInterstitial("1"), applies the stored mute
 * choice, slides Character in and starts a slow camera zoom that Update stops at 1.04. The buttons
 * toggle sound, open links or the exit menu, and Play loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

public class MainMenu : MonoBehaviour {

	public GameObject MusicButton, BgSound, SoundOffButton,ExitMenu,mycam,Loading,Character,RatePopUp;

	private bool isZoom;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogEvent("Scene_1");
		// showAd starts false in GameManager, so the first menu visit skips this call; every later
		// visit makes it, because Start then sets the flag true.
		if (GameManager.Instance.showAd) {
			if(DMAD.Instance.ShowInterstitial("1"))
			{
				Loading.SetActive(true);
			}

		}
		GameManager.Instance.showAd = true;
		if (GameManager.Instance.isMute) {
			Soundoff ();
		} else {
			SoundOn();
		}
		iTween.MoveTo(Character,iTween.Hash("x",-1.05f,"time",2.0f,"easetype", iTween.EaseType.linear));
		isZoom=true;
	}

	public void LevelSelection()
	{
		DMAD.Instance.LogEvent("PlayButtonClicked");
		SceneManager.LoadScene (1);
	}
	// Update is called once per frame
	void Update () {
	// Escape does nothing while the rating popup is open; otherwise it toggles the exit menu.
	if (Input.GetKeyDown (KeyCode.Escape)&&!RatePopUp.activeSelf) {
			if (ExitMenu.activeSelf) {
			    ExitMenu.SetActive (false);
			} else {
			    ExitMenu.SetActive (true);
			}
		}
		if(isZoom)
		{
			mycam.GetComponent<tk2dCamera>().ZoomFactor=mycam.GetComponent<tk2dCamera>().ZoomFactor+0.0002f;
			if(mycam.GetComponent<tk2dCamera>().ZoomFactor>=1.04f)
			{
				isZoom=false;
			}
		}
	}

	/// <summary>
	/// Soundoff and SoundOn keep isMute, the music mute and the visible toggle button in step, so
	/// the choice carries into later menu visits.
	/// </summary>
	public void Soundoff()
	{
		SoundOffButton.SetActive (true);
		GameManager.Instance.isMute = true;
		BgSound.GetComponent<AudioSource> ().mute = true;
		MusicButton.SetActive (false);
	}

	public void SoundOn()
	{
		GameManager.Instance.isMute = false;
		SoundOffButton.SetActive (false);
		MusicButton.SetActive (true);
		BgSound.GetComponent<AudioSource> ().mute = false;
	}

	public void ExitPanel()
	{
		ExitMenu.SetActive (false);
	}

	public void Exit()
	{
		Application.Quit ();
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


	public void OpenFB()
	{
		Application.OpenURL ("https://www.facebook.com/samplestudio");
	}
} 
