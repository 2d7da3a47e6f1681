/*
 * Drags an object onto the pointer, then counts from 0 to 100 on a child text mesh before enabling
 * StethoScop. Press and release show and hide child 2, the pointer and the button highlight. A
 * release before a hit returns the object to (-4.11, 0.15). A hit between this object's own
 * collider and the pointer's sets both lock flags, places the object and starts ShowAnim. ShowAnim
 * reschedules itself through Invoke until the count is done, then onComplete shows StarParticle
 * and StethoScop, removes this component and deactivates the object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragThermometer : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject Pointer;
    public GameObject StethoScop;
    public GameObject StarParticle;
    public GameObject button;
    public GameObject nextButton;
    private bool isDrag;
    private bool iscollide;
    /// <summary>
    /// Value shown on the child text mesh; it is displayed first and incremented afterwards.
    /// </summary>
    private int count;
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            Pointer.SetActive(true);
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            // The mesh is enabled here and disabled again two lines down, so it ends hidden.
            gameObject.GetComponent<MeshRenderer>().enabled = true;
            iTween.MoveTo(gameObject, new Vector3(-4.11f, 0.15f, 0f), 0.2f);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            Pointer.SetActive(false);
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Tests this object's own collider against the pointer's.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            Pointer.SetActive(false);
            this.gameObject.transform.position = new Vector3(0.55f, 0.98f, 0f);
            ShowAnim();
        }

    }
    public void ShowAnim()
    {
        this.GetComponent<AudioSource>().enabled = true;
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // The first call shows 0. The call that shows 100 raises count to 101 and schedules
        // onComplete. That makes 101 calls at 0.05 s apart, about 5 s, plus the 0.5 s wait.
        gameObject.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = count.ToString();
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        count++;
        if (count == 101)
        {
            Invoke("onComplete", 0.5f);
        }
        else
        {
            Invoke("ShowAnim", 0.05f);
        }
    }

    void onComplete()
    {
        this.GetComponent<AudioSource>().enabled = false;
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        StarParticle.SetActive(true);
        StethoScop.SetActive(true);
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        nextButton.GetComponent<ScaleTo>().enabled = true;
        iTween.MoveTo(gameObject, new Vector3(-4.11f, 0.15f, 0f), 0.2f);
        // The component is destroyed at the end of the frame, and the object is deactivated right
        // after.
        Destroy(gameObject.GetComponent<DragThermometer>());
        this.gameObject.SetActive(false);
    }
}
