/*
 * Drives one drawing step. A press moves Pointer onto Lines, shows this tool and handpointer, and
 * swaps button for its first child. Dragging until this object's first child overlaps Pointer
 * locks input and plays a three-second stroke in which the tool moves down while Lines scales up.
 * iTween then calls onComplete, which replays StarParticle, parks the tool and slides both
 * Buttons, and half a second later onDone activates NextTool, moves the buttons again and retires
 * this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider))]
public class DragMarker : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject Lines;
    public GameObject NextTool;
    public GameObject StarParticle;
    public GameObject button;
    public GameObject nextButton;
    public GameObject Buttons;
    public GameObject handpointer;

    /// <summary>
    /// Set on the hit and never cleared, so later presses do nothing.
    /// </summary>
    private bool isCollide;
    private bool IsDrag;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            IsDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            // Pointer is moved to Lines' position on every press, before the overlap test in
            // OnMouseDrag uses it.
            Pointer.transform.position = Lines.transform.position;
            iTween.ScaleTo(gameObject, new Vector3(1f, 1f, 1f), 0.2f);
            Pointer.SetActive(true);

            gameObject.GetComponent<MeshRenderer>().enabled = true;
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;

            handpointer.SetActive(true);
        }

    }
    void OnMouseUp()
    {
        // This check is keyed on IsDrag rather than isCollide, so a release after the hit leaves
        // the three-second stroke running.
        if (!IsDrag)
        {
            iTween.RotateTo(gameObject, new Vector3(0, 0, -42.78f), 0.2f);
            iTween.MoveTo(gameObject, new Vector3(-3.03f, 0.735f, 0), 0.2f);

            Pointer.SetActive(false);

            gameObject.GetComponent<MeshRenderer>().enabled = false;
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;

            handpointer.SetActive(false);
        }
    }
    void OnMouseDrag()
    {
        if (IsDrag)
        {
            return;
        }
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePoint) + offset;
        transform.position = pos;

        // The test uses the first child's box, not this object's own collider.
        if (gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            IsDrag = true;
            isCollide = true;

            handpointer.SetActive(false);
            Pointer.SetActive(false);
            iTween.RotateTo(gameObject, new Vector3(0, 0, -75f), 0f);
            gameObject.transform.position = new Vector3(0.94f, 1.89f, 0);
            iTween.MoveTo(gameObject, iTween.Hash("y", -2.33f, "time", 3f, "easetype", iTween.EaseType.linear));
            // iTween invokes onComplete on this object when Lines reaches full scale, three
            // seconds after the hit.
            iTween.ScaleTo(Lines, iTween.Hash("x", 1f, "y", 1f, "time", 3f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
    }

    void onComplete()
    {
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, new Vector3(-3.85f, -1.78f, 0), 0.2f);
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        nextButton.GetComponent<ScaleTo>().enabled = true;
        gameObject.GetComponent<MeshRenderer>().enabled = false;

        iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Both buttons first go to the same x, and onDone then separates them to -6.84 and -3.96.
        iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("onDone", 0.5f);
    }

    public void onDone()
    {
        NextTool.SetActive(true);
        iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", -6.84f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Deactivating stops rendering and mouse events at once, while the component itself is
        // removed at the end of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject.GetComponent<DragMarker>());
    }
}
