/*
 * Moves this object up in its own space at upSpeed units per second. It destroys the object once
 * interval seconds have passed since Start or the last initUpValue.
 */
using UnityEngine;

public class UpValue : MonoBehaviour {
Vector3 pos;
public float upSpeed;
 public float interval;
float time;
public bool isTest;
// Use this for initialization
    void Start()
    {
        time = Time.time;
        if (isTest)
        {
            initUpValue(transform.position);
        }
    }	
// Update is called once per frame
    void Update()
    {
        if (time + interval < Time.time)
        {
            Destroy(gameObject);
        }
        else
        {
            transform.Translate(Vector3.up * Time.deltaTime * upSpeed);
        }
    }

    /// <summary>
    /// v is added to the current position, so it is an offset, not a target. The lifetime clock
    /// restarts here.
    /// </summary>
    public void initUpValue(Vector3 v)
    {
        v.x += transform.position.x;
        v.y += transform.position.y;
        v.z += transform.position.z;
        transform.position = v;
        time = Time.time;
    }
}
