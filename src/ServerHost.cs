using UnityEngine;

public class ServerHost : MonoBehaviour {

	public string serverName = "127.0.0.1";

	// Use this for initialization
	void Start () {

		// The field default is used only when no serverName preference has been saved.
		serverName = PlayerPrefs.GetString ("serverName", serverName);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		
		// Input is capped at 16 characters, enough for a dotted IPv4 address.
		serverName = GUI.TextField(new Rect(Screen.width/2-50,Screen.height/10+25,180,25),serverName,16);

	}


	public void SaveServerName(){
		PlayerPrefs.SetString ("serverName", serverName);

	}

}
