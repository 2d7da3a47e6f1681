/*
 * Lets the player drag this tool until pimpleCollider's box overlaps an active child of pimples. A
 * hit locks input, parks Patient at PillPosition, shows Pill and tweens it away through DropPill
 * and PillFalse, plays DoctorPillAni on Character, and starts OpenDrag, which resets the tool
 * three seconds later. Once count equals the child count, onComplete readies NextTTool and
 * destroys this object. OnMouseDown must run before dragging because it captures the offset
 * OnMouseDrag uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AntDragScript : MonoBehaviour
{
    public GameObject ToolPointer;
    public GameObject NextTTool;
    public GameObject NextTToolPointer;
    public Transform PillPosition;
    public GameObject Patient;
    public GameObject Pill;
    public GameObject Character;

    public GameObject StarPart;

    public GameObject pimpleCollider;
    
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject pimples;
    private int count;
    /// <summary>
    /// When true, OnMouseDrag ignores movement; it is set on a hit and cleared only by the next
    /// OnMouseDown that finds iscollide false.
    /// </summary>
    private bool isDrag;

    /// <summary>
    /// True from a hit until OpenDrag finishes, blocking both press and release handling.
    /// </summary>
    private bool iscollide;

    void OnMouseDown()
    {
        if (!iscollide)
        {
            ToolPointer.SetActive(false);
            isDrag = false;
            pimples.SetActive(true);
            gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // The offset keeps the grab point fixed: an object at (1, 2) with the pointer mapping
            // to (0.5, 1.5) gives (0.5, 0.5), so the object trails the pointer by that amount.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        }
    }
    
    void OnMouseUp()
    {
        if (!iscollide)
        {
            ToolPointer.SetActive(true);

            pimples.SetActive(false);
            gameObject.GetComponent<DoctorScaleTo>().enabled = true;
            // A release without a hit snaps the tool to a fixed world position and restarts its
            // DoctorScaleTo pulse.
            gameObject.transform.position = new Vector3(2.65f, 1.15f, 0);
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

        for(int i=0; i<pimples.transform.childCount; i++)
        {
            if (pimples.transform.GetChild(i).gameObject.activeSelf)
            {
                if (pimpleCollider.GetComponent<BoxCollider>().bounds.Intersects(pimples.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    isDrag = true;
                    iscollide = true;
                    pimples.SetActive(false);
                    gameObject.transform.GetChild(0).gameObject.SetActive(false);

                    Pill.SetActive(true);
                    // Patient's Animator stays off while it sits at PillPosition, and PillFalse
                    // re-enables it about a second later.
                    Patient.GetComponent<Animator>().enabled = false;
                    Patient.transform.position = PillPosition.transform.position;
                    Patient.transform.rotation = PillPosition.transform.rotation;
                    Invoke("DropPill", 0.5f);

                    Character.GetComponent<Animator>().enabled = true;
                    Character.GetComponent<Animator>().Play("DoctorPillAni");

                    count = count + 1;
                    // The hit child is passed along so OpenDrag can hide that exact pimple once
                    // the wait ends.
                    StartCoroutine("OpenDrag", pimples.transform.GetChild(i).gameObject);
                }
            }            
        }
    }

    IEnumerator OpenDrag(GameObject Pimple)
    {
        yield return new WaitForSeconds(3f);
        gameObject.GetComponent<DoctorScaleTo>().enabled = true;
        gameObject.transform.GetChild(1).gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
        Pimple.SetActive(false);
        gameObject.transform.position = new Vector3(-1.65f, -4.33f, 0f);
        iTween.RotateTo(gameObject, new Vector3(0f, 0f, 0f), 0.2f);
       
        iscollide = false;
        // With three children, the third hit raises count to 3, so this check finishes the step.
        if (count == pimples.transform.childCount)
        {
            onComplete();
        }
    }
    public void DropPill()
    {
        // Moves Pill in local space and flattens its y scale to 0 over 0.5 seconds, and PillFalse
        // hides it once that time has passed.
        iTween.MoveTo(Pill, iTween.Hash("x", -0.65f, "y", -0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear, "islocal", true));
        iTween.ScaleTo(Pill, iTween.Hash("x", 0.3f, "y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        Invoke("PillFalse", 0.5f);
    }

    public void PillFalse()
    {
        Patient.GetComponent<Animator>().enabled = true;

        Pill.SetActive(false);
    }

    void onComplete()
    {
        // Both flags are set so that any mouse events arriving before the deferred Destroy do
        // nothing.
        isDrag = true;
        iscollide = true;
        gameObject.GetComponent<DoctorScaleTo>().enabled = false;


        StarPart.SetActive(true);
        NextTToolPointer.SetActive(true);
        NextTTool.GetComponent<BoxCollider>().enabled = true;
        NextTTool.GetComponent<DoctorScaleTo>().enabled = true;

        Destroy(gameObject);
    }
}
