/*
 * Starts the Android billing library on Android, then moves to the System_Login scene on any
 * mouse-button release or any touch. OnLoginResult shows the message object when the result is
 * null, empty or contains "null"; otherwise it stores the result as UserData.PhoneId.
 */
using UnityEngine;
using System;


public class System_Title : MonoBehaviour {
    public GameObject message;
    private string test = string.Empty;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            CmBillingAndroid.Instance.InitializeApp();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0)
        {
            Application.LoadLevel("System_Login");
        }
    }

    void OnLoginResult(string result)
    {
        test = result;
        if (result == null || result == string.Empty || result.Contains("null"))
        {
            message.SetActive(true);
        }
        else {
            UserData.PhoneId = result;
        }
    }
}
