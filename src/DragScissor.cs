/*
 * Drives a scissor that cuts at markers held as children of Pointers, chosen by count. Pressing
 * shows the current marker and the pressed button look, and releasing short of it returns the
 * scissor. Reaching the marker hides it and plays ScissorAnim just below it for 2 s before
 * openDrag. At count 0, openDrag goes to onComplete, which slides Tray in and calls onDone 1 s
 * later. onDone shrinks Heart onto Tray, and iTween then calls RemoveTray, which clears the trays,
 * brings in the new heart and destroys this scissor.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragScissor : MonoBehaviour {

	public GameObject NewHeart;

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject Pointers;
	public GameObject stitches;
	public GameObject ScissorAnim;
	public GameObject Heart;
	public GameObject Tray;
	public GameObject VeinsTray;
	public GameObject button;
	public GameObject StarParticle;

	bool isCollide;
	bool isDrag;

	int count;

	void OnMouseDown()
	{
		if(isCollide == false)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointers.transform.GetChild(count).gameObject.SetActive(true);
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			button.transform.GetChild(0).gameObject.SetActive(true);
			button.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		if(isDrag == false)
		{
			iTween.MoveTo(gameObject,new Vector3(-4.01f,0.66f,0f),0.2f);
			Pointers.transform.GetChild(count).gameObject.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
		}
	}

	void OnMouseDrag()
	{
		if(isDrag == true)
		{
			return;
		}
		Vector3 newScreenPoint3 = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.0f);
		Vector3 newWorldPos = Camera.main.ScreenToWorldPoint(newScreenPoint3) + offset;
		transform.position = newWorldPos;

		// The hit test uses the collider on child 0 rather than the scissor's own, so only that
		// part has to reach the marker.
		if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointers.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			isCollide = true;
			isDrag = true;
			Pointers.transform.GetChild(count).gameObject.SetActive(false);

			// The animation sits 0.4 units below the marker; a marker at (1, 2) puts it at (1,
			// 1.6).
			ScissorAnim.transform.position = new Vector3(Pointers.transform.GetChild(count).transform.position.x,
			                                             Pointers.transform.GetChild(count).transform.position.y - 0.4f,
			                                           	0);
			ScissorAnim.SetActive(true);
 			Invoke("openDrag",2f);
		}
	}
	/// <summary>
	/// For any other count it resets for another cut and advances count, so the next press shows
	/// the next Pointers child. The count 0 path leaves isCollide set, so later presses are
	/// ignored.
	/// </summary>
	public void openDrag()
	{
		if(count == 0)
		{
			onComplete();
		}
		else
		{
			ScissorAnim.SetActive(false);
			iTween.MoveTo(gameObject,new Vector3(-4.19f,0.66f,0f),0.2f);
			Pointers.transform.GetChild(count).gameObject.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
			isCollide = false;
			count++;
		}
	}

	void onComplete()
	{
		StarParticle.SetActive(false);
		StarParticle.SetActive(true);
		ScissorAnim.SetActive(false);
		iTween.MoveTo(gameObject,new Vector3(-4.19f,0.66f,0f),0.2f);
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		iTween.MoveTo(Tray,iTween.Hash("x",-1.69f,"time",1f,"easetype",iTween.EaseType.linear));
		// The 1 s delay matches the tray tween, so onDone reads Tray's position after the tray has
		// had its full time to reach x -1.69.
		Invoke("onDone",1f);
	}

	public void RemoveTray()
	{
		iTween.MoveTo(button,iTween.Hash("x",button.transform.position.x - 8.25f,"time",1f,"easetype",iTween.EaseType.linear));
		Destroy(Heart);
		Tray.transform.GetChild(0).gameObject.SetActive(true);
		iTween.MoveTo(Tray,iTween.Hash("x",-10f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(VeinsTray,iTween.Hash("x", 3.02f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(NewHeart,iTween.Hash("x", 3.08f,"time",1f,"easetype",iTween.EaseType.linear));
		// The tweens started above run on their own target objects, so they continue after this
		// object is destroyed.
		Destroy(gameObject);
	}
	public void onDone()
	{
		print ("ONDOne");
		Heart.GetComponent<Animator>().enabled = false;
		Heart.GetComponent<AudioSource>().enabled = false;
		iTween.MoveTo(Heart,iTween.Hash("x",Tray.transform.position.x,"y",Tray.transform.position.y+1f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(Heart,iTween.Hash("x",0.2f,"y",0.2f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveTray"));
	}
}
