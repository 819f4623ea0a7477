/*
 * Shows a timeout message once this object has been active for maxConnectionSecond seconds. One
 * second later it restores the normal text, resets the count and hides itself. Other code can
 * restart the count through TimePlus.
 */
using UnityEngine;

public class ConnectionTimeout : MonoBehaviour
{
    private float timePlus = 0;
    public int maxConnectionSecond = 15;

    StaticMessage message;

    void Start()
    {
        message = this.GetComponent<StaticMessage>();
    }

    void Update()
    {
        // IsInvoking keeps the timeout from being queued again on every frame of that last second.
        if (timePlus >= maxConnectionSecond && !IsInvoking("HideSelf"))
        {
            this.transform.FindChild("Text").gameObject.GetComponent<UILabel>().text = message.GetMessage(83);

            Invoke("HideSelf", 1.0f);
        }

        timePlus += Time.deltaTime;
    }

    void HideSelf()
    {
        timePlus = 0;

        this.transform.FindChild("Text").gameObject.GetComponent<UILabel>().text = message.GetMessage(82);

        this.gameObject.SetActiveRecursively(false);
    }

    //*重置timePlus
    public float TimePlus
    {
        set
        {
            this.timePlus = value;
        }
    }
}
