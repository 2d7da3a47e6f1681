/*
 * Drives one drag tool through eight steps counted by count. Pressing it shows a Pointer target
 * and gives the tray button its pressed look, dragging moves the tool with the mouse, and
 * releasing away from the target slides it home. Reaching the Pointer locks the tool and tweens
 * it, together with one child of layers or lungs, sideways; 1.5 s later it calls OpenDrag on even
 * steps or CallNextTool on odd ones. OpenDrag advances count itself, while CallNextTool leaves
 * that to onComplete, which brings in the next tool's button or tray and hides this object. onDone
 * and RemoveTray run a separate heart-to-tray hand-off.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPicker : MonoBehaviour {

	public GameObject NewHeart;
	public GameObject Tray;
	public GameObject VeinsTray;
	public GameObject Heart;

	private Vector3 screenPoint;
	/// <summary>
	/// World-space gap between the object and the cursor at press time. It is added back while
	/// dragging, so the tool keeps its grab point instead of jumping its pivot under the cursor.
	/// </summary>
	private Vector3 offset;

	public GameObject Pointer;
	public GameObject button;


	public GameObject layers;
	public GameObject lungs;

	public GameObject CutterButton;
	public GameObject Cutter;

	public GameObject ScissorButton;
	public GameObject Scissor;

	public GameObject ribstray;
	public GameObject rib;

	public GameObject Baloons;

	public GameObject NextButton;

	public GameObject StarParticles;

	/// <summary>
	/// isDrag is set once the tool reaches the Pointer, and it blocks further drag moves and the
	/// release snap-back. iscollide blocks new presses until OpenDrag or onComplete clears it.
	/// </summary>
	bool isDrag;
	bool iscollide;

	/// <summary>
	/// Step index from 0 up to 8. Steps come in pairs: 0 and 1 slide layers children 1 and then 0,
	/// 2 and 3 do the same for lungs, 4 and 5 move the lungs children back, and 6 and 7 move the
	/// layers children back.
	/// </summary>
	int count;

	void OnMouseDown()
	{
		if(iscollide == false)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			// Steps 0 and 1 leave Pointer where it already is. Later steps place it per step: x
			// 1.03 and -0.59 for steps 2 and 3, then steps 4 to 7 alternate between x 4.31 and
			// -4.31.
			if(count == 2)
			{
				Pointer.transform.position = new Vector3(1.03f,0f,0);
			}
			else if(count == 3)
			{
				Pointer.transform.position = new Vector3(-0.59f,0f,0);
			}
			else if(count == 4)
			{
				Pointer.transform.position = new Vector3(4.31f,0f,0);
			}
			else if(count == 5)
			{
				Pointer.transform.position = new Vector3(-4.31f,0f,0);
			}
			else if(count == 6)
			{
				Pointer.transform.position = new Vector3(4.31f,0f,0);
			}
			else if(count == 7)
			{
				Pointer.transform.position = new Vector3(-4.31f,0f,0);
			}
			Pointer.SetActive(true);
			// The tool's own sprite shows only while held. The button's first child replaces its
			// renderer as the pressed look, and the button's ScaleTo pulse stops.
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			button.transform.GetChild(0).gameObject.SetActive(true);
			button.GetComponent<MeshRenderer>().enabled = false;
			button.GetComponent<ScaleTo>().enabled = false;
		}
	}

	void OnMouseUp()
	{
		// Skipped once the tool has hit the Pointer, so the 0.2 s return to (-4.27, 0.23) cannot
		// cut into the locked slide.
		if(isDrag == false)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",-4.27f,"y",0.23f,"time",0.2f));
			Pointer.SetActive(false);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			button.transform.GetChild(0).gameObject.SetActive(false);
			button.GetComponent<MeshRenderer>().enabled = true;
			button.GetComponent<ScaleTo>().enabled = true;
		}
	}

	/// <summary>
	/// Ends an even step: it returns the tool home, hides its child and restores the idle button,
	/// then advances count so the next drag performs the paired odd step. Clearing iscollide here
	/// is what lets the next OnMouseDown through.
	/// </summary>
	public void OpenDrag()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",-4.27f,"y",0.23f,"time",0.2f));
		Pointer.SetActive(false);
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		button.GetComponent<ScaleTo>().enabled = true;
		// Only at even counts, so the odd pass that follows starts with the unmirrored scale.
		// onComplete sets the mirrored (-1,1,1) scale before the next even pass.
		if(count == 0 || count ==2 || count == 4 || count == 6)
		{
			gameObject.transform.GetComponent<tk2dSprite>().scale = new Vector3(1f,1f,1f);
			gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().scale = new Vector3(1f,1f,1f);
		}
		iscollide = false;
		count++;
	}
	void OnMouseDrag()
	{
		// Once locked, the cursor no longer moves the tool.
		if(isDrag == true)
		{
			return;
		}
		Vector3 newScreenPoint3 = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0.0f);
		Vector3 newWorldPos = Camera.main.ScreenToWorldPoint(newScreenPoint3) + offset;
		transform.position = newWorldPos;

		// Checked on every drag frame. The first overlap commits the step, so sweeping across the
		// target is enough to trigger it.
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Pointer.SetActive(false);
			iscollide = true;
			isDrag = true;
			// Each branch snaps the tool to a start point, then slides it and one layers or lungs
			// child by the same x amount over 1.5 s. The follow-up call is invoked after the same
			// 1.5 s, so it runs as the slide ends. For example, with Pointer at x 1.0 at step 0,
			// the tool ends at x 5.75. The follow-up is named by string, so renaming OpenDrag or
			// CallNextTool stops the sequence without a compile error.
			if(count == 0)
			{
				gameObject.transform.position = Pointer.transform.position;
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x + 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(layers.transform.GetChild(1).gameObject,iTween.Hash("x",layers.transform.GetChild(1).transform.position.x +4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("OpenDrag",1.5f);
			}
			if(count == 1)
			{
				gameObject.transform.position = Pointer.transform.position;
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x - 4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(layers.transform.GetChild(0).gameObject,iTween.Hash("x",layers.transform.GetChild(0).transform.position.x -4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("CallNextTool",1.5f);
			}
			if(count == 2)
			{
				gameObject.transform.position = Pointer.transform.position;
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x + 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(lungs.transform.GetChild(1).gameObject,iTween.Hash("x",lungs.transform.GetChild(1).transform.position.x +4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("OpenDrag",1.5f);
			}
			if(count == 3)
			{
				gameObject.transform.position = Pointer.transform.position;
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x - 4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(lungs.transform.GetChild(0).gameObject,iTween.Hash("x",lungs.transform.GetChild(0).transform.position.x -4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("CallNextTool",1.5f);
			}
			// From step 4 on, the start point is fixed rather than taken from Pointer. The x
			// offsets of steps 2 and 3 are reversed: -4.75 for lungs child 1 and +4.85 for child
			// 0.
			if(count == 4)
			{
				gameObject.transform.position = new Vector3(5.84f,0,0);
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x - 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(lungs.transform.GetChild(1).gameObject,iTween.Hash("x",lungs.transform.GetChild(1).transform.position.x - 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("OpenDrag",1.5f);
			}
			if(count == 5)
			{
				gameObject.transform.position = new Vector3(-5.45f,0,0);
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x +4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(lungs.transform.GetChild(0).gameObject,iTween.Hash("x",lungs.transform.GetChild(0).transform.position.x +4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("CallNextTool",1.5f);
			}
			// Steps 6 and 7 likewise reverse the layers offsets of steps 0 and 1.
			if(count == 6)
			{
				gameObject.transform.position = new Vector3(4.8f,0,0);
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x - 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(layers.transform.GetChild(1).gameObject,iTween.Hash("x",layers.transform.GetChild(1).transform.position.x - 4.75f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("OpenDrag",1.5f);
			}
			if(count == 7)
			{
				gameObject.transform.position = new Vector3(-4.8f,0,0);
				iTween.MoveTo(gameObject,iTween.Hash("x",gameObject.transform.position.x +4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				iTween.MoveTo(layers.transform.GetChild(0).gameObject,iTween.Hash("x",layers.transform.GetChild(0).transform.position.x +4.85f,"time",1.5f,"easetype",iTween.EaseType.linear));
				Invoke("CallNextTool",1.5f);
			}

		}
	}
	/// <summary>
	/// Ends an odd step. Switching the star effect off and then on replays it even if it was still
	/// active. The tool goes home, the button slides 8.25 units left over 1 s, and onComplete runs
	/// once that second has passed; count is advanced there, not here.
	/// </summary>
	public void CallNextTool()
	{
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		iTween.MoveTo(gameObject,iTween.Hash("x",-4.27f,"y",0.23f,"time",0.2f));
		Pointer.SetActive(false);
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		gameObject.GetComponent<MeshRenderer>().enabled = false;
		button.transform.GetChild(0).gameObject.SetActive(false);
		button.GetComponent<MeshRenderer>().enabled = true;
		iTween.MoveTo(button,iTween.Hash("x",button.transform.position.x - 8.25f ,"time",1f,"easetype",iTween.EaseType.linear));
		Invoke("onComplete",1f);
	}
	/// <summary>
	/// Picks what appears next from the odd step just finished: the cutter button after step 1, the
	/// scissor button after 3, the rib tray and rib after 5, and the balloons and next button after
	/// 7. After step 7, iscollide stays true. In every case it then mirrors the sprite, advances
	/// count to the next even value and deactivates this object.
	/// </summary>
	void onComplete()
	{
		if(count == 1)
		{
			iscollide = false;
			iTween.MoveTo(CutterButton,iTween.Hash("x",-4.086f,"time",1f,"easetype",iTween.EaseType.linear));
			CutterButton.GetComponent<ScaleTo>().enabled = true;
			Cutter.SetActive(true);
		}
		if(count == 3)
		{
			iscollide = false;
			iTween.MoveTo(ScissorButton,iTween.Hash("x",-4.086f,"time",1f,"easetype",iTween.EaseType.linear));
			ScissorButton.GetComponent<ScaleTo>().enabled = true;
			Scissor.SetActive(true);
		}
		if(count == 5)
		{
			iscollide = false;
			iTween.MoveTo(ribstray,iTween.Hash("x",-2f,"time",1f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(rib,iTween.Hash("x",-2f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(count == 7)
		{
			Baloons.SetActive(true);
			iTween.MoveTo(NextButton,iTween.Hash("x",4.24f,"time",1f,"easetype",iTween.EaseType.linear));

		}
		gameObject.transform.GetComponent<tk2dSprite>().scale = new Vector3(-1f,1f,1f);
		gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().scale = new Vector3(-1f,1f,1f);
		count++;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs when the heart shrink from onDone completes. It slides the button 8.25 units left,
	/// destroys Heart, shows the tray's first child, sends Tray off to x -10, and brings VeinsTray
	/// and NewHeart in to x 3.02 and 3.08.
	/// </summary>
	public void RemoveTray()
	{
		print ("RemoveTray");
		iTween.MoveTo(button,iTween.Hash("x",button.transform.position.x - 8.25f ,"time",1f,"easetype",iTween.EaseType.linear));
		Destroy(Heart);
		Tray.transform.GetChild(0).gameObject.SetActive(true);
		iTween.MoveTo(Tray,iTween.Hash("x",-10f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(VeinsTray,iTween.Hash("x", 3.02f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(NewHeart,iTween.Hash("x", 3.08f,"time",1f,"easetype",iTween.EaseType.linear));
	}
	/// <summary>
	/// Stops the heart's animation and sound. Over 1 s it moves the heart to one unit above Tray's
	/// position as read at this call, while scaling it down to 0.2. iTween then calls RemoveTray by
	/// name on this object.
	/// </summary>
	public void onDone()
	{
		print ("ONDOne");
		Heart.GetComponent<Animator>().enabled = false;
		Heart.GetComponent<AudioSource>().enabled = false;
		iTween.MoveTo(Heart,iTween.Hash("x",Tray.transform.position.x,"y",Tray.transform.position.y+1f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(Heart,iTween.Hash("x",0.2f,"y",0.2f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveTray"));
	}
}
