/*
 * Lets the player drag an object onto a target, then plays a scripted injection and closes the
 * step. A press enlarges and tilts the object and shows a pointer at DetEffect. A release before
 * any hit sends the object back to its rest spot. While dragging, the object follows the mouse
 * until InjectionCollider's bounds meet the pointer's. At that point both lock flags are set and a
 * one-second tween calls injectPatient. That method animates Pullar and Filler and sets isFill so
 * Update fades DetEffect. The Pullar tween then calls MoveOut, which ends in onComplete,
 * deactivating the object and removing this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjection : MonoBehaviour
{
    public GameObject SadMouth;
    public GameObject Buttons;
    public GameObject BaloonParticles;
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject InjectionCollider;
    public GameObject Pullar;
    public GameObject Filler;
    public GameObject Pointer;
    public GameObject DetEffect;
    public GameObject StarParticle;
    public GameObject button;
    public GameObject nextButton;
    /// <summary>
    /// Set on the hit so OnMouseDrag stops moving the object while the scripted tweens play.
    /// </summary>
    private bool isDrag;
    private bool isFill;
    /// <summary>
    /// Once true, OnMouseDown and OnMouseUp do nothing, so releasing after the hit does not snap
    /// the object back.
    /// </summary>
    private bool iscollide;
    public bool isSkincutting;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // World-space gap between object and cursor; OnMouseDrag adds it back so the object
            // keeps its grab point instead of jumping to the cursor.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.8f);

            iTween.RotateTo(this.gameObject, new Vector3(0, 0, 315), 0.2f);
            Pointer.transform.position = DetEffect.transform.position;
            Pointer.SetActive(true);
            // Shows the first three children's meshes while held; the object needs at least three
            // children or GetChild throws.
            for (int i = 0; i < 3; i++)
            {
                gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = true;
            }
            // Swaps the button to its highlighted child and pauses its ScaleTo; OnMouseUp and
            // MoveOut undo this.
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
			Pointer.SetActive(false);
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, 270), 0.2f);
            // Same rest position MoveOut uses.
            iTween.MoveTo(gameObject, iTween.Hash("x", -4.08f, "y", 0.14f, "time", .2f));
            for (int i = 0; i < 3; i++)
            {
                gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
            }
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
        }
    }
    public void injectPatient()
    {
        this.GetComponent<AudioSource>().enabled = true;
        isFill = true;
        // Pullar moves 0.45 left and 0.3 down over 1.7 s, then iTween calls MoveOut by name, so
        // renaming that method breaks the chain. Filler takes 2.0 s to reach y 0, so it is still
        // shrinking when MoveOut runs.
        iTween.MoveTo(Pullar, iTween.Hash("x", Pullar.transform.position.x - 0.45f, "y", Pullar.transform.position.y - 0.3, "time", 1.7f, "easetype", iTween.EaseType.linear,
                                            "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
        iTween.ScaleTo(Filler, iTween.Hash("y", 0f, "time", 2.0f, "easetype", iTween.EaseType.linear));
    }

    public void MoveOut()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", -4.08f, "y", 0.14f, "time", .2f));
        for (int i = 0; i < 3; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
        }
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        onComplete();
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Overlap test uses InjectionCollider's box, not this object's own collider.
        if (InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            SadMouth.SetActive(true);
            iscollide = true;
            isDrag = true;
            Pointer.SetActive(false);
            iTween.RotateTo(this.gameObject, iTween.Hash("z", 124f, "time", 1f, "easetype", iTween.EaseType.linear));

            // Settles one unit right and 0.8 up from the pointer over one second, then iTween
            // calls injectPatient by name.
            iTween.MoveTo(gameObject, iTween.Hash("x", Pointer.transform.position.x + 1, "y", Pointer.transform.position.y + 0.8f, "time", 1f, "easetype", iTween.EaseType.linear,
                                                  "oncompletetarget", gameObject, "oncomplete", "injectPatient"));
        }

    }


    void Update()
    {
        if (isFill)
        {
            // Alpha drops 0.007 per frame, so from 1 it reaches 0 after about 143 frames; the fade
            // time therefore depends on frame rate.
            if (DetEffect.GetComponent<tk2dSprite>().color.a > 0)
            {
                DetEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, DetEffect.GetComponent<tk2dSprite>().color.a - 0.007f);
            }
            else
                isFill = false;
        }
    }
    void onComplete()
    {
        SadMouth.SetActive(false);
        iTween.MoveTo(Buttons.transform.GetChild(2).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        BaloonParticles.SetActive(true);
        iTween.MoveTo(nextButton, iTween.Hash("x", 4.24f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        DetEffect.SetActive(false);
        // Turning the particle object off and on restarts its effect even if it was already
        // active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        // Deactivating stops further mouse events; the Destroy call then removes this component as
        // well.
        this.gameObject.SetActive(false);
        Destroy(gameObject.GetComponent<DragInjection>());
    }
}
