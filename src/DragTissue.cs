/*
 * Drags an object over Blood to wipe it off while a progress bar fills. A press shows this mesh,
 * pbar and a pointer at Blood. A release returns the object to (-4.16, -1.93) and stops the audio
 * whether or not the wipe is finished. Each drag frame overlapping Blood plays the AudioSource and
 * lowers Blood's alpha by 0.01 while growing the bar. Once alpha is at or below 0, isDone lets
 * onComplete run only once. onComplete activates NextTool and slides Buttons children 2 and 3 out.
 * After 0.5 s, onDone brings child 4 in and deactivates this object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragTissue : MonoBehaviour
{

    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Blood;
    public GameObject NextTool;
    public GameObject Pointer;
    public GameObject StarParticle;
    public GameObject button;
    public GameObject nextButton;
    public GameObject Buttons;
    public GameObject pbar;
    /// <summary>
    /// Drag frames keep arriving after alpha hits 0, so this flag stops onComplete from running
    /// twice.
    /// </summary>
    private bool isDone;
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        Pointer.transform.position = Blood.transform.position;
        Pointer.SetActive(true);
        button.transform.GetChild(0).gameObject.SetActive(true);
        button.GetComponent<MeshRenderer>().enabled = false;
        button.GetComponent<ScaleTo>().enabled = false;
        pbar.SetActive(true);
    }
    void OnMouseUp()
    {
        iTween.MoveTo(gameObject, new Vector3(-4.16f, -1.93f, 0f), 0.2f);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        button.GetComponent<ScaleTo>().enabled = true;
        this.GetComponent<AudioSource>().enabled = false;
        Pointer.SetActive(false);

    }
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Off Blood the audio is turned off, so the sound plays only while the object is actually
        // touching it.
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider>().bounds))
        {
            this.GetComponent<AudioSource>().enabled = true;
            Pointer.SetActive(false);
            // From alpha 1, about 100 overlapping drag frames clear it; the bar's child y scale
            // grows by 0.01 on each of those frames.
            if (Blood.GetComponent<tk2dSprite>().color.a > 0)
            {
                pbar.transform.GetChild(0).transform.localScale = new Vector3(1, pbar.transform.GetChild(0).transform.localScale.y + 0.01f, 0f);
                Blood.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Blood.GetComponent<tk2dSprite>().color.a - 0.01f);
            }
            else if (!isDone)
            {
                // Runs only on the first drag frame after alpha reaches 0 or below.
                isDone = true;
                pbar.SetActive(false);
                onComplete();
            }
        }
        else
            this.GetComponent<AudioSource>().enabled = false;
    }

    void onComplete()
    {
        this.GetComponent<AudioSource>().enabled = false;
        Pointer.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(gameObject, new Vector3(-4.16f, -1.93f, 0f), 0.2f);
        NextTool.SetActive(true);
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        nextButton.GetComponent<ScaleTo>().enabled = true;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        iTween.MoveTo(Buttons.transform.GetChild(2).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Buttons.transform.GetChild(3).gameObject, iTween.Hash("x", -6.77f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Calls onDone by name once the 0.5 s slides of children 2 and 3 have finished.
        Invoke("onDone", 0.5f);
    }
    public void onDone()
    {
        iTween.MoveTo(Buttons.transform.GetChild(4).gameObject, iTween.Hash("x", -3.96f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        this.gameObject.SetActive(false);
    }
}
