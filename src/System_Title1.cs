/*
 * On Android this title screen starts the billing library, passes this object's name and
 * "OnLoginResult" as a callback target, and sets the game volume from the library's music setting.
 * A click or touch loads System_Login only after a usable PhoneId has been stored. OnLoginResult
 * decides which results count as usable.
 */
using UnityEngine;
using System;


public class System_Title1 : MonoBehaviour
{
    public GameObject message;

    void Awake()
    {        
        if (Application.platform == RuntimePlatform.Android)
        {
            CmBillingAndroid.Instance.InitializeApp(null, null, null, null, gameObject.name, "OnLoginResult");

        	CheckGameBackgroundMusic();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) || Input.touchCount > 0)
        {
            // A PhoneId counts as usable when it is not null, not empty and does not contain
            // "null"; this is the same test OnLoginResult applies.
            if (UserData.PhoneId != null && UserData.PhoneId != string.Empty && !UserData.PhoneId.Contains("null"))
            {
                Application.LoadLevel("System_Login");
            }
        }
    }

    void OnLoginResult(string result)
    {
        if (result == null || result == string.Empty || result.Contains("null"))
        {
            message.SetActive(true);
        }
        else
        {
            UserData.PhoneId = result;
        }
    }

    /// <summary>
    /// This sets AudioListener.volume, the global volume, so every sound in the game is on or muted
    /// together.
    /// </summary>
    public static void CheckGameBackgroundMusic()
    {
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            AudioListener.volume = 1;
            Debug.Log("IsMusicEnabled=true");
        }
        else
        {
            AudioListener.volume = 0;
            Debug.Log("IsMusicEnabled=false");
        }
    }
}
