/*
 * Runs the level-select (city) screen: it loads the player's unlocked progress, asks the server to
 * start a chosen level, reports results after a game, and moves to another room. Awake binds the
 * shared SmartFox connection and registers handlers. Start asks for the unlocked folder and level,
 * and FixedUpdate pumps events so replies reach OnExtensionResponse. With isMap set, "city" and
 * "gameOver" replies are ignored, and only "cityData" is handled.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using Sfs2X.Util;
using Sfs2X.Entities.Variables;

[RequireComponent(typeof(ButtonNetWork))]
public class GameCity : MonoBehaviour
{
	public GameObject messageBox;
	public GameObject netMessageBox;
	public bool isMap;

	private GameObject buttonObj;
	
	private ISFSObject obj;
    private string cmd;
	
	private SmartFox smartFox;
	private bool running 		= false;
	private int 						folderIndex;
	private int 						levelIndex;
	private Level_Levels				levels;
	private Button.ButtonActions buttonAction;
	/// <summary>
	/// With no connection this returns to login before setting running, so FixedUpdate never pumps
	/// events.
	/// </summary>
	private void Awake()
	{
		Application.runInBackground = true;
		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			Application.LoadLevel("System_Login");
			return;
		}
			
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		
		running = true;
	}
	void Start ()
	{		
		levels = GetComponent<Level_Levels>();
		// Awake found no connection and goes back to login.
		if(smartFox == null)
			return;
		RequestCityDataFromServer();
	}
	void FixedUpdate()
	{
		if(running)
		{
			// Queued SmartFox events are delivered only here, so replies are dispatched in
			// FixedUpdate.
			smartFox.ProcessEvents();
		}

	}
	
	private void OnExtensionResponse(BaseEvent evt)
	{
        cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
        
		if(cmd == "city")
		{
			if(isMap)
			{
				return ;
			}
			RequestCityBackServer(obj);
		}
		else if(cmd == "cityData")
		{
			RequestCityDataBackServer(obj);
		}
		else if(cmd == "gameOver")
		{
			if(isMap)
			{
				return ;
			}
			GameOver(obj);
		}
		
	}
	
	/// <summary>
	/// Stores the pressed button and its action for GameOver and OnJoin, which forward the action
	/// once the server answers.
	/// </summary>
	private void OnButtonPress(GameObject obj)
	{		
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction)
		{
			case Button.ButtonActions.ButtonLoadLevel:		
                folderIndex = GetComponent<ChooseFolder>().GetFolderIndex();
                levelIndex = GetComponent<ChooseFolder>().GetLevelIndex();
                // Blocks levels that are not yet unlocked. With UserData.Folder 2 and Level 3,
                // folder 3 is refused, folder 2 level 4 is refused, and folder 1 level 9 is
                // allowed.
                if(folderIndex>UserData.Folder)
				{
					return ;
				}
				if(folderIndex==UserData.Folder & levelIndex>UserData.Level)
				{
					return ;
				}
				RequestCityFromServer();
			break;
			
			case Button.ButtonActions.ButtonLeave:
				LeaveRoom();
			break;
			
			case Button.ButtonActions.ButtonResult:
				
				// While the box is showing, a gameOver request is waiting for a reply, so repeated
				// presses are ignored.
				if(netMessageBox.active)
				{
					return ;
				}
				
				// A successful result is sent to the server first, and the action is forwarded
				// from GameOver. Otherwise it is forwarded at once.
				if(UserData.Result)
				{
					netMessageBox.SetActiveRecursively(true);
					GameOverRequest();
				}
				else
				{
					UnregisterSFSSceneCallbacks();
					buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
				}
			break;
		}
	}
	
	/// <summary>
	/// Reports the hero, the level and every skill slot up to MaxSkills. Keys join the user id, a
	/// name and the slot index: user 42, slot 0 gives "42Skilled0". An empty slot sends -1 for
	/// Skilled and no proficiency key.
	/// </summary>
	private void GameOverRequest()
	{
		ISFSObject obj = new SFSObject();
		
		obj.PutInt("heroId",UserData.UserHeroDataArray.GetSFSObject(0).GetInt("heroId"));
		obj.PutInt("folder",UserData.CurrentFolder);
		obj.PutInt("level",UserData.CurrentLevel);
		for(int i=0;i<UserData.MaxSkills;i++)
		{
			if(UserData.UsingSkills[i] != 0)
			{	
				obj.PutInt(UserData.UserId + "Skilled"  + i,UserData.Skilled[i]);			
				obj.PutInt(UserData.UserId + "SkillProficiency" + i,UserData.SkillProficiency[i]);
			}
			else	
			{
				obj.PutInt(UserData.UserId + "Skilled" + i,-1);
			}
		}
		
		smartFox.Send(new ExtensionRequest("gameOver",obj,smartFox.LastJoinedRoom,false));
	}
	/// <summary>
	/// Overwrites UserData.Result with the server's answer before forwarding the stored action.
	/// </summary>
	private void GameOver(ISFSObject obj)
	{		
		UserData.Result = obj.GetBool("result");
		if(buttonObj)
		{
			UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	private void RequestCityDataFromServer()
	{ 
		ISFSObject obj = new SFSObject();
		smartFox.Send(new ExtensionRequest("cityData",obj,smartFox.LastJoinedRoom,false));
	}
	
	/// <summary>
	/// The grade comes from Level_Levels for the chosen level index. If the component is missing or
	/// the grade is 0, an error is logged and nothing is sent.
	/// </summary>
	private void RequestCityFromServer()
	{
		int levelGrade = 0;
		if(GetComponent<Level_Levels>())
		{
			levelGrade = GetComponent<Level_Levels>().GetLevelInfo(levelIndex).level;
		}
		if(levelGrade==0)
		{
			Debug.LogError("Level grade must greater than or equal to 1 !!!");
			return ;
		}
		ISFSObject obj = new SFSObject();
		ISFSObject pos = new SFSObject();
		
		obj.PutInt("folder",folderIndex);
		obj.PutInt("level",levelIndex);
		obj.PutInt("levelGrade",levelGrade);
		smartFox.Send(new ExtensionRequest("city",obj,smartFox.LastJoinedRoom,false));
	}
	/// <summary>
	/// Stores the unlocked folder and level that the ButtonLoadLevel check compares against.
	/// </summary>
	private void RequestCityDataBackServer(ISFSObject obj)
	{
		UserData.Folder = obj.GetInt("folder");
		UserData.Level = obj.GetInt("level");

		UserData.FolderInfoInitFlag = true;
	}
	
	/// <summary>
	/// Stores the mission's hero, enemy and reward data in UserData and then loads Level_Mission
	/// additively, so this scene and its listeners stay alive.
	/// </summary>
	private void RequestCityBackServer(ISFSObject obj)
	{
		Debug.Log("ssssssssssssss");
		UserData.BaseHeroDataArray = obj.GetSFSArray("actorAniArray");
		UserData.BaseEnemyDataArray = obj.GetSFSArray("audienceAniArray");
		UserData.Reward = obj.GetSFSObject("reward");
		UserData.TotalHp = obj.GetInt("totalHp");
		UserData.TotalHurt = obj.GetInt("totalHurt");
		UserData.SkillDataComplete = true;
		
		Application.LoadLevelAdditive("Level_Mission");
	}
	
	private void LeaveRoom()
	{//选择关卡返回置为false
	    UserData.FolderInfoInitFlag = false;
	    
		RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;
		
		if(smartFox.LastJoinedRoom.Name == roomName.ToString())
		{
			Debug.Log("You are already in this room!");
		}
		else
		{
			// Request to join the room
			smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id)); 
		}	
	}
	/// <summary>
	/// Fires after LeaveRoom's join request. It clears listeners and forwards the stored action
	/// once, then clears buttonObj.
	/// </summary>
	private void OnJoin(BaseEvent evt)
	{
		if(buttonObj)
		{
			UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	public void UnregisterSFSSceneCallbacks()
    {
       smartFox.RemoveAllEventListeners();
    }
	private void OnConnectionLost(BaseEvent evt)
	{
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel("System_Login");
		UserData.ConnectionLostFlag = true;
	}
	
	/// <summary>
	/// Clears listeners and closes the shared connection when the application exits.
	/// </summary>
	void OnApplicationQuit()
	{
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	/// <summary>
	/// These are plain accessors. ButtonLoadLevel overwrites both values from ChooseFolder on every
	/// press.
	/// </summary>
	public int FolderIndex
	{
		set
		{
			folderIndex = value;
		}
		get
		{
			return folderIndex;
		}
	}
	
	public int LevelIndex
	{
		set
		{
			levelIndex = value;
		}
		get
		{
			return levelIndex;
		}
	}
}
