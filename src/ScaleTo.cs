/*
 * Pulses the object's size every frame: x and y shrink by Speed until y reaches ScaleDown, then
 * grow until x reaches ScaleUp, repeating. z is forced to 0, and the step is per frame, not per
 * second.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour
{
    bool isScalein = true;
    bool isScaleOut;
    public float ScaleUp;
    public float ScaleDown;
    public float Speed;

    void Start()
    {

    }
    void Update()
    {
        if (isScalein)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - Speed, gameObject.transform.localScale.y - Speed, 0);
            if (gameObject.transform.localScale.y <= ScaleDown)
            {
                isScalein = false;
                isScaleOut = true;
            }
        }
        // This block also runs in the same frame the shrink phase ends, so that frame adds Speed
        // straight back.
        if (isScaleOut)
        {
            gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x + Speed, gameObject.transform.localScale.y + Speed, 0);
            if (gameObject.transform.localScale.x >= ScaleUp)
            {
                isScalein = true;
                isScaleOut = false;
            }
        }


    }
}
