/*
 * Drives one scene's traffic over a SmartFoxServer connection shared through SmartFoxConnection.
 * Awake registers the event handlers, Start sends the first user-data and online-user requests,
 * and FixedUpdate pumps the event queue and polls again on frame counts. Requests go out as
 * extension commands to the last joined room, and OnExtensionResponse routes each reply by its cmd
 * string to a handler that copies fields into the static UserData store and updates UI objects.
 * Several replies depend on state saved when the request was sent: targetId and buildingPos for
 * construction, targetBuilding for harvests, and buttonObj and buttonAction for a pending room
 * join. Logout, connection loss, quit and destroy each strip every listener from the connection.
 */
using UnityEngine;
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

[RequireComponent (typeof(ButtonNetWork))]
public class GameScene : MonoBehaviour
{
	public GameObject messageBox;
	/// <summary>
	/// Shows the cost and time text from ShowBuildConstructionInfo and the spree purchase results;
	/// it is hidden when a build is confirmed.
	/// </summary>
	public GameObject buildMessageBox;	
	public GameObject playerWait;
	public GameObject playerMove;
	public GameObject Name;
	public GameObject scene;
	public GameObject Map;

	/// <summary>
	/// Refreshed by OnlineUserResponse, but only in Base_Array_Town.
	/// </summary>
	public GetOnlineUser userScript;
 
	private bool dataFlag = true;
	private int userId;
	/// <summary>
	/// Starts true and is cleared by the first UserDataResponse, so build-info presses are ignored
	/// until user data has arrived.
	/// </summary>
	private bool inGameFlag=true; //建造中、儲存中、取消建造

	/// <summary>
	/// Command name and payload of the latest reply, overwritten by every extension response.
	/// </summary>
	private ISFSObject obj;
	private string cmd;	
	private SmartFox smartFox;
	/// <summary>
	/// Enables event pumping and billing polling in FixedUpdate outside the world map.
	/// </summary>
	private bool running;

	private GameObject buttonObj;
	/// <summary>
	/// Set by OnButtonPress; OnJoin runs this action once the join completes, then clears
	/// buttonObj.
	/// </summary>
	private Button.ButtonActions buttonAction; //按鈕

	private Level levelScript;
	private PlayerInfo playInfoScript;

	/// <summary>
	/// Recorded on a build-info press and reused by BuildConstructionRequest and by the
	/// BuildConstruction reply.
	/// </summary>
	private Vector3 buildingPos;
	private int targetId;
	/// <summary>
	/// When true, FixedUpdate only pumps events and skips all polling.
	/// </summary>
	public bool isAdd;
	/// <summary>
	/// Set by UserDataResponse; it enables the 300-frame online-user poll.
	/// </summary>
	public bool runnings;
	/// <summary>
	/// True from Awake until the first UserDataResponse schedules InitPersoner, so that call is
	/// scheduled once per instance.
	/// </summary>
	public bool isInit;
	/// <summary>
	/// Set by OnMoveRoom; it tells OnJoin to load levelName instead of running a button action.
	/// </summary>
	private bool isMoveRoom;
	private string levelName;
	private RoomEnum.Room room;

	/// <summary>
	/// Building whose harvest reply is pending; a second TimeToHarvest before the reply replaces
	/// it.
	/// </summary>
	private GameObject targetBuilding;
	
	void Awake()
	{	
		Application.runInBackground = true;
		// Without a connection, the login scene is loaded and the method returns before any
		// listener is registered, so smartFox stays null.
		if (SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			Application.LoadLevel("System_Login");
			return;
		}
		
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);

		isInit=true;
 		running = true;
		
		// BillingNum counts outstanding billing replies, and RequestBillingNote polls only while
		// it is above 0, so a negative value is clamped to 0.
		if (UserData.BillingNum < 0)
			UserData.BillingNum = 0;
	}
	
	void Start()
	{
	    // The Level-tagged object is optional; without it, levelScript and playInfoScript stay
	    // null.
	    if (GameObject.FindWithTag("Level"))
		{
	    	levelScript = GameObject.FindWithTag("Level").GetComponent<Level>();
	    	playInfoScript = GameObject.FindWithTag("Level").GetComponent<PlayerInfo>();
	    }
		UserIdInit();
		OnlineUserRequst();
		UserDataRequest();
	
	}

	/// <summary>
	/// Outside the world map, with isAdd false and running true, each fixed step pumps events and
	/// may poll billing. On frames 300, 600 and so on it also asks for user data and, once runnings
	/// is set, online users. These checks use the rendered frame count, so every fixed step that
	/// falls in such a frame sends again.
	/// </summary>
	void FixedUpdate()
	{
		if(isAdd)
		{

			smartFox.ProcessEvents(); 
		}
		else
		{
			// On the world map it polls online users every 100th frame and pumps events, then
			// returns, so billing and user-data polling never run there.
			if(Application.loadedLevelName=="Level_WorldMap")
			{
				if(Time.frameCount % 100 == 0)	
					OnlineUserRequst();
				smartFox.ProcessEvents();
				return;
			}
			
			if (running)
			{
				smartFox.ProcessEvents();
				
				RequestBillingNote();
			}			
			
			if(Time.frameCount % 300==0 && dataFlag)
				UserDataRequest();
			if(Time.frameCount % 300 ==0 && runnings)
				OnlineUserRequst();
		}
	}
	
    	//==================== 向Server【要求】資料 =====================//
	public void UserDataRequest()
	{
		smartFox.Send(new ExtensionRequest("user_data_request", new SFSObject(), smartFox.LastJoinedRoom));
	}
	
	public void UserNickRequest()
	{
		smartFox.Send(new ExtensionRequest("nick", new SFSObject(), smartFox.LastJoinedRoom));
	}
	public void OnlineUserRequst()
	{
		SFSObject sfso = new SFSObject();
		sfso.PutInt("cityid",UserData.CityId);
		smartFox.Send(new ExtensionRequest("onlineUser", sfso, smartFox.LastJoinedRoom));
	}
	//====================End 向Server【要求】資料 =====================//
	
	void UserIdInit()
	{
		userId = UserData.UserId;
	}


	//===== 事件與監聽Callback
	void OnJoin (BaseEvent evt)
	{
		// A join has one of two follow-ups: a pending OnMoveRoom loads its level, or a pending
		// button press runs its action.
		if (isMoveRoom)
		{
			Application.LoadLevel(levelName);
			isMoveRoom = false;
		}
		else if (buttonObj)
		{
			// Listeners are removed before the button action runs, so this component stops
			// handling events from the shared connection.
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}



	void OnJoinError  (BaseEvent evt)
	{
		Debug.Log("Join room Error");
	}
	
	//從Server【傳回】資料放進參數：ISFSObject obj
	void OnExtensionResponse (BaseEvent evt)
	{
		// Each reply carries its command under "cmd" and its payload under "params". A command
		// that matches no branch is ignored.
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		Debug.Log("cmd:****** " + cmd);

		if (cmd == "user_data_request")
		{
			UserDataResponse(obj);
		}
		else if (cmd == "enemyData")
		{
			RequestEnemyDataBackServer(obj);
		}
		else if (cmd == "upgrade")
		{
			Upgrade(obj);
		}
		else if (cmd == "error_sql_failed")
		{
			ErrorSQLFailed();
		}
		else if (cmd == "reqBuyS")
		{
			Debug.Log("reqBuyS");
			Debug.Log("reqBuyS");
			Debug.Log("reqBuyS");
			Debug.Log("reqBuyS");
			Debug.Log("reqBuyS");
			BillingBuySpree(obj);
		}
		else if (cmd == "reqBuyH")
		{
			Debug.Log("reqBuyH");
			Debug.Log("reqBuyH");
			Debug.Log("reqBuyH");
			Debug.Log("reqBuyH");
			Debug.Log("reqBuyH");
			BillingBuyHero(obj);
		}
		else if (cmd == "buildConstruction")
		{
			BuildConstruction(obj);
		}
		else if (cmd == "buildConstructionInfo")
		{
			ShowBuildConstructionInfo(obj);	
		}
		else if (cmd == "error_resource_inadequate")
		{
			ResourceInadequate();	
		}
		else if (cmd == "harvestResource")
		{
			HarvestOK(obj);	
		}
		else if (cmd == "onlineUser")
		{
			OnlineUserResponse(obj);	
		}
		else if (cmd == "nick")
		{
			UserNickResponse(obj);	
		}
		else if(cmd=="deleteHeroRequest")
		{
				deleteHero(obj);
		}
	}
	//===============換地圖有關====================

	void OnlineUserResponse(ISFSObject obj)
	{
		UserData.OnLineUser = obj;
		// The list is redrawn only in Base_Array_Town and only after user data has arrived;
		// elsewhere the reply is just stored.
		if (Application.loadedLevelName == "Base_Array_Town" && UserData.UserDataArray!=null)
		{
                userScript.ShowOnlineUser();
		}
	}		
	
	/// <summary>
	/// Invoked one second after the first UserDataResponse; the Personer sits on the parent of
	/// Name.
	/// </summary>
	public void InitPersoner()
	{
		Name.transform.parent.gameObject.GetComponent<Personer>().Init();
		if (messageBox)
			messageBox.SetActiveRecursively(false);
	}
	
	void UserNickResponse(ISFSObject obj)
	{
		Debug.Log("22222222222222222");
		UserData.nick=obj.GetUtfString("nick");
		Debug.Log(obj.GetUtfString("nick")+"       "+UserData.nick);	
	}
	
	//換地圖
	void UserDataResponse(ISFSObject obj)
	{
		// Replaces the cached player, hero, construction, equipment and skill data with the
		// server's copy.
		ISFSArray userData = obj.GetSFSArray("user_data");
		ISFSArray userHeroData = obj.GetSFSArray("user_hero_data");
		ISFSArray userBaseHeroData = obj.GetSFSArray("base_hero_data");
		ISFSArray playerBuilding = obj.GetSFSArray("playerConstruction");
		UserData.EqipWear = obj.GetSFSArray("system_wear_equipment");
		UserData.EqipBase = obj.GetSFSArray("equipmentData");
		UserData.UserDataArray = userData;
		UserData.PlayerConstruction = playerBuilding;
		UserData.UserHeroDataArray = userHeroData;
		UserData.BaseHeroDataArray = userBaseHeroData;
		UserData.LevelExperience = obj.GetSFSObject("level_experience");
		UserData.UserSkillDataArray = obj.GetSFSArray("user_skill_data");
		UserData.ReplaceSkillsInfo = obj.GetSFSObject("replaceSkillsData");
		// InitSkillInfo reads ReplaceSkillsInfo and UserSkillDataArray, so it must follow the two
		// assignments above.
		InitSkillInfo();
		// The first hero with mainHero 1 becomes the main hero; if none matches, MainHero keeps
		// its earlier value, and the non-map branch below reads heroId from it.
		for (int i = 0; i < UserData.UserHeroDataArray.Size(); i++)
		{
			if (UserData.UserHeroDataArray.GetSFSObject(i).GetInt("mainHero") == 1)
			{
				UserData.MainHero = UserData.UserHeroDataArray.GetSFSObject(i);
				break;
			}
		}
		UserData.UserId = userData.GetSFSObject(0).GetInt("uId");
		// The world map picks a horse animation by camp, so camp 2 gives "A_Horse1.xani". Other
		// scenes use the main hero, so heroId 3 gives "A_Hero2.xani".
		if(Application.loadedLevelName=="Level_WorldMap")
		{
			playerWait.GetComponent<PlayAnimation>().SetAniFileName("A_Horse"+(UserData.UserDataArray.GetSFSObject(0).GetInt("camp")-1)+".xani");
			playerWait.GetComponent<PlayAnimation>().ChangeAni(playerWait.GetComponent<PlayAnimation>().act);
			playerMove.GetComponent<PlayAnimation>().SetAniFileName("A_Horse"+(UserData.UserDataArray.GetSFSObject(0).GetInt("camp")-1)+".xani");
			playerMove.GetComponent<PlayAnimation>().ChangeAni(playerMove.GetComponent<PlayAnimation>().act);
		}
		else
		{
			playerWait.GetComponent<PlayAnimation>().SetAniFileName("A_Hero"+(UserData.MainHero.GetInt("heroId")-1)+".xani");
			playerWait.GetComponent<PlayAnimation>().ChangeAni(playerWait.GetComponent<PlayAnimation>().act);
			playerMove.GetComponent<PlayAnimation>().SetAniFileName("A_Hero"+(UserData.MainHero.GetInt("heroId")-1)+".xani");
			playerMove.GetComponent<PlayAnimation>().ChangeAni(playerMove.GetComponent<PlayAnimation>().act);
		}
		Name.GetComponent<UILabel>().text = UserData.UserDataArray.GetSFSObject(0).GetUtfString("uName");
		if (levelScript)
		levelScript.DataComplete = true;
		// This class only sets these UserData flags to true and never clears them.
		UserData.InitExp = true;
		UserData.ConstructionLvFlag=true;
		UserData.BaseConstruction = obj.GetSFSArray("baseConstruction");
		UserData.ProductInfo = obj.GetSFSObject("products");
		UserData.InitProductInfoFlag = true;
		UserData.InitConsFlag=true;
		UserData.PlayInfoDataComplete = true;
		// Unlocks build-info presses in OnButtonPress.
		inGameFlag=false;
		
		// CityId feeds later OnlineUserRequst calls and the map choice below.
		UserData.CityId = UserData.UserDataArray.GetSFSObject(0).GetInt("cityid");
		if (scene)
		scene.GetComponent<ShowCity>().Show();
		
		//===========換地圖後續=============
		runnings=true;
		// Map1 is looked up whenever a Map-tagged object exists.
		if (GameObject.FindWithTag("Map"))
		{
		GameObject.FindWithTag("Map").GetComponent<ExchangeMap>().RandomMap(UserData.CityId);
		GameObject.FindWithTag("Map1").GetComponent<ExchangeMap>().RandomMap(UserData.CityId);
		}
		// Later user-data refreshes do not schedule InitPersoner again.
		if(isInit)
		{
			isInit=false;
			Invoke("InitPersoner",1);
		}
		
		//===========換地圖後續=============
	}	
	
	void RequestEnemyDataFromServer(ISFSObject obj)
	{
		smartFox.Send(new ExtensionRequest("enemyData", obj, smartFox.LastJoinedRoom));
	}
	
	void RequestEnemyDataBackServer(ISFSObject obj)
	{
		ISFSArray enemyData = obj.GetSFSArray("enemyData");
	}
	
	void ErrorSQLFailed()
	{
		  Debug.Log(" SQL Failed  ");
	}
	
	void BillingBuySpree(ISFSObject obj)
	{
		ISFSObject subobj = obj.GetSFSObject("reqBuyS");
		// Each reply lowers the count whether or not it succeeded. With two pending purchases the
		// count goes 2, 1, 0, and then billing polling stops.
		UserData.BillingNum--;
		// hRet selects the text: message 34 plus "show" on success, or message 47, the item name
		// and message 48 on failure.
		if (obj.GetBool("hRet"))
		{
			buildMessageBox.SetActiveRecursively(true);
			buildMessageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(34)+subobj.GetUtfString("show"));
			buildMessageBox.GetComponent<RotatActor>().StartAni(true);

		}
		else
		{
			buildMessageBox.SetActiveRecursively(true);
			buildMessageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(47)+subobj.GetUtfString("name")+gameObject.GetComponent<StaticMessage>().GetMessage(48));
			buildMessageBox.GetComponent<RotatActor>().StartAni(true);
		}
	}
	
	void BillingBuyHero(ISFSObject obj)
	{
		String heroName = obj.GetUtfString("heroName");
		// Counted like a spree reply, but the result goes to messageBox, with no RotatActor
		// animation.
		UserData.BillingNum--;
		if (obj.GetBool("hRet"))
		{
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(46) + heroName);
		}
		else
		{
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(49) + heroName + gameObject.GetComponent<StaticMessage>().GetMessage(50));
		}
	}
	
	void RequestBillingNote()
	{
		// Runs only from FixedUpdate's running branch, so no billing polling happens on the world
		// map or while isAdd is set.
		if (UserData.BillingNum > 0 && Time.frameCount % 50 == 0)		//每50個frame都會要求拿取Note
			smartFox.Send(new ExtensionRequest("reqB", new SFSObject(), smartFox.LastJoinedRoom));	
	}
	
	//===============換地圖有關====================
	void OnChooseScene(string name)
	{	
		// Listeners are removed before the scene loads.
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel(name);
	}
	
	public void OnMoveRoom(string name, RoomEnum.Room room)
	{
		// OnJoin loads this level after the join. If the player is already in the room,
		// JoinRoomRequest clears the flag and no level loads.
		levelName = name;
		this.room = room;
		isMoveRoom = true;
		JoinRoomRequest();
	}
	//===============換地圖有關====================

	void OnButtonPress(GameObject obj)
	{
		// Stored so that JoinRoomRequest and OnJoin can read the button after this method returns.
		buttonObj = obj;
        	buttonAction = buttonObj.GetComponent<Button>().buttonAction;

        	switch (buttonAction)
        	{
        		case Button.ButtonActions.ButtonLoadScene:
				// Each guard returns without joining.
				if(UserData.NewPlayer)
					return; //防止新手動畫進行時重複按
				if(UserData.NewSceneFlag)
					return;
				if(UserData.Pause && !buttonObj.GetComponent<Button>().isSpecial)
				{
					return;
				}
				else if(buttonObj.GetComponent<ConstructionID>())
				{
                    				UserData.SelectedConstruction = buttonObj.GetComponent<ConstructionID>().ID;
					// A Level of 0 is stored as 1; a Level of 3 stays 3.
					UserData.CurrentConstructionLevel = (buttonObj.GetComponent<ConstructionID>().Level == 0) ? 1 : buttonObj.GetComponent<ConstructionID>().Level;
				}
        			JoinRoomRequest();
        		break;
        		
	        	case Button.ButtonActions.ButtonBuildInfo:
				if(inGameFlag) //防止建造中連點
					return;
			if(UserData.NewSceneFlag)
				return;
        			// A repeat press on the same construction while BuildFlag is set is ignored,
        			// so no second info request goes out.
        			if (targetId == buttonObj.GetComponent<ConstructionID>().ID && levelScript.BuildFlag)
        			{
        				return;
        			}
        			else
        			{
        				// targetId changes before the new-player check, so a rejected press still
        				// changes the target that ButtonBuild will build.
        				targetId = buttonObj.GetComponent<ConstructionID>().ID;
					if(UserData.NewPlayer)
					{
						// During the new-player guide only the HelpBuilding construction proceeds.
						// Otherwise a HelpBuilding of 1 or 2 shows help message 2 or 4, and any
						// other value shows nothing.
						if (targetId == UserData.HelpBuilding)
						{
							levelScript.BuildFlag = true;
							buildingPos = buttonObj.transform.position;
							BuildConstructionInfoRequest(targetId);
							return;
						}
						if (UserData.HelpBuilding == 1)
						{
							messageBox.GetComponent<Info_MessageBox>().ShowText(levelScript.GetComponent<HelpMessage>().GetMessage(2));
							messageBox.SetActiveRecursively(true);
						}
						else if (UserData.HelpBuilding == 2)
						{
							messageBox.GetComponent<Info_MessageBox>().ShowText(levelScript.GetComponent<HelpMessage>().GetMessage(4));
							messageBox.SetActiveRecursively(true);
						}
						return;
					}
	        			levelScript.BuildFlag = true;
	        			buildingPos = buttonObj.transform.position;
	        			BuildConstructionInfoRequest(targetId);		
        			}
        		break;
        		
        		case Button.ButtonActions.ButtonBuild:
				if(UserData.NewSceneFlag)
					return;
        			buildMessageBox.SetActiveRecursively(false);
        			// Builds the targetId from the last build-info press.
        			BuildConstructionRequest(targetId);	
				
        		break;
        		case Button.ButtonActions.ButtonUpdate:
				deleteHeroRequest();		//刪除英雄
        		break;

			}
	}
	
	public void deleteHeroRequest()
	{
		
		ISFSObject sfso = new SFSObject();
		// netMessageBox stays shown until the reply reaches deleteHero.
		GameObject.Find("playerData").GetComponent<showData>().netMessageBox.SetActiveRecursively(true);
		sfso.PutInt("heroId",GameObject.Find("playerData").GetComponent<showData>().HeroId);
		smartFox.Send(new ExtensionRequest("deleteHeroRequest", sfso, smartFox.LastJoinedRoom));
	}
	
	
	public void deleteHero(ISFSObject obj)
	{
		GameObject.Find("playerData").GetComponent<showData>().netMessageBox.SetActiveRecursively(false);
		// On success the equipment and hero arrays are replaced, the view resets to hero index 0,
		// and message 121 is shown. Otherwise message 122 is shown.
		if(obj.GetBool("deleteHero"))
		{
			UserData.EqipWear = obj.GetSFSArray("system_wear_equipment");
			UserData.EqipBase = obj.GetSFSArray("equipmentData");
			UserData.UserHeroDataArray = obj.GetSFSArray("user_hero_data");
			UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
			if(GameObject.Find("playerData"))		//更新清單並show第一個英雄
			{
			GameObject.Find("playerData").GetComponent<showData>().OffHero=0;
			GameObject.Find("playerData").GetComponent<showData>().Init(UserData.UserHeroDataArray.GetSFSObject(0));
			GameObject.Find("playerData").GetComponent<showData>().messageBox.SetActiveRecursively(true);
			GameObject.Find("playerData").GetComponent<showData>().messageBox.GetComponent<Info_MessageBox>().ShowText(GameObject.Find("playerData").GetComponent<showData>().GetComponent<StaticMessage>().GetMessage(121));
			GameObject.Find("playerData").GetComponent<showData>().messageBox.GetComponent<RotatActor>().StartAni(true);
			}
			
		}
		else if(GameObject.Find("playerData"))
		{
			GameObject.Find("playerData").GetComponent<showData>().messageBox.SetActiveRecursively(true);
			GameObject.Find("playerData").GetComponent<showData>().messageBox.GetComponent<Info_MessageBox>().ShowText(GameObject.Find("playerData").GetComponent<showData>().GetComponent<StaticMessage>().GetMessage(122));
			GameObject.Find("playerData").GetComponent<showData>().messageBox.GetComponent<RotatActor>().StartAni(true);
		}
	}
	
	public void TimeToHarvest(int constructionId,GameObject buildingObj)
	{
		// Remembered so that HarvestOK can update this building when the reply arrives.
		targetBuilding = buildingObj;
		ISFSObject sfso = new SFSObject();
		sfso.PutInt("id",constructionId);
		smartFox.Send(new ExtensionRequest("harvestResource", sfso, smartFox.LastJoinedRoom));
	}
	
	void JoinRoomRequest()
	{
		 // Room names are compared with the enum member's name, and each join leaves the last
		 // joined room by its id.
		 RoomEnum.Room room;
        	
        	if (isMoveRoom)
        	{
        		room = this.room;
        		if (smartFox.LastJoinedRoom.Name == room.ToString())
			{
				Debug.Log("You are already in this room!");
				// No join follows, so the next button's join must not take this room.
				isMoveRoom = false;
			}
			else
			{
				smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id ));

			}
        	}
        	else
        	{
        		
        		// When the player is already in the room, no join is sent, so no OnJoin follows
        		// this press and the button action does not run.
        		room=buttonObj.GetComponent<RoomEnum>().room;
	            	if (smartFox.LastJoinedRoom.Name == room.ToString())
				Debug.Log("You are already in this room!");
			else
			{
				smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id ));
			}
		}
	}
	
	void BuildConstructionRequest(int id)
	{
		ISFSObject sfso = new SFSObject();
		sfso.PutInt("id",id);
		smartFox.Send(new ExtensionRequest("buildConstruction", sfso, smartFox.LastJoinedRoom));
	}
	
	void BuildConstructionInfoRequest(int id)
	{
		ISFSObject sfso = new SFSObject();
		sfso.PutInt("id",id);
		smartFox.Send(new ExtensionRequest("buildConstructionInfo", sfso, smartFox.LastJoinedRoom));
	}
	
	void HarvestOK(ISFSObject obj)
	{
		// The resource totals are replaced by the server's values; the building's Second is set to
		// productsAll and its Flag cleared.
		UserData.CurrentBamboo = obj.GetInt("bamboo");
		UserData.CurrentWood = obj.GetInt("wood");
		UserData.CurrentJade = obj.GetInt("jade");
		UserData.PlayInfoDataComplete=true;
		targetBuilding.GetComponent<ProductConstruction>().Second = obj.GetInt("productsAll");
		targetBuilding.GetComponent<ProductConstruction>().Flag = false;
		
	}
	
	void GameOverRequest()
	{
		ISFSObject sfso = new SFSObject();
		// Sends the player's id, folder and level.
		sfso.PutInt("uId", UserData.UserId);
		sfso.PutInt("folder", UserData.Folder);
		sfso.PutInt("level", UserData.Level);
		smartFox.Send(new ExtensionRequest("gameOver", sfso, smartFox.LastJoinedRoom));
	}
	
	void GameOver(ISFSObject obj)
	{
		UserData.Result = obj.GetBool("result");
		// Runs the pending button action as OnJoin does, but keeps the listeners registered.
		if (buttonObj)
		{	
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	public void LeaveZone()
	{
		// The server's logout raises LOGOUT, and OnLogout then returns to the login scene.
		smartFox.Send(new LogoutRequest());
	}
	//===================================================
	// 升級
	//===================================================
	void Upgrade(ISFSObject obj)
	{
		// Replaces the stored level and experience values; DrawInfoFlag is set so they are drawn
		// again.
		int playerNowExp = obj.GetInt("currentExperience");
		int playerNowLevel = obj.GetInt("uLevel");
		int nextLevelExp = obj.GetInt("experience");
		Debug.Log("upgrade   ~~~~~~~~~~~~~~~");
		UserData.PlayerLevel = playerNowLevel;
		UserData.CurrentExp = playerNowExp;
		UserData.NextLevelExp = nextLevelExp;
		UserData.DrawInfoFlag = true;
	}
	//===================================================
	// 建造
	//===================================================
	void BuildConstruction(ISFSObject obj)
	{
		Debug.Log(obj.GetInt("bamboo"));
		UserData.CurrentBamboo = obj.GetInt("bamboo");
		UserData.CurrentWood = obj.GetInt("wood");
		UserData.CurrentJade = obj.GetInt("jade");
		UserData.PlayInfoDataComplete=true;
		
		// buildingPos and targetId come from the last build-info press, so the build is placed at
		// the construction chosen then.
		int buildTime = obj.GetInt("buildTime");
		levelScript.BuildConstruction(buildingPos, buildTime, targetId);	
	}
	
	void ShowBuildConstructionInfo(ISFSObject obj)
	{
		int bambooCost,woodCost,jadeCost,buildTime;
		string message;
		
		bambooCost = obj.GetInt("costBamboo");
		woodCost = obj.GetInt("costWood");
		jadeCost = obj.GetInt("costJade");
		buildTime = obj.GetInt("buildTime");
		StaticMessage staticMessage;
		staticMessage = GetComponent<StaticMessage>();
		// For a cost of 100 bamboo, 50 wood, 0 jade and 30 build time, the text is message 51 +
		// "100\n" + message 52 + "50\n" + message 53 + "0\n" + message 11 + "30" + message 12.
		message = staticMessage.GetMessage(51)+ bambooCost + "\n" +
					staticMessage.GetMessage(52) + woodCost + "\n" +
					staticMessage.GetMessage(53)+ jadeCost + "\n";
		
		message+=staticMessage.GetMessage(11)+buildTime+staticMessage.GetMessage(12);
		buildMessageBox.GetComponent<Info_MessageBox>().ShowText(message);
		buildMessageBox.SetActiveRecursively(true);
	}
	
	void InitSkillInfo()
	{
		// Slot i reads "skill(i+1)" and "probabillity(i+1)". If skill2 is 15 and entry 3's first
		// object has id 15, then Skilled[1] becomes 3. A slot with id 0 leaves Skilled unchanged.
		for (int i = 0; i < UserData.MaxSkills; i++)
    		{
    			UserData.UsingSkills[i] = UserData.ReplaceSkillsInfo.GetInt("skill" + (i+1));
    			UserData.SkillP[i] = UserData.ReplaceSkillsInfo.GetInt("probabillity" + (i+1));
    			
    			if (UserData.UsingSkills[i] != 0)
    			{
    				// The last entry holds the proficiencies, not a skill, so it is not searched; if
    				// nothing matches, Skilled[i] keeps its old value.
    				for (int j = 0; j < UserData.UserSkillDataArray.Count - 1; j++)
    				{
	    				if (UserData.UserSkillDataArray.GetSFSArray(j).GetSFSObject(0).GetInt("id") == UserData.UsingSkills[i])
	    				{
	    					UserData.Skilled[i] = j;
	    					break;
	    				}
    				}
    			}
    		}
	}
	
	void InitBuffState()
	{
		// Pairs the i-th BaseConstruction with the i-th PlayerConstruction. At level 25 with
		// buffValue 3, type 1 adds (1, 5) because 25/10 truncates to 2, while type 3 adds (3, 28).
		// Types outside 1 to 4 add nothing. Entries are appended without clearing Buff first.
		for(int i = 0; i < UserData.BaseConstruction.Count; i++)
		{
			int buffType = UserData.BaseConstruction.GetSFSObject(i).GetInt("buffType");
			int constructionLevel = UserData.PlayerConstruction.GetSFSObject(i).GetInt("buildingLv");
			int buffValue = UserData.BaseConstruction.GetSFSObject(i).GetInt("buffValue");
			if (buffType != 0)
			{
				switch (buffType)
				{
					case 1:
						UserData.Buff.Add(new Vector2(1, (constructionLevel / 10 + buffValue)));
						break;
					case 2:
						UserData.Buff.Add(new Vector2(2, (constructionLevel / 10 + buffValue)));
						break;
					case 3:
						UserData.Buff.Add(new Vector2(3, (constructionLevel + buffValue)));
						break;
					case 4:
						UserData.Buff.Add(new Vector2(4, (constructionLevel + buffValue)));
						break;
				}
			}
		}
	}
	
	void  ResourceInadequate()
	{
		// Shown for the "error_resource_inadequate" reply.
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(13));
		messageBox.SetActiveRecursively(true);
	}
	
	void UnregisterSFSSceneCallbacks()
	{
		// Removes every listener on the shared connection, including any that other components
		// added.
		smartFox.RemoveAllEventListeners();
	}
    
    	/// <summary>
    	/// Logging out clears the listeners and returns to the login scene.
    	/// </summary>
    	void OnLogout (BaseEvent evt)
	{
		// Remove SFS2X listeners
		UnregisterSFSSceneCallbacks();

		// Return to login screen
		Application.LoadLevel("System_Login");
	}
	
	/*
	 * Any Server Error? Server OffLine?
	 */
    void OnConnectionLost (BaseEvent evt)
    {
        // Remove SFS2X listeners
        UnregisterSFSSceneCallbacks();

        // Return to login screen
        Application.LoadLevel("System_Login");
	// LoadLevel takes effect only after the current frame, so this flag is still set.
	UserData.ConnectionLostFlag=true;
    }

	void  OnApplicationQuit ()
	{
		// Listeners are removed before disconnecting, so the disconnect does not call back into
		// this component.
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	public GameObject GetMessageBox()
	{
		return messageBox;
	}
	
	public void OnDestroy()
	{
		// When a scene change destroys this object, the listeners go with it, so no handler runs
		// on a destroyed component.
		UnregisterSFSSceneCallbacks();
	}
	
}
