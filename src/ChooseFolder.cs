/*
 * Turns a tap or left click into a folder or level choice. It raycasts into the scene and reads
 * the index from the hit object's City_Folders or City_Levels component. Each choice is checked
 * against UserData, where Folder is the furthest folder reached and Level the furthest level
 * within it. An unlocked folder becomes UserData.CurrentFolder and its scene is loaded; an
 * unlocked level only sets UserData.CurrentLevel.
 */
using UnityEngine;

public class ChooseFolder : MonoBehaviour
{
	private GameObject cityFlag;
	private InitCitys  initCitysScript;
	//view
	private int currentFolder;
	private int currentLevel;
	
	//select
	private int folderIndex;
	/// <summary>
	/// Both indexes are stored before the lock check, so GetFolderIndex and GetLevelIndex report
	/// the last object hit, even a locked one that was refused.
	/// </summary>
	private int levelIndex;
	private Ray ray;
 	
	void Start()
	{
		// Needs an object tagged NetWork that carries InitCitys; with none, FindWithTag returns
		// null and this line throws.
		initCitysScript =	GameObject.FindWithTag("NetWork").GetComponent<InitCitys>();
		// Starts on the folder picked, the one whose levels are shown.
		folderIndex = UserData.CurrentFolder;
	}
	
	void Update()
	{
		// Touch devices read the first touch and desktops the left mouse button; a platform
		// matching no case reads no input.
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
		{
			// Only a single-finger touch, on the frame it begins, counts.
			if(Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
			{
				if(UICamera.mainCamera != null)
				{
					ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				}
				else
				{
					ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				}
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.collider.tag == "Folders")
					{
						folderIndex = hit.collider.gameObject.GetComponent<City_Folders>().GetFolderIndex();
					}
					else if(hit.collider.tag == "Levels")
					{
						levelIndex = hit.collider.gameObject.GetComponent<City_Levels>().GetLevelIndex();
					}
					if(hit.collider.tag == "Folders")
					{
						// Unlocked means at or below UserData.Folder: with Folder 2, picking
						// folder 2 loads scene "Folder_2" and folder 3 only logs a warning.
						if(folderIndex <= UserData.Folder)
						{
							UserData.CurrentFolder = hit.collider.gameObject.GetComponent<City_Folders>().GetFolderIndex();
							Application.LoadLevel("Folder_" + UserData.CurrentFolder);			
						}
						else
						{
							Debug.LogWarning("This folder is locked!");
						}
					}
					else if(hit.collider.tag == "Levels")
					{
						// Every level of an earlier folder is open, only levels up to
						// UserData.Level are open in the furthest folder, and in a folder beyond
						// it no branch matches, so the choice is dropped.
						if(UserData.CurrentFolder < UserData.Folder)
						{
							UserData.CurrentLevel = levelIndex;
						}
						else if(UserData.CurrentFolder == UserData.Folder)
						{
							if(levelIndex <= UserData.Level)
							{
								UserData.CurrentLevel = levelIndex;
							}
							else
							{
								Debug.LogWarning("This level is locked!");
							}
						}
					}
				}
			}
		}	
		break;
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsWebPlayer:
		case RuntimePlatform.OSXEditor:
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(UICamera.mainCamera != null)
				{
					ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				}
				else
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				}
				RaycastHit hit;
				if(Physics.Raycast(ray, out hit))
				{
					if(hit.collider.tag == "Folders")
					{
						folderIndex = hit.collider.gameObject.GetComponent<City_Folders>().GetFolderIndex();
					}
					else if(hit.collider.tag == "Levels")
					{
						levelIndex = hit.collider.gameObject.GetComponent<City_Levels>().GetLevelIndex();
					}
					if(hit.collider.tag == "Folders")
					{
						if(folderIndex <= UserData.Folder)
						{
							UserData.CurrentFolder = hit.collider.gameObject.GetComponent<City_Folders>().GetFolderIndex();
							Application.LoadLevel("Folder_" + UserData.CurrentFolder);			
						}
						else
						{
							Debug.LogWarning("This folder is locked!");
						}
					}
					else if(hit.collider.tag == "Levels")
					{
						if(UserData.CurrentFolder < UserData.Folder)
						{
							UserData.CurrentLevel = levelIndex;
						}
						else if(UserData.CurrentFolder == UserData.Folder)
						{
							if(levelIndex <= UserData.Level)
							{
								UserData.CurrentLevel = levelIndex;
							}
							else
							{
								Debug.LogWarning("This level is locked!");
							}
						}
					}
				}
			}
		}
		break;
		}
	}

	/// <summary>
	/// For each Levels object, shows its flag child with act 2 for any level of an earlier folder
	/// or below UserData.Level, act 3 above it, and hides the flag on the level equal to it.
	/// </summary>
	private void CheckLevels()
	{
		GameObject[] levels = GameObject.FindGameObjectsWithTag("Levels");
		foreach(GameObject level in levels)
		{
			// Compares the selected folderIndex rather than UserData.CurrentFolder.
			if(folderIndex < UserData.Folder)
			{
				// FindChild returns null when no child has this name, and the call on it then
				// throws.
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.GetComponent<PlayAnimation>().ChangeAct(2);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.SetActiveRecursively(true);
				// The flag sits 50 units below its level and 0.5 lower on z: a level at (100, 200,
				// 0) puts it at (100, 150, -0.5).
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.transform.position = new Vector3(level.transform.position.x, level.transform.position.y - 50, level.transform.position.z - 0.5f);
			}
			else if(level.GetComponent<City_Levels>().GetLevelIndex() < UserData.Level)
			{
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.GetComponent<PlayAnimation>().ChangeAct(2);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.SetActiveRecursively(true);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.transform.position = new Vector3(level.transform.position.x, level.transform.position.y - 50, level.transform.position.z - 0.5f);
			}
			else if(level.GetComponent<City_Levels>().GetLevelIndex() > UserData.Level)
			{
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.GetComponent<PlayAnimation>().ChangeAct(3);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.SetActiveRecursively(true);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.transform.position = new Vector3(level.transform.position.x, level.transform.position.y - 50, level.transform.position.z - 0.5f);
			}
			else
			{
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.SetActiveRecursively(false);
				level.transform.FindChild("Folder_CityFlag(Clone)").gameObject.transform.position = new Vector3(level.transform.position.x, level.transform.position.y - 50, level.transform.position.z - 0.5f);
			}
		}
	}
	
	public int GetLevelIndex()
	{
		return levelIndex;
	}
	
	public int GetFolderIndex()
	{
		return folderIndex;
	}
}
