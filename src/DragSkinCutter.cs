/*
 * Lets the player drag a skin cutter onto a marker at (1.37, -0.68) to play a cutting animation.
 * While held, the cutter is upright and its pulse stops; released short of the marker, it tilts
 * back to 45 degrees and returns to (0, -4.28). On contact, its Animator and AudioSource start and
 * the sprite moves up the sort order after 4 s. After 7 s, onComplete stops both, replays the
 * stars, slides the skin layer, hook and held skin off to x 9, brings Suction to x 0 and moves the
 * cutter out to x -8.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSkinCutter : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Pointer;
	public GameObject SkinToHold;
	public GameObject SkinLayer;
	public GameObject Hook;
	public GameObject Suction;
	public GameObject StarParticles;

	bool isCollide;

	void OnMouseDown()
	{
		if(isCollide == false)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<ScaleTo>().enabled = false;
			gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			Pointer.transform.position = new Vector3(1.37f,-0.68f,0);
			Pointer.SetActive(true);
		}
	}

	void OnMouseUp()
	{
		if(isCollide == false)
		{
			gameObject.transform.localRotation = Quaternion.Euler(0,0,45);
			iTween.MoveTo(gameObject,new Vector3(0f, -4.28f ,0),0.2f);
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

		// Only child 0's collider counts for the hit, so that part must reach the marker.
		if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive(false);
			isCollide = true;
			gameObject.GetComponent<Animator>().enabled = true;
			gameObject.GetComponent<AudioSource>().enabled = true;
			// Both delays count from the hit, so the sorting change happens 3 s before onComplete
			// ends the cut.
			Invoke("SortObject",4f);
			Invoke("onComplete",7f);
		}
	}
	public void SortObject()
	{
		gameObject.GetComponent<tk2dSprite>().SortingOrder = 14;
	}
	void onComplete()
	{
		gameObject.GetComponent<AudioSource>().enabled = false;
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		iTween.MoveTo(SkinLayer,iTween.Hash("x",9f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Hook,iTween.Hash("x",9f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(SkinToHold,iTween.Hash("x",9f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Suction,iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));
		gameObject.GetComponent<Animator>().enabled = false;
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
	}
}
