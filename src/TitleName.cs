/*
 * Two seconds after the object's Start, this calls PlayAnimation.ChangeAct(0), and it repeats the
 * call on every fixed step after that.
 */
using UnityEngine;

public class TitleName : MonoBehaviour
{
	private float stateTime;

    void Start()
    {
        stateTime = Time.timeSinceLevelLoad;
    }

    void FixedUpdate()
    {
        if(Time.timeSinceLevelLoad - stateTime >= 2f)
        {
            gameObject.GetComponent<PlayAnimation>().ChangeAct(0);
        }
    }
}
