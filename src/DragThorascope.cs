/*
 * Drags this object with the mouse toward a Pointer target. Mouse down shows the Pointer and
 * pauses the ScaleTo pulse. Mouse up without a hit tweens the object back to its rest spot in 0.2
 * s and resumes the pulse. On the first overlap during a drag, isCollide latches true and all
 * later mouse events are ignored. The object then snaps into place, the stars replay, and one
 * second later the Operation scene loads.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

[ RequireComponent (typeof(BoxCollider))  ]

public class DragThorascope : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject StarParticles;

	private bool isCollide;

	void OnMouseDown() {
		if(!isCollide)
		{
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// offset keeps the grab point under the cursor, so the object does not jump to centre
			// on the mouse when a drag begins.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			gameObject.GetComponent<ScaleTo> ().enabled = false;

			Pointer.transform.position = new Vector3(-0.57f,0.9991689f,0.0f);
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if(!isCollide)
		{
			iTween.MoveTo(gameObject,new Vector3(0f,-4.17f,0f),0.2f);

			gameObject.GetComponent<ScaleTo> ().enabled = true;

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
		if (gameObject.transform.GetChild (0).GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))
		{
			Pointer.SetActive (false);
			isCollide=true;
			gameObject.transform.position = new Vector3 (-0.78f, 0.49f, 0.0f);
			// Turning the particles off and then on restarts the effect even if it was already
			// active.
			StarParticles.SetActive (false);
			StarParticles.SetActive (true);
			Invoke ("onComplete",1f);
		}
	}

	void onComplete()
	{
		Application.LoadLevel ("Operation");
	}
}
