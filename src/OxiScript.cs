/*
 * A single click runs a timed sequence. OnMask hides this object and disables its collider so it
 * cannot be clicked again, then shows OxiScreen children 0 and 2. After 3 s, AfterMask restarts
 * EyeBlinking, shows Baloons and PopUp, hides Steam, replays StarParticles and slides OxiScreen
 * off to x -8. One second later, DestroyObject destroys OxiMask and OxiScreen.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OxiScript : MonoBehaviour
{
    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject Baloons;
    public GameObject PopUp;
    public GameObject EyeBlinking;
    public GameObject NextButton;
    public GameObject Steam;
    Vector3 screenPoint;
    public GameObject StarParticles;
    public GameObject button;
    Vector3 offset;
    void Start() { }

    void Update() { }

    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
        OnMask();
    }
    public void OnMask()
    {
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        // With the collider off, OnMouseDown no longer fires, so the sequence cannot restart.
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(true);
        Invoke("AfterMask", 3f);
    }
    public void DestroyObject()
    {
        Destroy(OxiMask);
        Destroy(OxiScreen);
    }
    public void AfterMask()
    {
        EyeBlinking.GetComponent<Animator>().enabled = true;
        Baloons.SetActive(true);
        PopUp.SetActive(true);
       
        Steam.SetActive(false);
        StarParticles.SetActive(false);
        // Off then on restarts the particle effect.
        StarParticles.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(false);
        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(this.gameObject, new Vector3(-4.01f, -2.98f, 0f), 0.2f);
        OxiMask.GetComponent<MeshRenderer>().enabled = false;
        button.transform.GetChild(0).gameObject.SetActive(false);
        button.GetComponent<MeshRenderer>().enabled = true;
        // The one-second delay matches the OxiScreen tween, so the slide finishes before the
        // object is destroyed.
        Invoke("DestroyObject", 1f);
    }
}
