/*
 * Puts the given text into the GUIText of its first child.
 */
using UnityEngine;

public class ShowUserInfo : MonoBehaviour
{
    public ShowUserInfo()
    {
        
    }
    // Use this for initialization
	void Start ()
    {
	}

	void FixedUpdate ()
    {
        
	}

    public void ShowUserNameAndPassword(string text)
    {
        transform.GetChild(0).gameObject.GetComponent<GUIText>().text = text;
    }
}
