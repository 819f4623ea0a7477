/*
 * Once UserData reports that folder info is ready, switches the Background sprite of each folder
 * up to and including UserData.Folder to its name prefixed with "u"; later folders keep their
 * original sprite.
 */
using UnityEngine;

public class City_Folders : MonoBehaviour
{
	private const int   unpass	= 0;
	private const int	current	= 1;
	private const int	passed	= 2;

	public int	folderIndex;
	public string cityName;

	private UISprite ui;
	private string baseSpriteName;

	// Use this for initialization
	void Start ()
	{
		ui = gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>();
		baseSpriteName = ui.spriteName;
	}

	
	// Update is called once per frame
	void FixedUpdate ()
	{		
		if(UserData.FolderInfoInitFlag == true)
		{
			if(folderIndex < UserData.Folder)
			{
				ui.spriteName = "u" + baseSpriteName;
			}
			else if(folderIndex > UserData.Folder)
			{
			}
			else
			{
				ui.spriteName = "u" + baseSpriteName;
			}
		}
	}
	
	public int GetFolderIndex()
	{
		return folderIndex;
	}
	
	public string GetCityName()
	{
		return cityName;
	}
}
