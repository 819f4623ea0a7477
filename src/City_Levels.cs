/*
 * Drives one level button. Once UserData reports that folder info is ready, it gives open levels
 * the "u"-prefixed Background sprite and marks the level equal to UserData.Level as current. It
 * then pulses that level's scale. Open means every level of an earlier folder, or levels up to
 * UserData.Level in the furthest folder.
 */
using UnityEngine;

public class City_Levels : MonoBehaviour
{
	private const int current  = 3;
	private const int passed   = 4;
	private const int unpass   = 5;

	public int levelIndex;

	private bool currentLevelFlag;
	private bool scalFlag;

	private InitCitys initCitysScript;

	public float scalRange = 0.2f;
	public float scalFrequency = 0.1f;

	private int zoom;
	private float tmpTime;
	private Vector3 tmpScal;
	private Vector3 initScal;

	private UISprite ui;
	private string baseSpriteName;
	private bool initFlag = true;
	
	// Use this for initialization
	void Start ()
	{	
		initCitysScript =	GameObject.FindWithTag("NetWork").GetComponent<InitCitys>();
		// The z term is zero, so pulsing changes only x and y.
		tmpScal = new Vector3(scalRange, scalRange, 0);
		initScal = transform.localScale;

		ui	=	gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>();
		baseSpriteName = 	ui.spriteName;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(initFlag == true && UserData.FolderInfoInitFlag == true)
		{
			if(UserData.CurrentFolder < UserData.Folder)
			{
				// baseSpriteName holds the sprite name captured in Start, so reassigning never stacks the
				// "u" prefix.
				ui.spriteName = "u" + baseSpriteName;
			}
			else
			{
				if(levelIndex < UserData.Level)
				{
					ui.spriteName = "u" + baseSpriteName;
				}
				else if(levelIndex > UserData.Level)
				{
				}
				else
				{
					ui.spriteName = "u" + baseSpriteName;
					currentLevelFlag = true;
				}
				// Only this branch clears initFlag, so in an earlier folder the sprite is
				// reassigned every frame.
				initFlag = false;
			}
		}
				
		if(currentLevelFlag == true)
		{
			if(tmpTime >= scalFrequency)
			{
				tmpTime = 0;
				// Each tick of scalFrequency seconds steps zoom through 0, 1, 0, -1. From a scale
				// of (1,1,1) with a range of 0.2, that shows (1,1,1), (1.2,1.2,1), (1,1,1),
				// (0.8,0.8,1) in turn.
				if(0 == zoom)
				{
					transform.localScale = initScal;
					if(scalFlag == true)
					{
						zoom--;
					}
					else
					{
						zoom++;
					}
				}
				else if(1 == zoom)
				{
					transform.localScale += tmpScal;
				    scalFlag = true;
					zoom--;
				}
				else if(-1 == zoom)
				{
					transform.localScale -= tmpScal;
					scalFlag = false;
					zoom++;
				}
			}
		}
		// Time keeps accumulating even when not pulsing, and a tick resets it to 0, dropping any
		// overshoot.
		tmpTime += Time.deltaTime;
	}

	public int GetLevelIndex()
	{
		return levelIndex;
	}
	
}
