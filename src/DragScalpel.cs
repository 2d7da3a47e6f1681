/*
 * Drags this tool onto Pointer, which sits on Cut; contact is tested with the separate
 * ScalCollider object rather than this object's own box. On contact the tool snaps to a start
 * point and slides down for 3 seconds while Cut grows over the same 3 seconds. The end of Cut's
 * tween calls onComplete, which shows the result, restores the buttons, removes this component and
 * hides the tool.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragScalpel : MonoBehaviour {
	#region Public Variables
	public GameObject 	Buttons;
	#endregion

	#region Private Variables
	private Vector3 				screenPoint;
	private Vector3 				offset;
	#endregion

	public GameObject 	ScalCollider;
	public GameObject 	Pointer;
	public GameObject 	 Cut;
	public GameObject 	NextTool;
	public GameObject 	Lines;
	public GameObject 	StarParticle;
	public GameObject 	Blood;
	public GameObject 	button;
	public GameObject 	nextButton;
	public GameObject handpointer;
	/// <summary>
	/// isCollide blocks mouse down after contact, and IsDrag blocks both the drag and the mouse-up
	/// reset.
	/// </summary>
	private bool isCollide				=false;
	private bool IsDrag					=false;
	void OnMouseDown()
	{

		if (!isCollide)
		{
			IsDrag								= false;
			screenPoint 						= Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset 								= gameObject.transform.position - Camera.main.ScreenToWorldPoint 
				(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));	
			Pointer.transform.position			= Cut.transform.position;
			// While held, the tool is turned to -44 degrees and scaled to 1; a release without
			// contact turns it to -48.87 and returns it to its resting spot.
			iTween.RotateTo (gameObject,new Vector3 (0f,0f,-44f), 0.2f);
			iTween.ScaleTo(gameObject, new Vector3(1f,1f,1f), 0.2f);
			Pointer.SetActive									(true);
			gameObject.GetComponent<MeshRenderer>().enabled = true;

			button.transform.GetChild(0).gameObject.SetActive(true);
			button.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo>().enabled = false;
			handpointer.SetActive(true);
		}
	}//mouse down ends

	void OnMouseUp()
	{
		if (!IsDrag)
		{
			iTween.RotateTo(gameObject, new Vector3(0f,0f,-48.87f), 0.2f);
			iTween.MoveTo(gameObject, new Vector3(-3.97f,0.042f,0f), 0.2f);
			Pointer.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
			handpointer.SetActive(false);
		}
	}//mouse up ends

	void OnMouseDrag()
	{
		if (IsDrag) {
			return;
		} else {
			Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

			transform.position = curPosition;
			if (ScalCollider.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds))
			{
				// The snap puts the tool at a fixed start point, so the 3-second slide to y -3.642
				// covers the same path wherever contact happened.
				gameObject.transform.position 			= new Vector3(-0.049f,1.488f,0f);
				IsDrag							= true;
				isCollide						= true;
				Pointer.SetActive				(false);
				handpointer.SetActive(false);
				gameObject.GetComponent<AudioSource>().enabled = true;
				iTween.MoveTo(gameObject, iTween.Hash("y", -3.642f,
					"time", 3.0f,
					"easetype", iTween.EaseType.linear
				));
				// Scaling Cut's x and y to 1 over the same 3 seconds as the slide keeps the cut
				// growing in step with the blade; oncompletetarget sends the callback to this
				// object.
				iTween.ScaleTo(Cut, iTween.Hash ("x",1f,
					"y", 1f,
					"time", 3f,
					"easetype", iTween.EaseType.linear,
					"oncompletetarget", gameObject,
					"oncomplete", "onComplete"
				));
			}
		}
	}//on mouse drag ends

	private void onComplete()
	{
		Lines.SetActive(false);
		iTween.ScaleTo(Blood,iTween.Hash("x",1f,"time",1.0f,"easetype",iTween.EaseType.linear));
		gameObject.GetComponent<AudioSource>().enabled = false;
		// Turning StarParticle off and then on enables it afresh even if it was already on.
		StarParticle.SetActive(false);
		StarParticle.SetActive(true);
		NextTool.SetActive (true);
		iTween.RotateTo(gameObject, new Vector3(0f,0f,0f), 0.2f);
		iTween.MoveTo(gameObject, new Vector3(-3.69f,-0.12f,0f), 0.2f);
		button.GetComponent<MeshRenderer>().enabled = true;
		nextButton.GetComponent<ScaleTo>().enabled = true;
		Destroy (gameObject.GetComponent<DragScalpel>());
		gameObject.SetActive (false);
		iTween.MoveTo (Buttons.transform.GetChild(1).gameObject, iTween.Hash ("x",-6.77f,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear
		));
		iTween.MoveTo (Buttons.transform.GetChild(2).gameObject, iTween.Hash ("x",-3.96f,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear
		));
		gameObject.SetActive (false);
	}//animation ends

	public void onDone()
	{
		print("OnDone");
	}
}//class ends
