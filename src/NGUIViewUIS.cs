/*
 * Lets UIStretch resize this object but keeps its scale uniform. While a stretch style is set,
 * each frame queues delayedUpdate about 0.1 seconds later. A non-uniform scale turns stretching
 * off and copies x into y and z. A later change of screen size turns stretching back on and
 * records the new size.
 */
using UnityEngine;
//自由浮点

public class NGUIViewUIS : MonoBehaviour
{
    UIStretch mUIStretch;
    Vector3 scale;
    float currentValue;
    Vector2 currentSize;
    // Use this for initialization
    void Start()
    {
        mUIStretch = this.GetComponent<UIStretch>();
        currentSize.x =  Screen.width;
        currentSize.y =  Screen.height;

    }

    // Update is called once per frame
    void Update()
    {
        if (mUIStretch.style != UIStretch.Style.None)
        {
            // A call is queued on every frame, so several delayed calls are usually pending at
            // once.
            this.Invoke("delayedUpdate", Time.deltaTime + 0.1f);
        }
    }

    bool IsScaleNonUniform()
    {
        if (scale.x != scale.y || scale.x != scale.z || scale.y != scale.z)
        {
            return true;
        }
        return false;
    }

    //延时帧加载  
    void delayedUpdate()
    {
        scale = this.transform.localScale;
        if (IsScaleNonUniform())
        {
            //开始状态
            Debug.Log(true);
            mUIStretch.enabled = false;
            scale.z = scale.x;
            scale.y = scale.x;
            this.transform.localScale= scale;
        }
        else
        {
            if (currentSize.x != Screen.width || currentSize.y !=  Screen.height)
            {
                Debug.Log(false);
                mUIStretch.enabled = true;
                currentSize.x =  Screen.width;
                currentSize.y =  Screen.height;
            }
        }
    }
}
