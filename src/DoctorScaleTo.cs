/*
 * Pulses the object's scale each frame. Both axes shrink by Speed until y reaches ScaleDown, then
 * grow until x reaches ScaleUp, and the cycle repeats; z is forced to 0.
 */
using UnityEngine;

public class DoctorScaleTo : MonoBehaviour
{
    private bool isScaleOut;
    public float ScaleUp;
    public float ScaleDown;

    private bool isScalein = true;

    public float Speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isScalein)
        {
            // The step is per frame, so with Speed 0.01, going from 1 down to a ScaleDown of 0.9
            // takes about ten frames at any frame rate.
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - Speed , gameObject.transform.localScale.y - Speed , 0);
            if (gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }

        if (isScaleOut)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + Speed  , gameObject.transform.localScale.y + Speed , 0);
            if (gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }
    }
}
