/*
 * Runs a single drag step. A press shows this object and SteelPointer and swaps the first Buttons
 * child for its own first child, and an early release reverses those changes and puts the object
 * back at a fixed position and angle. Dragging until this box overlaps SteelPointer's enabled box
 * completes the step: SadMouth and StarParticles appear, the AudioSource is enabled and the
 * buttons slide. Half a second later OnDone hides SadMouth and activates Nexttool.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckUpLeaf : MonoBehaviour
{
    public GameObject SadMouth;
    public GameObject Nexttool;
    public GameObject Buttons;

    public GameObject StarParticles;
    public GameObject SteelPointer;

    private Vector3 ScreenPoint;
    private Vector3 Offset;

    /// <summary>
    /// Set once the overlap succeeds; after that the press and release handlers do nothing.
    /// </summary>
    public bool IsDone;
    private int count;

    private bool isDragging;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (!IsDone)
        {
            Buttons.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
            Buttons.transform.GetChild(0).gameObject.GetComponent<ScaleTo>().enabled = false;
            Buttons.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);

            gameObject.GetComponent<MeshRenderer>().enabled = true;



            SteelPointer.SetActive(true);
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The grab offset between the object and the pointer's world point is added back in
            // OnMouseDrag, so the object does not jump to the cursor.
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        }
    }

    void OnMouseUp()
    {
        if (!IsDone)
        {
            Buttons.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
            Buttons.transform.GetChild(0).gameObject.GetComponent<ScaleTo>().enabled = true;
            Buttons.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);

            gameObject.GetComponent<MeshRenderer>().enabled = false;


            SteelPointer.SetActive(false);
            iTween.RotateTo(gameObject, iTween.Hash("z", 35.49f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            transform.position = new Vector3(-3.988f, -0.06f);
        }
    }

    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePoint) + Offset;
        transform.position = pos;

        // Both conditions are required, so an overlap while SteelPointer's collider is disabled
        // does not count.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(SteelPointer.GetComponent<BoxCollider>().bounds) && SteelPointer.GetComponent<BoxCollider>().enabled)
        {
            SadMouth.SetActive(true);
            gameObject.GetComponent<AudioSource>().enabled = true;

            SteelPointer.SetActive(false);
            IsDone = true;
            isDragging = true;
            gameObject.transform.position = new Vector3(1f, 1.23f, 0f);
            iTween.RotateTo(gameObject, iTween.Hash("z", -7.13f, "time", 0.1f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(gameObject, iTween.Hash("x", 0.6f, "y", 0.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StarParticles.SetActive(true);
            // Removing the collider stops further mouse events on this object, so the finished
            // pose set above stays in place.
            Destroy(gameObject.GetComponent<BoxCollider>());


            iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Because OnMouseUp now skips its body, the first button keeps the hidden mesh and
            // shown child from the press, while only the second button's ScaleTo is restarted.
            Buttons.transform.GetChild(1).gameObject.GetComponent<ScaleTo>().enabled = true;


            Invoke("OnDone", 0.5f);
        }
    }

    public void OnDone()
    {
        SadMouth.SetActive(false);
        Nexttool.SetActive(true);
    }
}
