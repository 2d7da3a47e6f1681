/*
 * Runs the stitching step: each drag of this object onto NeedelPoint makes one stitch and switches
 * on the next WoundS child. After a stitch, onComplete either sends the object back for another
 * stitch or, once count reaches one less than WoundS's child count, finishes with stars, the
 * bandage and the next button. In internal mode the target moves to each wound child in turn;
 * otherwise it starts on Cut and moves 1.5 units down per stitch.
 */
using UnityEngine;

public class LeafDragScript : MonoBehaviour {
	public 		GameObject 		StarParticles;
	public 		GameObject 		Bandage;

	public GameObject 	NeedelPoint;
	public GameObject 	WoundS;
	public GameObject 	Cut;
	public GameObject 	button;
	public GameObject nextButton;
	/// <summary>
	/// stitchcount and mycount start equal and rise together on each unfinished stitch, so the
	/// internal target, WoundS child mycount + 1, is the child the next stitch switches on.
	/// </summary>
	private int 				stitchcount				=0;
	private int mycount										=0;
	private 	Vector3		ScreenPoint;
	private 	Vector3 	Offset;
	public bool isInternal									=false;
	public	int 			count								=0;
	private int WoundCount									= 1;
	/// <summary>
	/// IsDone blocks mouse down and up from contact until onComplete clears it for the next stitch;
	/// isDragging stops the drag from following after contact.
	/// </summary>
	private bool IsDone										=false;
	private bool isDragging									=false;
	// Use this for initialization
	void Start () {	


	}//start function ends

	// Update is called once per frame
	void Update () {

	}//update function ends

	void OnMouseDown()
	{
		

		if (!IsDone)
		{
			if (!isInternal) {
				// Only the first stitch places the target on Cut; later stitches keep the spot
				// left by the 1.5 unit shift in OnMouseDrag.
				if (stitchcount == 0) {
					NeedelPoint.transform.position = Cut.transform.position;
				}
			} else if (isInternal) {
				Debug.Log (mycount);
				NeedelPoint.transform.position = WoundS.transform.GetChild (mycount+1).transform.position;
			}
			NeedelPoint.SetActive									(true);
			WoundS.SetActive										(true);
			IsDone													=false;
			isDragging												=false;
			iTween.ScaleTo(gameObject, iTween.Hash ("x",1.0f,
				"y",1.0f,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear));

			ScreenPoint 											= Camera.main.WorldToScreenPoint (gameObject.transform.position);
			Offset 													= gameObject.transform.position - Camera.main.ScreenToWorldPoint 
				(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));	
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			button.transform.GetChild(0).gameObject.SetActive		(true);
			button.GetComponent<MeshRenderer>().enabled 			= false;
			button.GetComponent<ScaleTo>().enabled = false;
		}

	}//mouse down ends

	void OnMouseUp()
	{
		if (!IsDone)
		{
			NeedelPoint.SetActive(false);
			iTween.ScaleTo(gameObject, iTween.Hash ("x",1.0f,
				"y",1.0f,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear));
			// A release without a stitch snaps the object straight to its resting spot, with no
			// tween.
			gameObject.transform.position								= new Vector3(-4.06f,-2.4f,0f);
			gameObject.GetComponent<MeshRenderer>().enabled 			= false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled 				= true;
			button.GetComponent<ScaleTo>().enabled = true;
		}
	}//mouse up ends


	void OnMouseDrag()
	{
		if (isDragging) {
			return;
		} 
		else 
		{
			Vector3 curScreenPoint 							= new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition 							= Camera.main.ScreenToWorldPoint (curScreenPoint) + Offset;
			transform.position								= curPosition;
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(NeedelPoint.GetComponent<BoxCollider>().bounds) && NeedelPoint.GetComponent<BoxCollider>().enabled)
			{
				IsDone														= true;
				isDragging													= true;
				if (!isInternal) {
				NeedelPoint.transform.position = new Vector3 (NeedelPoint.transform.position.x, NeedelPoint.transform.position.y - 1.5f, 0f);
				}
				NeedelPoint.SetActive										(false);
				RotateObject();
			}
		}
	}//mouse drag ends

	public void RotateObject()
	{
		stitchcount++;
		count++;
		// Example: with count starting at 0 and 4 WoundS children, stitches switch on children 1,
		// 2 and 3, and the third stitch makes count 3, which finishes the step in onComplete.
		WoundS.transform.GetChild(stitchcount).gameObject.SetActive(true);
			onComplete();
	}//rotate object ends

	public void onComplete()
	{
		Cut.SetActive(false);

		if (count == WoundS.transform.childCount-1) {
			StarParticles.SetActive(false);
			StarParticles.SetActive(true);
			gameObject.SetActive(false);
			Bandage.SetActive					(true);
			iTween.MoveTo (nextButton,iTween.Hash("x",4.24f,"time",1f,"easetype",iTween.EaseType.linear));
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			if (isInternal) {
				iTween.MoveTo (button,iTween.Hash("x",button.transform.position.x - 8.25f,"time",1f,"easetype",iTween.EaseType.linear));
			}
		} else {
			mycount ++;
			iTween.ScaleTo(gameObject, iTween.Hash ("x",1.0f,
				"y",1.0f,
				"time", 0.2f,
				"easetype", iTween.EaseType.linear));
			// Between stitches the object waits at this spot with its mesh hidden until the next
			// mouse down.
			gameObject.transform.position										= new Vector3 (-3.68f, 1.11f, 0f);
			IsDone											= false;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
		}
	}//animation program ends

	public void NextTool()
	{
		iTween.MoveTo (nextButton,iTween.Hash("x",4.24f,"time",1f,"easetype",iTween.EaseType.linear));
	}
}//class ends
