/*
 * Lets the player drag this object onto a Pointer target, then plays a short success sequence and
 * brings in the next tool. Press reveals the first child and the Pointer. Release before contact
 * tweens the object back to (3.06, -1.72). Contact locks input and places the object at a fixed
 * spot. A 1 s Invoke chain then runs onComplete and NextTool.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragHeart : MonoBehaviour {



    Vector3 screenPoint;
    public GameObject Nextttool;
    Vector3 offset;
    public GameObject Pointer;
    public GameObject button;
    public GameObject nextbutton;
    public GameObject tray;
    public GameObject pin;
    public GameObject StarParticles;
    /// <summary>
    /// Set on contact with Pointer; afterwards press, release and drag do nothing.
    /// </summary>
    bool isCollide;
    void OnMouseDown()
    {
        if (!isCollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
            // The first child is shown only while held; OnMouseUp hides it again.
            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            Pointer.transform.position = new Vector3(1.33f, 1.69f, 0);
            Pointer.SetActive(true);
        }
    }

    private void OnMouseUp()
    {
        if (!isCollide)
        {
            iTween.MoveTo(this.gameObject, new Vector3(3.06f, -1.72f, 0), 0.2f);
            this.gameObject.GetComponent<MeshRenderer>().enabled = true;
            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }

    void OnMouseDrag()
    {
        if (isCollide)
            return;
        var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + offset;

        transform.position = cursorPosition;

        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            Pointer.SetActive(false);
            isCollide = true;
            // The object goes to this fixed position, not to Pointer's position.
            gameObject.transform.position = new Vector3(1.559592f, -0.3712772f, 0);
            // Raises both this sprite and its child to sorting order 1 so they draw in front after
            // placement.
            gameObject.GetComponent<tk2dSprite>().SortingOrder = 1;
            this.gameObject.transform.GetChild(0).GetComponent<tk2dSprite>().SortingOrder = 1;
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.linear));
            // The 1 s delay matches the 1 s ScaleTo, so onComplete runs as the scale-up finishes.
            Invoke("onComplete", 1f);
        }
    }

    void onComplete()
    {
        StarParticles.SetActive(false);
        // Deactivating and reactivating makes its on-enable behaviour run again.
        StarParticles.SetActive(true);
        this.gameObject.GetComponent<Animator>().enabled = true;
        this.gameObject.GetComponent<AudioSource>().enabled = true;
        iTween.MoveTo(tray, iTween.Hash("x", 10f, "time", 1f, "easetype", iTween.EaseType.linear));
        // Offset is relative: a button at x 2 ends at x -6.25.
        iTween.MoveTo(button, iTween.Hash("x", button.transform.position.x - 8.25f, "time", 1f, "easetype", iTween.EaseType.linear));
        // NextTool runs after the 1 s slides started here.
        Invoke("NextTool", 1f);
    }

    public void NextTool()
    {
        // Slides nextbutton to x -4.086, turns on its idle ScaleTo, and activates pin and
        // Nextttool.
        iTween.MoveTo(nextbutton, iTween.Hash("x", -4.086f, "time", 1f, "easetype", iTween.EaseType.linear));
        nextbutton.GetComponent<ScaleTo>().enabled = true;
        pin.SetActive(true);
        Nextttool.SetActive(true);
    }

}
