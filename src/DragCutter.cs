/*
 * Walks the cutter along the children of Pointers one at a time, with count naming the current
 * target. A press reveals Lines and the target and swaps button for its first child. Dragging this
 * box onto the target's box locks input, shows CutterAnim there and schedules openDrag, which
 * either advances to the next target or, after the last one, slides Tray in and runs onComplete.
 * From there onDone leads to RemoveTray, which destroys Ribs and this tool.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider))]
public class DragCutter : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointers;
    public GameObject Lines;
    public GameObject CutterAnim;
    public GameObject Tray;
    public GameObject Ribs;
    public GameObject NextButton;
    public GameObject button;
    public GameObject NextTool;
    public GameObject StarParticles;

    /// <summary>
    /// Blocks press and release handling from a hit until openDrag moves on.
    /// </summary>
    private bool isDone;
    private bool isDrag;

    /// <summary>
    /// Indexes Pointers' children; openDrag increments it only while it is below the last index, so
    /// it stays in range.
    /// </summary>
    private int count;

    void OnMouseDown()
    {
        if (!isDone)
        {
            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            Lines.SetActive(true);
            Pointers.SetActive(true);
            Pointers.transform.GetChild(count).gameObject.SetActive(true);

            gameObject.GetComponent<MeshRenderer>().enabled = true;

            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            // An early release tweens the cutter back to its fixed start over 0.2 seconds and
            // restores the button's own look.
            iTween.MoveTo(gameObject, new Vector3(-4.1f, -0.04f, 0), 0.2f);

            gameObject.GetComponent<MeshRenderer>().enabled = false;

            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
        {
            return;
        }
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePoint) + offset;
        transform.position = pos;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointers.transform.GetChild(count).GetComponent<BoxCollider>().bounds))
        {
            Pointers.transform.GetChild(count).gameObject.SetActive(false);
            gameObject.GetComponent<MeshRenderer>().enabled = false;

            isDone = true;
            isDrag = true;
            CutterAnim.SetActive(true);
            // CutterAnim's placement depends on the target. Indices 0 and 6 use a 90 degree turn
            // and fixed spots, and any other index sits unrotated half a unit below its pointer: a
            // pointer at (1.2, 0.3) puts it at (1.2, -0.2).
            if (count == 6)
            {
                CutterAnim.transform.localRotation = Quaternion.Euler(0f,0f,90f);
                CutterAnim.transform.position = new Vector3(.59f, -2.39f, 0f);
            }
            else if(count == 0)
            {
                CutterAnim.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
                CutterAnim.transform.position = new Vector3(.59f, 2.07f, 0f);
            }
            else
            {
                CutterAnim.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                CutterAnim.transform.position = new Vector3(Pointers.transform.GetChild(count).transform.position.x, Pointers.transform.GetChild(count).transform.position.y - 0.5f, 0);
            }

            Invoke("openDrag", 1.5f);
        }
    }

    public void openDrag()
    {
        // With five children, a hit on index 4 completes the sequence, and any earlier hit
        // advances count by one.
        if(count == Pointers.transform.childCount - 1)
        {
            iTween.MoveTo(Tray, iTween.Hash("x", -1.69f, "time", 1f, "easetype", iTween.EaseType.linear));
            onComplete();
        }
        else
        {
            count = count + 1;
            CutterAnim.SetActive(false);
            // Clearing isDone allows the next press, but isDrag stays true until that press resets
            // it, so dragging on without pressing again does nothing.
            isDone = false;
            iTween.MoveTo(gameObject, new Vector3(-4.1f, -0.04f, 0), 0.2f);

            gameObject.GetComponent<MeshRenderer>().enabled = false;

            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
        }

    }

    void onComplete()
    {
        // Turning the object off before turning it on re-enables it even when it is already
        // active.
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        CutterAnim.SetActive(false);
        iTween.MoveTo(gameObject, new Vector3(-4.1f, -0.04f, 0), 0.2f);

        gameObject.GetComponent<MeshRenderer>().enabled = false;

        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;

        // Unlike the other reset paths, this one does not restart button's ScaleTo.
        Invoke("onDone", 1f);
    }

    public void RemoveTray()
    {
        // Moves button 8.25 units left of wherever it currently is, rather than to a fixed x.
        iTween.MoveTo(button, iTween.Hash("x", button.transform.position.x - 8.25f, "time", 1f, "easetype", iTween.EaseType.linear));
        Destroy(Ribs);
        Tray.transform.GetChild(0).gameObject.SetActive(true);
        iTween.MoveTo(Tray, iTween.Hash("x", -10f, "time", 1f, "easetype", iTween.EaseType.linear));

        Destroy(gameObject);

    }


    public void onDone()
    {
        Lines.SetActive(false);

        iTween.MoveTo(Ribs, iTween.Hash("x", Tray.transform.position.x, "y", Tray.transform.position.y + 1f, "time", 1f,
            "easetype", iTween.EaseType.linear));

        // iTween calls RemoveTray on this object when the one-second scale ends, so Ribs are
        // destroyed only after they have shrunk toward Tray.
        iTween.ScaleTo(Ribs, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "RemoveTray"));

        iTween.MoveTo(NextButton, iTween.Hash("x", -4.086f, "time", 1f, "easetype", iTween.EaseType.linear));
        NextButton.GetComponent<ScaleTo>().enabled = true;

        NextTool.SetActive(true);
    }
}
