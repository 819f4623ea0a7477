/*
 * Draws a login form with Unity's immediate-mode GUI. On every OnGUI call the text fields write
 * back into the public fields, which the getters return. Start fills in the name and password from
 * PlayerPrefs only when the stored KeepPassword value is 1; this class reads those keys but never
 * writes them.
 */
using UnityEngine;

public class System_Login : MonoBehaviour
{
	public string userName;
	public string password;
	public bool keepPassword;

	void Start()
	{
		if(PlayerPrefs.GetInt("KeepPassword", 0) == 1)
		{
			userName = PlayerPrefs.GetString("UserName", string.Empty);
			password = PlayerPrefs.GetString("Password", string.Empty);
			keepPassword = true;
		}
	}
	
	void Update()
	{
		
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10, 100, 25), "USER NAME");
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10 + 25, 100, 25), "PASSWORD");
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10 + 50, 200, 25), "KEEP PASSWORD");
		
		userName = GUI.TextField(new Rect(Screen.width / 2 - 50, Screen.height / 10, 200, 25), userName, 16);
		// The password is shown masked with '*' characters; both fields allow at most 16
		// characters.
		password = GUI.PasswordField(new Rect(Screen.width / 2 - 50, Screen.height / 10 + 25, 200, 25), password, "*"[0], 16);
		keepPassword = GUI.Toggle(new Rect(Screen.width / 2, Screen.height / 10 + 50, 50, 50), keepPassword, string.Empty);
	}
	
	
	public string GetUserName()
	{
		return userName;
	}
	
	public string GetPassword()
	{
		return password;
	}
	
	public bool isKeepPassword()
	{
		return keepPassword;
	}
}
