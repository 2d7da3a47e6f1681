/*
 * Lets the player drag a rib piece onto a target marker placed at the origin. Pressing stops the
 * piece's pulse and shows Pointer, releasing short of the marker tweens the piece back to (-2,
 * -2.71), and touching the marker locks it in place. One second later, onComplete replays the star
 * effect, sends the tray off, and brings in the next button and the pin.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragRibs : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Pointer;
	public GameObject nextbutton;
	public GameObject veins;
	public GameObject tray;
	public GameObject ecg;
	public GameObject pin;

	public GameObject StarParticles;

	bool isCollide;

	void OnMouseDown()
	{
		if(isCollide == false)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			Pointer.transform.position = new Vector3(0, 0, 0);
			Pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if(isCollide == false)
		{
			iTween.MoveTo(gameObject,new Vector3(-2f, -2.71f ,0),0.2f);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.GetComponent<ScaleTo>().enabled = true;
			Pointer.SetActive(false);
		}
	}

	void OnMouseDrag()
	{
		if(isCollide == true)
		{
			return;
		}
		Vector3 newScreenPoint3 = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.0f);
		Vector3 newWorldPos = Camera.main.ScreenToWorldPoint(newScreenPoint3) + offset;
		transform.position = newWorldPos;

		// On the first overlap the piece snaps to its fitted spot, moves to sorting order 6 and
		// grows to full scale over 1 s. That is the same delay used before onComplete.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			isCollide = true;
			gameObject.transform.position = new Vector3(0.017f,-0.29f,0);
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 6;
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.linear));
			Invoke("onComplete",1f);
		}
	}
	void onComplete()
	{
		// Turning off the collider stops all further mouse events on the piece.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		iTween.MoveTo(tray,iTween.Hash("x",-10f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(nextbutton,iTween.Hash("x",-4.086f,"time",1f,"easetype",iTween.EaseType.linear));
		nextbutton.GetComponent<ScaleTo>().enabled = true;
		pin.SetActive(true);
	}
}
