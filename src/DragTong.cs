/*
 * Drives the tong tool. Pressing it shows the tong, hides its button's mesh and places the Pointer
 * on the Heart. Releasing without a hit tweens the tong back and restores the button. The first
 * overlap during a drag latches isCollide and starts a timed chain: the tong-on-heart object
 * appears, its Animator starts, the stars replay, and the heart animates and plays its audio. Then
 * the button slides away, and finally nextbutton slides in and starts pulsing.
 */
using UnityEngine;

using FirebaseAnalytics = Firebase.Analytics.FirebaseAnalytics;
using LogEventParam = Firebase.Analytics.Parameter;

[ RequireComponent (typeof(BoxCollider))  ]

public class DragTong : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer,TongonHeart,Heart ,button,nextbutton ,pin,StarParticles;

	private bool isCollide;

	void OnMouseDown() {
	
		if(!isCollide)
		{
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			Pointer.transform.position = Heart.transform.position;
			Pointer.SetActive (true);
			// This child holds the BoxCollider tested against the Pointer in OnMouseDrag. It is
			// shown on mouse down and hidden again on a release without a hit.
			gameObject.transform.GetChild (0).gameObject.SetActive (true);

			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			// During a drag the button's child stands in, and its mesh and ScaleTo pulse are off;
			// OnMouseUp turns all three back.
			button.transform.GetChild(0).gameObject.SetActive (true);
			button.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo> ().enabled = false;


		}
	}

	void OnMouseUp()
	{
		if(!isCollide)
		{
			iTween.MoveTo(gameObject,new Vector3(-4.33f,0.87f,0f),0.2f);
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			gameObject.transform.GetChild (0).gameObject.SetActive (false);
			Pointer.SetActive (false);

			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive (false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo> ().enabled = true;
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
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			TongonHeart.SetActive (true);
			// Timing from the hit: ShowAnim runs after 1 s, onComplete 2 s later and NextTool 1 s
			// after that, so nextbutton starts moving about 4 s after the overlap.
			Invoke ("ShowAnim",1f);
		}
	}

	public void ShowAnim()
	{
		TongonHeart.GetComponent<Animator> ().enabled = true;
		Invoke ("onComplete",2f);
	}

	void onComplete()
	{
		StarParticles.SetActive (false);
		StarParticles.SetActive (true);
		Heart.GetComponent<Animator> ().enabled = true;
		Heart.GetComponent<AudioSource> ().enabled = true;
		TongonHeart.SetActive (false);
		iTween.MoveTo(gameObject,new Vector3(-4.33f,0.87f,0f),0.2f);
		gameObject.GetComponent<MeshRenderer> ().enabled = false;
		button.transform.GetChild(0).gameObject.SetActive (false);
		button.GetComponent<MeshRenderer>().enabled = true;
		// This is a relative move: the button slides 8.25 units left of wherever it is, for
		// example from x 4.0 to x -4.25, over one second.
		iTween.MoveTo(button,iTween.Hash("x" ,button.transform.position.x-8.25f,"time", 1.0f, "easetype",iTween.EaseType.linear));
		Invoke ("NextTool",1f);
	}

	public void NextTool()
	{
		
		iTween.MoveTo(nextbutton,iTween.Hash("x",-4.086f,"time", 1.0f, "easetype",iTween.EaseType.linear));
		nextbutton.GetComponent<ScaleTo> ().enabled = true;
	}



}
