/*
 * Each germ under the Germs parent carries this script. A click plays its sound and shrinks it to
 * zero over half a second, and then RemoveGerm hides it. When no germ is left, the germ sound
 * stops, the stars show and Hook slides to x 0.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

[ RequireComponent (typeof(BoxCollider))  ]

public class GermSmashing : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Germs,Hook,StarParticle, GermSound;


	private int count;

	void OnMouseDown() {
		screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

		iTween.ScaleTo(gameObject,iTween.Hash("x",0,"y",0,"time", 0.5f, "easetype",iTween.EaseType.linear,"oncompletetarget",gameObject, "oncomplete","RemoveGerm"));
		gameObject.GetComponent<AudioSource> ().Play ();
	}

	public void RemoveGerm()
	{
		gameObject.SetActive (false);
		// The scan runs after this germ has hidden itself. Any active child resets count to 0 and
		// stops the loop, so count reaches 8 only when all eight children are inactive.
		for (int i = 0; i < Germs.transform.childCount; i++) {
			if (Germs.transform.GetChild (i).gameObject.activeSelf) {
				count = 0;
				break;
			} else {
				count++;
				
			}
		}

		if (count == 8) {
			GermSound.GetComponent<AudioSource> ().enabled = false;
			StarParticle.SetActive (true);
			iTween.MoveTo(Hook,iTween.Hash ("x", 0.0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
	}
	
}
