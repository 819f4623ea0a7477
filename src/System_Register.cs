/*
 * Draws a registration form with Unity's immediate-mode GUI: name, password, confirmation and an
 * agreement toggle. On each OnGUI call the entered values are written back into the public fields,
 * and the getters return them as they are, with no comparison or check here.
 */
using UnityEngine;

public class System_Register : MonoBehaviour
{
	public string userName;
	public string password;
	public string confirmPass;
	public bool isReadedDeal;

	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10, 100, 25), "USER NAME");
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10 + 50, 100, 25), "PASSWORD");
		GUI.Label(new Rect(Screen.width / 2 / 2, Screen.height / 10 + 100, 200, 25), "CONFIRM PASS");
		userName = GUI.TextField(new Rect(Screen.width / 2 - 25, Screen.height / 10, 200, 25), userName, 16);
		// Both password fields mask input with '*' and, like the name field, allow at most 16
		// characters.
		password = GUI.PasswordField(new Rect(Screen.width / 2 - 25, Screen.height / 10 + 50, 200, 25), password, "*"[0], 16);
		confirmPass = GUI.PasswordField(new Rect(Screen.width / 2 - 25, Screen.height / 10 + 100, 200, 25), confirmPass, "*"[0], 16);
		isReadedDeal = GUI.Toggle(new Rect(Screen.width / 2 - 50, Screen.height / 10 + 150, 200, 25), isReadedDeal, "I hava readed the deal");
	}
	
	public string GetUserName()
	{
		return userName;
	}
	
	public string GetPassword()
	{
		return password;
	}
	
	public string GetConfirmPass()
	{
		return confirmPass;
	}
	
	public bool IsReadedDeal()
	{
		return isReadedDeal;
	}
}
