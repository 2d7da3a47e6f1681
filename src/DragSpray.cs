/*
 * Handles a drag in which holding SprayAfterPick over SprayEffect gradually raises SprayEffect's
 * alpha and a progress bar. A press hides this mesh and shows SprayAfterPick, pbar and a pointer
 * at SprayEffect. A release returns the object to one of two rest spots chosen by isStitching.
 * When alpha reaches 1, onComplete activates Injection and ends one of two ways. Without
 * isStitching it slides Buttons child 1 out and calls onDone after 0.5 s. With isStitching it
 * enables fadingoutobj and deactivates at once. Input ends only when this object goes inactive.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSpray : MonoBehaviour
{
    public GameObject SadMouth;
    public GameObject NextTool;
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject SprayEffect;
    public GameObject SprayAfterPick;
    public GameObject Injection;
    public GameObject Pointer;
    public GameObject StarParticle;
    public GameObject button;
    public GameObject nextButton;
    public GameObject Buttons;
    public GameObject pbar;
    /// <summary>
    /// Chooses the rest positions, whether SadMouth is shown and which ending onComplete takes.
    /// </summary>
    public bool isStitching;
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));

        gameObject.GetComponent<MeshRenderer>().enabled = false;
        SprayAfterPick.SetActive(true);
        Pointer.transform.position = SprayEffect.transform.position;
        Pointer.SetActive(true);
        button.transform.GetChild(0).gameObject.SetActive(true);
        button.GetComponent<MeshRenderer>().enabled = false;
        button.GetComponent<ScaleTo>().enabled = false;
        pbar.SetActive(true);

    }
    void OnMouseUp()
    {
        if (!isStitching)
        {
            iTween.MoveTo(gameObject, new Vector3(-4.09f, -0.03f, 0f), 0.2f);
        }
        else
        {
            iTween.MoveTo(gameObject, new Vector3(-4.01f, -0.92f, 0f), 0.2f);
        }
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        button.GetComponent<ScaleTo>().enabled = true;
        SprayAfterPick.SetActive(false);
        Pointer.SetActive(false);

    }
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Uses SprayAfterPick's collider, not this object's. Off the target, the pointer is shown
        // again so the player sees where to aim.
        if (SprayAfterPick.GetComponent<BoxCollider>().bounds.Intersects(SprayEffect.GetComponent<BoxCollider>().bounds))
        {
            if (!isStitching)
            {
                SadMouth.SetActive(true);
            }
            Pointer.SetActive(false);
            // Each overlapping drag frame adds 0.01, so from alpha 0 about 100 frames are needed.
            // The bar's child y scale grows by the same step each frame.
            if (SprayEffect.GetComponent<tk2dSprite>().color.a < 1)
            {
                pbar.transform.GetChild(0).transform.localScale = new Vector3(1, pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 0f);
                SprayEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, SprayEffect.GetComponent<tk2dSprite>().color.a + 0.01f);
            }
            else
            {
                // Reached on every drag frame once alpha is 1 or more, until onComplete
                // deactivates the object.
                pbar.SetActive(false);
                onComplete();
            }
        }
        else
            Pointer.SetActive(true);
    }

    void onComplete()
    {
        Pointer.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        SprayAfterPick.SetActive(false);
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        SprayAfterPick.GetComponent<AudioSource>().enabled = false;
        if (!isStitching)
        {
            iTween.MoveTo(gameObject, new Vector3(-4.09f, -1.92f, 0f), 0.2f);
            SadMouth.SetActive(false);
        }
        else
        {
            iTween.MoveTo(gameObject, new Vector3(-4.01f, -0.92f, 0f), 0.2f);
        }
        Injection.SetActive(true);
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        // Starts the next button's ScaleTo as a cue that this step is done.
        nextButton.GetComponent<ScaleTo>().enabled = true;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        if (!isStitching)
        {
            iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            // Calls onDone by name after half a second, matching the 0.5 s slide of Buttons child
            // 1.
            Invoke("onDone", 0.5f);
        }
        else
        {
            // In the stitching path the effect fades out and onDone is not scheduled from here.
            SprayEffect.GetComponent<fadingoutobj>().enabled = true;
            this.gameObject.SetActive(false);
        }
    }

    public void onDone()
    {
        if (!isStitching)
        {
            // Brings Buttons child 2 in to x -3.96 and activates NextTool, handing the player the
            // next tool.
            iTween.MoveTo(Buttons.transform.GetChild(2).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            NextTool.SetActive(true);
            this.gameObject.SetActive(false);

        }
        else
        {
            iTween.MoveTo(Buttons.transform.GetChild(4).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(Buttons.transform.GetChild(5).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
            this.gameObject.SetActive(false);
        }

    }
}
