/*
 * Runs the clip-removal step. Each clip button calls onClipClick with itself, which disables it,
 * hides its first child and slides it off to x -10. After four removals the tool particles appear
 * and the needle slides to x 0.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;
public class StitchScene : MonoBehaviour {
	private int count;
	public GameObject Clips,Needle,ToolParticles;
	// Use this for initialization
	void Start () {
		FirebaseAnalytics.LogEvent("StitchScene");
	}

	public void onClipClick(GameObject Clip)
	{
		// On the first click every clip's button and first child are switched on, and then the
		// clicked clip is switched off again below.
		if(count==0)
		{
			for(int i=0;i<Clips.transform.childCount;i++)
			{
			    Clips.transform.GetChild(i).GetComponent<tk2dButton>().enabled=true;
			    Clips.transform.GetChild(i).transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		Clip.GetComponent<tk2dButton>().enabled=false;
		Clip.transform.GetChild(0).gameObject.SetActive(false);
		iTween.MoveTo(Clip,iTween.Hash("x",-10.00f,"time", 1.0f, "easetype",iTween.EaseType.linear));
		count=count+1;
		if(count==4)
		{
			ToolParticles.SetActive(true);
			iTween.MoveTo(Needle,iTween.Hash("x",0f,"time", 1.0f, "easetype",iTween.EaseType.linear));
		}
	}

	public void onBackClick()
	{
		Application.LoadLevel ("Operation");
	}

	public void onNextClick()
	{
		Application.LoadLevel("LastScene");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
