/*
 * Once user data is loaded, shows the stage from the loaded scene's name and stores its numbers in
 * UserData, just once.
 */
using UnityEngine;

public class ShowMission : MonoBehaviour
{
    private bool initFlag = true;
	public ShowMission()
    {
	}

	// Use this for initialization
	void Start ()
    {
	    
	}
	
	void FixedUpdate ()
    {
	    if (UserData.UserDataComplete && initFlag)
        {
            string sceneName = Application.loadedLevelName;
            // The digits at index 6 and at the end are 0-based, so 2 and 4 display as "3-5".
            int folderNum = int.Parse(sceneName.Substring(6, 1));
            int levelNum = int.Parse(sceneName.Substring(sceneName.Length - 1));
            gameObject.transform.GetChild(0).GetComponent<GUIText>().text = (folderNum + 1) + "-" + (levelNum + 1);
            UserData.CurrentFolder = folderNum;
            UserData.CurrentLevel = levelNum;
            initFlag = false;
        }
	}
}
