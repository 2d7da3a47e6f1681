/*
 * Runs a two-stage drag: the player drags this object onto Pointer, which marks the position of
 * openers child count. The first hit (count 0) shows child 0 and, after 0.1 seconds, re-arms the
 * drag with count 1; the second hit shows child 1 and calls onComplete. onComplete swaps scene
 * objects and tweens the first four openers children apart. The end of child 1's tween calls
 * DestroyObject, which slides NextButton in and destroys this object.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragOpener : MonoBehaviour {

	#region Public Variables
	public GameObject 	BaloonPart;
	public 	GameObject 	Buttons;
	#endregion

	#region Private Variables
	private Vector3 				screenPoint;
	private Vector3 				offset;
	/// <summary>
	/// count picks the openers child for the current stage; openDrag raises it from 0 to 1, and
	/// nothing else changes it.
	/// </summary>
	private int 					count			=0;
	#endregion
	public GameObject 	openers;
	public GameObject 	Pointer;
	public GameObject 	Baloons;
	public GameObject 	Next;
	public GameObject 	SkinOpening;
	public GameObject 	button;
	public GameObject 	NextButton;
	public GameObject 	Cut;

	/// <summary>
	/// posx, posy and rot set the resting pose the object tweens back to on release and snaps to on
	/// contact.
	/// </summary>
	public float posx;
	public float posy;
	public float rot;


	/// <summary>
	/// isDrag stops following after contact; isCollide blocks mouse down and up from contact until
	/// openDrag resets it.
	/// </summary>
	private bool 				isDrag			=false;
	private bool 				isCollide		=false;

	void OnMouseDown()
	{

		if (!isCollide)
		{
			Debug.Log ("clicked");
			isDrag								= false;
			screenPoint 						= Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset 								= gameObject.transform.position - Camera.main.ScreenToWorldPoint 
				(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));	
			// The object copies the target child's rotation and sprite scale, so its look matches
			// that child while it is dragged.
			Pointer.transform.position			= openers.transform.GetChild (count).transform.position;
			transform.localRotation				= openers.transform.GetChild (count).transform.localRotation;
			gameObject.GetComponent<tk2dSprite>().scale = openers.transform.GetChild(count).GetComponent<tk2dSprite>().scale;
			gameObject.GetComponent<BoxCollider>().center =	new Vector3(0f,0f,0f);
			Pointer.SetActive									(true);
			gameObject.GetComponent<MeshRenderer>().enabled = true;

			button.transform.GetChild(0).gameObject.SetActive(true);
			button.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo>().enabled = false;
		}
	}//mouse down ends

	void OnMouseUp()
	{
		if (!isCollide)
		{
			Pointer.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
			iTween.MoveTo (gameObject,new Vector3 (posx,posy,0f),0.2f);
			// In the second stage the resting rotation is fixed at 90 degrees instead of rot.
			if(count == 1){
				iTween.RotateTo (gameObject,new Vector3 (0,0,90),0.2f);
			}else{
				iTween.RotateTo(gameObject, new Vector3(0,0,rot), 0.2f);
			}
		}
	}//mouse up ends

	void OnMouseDrag()
	{
		if (isDrag) {
			return;
		} else {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

			transform.position = curPosition;
			// The enabled test makes the hit ignore this collider while it is switched off between
			// stages.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds) && gameObject.GetComponent<BoxCollider> ().enabled)
			{
				isDrag							= true;
				isCollide						= true;
				Pointer.SetActive				(false);
				gameObject.transform.localPosition = new Vector3 (posx, posy, 0f);
				gameObject.GetComponent<BoxCollider>().center	= new Vector3(0f,0f,0f);
				gameObject.GetComponent<BoxCollider>().enabled = false;
				if(count == 1){
					iTween.RotateTo (gameObject,new Vector3 (0,0,0),0.2f);
				}else{
					iTween.RotateTo(gameObject, new Vector3(0,0,rot), 0.2f);
				}
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				openers.transform.GetChild					(count).gameObject.SetActive(true);
				// openDrag runs 0.1 seconds later to re-arm the drag for the second child; isDrag
				// stays true until the next mouse down clears it.
				if(count < 1){
					gameObject.GetComponent<BoxCollider>().enabled	= false;
					Invoke							("openDrag",0.1f);
				}
				else{
					iTween.MoveTo (Buttons.transform.GetChild(2).gameObject, iTween.Hash ("x",-6.77f,
						"time", 0.5f,
						"easetype", iTween.EaseType.linear
					));
					onComplete ();
				}


			}
		}
	}//on mouse drag ends

	public void openDrag()
	{
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		button.GetComponent<ScaleTo>().enabled = true;
		gameObject.GetComponent<BoxCollider>().enabled	= true;
		 count											= count + 1;
		isCollide										= false;
	}//open script ends 

	/// <summary>
	/// Called when the tween on openers child 1, set up in onComplete, ends.
	/// </summary>
	public void DestroyObject()
	{
		iTween.MoveTo (NextButton,iTween.Hash("x",4.24f,"time",1f,"easetype",iTween.EaseType.linear));
		Destroy (gameObject);
	}//destroy script ends

	private void onComplete()
	{
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		SkinOpening.SetActive(true);
		Cut.SetActive (false);
		BaloonPart.SetActive (true);
		// Each openers child gets its own target; the tweens share a 1 second time, so they finish
		// together.
		iTween.MoveTo (openers.transform.GetChild(0).gameObject, iTween.Hash ("x",1.91f,
			"y", -0.24f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear
		));
		iTween.MoveTo (openers.transform.GetChild(1).gameObject, iTween.Hash ("x",0.07f,
			"y", -0.24f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear,
			"oncompletetarget", gameObject,
			"oncomplete", "DestroyObject"
		));
		iTween.MoveTo (openers.transform.GetChild(2).gameObject, iTween.Hash ("x",2.47f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear
		));
		iTween.MoveTo (openers.transform.GetChild(3).gameObject, iTween.Hash ("x",-0.51f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear
		));
		iTween.RotateTo (openers.transform.GetChild(0).gameObject, iTween.Hash ("z",0f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear
		));
		iTween.RotateTo (openers.transform.GetChild(1).gameObject, iTween.Hash ("z",0f,
			"time", 1.0f,
			"easetype", iTween.EaseType.linear
		));
	}
}//class ends
