/*
 * Clicking the cap passes the step to Picker by turning on Picker's box collider and ScaleTo
 * component and this object's audio source, then hides the cap.
 */
using UnityEngine;

public class BottleCap : MonoBehaviour 
{
	#region Public Variables
	public GameObject Picker;
	#endregion

	#region Private Variables
	private Vector3 				screenPoint;
	private Vector3 				offset;
	#endregion

	void OnMouseDown()
	{
		screenPoint 						= Camera.main.WorldToScreenPoint (gameObject.transform.position);
		offset 								= gameObject.transform.position - Camera.main.ScreenToWorldPoint 
			(new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));	
		Picker.GetComponent<BoxCollider>().enabled		= true;
		gameObject.GetComponent<AudioSource>().enabled = true;
		Picker.GetComponent<ScaleTo>().enabled			= true;
		// Once inactive, the cap gets no further mouse events.
		gameObject.SetActive							(false);
	}
}
