/*
 * Runs a stitching step: each drag of this object onto the Pointer reveals the next child of
 * stitches, in child order. count indexes the current stitch. A successful drop locks input, plays
 * a short slide across the stitch, then calls openDrag to reveal that stitch and advance count, or
 * onComplete after the last one. onComplete reveals the final stitch, restarts StarParticle,
 * slides things away, and NextTool hands over to Tongs.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragNeedle : MonoBehaviour {
    /// <summary>
    /// Index of the stitches child being worked on. It is used in OnMouseDown, OnMouseDrag,
    /// openDrag and onComplete, and only openDrag increments it. stitches needs at least one child,
    /// since a press calls GetChild(count).
    /// </summary>
    int count;


    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Tongs;
    public GameObject button;
    public GameObject Pointer;
    public GameObject stitches;
    public GameObject NextButton;
    public GameObject StarParticle;
    /// <summary>
    /// isCollide blocks new presses until openDrag clears it. isDrag stays true after a drop until
    /// the next press, so a release right after a drop skips the return tween.
    /// </summary>
    bool isDrag, isCollide;
    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // The target follows the current stitch, so each press aims at the next one.
            Pointer.transform.position = stitches.transform.GetChild(count).transform.position;
            Pointer.SetActive(true);
            this.gameObject.GetComponent<MeshRenderer>().enabled = true;
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;
            // Tilts the object to -70.68° on Z while held; release or openDrag rotates it back to
            // 0.
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, -70.68f), 0.2f);
        }
    }

    private void OnMouseUp()
    {
        if (!isDrag)
        {
            iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 0.2f);
            // Released short of the target: untilt, return to (-4.21, 0.18), and swap the button's
            // child back for its own renderer.
            iTween.MoveTo(this.gameObject, new Vector3(-4.21f, 0.18f, 0), 0.2f);
            Pointer.SetActive(false);
            this.gameObject.GetComponent<Animator>().enabled = false;
            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
        }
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
            Pointer.SetActive(false);
            isDrag = true;
            isCollide = true;
            // Snap to the stitch, shift 0.2 left, then tween 0.5 right over 1 s. For a stitch at x
            // 1.0, the object starts at 0.8 and ends at 1.3.
            this.gameObject.transform.position = stitches.transform.GetChild(count).transform.position;
            gameObject.transform.position = new Vector3(gameObject.transform.position.x - .2f, gameObject.transform.position.y, gameObject.transform.position.z);
            iTween.MoveTo(this.gameObject, iTween.Hash("x", gameObject.transform.position.x + 0.5f, "y", gameObject.transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
            // Every stitch but the last goes to openDrag. With 3 children, counts 0 and 1 call
            // openDrag and count 2 calls onComplete.
            if (count < (stitches.transform.childCount - 1))
                Invoke("openDrag", 1f);
            else
                Invoke("onComplete", 1f);
        }
    }

    public void openDrag()
    {
        // Reveals the stitch just completed before count moves on.
        this.stitches.transform.GetChild(count).gameObject.SetActive(true);
        iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 0.2f);
        // Resting spot here is (-4.21, 1.39), different from the (-4.21, 0.18) used by OnMouseUp.
        iTween.MoveTo(this.gameObject, new Vector3(-4.21f, 1.39f, 0), 0.2f);
        Pointer.SetActive(false);
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        button.GetComponent<ScaleTo>().enabled = true;
        // Re-enables presses for the next stitch; the increment below must come after the reveal
        // above so it uses the finished stitch's index.
        isCollide = false;
        count++;
    }

    void onComplete()
    {
        // count was not advanced for the last stitch, so this reveals the final child.
        this.stitches.transform.GetChild(count).gameObject.SetActive(true);
        this.gameObject.GetComponent<Animator>().enabled = false;
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        StarParticle.SetActive(false);
        // Off then on so the particle object's on-enable behaviour runs again.
        StarParticle.SetActive(true);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", -8f, "time", .5f, "easetype", iTween.EaseType.linear));
        // Relative slide: the button moves 8.25 left of wherever it is now.
        iTween.MoveTo(button, iTween.Hash("x", button.transform.position.x - 8.25f, "time", 1f, "easetype", iTween.EaseType.linear));
        Invoke("NextTool", 1f);
    }

    public void NextTool()
    {
        iTween.MoveTo(NextButton, iTween.Hash("x", -4.086f, "time", 1f, "easetype", iTween.EaseType.linear));
        NextButton.GetComponent<ScaleTo>().enabled = true;
        Tongs.SetActive(true);
        // Deactivating this object ends its role once Tongs is active.
        this.gameObject.SetActive(false);
    }

}
