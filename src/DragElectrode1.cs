/*
 * Lets the player drag this object onto a Pointer target and, once both electrodes are on their
 * targets, runs a timed machine and X-ray sequence. Pressing shows the Pointer. Releasing before
 * reaching it tweens the object back to its rest spot. Touching it snaps the object in place and
 * locks all further input. If the object in ElectrodeAfterPick2 already sits on its own target,
 * the drop chains Machine slide → ShowXrayAnim → ShowXrayPointer → RemoveMachine → onComplete,
 * while Update fades the background in.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode1 : MonoBehaviour {



    Vector3 screenPoint;

    /// <summary>
    /// World-space gap between the object and the cursor at press time, re-added on every drag
    /// frame so the object keeps its grip point instead of jumping to the cursor.
    /// </summary>
    Vector3 offset;
    public GameObject Pointer;
    public GameObject ElectrodeAfterPick2;
    public GameObject Background;
    public GameObject Machine;
    public GameObject Xray;
    public GameObject XrayPointer;
    public GameObject Bottle;
    public GameObject Picker;
    public GameObject Cotton;
    public GameObject ToolParticle;
    /// <summary>
    /// isDrag becomes true once the object has snapped onto Pointer and then blocks press, release
    /// and drag; isMachine starts the background fade in Update.
    /// </summary>
    bool isDrag, isMachine;
    void OnMouseDown()
    {
        if (!isDrag)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // This object's target spot; DragElectrode2 tests ElectrodeAfterPick2 against exactly
            // these coordinates.
            Pointer.transform.position = new Vector3(-1.02f, 0.6f, 0);
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            Pointer.SetActive(true);
        }
    }

    private void OnMouseUp()
    {
        if (!isDrag)
        {
            // Released short of the target: slide back to the rest spot (-0.9, -3.67) in 0.3 s and
            // resume the idle ScaleTo.
            iTween.MoveTo(this.gameObject, iTween.Hash("x", -0.9f, "y", -3.67f, "time", 0.3f));
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    public void ShowXrayAnim()
    {
        Xray.SetActive(true);
        Invoke("ShowXrayPointer", 1f);
    }

    public void ShowXrayPointer()
    {
        XrayPointer.SetActive(true);
        // Pulses XrayPointer between its current scale and 0.7 in a ping-pong loop, naming
        // RemoveMachine on this object as the completion callback.
        iTween.ScaleTo(XrayPointer, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "oncompleteTarget", this.gameObject, "oncomplete", "RemoveMachine"));
    }
    public void RemoveMachine()
    {
        // Machine was already sent to x -0.3 when the drop happened, so if nothing has moved it
        // since, this tween acts as a 2 s pause before onComplete.
        iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompleteTarget", this.gameObject, "oncomplete", "onComplete"));
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        transform.position = cursorPosition;

        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            // Snap exactly onto the target rather than leaving the object wherever the cursor
            // touched it.
            this.gameObject.transform.position = Pointer.transform.position;

            // The coordinates must match exactly the spot DragElectrode2 uses (0.82, 0.89). The
            // sequence therefore starts only if ElectrodeAfterPick2 is already placed there.
            // Otherwise this drop just locks in place.
            if (ElectrodeAfterPick2.transform.position.x == .82f)
            {
                if (ElectrodeAfterPick2.transform.position.y == .89f)
                {
                    iTween.MoveTo(Machine, iTween.Hash("x", -0.3f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompleteTarget", this.gameObject, "oncomplete", "ShowXrayAnim"));
                    isMachine = true;
                }
            }
            // Set after the snap so the next OnMouseUp skips the return tween.
            isDrag = true;
        }
    }

    void Update()
    {
        if (isMachine)
        {
            if (Background.GetComponent<tk2dSprite>().color.a < 1)
            {
                // Adds 0.01 alpha per frame and forces the colour to white. Starting from alpha 0,
                // full opacity takes about 100 frames. It stops once alpha reaches 1.
                Background.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Background.GetComponent<tk2dSprite>().color.a + 0.01f);
            }
        }
    }

    void onComplete()
    {
        // Turning the object off and on again makes its on-enable behaviour run anew.
        ToolParticle.SetActive(false);
        ToolParticle.SetActive(true);
        Background.SetActive(false);
        // Machine, this object and ElectrodeAfterPick2 slide to x -8 while Bottle, Picker and
        // Cotton slide to their own x positions, all over 1 s.
        iTween.MoveTo(Machine, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(ElectrodeAfterPick2, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Bottle, iTween.Hash("x", -2.09f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Picker, iTween.Hash("x", 1.66f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Cotton, iTween.Hash("x", -0.33f, "time", 1f, "easetype", iTween.EaseType.linear));
        // Removing only this component stops further mouse and Update handling while the object
        // keeps moving under iTween.
        Destroy(gameObject.GetComponent<DragElectrode1>());
    }
}
