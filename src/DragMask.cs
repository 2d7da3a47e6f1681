/*
 * Drags an object onto a fixed spot so that it snaps into place and starts the next object moving.
 * A press shows a pointer at fixed coordinates, shows this mesh and highlights the button. A
 * release before a hit returns the object to (-4.01, -2.98). During the drag, an overlap between
 * MaskCollider's bounds and the pointer's locks input through isDrag and iscollide. The overlap
 * also freezes EyeBlinking, places the object and shows Steam, then calls onComplete to replay
 * StarParticle and slide OxyMachine to x -1.76.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject MaskCollider;
    public GameObject OxyMachine;
    public GameObject StarParticle;
    public GameObject EyeBlinking;
    public GameObject Pointer;
    public GameObject Steam;
    public GameObject button;
    private bool isDrag;
    private bool iscollide;


    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            // The pointer is placed at hard-coded world coordinates, so moving the target in the
            // scene means changing these numbers.
            Pointer.transform.position = new Vector3(1.69f, 0.62f, 0);
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            Pointer.SetActive(true);

            gameObject.GetComponent<MeshRenderer>().enabled = true;
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = false;
        }
    }
    void OnMouseUp()
    {
        if (!iscollide)
        {
            iTween.MoveTo(gameObject, new Vector3(-4.01f, -2.98f, 0f), 0.2f);
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Overlap test uses MaskCollider's box rather than this object's collider.
        if (MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            // Disabling the Animator freezes EyeBlinking, and its mesh is forced visible.
            EyeBlinking.GetComponent<Animator>().enabled = false;
            EyeBlinking.GetComponent<MeshRenderer>().enabled = true;
            isDrag = true;
            iscollide = true;
            Pointer.SetActive(false);
            Debug.Log("collide");
            // Snaps to a fixed position and a smaller scale rather than tweening.
            this.gameObject.transform.position = new Vector3(1.77f, -0.12f, 0);
            this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0);
            Steam.SetActive(true);
            onComplete();
        }
    }

    void onComplete()
    {
        // Off then on restarts the particle effect even if it was already playing.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(OxyMachine, iTween.Hash("x", -1.76f, "time", 1.0f, "easetype", iTween.EaseType.linear));
    }
}
