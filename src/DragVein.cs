/*
 * Drags one vein piece to a Pointer target, and a release without a hit returns it to its local
 * rest spot. A hit latches isCollide, shows heartvein and adds one to the shared GameManager
 * veinCounter, so several vein objects work together. Pieces that leave the counter below 4 just
 * deactivate. The fourth slides the trays, ECG and heart, hides itself, and through onComplete
 * resets the counter and destroys veintray a second later.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

[ RequireComponent (typeof(BoxCollider))  ]

public class DragVein : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer,heartvein,veintray,ecg,hearttray,heart,StarParticles;
	/// <summary>
	/// PosX and PosY are the local position restored on release; pointposx and pointposy are the
	/// world position of the Pointer for this vein.
	/// </summary>
	public float PosX,PosY,pointposx,pointposy;

	private bool isCollide;

	void OnMouseDown() {
		
		if(!isCollide)
		{
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
		
			Pointer.transform.position = new Vector3(pointposx,pointposy,0.0f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if(!isCollide)
		{
			gameObject.transform.localPosition=new Vector3(PosX,PosY,0);
			Pointer.SetActive (false);
		}
	}
		
	void OnMouseDrag() {

		if(isCollide)
		{
			return;
		}

		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint)+offset;
		transform.position = curPosition;
		if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))
		{
			Pointer.SetActive (false);
			isCollide=true;
			heartvein.SetActive (true);
			GameManager.Instance.veinCounter=GameManager.Instance.veinCounter+1;
			// Example: the first three hits leave the counter at 1, 2 and 3, and only the fourth
			// reaches 4 and runs the finish.
			if(GameManager.Instance.veinCounter==4)
			{
				iTween.MoveTo (veintray, iTween.Hash ("x", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (ecg, iTween.Hash ("x", -3.25f, "time", 1f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (hearttray, iTween.Hash ("x", 3.06f, "time", 2f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo (heart, iTween.Hash ("x", 3.06f, "time", 2f, "easetype", iTween.EaseType.linear));
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				Invoke ("onComplete",1f);
			}
			else
			{
				gameObject.SetActive (false);
			}
		}
	}

	public void DestroyObject()
	{
		Destroy (veintray);
	}

	void onComplete()
	{
		// GameManager is a static singleton that lasts across scene loads, so the counter must go
		// back to zero for the next run.
		GameManager.Instance.veinCounter = 0;
		ecg.transform.GetChild (0).gameObject.SetActive (true);
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		Invoke("DestroyObject",1f);
	}
}
