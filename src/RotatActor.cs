/*
 * StartAni(true) resets the scale to initScal and grows x by scalPlus each frame until it reaches
 * finalScal. StartAni(false) shrinks x until it reaches zero and then deactivates the object.
 */
using UnityEngine;

public class RotatActor : MonoBehaviour
{
    public Vector3 scalPlus = new Vector3(0.05f, 0, 0), initScal = new Vector3(-0.4f, 1, 1), finalScal = Vector3.one;
    bool opening;
    bool closing;
    // Update is called once per frame
    void Update()
    {
        //left and right
        if (opening)
        {
            // The end test runs before the step, so the scale snaps to finalScal on the frame
            // after x passes it; from -0.4 in steps of 0.05 that crossing takes about 28 frames.
            if (this.transform.localScale.x >= finalScal.x)
            {
                this.transform.localScale = finalScal;
                opening = false;
            }
        }
        else if (closing)
        {
            if (this.transform.localScale.x <= 0)
            {
                closing = false;
                this.gameObject.SetActiveRecursively(false);
            }
        }
        //apply the changes
        if (opening)
        {
            this.transform.localScale += scalPlus;
        }
        else if (closing)
        {
            this.transform.localScale -= scalPlus;
        }
    }

    public void StartAni(bool isStart)
    {
        if (isStart)
        {
            ResetActor(); 
            opening = true;
            closing = false;
        }
        else
        {
            opening = false;
            closing = true;
        }
    }

    void ResetActor()
    {
        this.transform.localScale = initScal;
    }
}
