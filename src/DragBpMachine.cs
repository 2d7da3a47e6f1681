/*
 * Runs a drag-to-target step: the player drags this object onto Pointer, and on contact it locks,
 * raises Machine and shows BpMachine. Each ShowBpAnim call then turns BpMachine's first child 45
 * degrees, and each ShowAnim call starts a timed chain that counts Machine's text up by 15 values.
 * Both add to the shared count, and at 8 RemoveMachine lowers Machine, and onComplete shows the
 * reward, restores the buttons and removes this component.
 */
using UnityEngine;

[RequireComponent (typeof (BoxCollider))]
public class DragBpMachine : MonoBehaviour {
	#region Private Variables
	private 	Vector3 		screenPoint;
	private 	Vector3 		offset;
	#endregion

	#region Public Variables
	public GameObject 	BpMachine;
	public GameObject	Cotton;
	public GameObject 	Injection;
	public GameObject 	Pointer;
	public GameObject StarParticle;
	public GameObject button;
	public GameObject nextButton;
	public GameObject Machine;
	#endregion
	/// <summary>
	/// isDrag stops the drag from following the mouse after contact; iscollide makes mouse down and
	/// up do nothing from then on.
	/// </summary>
	private bool isDrag						=false;
	private bool iscollide					=false;
	/// <summary>
	/// count is shared by ShowBpAnim and ShowAnim; num is the next value shown, and finalnum is the
	/// value at which the current ShowAnim chain stops.
	/// </summary>
	private int count 						=0;
	private int num							=0;
	private int finalnum					=15;
	void OnMouseDown()
	{
		if (!iscollide) {
			screenPoint 						= Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset 								= gameObject.transform.position - Camera.main.ScreenToWorldPoint 
				(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));	
			Pointer.transform.position			= new Vector3(0.5f,-2.04f,0f);
			Pointer.SetActive	(true);
			button.transform.GetChild(0).gameObject.SetActive(true);
			button.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if (!iscollide) {
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo>().enabled = true;
			// A release before contact sends the object back to its resting spot in 0.3 seconds.
			iTween.MoveTo(gameObject,new Vector3(-3.92f,-0.03f,0f), 0.3f);
			Pointer.SetActive	(false);

		}	
	}

	void OnMouseDrag()
	{

		if (isDrag) {
			return;
		} else {
			Vector3 curScreenPoint 			= new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition 			= Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;

			transform.position 				= curPosition;
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				isDrag						= true;
				iscollide					= true;
				Pointer.transform.position	= BpMachine.transform.GetChild (0).gameObject.transform.position;
				iTween.MoveTo (Machine, iTween.Hash ("y", -2.37f,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear
				));
				BpMachine.SetActive (true);
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
			}
		}
	}
	public void ShowBpAnim()
	{
		iTween.RotateTo (BpMachine.transform.GetChild(0).gameObject, iTween.Hash ("z",BpMachine.transform.GetChild(0).gameObject.transform.localRotation.eulerAngles.z - 45,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear
		));
		// The eighth call removes the machine half a second later, which lets the last 45-degree
		// turn finish.
		count						=count + 1;
		if(count == 8){
		Invoke("RemoveMachine",0.5f);
		}
	}
	public void ShowAnim()
	{
		Machine.GetComponent<AudioSource>().enabled = true;
		Machine.transform.GetChild(0).gameObject.SetActive(true);
		Machine.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = num.ToString();
		num		= num + 1;

		if (count == 8) {
			Invoke("RemoveMachine",0.5f);
		} else if (num >=finalnum) {
			count						= count + 1;
			finalnum					= finalnum + 15;
		} else{
			Invoke("ShowAnim",0.05f);
		}
	}
	public void RemoveMachine()
	{
		iTween.MoveTo (Machine, iTween.Hash ("y", -10f,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear
		));
		Machine.GetComponent<AudioSource>().enabled = false;
		Pointer.SetActive(false);
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		BpMachine.SetActive(false);
		onComplete();
	}
	private void onComplete()
	{
		StarParticle.SetActive(false);
		StarParticle.SetActive(true);
		Cotton.SetActive(true);
		iTween.MoveTo(gameObject,new Vector3(-3.92f,-0.03f,0f), 0.3f);
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		nextButton.GetComponent<ScaleTo>().enabled = true;
		Destroy(gameObject.GetComponent<DragBpMachine>());
		gameObject.SetActive(false);
	}
}
