/*
 * At start, destroys the object tagged "AudioClip" if there is one, then chooses a scene from
 * UserData.IsName: 1 loads Base_Array_Town, 0 loads Level_Name, and any other value loads nothing.
 */
using UnityEngine;

public class LoadDate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		RemovePlayerSpecificSoundAlway();
		if(UserData.IsName == 1)
		{
			Application.LoadLevel("Base_Array_Town");
		}
		else if(UserData.IsName == 0)
		{
			Application.LoadLevel("Level_Name");
		}
		// Runs in the same call, so IsName is already 0 when the next scene starts.
		UserData.IsName = 0;
	}

	private void RemovePlayerSpecificSoundAlway()
	{
		// FindWithTag returns a single object, so only one tagged music object is removed.
		GameObject music =  GameObject.FindWithTag("AudioClip");
		if (music != null)
			Destroy (music);
	}
}
