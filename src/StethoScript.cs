/*
 * Handles dragging this object onto a StethoPoint target to start a short timed check. The check
 * moves StethoMachine in, pulses and plays audio on its first child for 5 s, then brings in
 * BPMachine and the Buttons children. Press shows the target and swaps the button's visuals.
 * Release before contact scales down and returns to (-4.14, -2.95). Contact sets IsDone, which
 * blocks press and release. A chain of Invoke calls then runs ScaleHeart, OnComplete and onDone in
 * order.
 */
using UnityEngine;
using UnityEngine.UI;

public class StethoScript : MonoBehaviour
{

    Vector3 ScreenPoint;
    Vector3 Offset;
    public GameObject BPMachine;
    public GameObject StethoMachine;
    public GameObject StethoPoint;
    public GameObject button;
    public GameObject nextButton;
    public GameObject Buttons;
    public GameObject StarParticle;
    /// <summary>
    /// IsDone guards press and release and isDragging guards drag; both become true together on
    /// contact.
    /// </summary>
    bool IsDone;
    bool isDragging;

    void Start()
    {

    }



    void Update()
    {
       

    }

    private void OnMouseDown()
    {
        if (!IsDone)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            StethoPoint.SetActive(true);
            // Target is activated before it is positioned; OnMouseUp and contact both hide it
            // again.
            StethoPoint.transform.position = new Vector3(2.15f, -0.84f, 0);
            ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            // While held, the button's first child is shown and its own renderer and ScaleTo are
            // off; release and OnComplete undo this.
            button.transform.GetChild(0).gameObject.SetActive(true);
            button.GetComponent<MeshRenderer>().enabled = false;
            this.gameObject.GetComponent<MeshRenderer>().enabled = true;
            button.GetComponent<ScaleTo>().enabled = false;
        }
    }

    private void OnMouseUp()
    {
        if (!IsDone)
        {
            StethoPoint.SetActive(false);

            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Released short of the target: back to scale 0.9 and position (-4.14, -2.95).
            iTween.MoveTo(this.gameObject, new Vector3(-4.14f, -2.95f, 0), 0.2f);
            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            button.transform.GetChild(0).gameObject.SetActive(false);
            button.GetComponent<MeshRenderer>().enabled = true;
            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
            button.GetComponent<ScaleTo>().enabled = true;
        }
    }

    private void OnMouseDrag()
    {
        if (isDragging)
            return;
        var cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint) + Offset;

        transform.position = cursorPosition;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(StethoPoint.GetComponent<BoxCollider>().bounds))
        {
            IsDone = true;
            isDragging = true;
            iTween.MoveTo(StethoMachine, iTween.Hash("x", 3.79f, "time", .8f, "easetype", iTween.EaseType.linear));
            this.gameObject.transform.position = new Vector3(2.07f, -1.8f, 0);
            StethoPoint.SetActive(false);
            // The 0.8 s delay matches StethoMachine's 0.8 s slide, so ScaleHeart starts as it
            // arrives.
            Invoke("ScaleHeart", .8f);
        }
    }

    public void ScaleHeart()
    {
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = true;
        // Endless ping-pong pulse of the child toward scale 0.8, every 0.5 s.
        iTween.ScaleTo(StethoMachine.transform.GetChild(0).gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        // The pulse and audio run for 5 s before OnComplete.
        Invoke("OnComplete", 5f);
    }

    public void OnComplete()
    {
        // Stops the audio turned on in ScaleHeart.
        StethoMachine.transform.GetChild(0).gameObject.GetComponent<AudioSource>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(StethoMachine, iTween.Hash("x", 8f, "time", .8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, new Vector3(-4.14f, -2.95f, 0), 0.2f);
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        nextButton.GetComponent<ScaleTo>().enabled = true;
        // Set directly after the MoveTo above, leaving the object at (-8, -2.6).
        gameObject.transform.position = new Vector3(-8f, -2.6f, 0);
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        BPMachine.SetActive(true);
        // Buttons needs at least four children. Children 0 and 1 slide to x -6.77 now, and onDone
        // slides 2 and 3 after 0.5 s.
        iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("onDone", .5f);
    }

    public void onDone()
    {
        iTween.MoveTo(Buttons.transform.GetChild(2).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Buttons.transform.GetChild(3).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Deactivating this object ends its part after the last buttons start moving.
        gameObject.SetActive(false);
    }

}
