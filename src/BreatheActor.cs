using UnityEngine;

public class BreatheActor : MonoBehaviour
{
    public BreatheMode breatheMode;
    public Vector3 scalPlus = new Vector3(-0.8f, 1f, 0f);
    public float maxHeight = 0.4f, minHeight = 0.3f;
    private Vector3 initScal;
    private bool growing;

    void Start()
    {
        initScal = this.transform.localScale;
    }

    void Update()
    {
        #region 左右呼吸
        // Scale grows while growing is set and shrinks otherwise, on every axis of scalPlus.
        if (growing)
        {
            this.transform.localScale += scalPlus * Time.deltaTime;
        }
        else
        {
            this.transform.localScale -= scalPlus * Time.deltaTime;
        }

        if (breatheMode == BreatheMode.LEFT_AND_RIGHT)
        {
        }
        #endregion
        #region 上下呼吸
        else if (breatheMode == BreatheMode.UP_AND_DOWN)
        {
            // growing flips at initScal.y + maxHeight and initScal.y - minHeight; with defaults and
            // an initial y of 1, y swings between 0.7 and 1.4, shrinking first.
            if (this.transform.localScale.y >= initScal.y + maxHeight)
            {
                growing = false;
            }
            else if (this.transform.localScale.y <= initScal.y - minHeight)
            {
                growing = true;
            }
        }
        #endregion
    }
}
