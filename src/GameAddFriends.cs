/*
 * Shows a list of other players fetched from the server and lets the user send a friend request to
 * one, view a player's details, refresh the list, or leave for another room or scene. Awake takes
 * the shared SmartFox connection and registers handlers. The first FixedUpdate sends one
 * "randomPlayer" request, and every FixedUpdate pumps queued events so that replies reach
 * OnExtensionResponse on the main thread. Button presses arrive through OnButtonPress, which
 * stores the pressed button and its action in fields that OnJoin reads once the server confirms a
 * room join.
 */
using UnityEngine;
using System;
using System.Collections;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using Sfs2X.Util;
using Sfs2X.Entities.Variables;

[RequireComponent(typeof(ButtonNetWork))]
public class GameAddFriends: MonoBehaviour
{
	public GameObject messageBox;
	public GameObject buildMessageBox;
	public GameObject playerList;
	public GameObject privateMessage;
	public GameObject Player;
	
	private ISFSObject obj;
    private string cmd;
	private SmartFox smartFox;
	private GameObject buttonObj;
	private Button.ButtonActions buttonAction;
	private bool running;
    private int uId;
	
    private List<string> fsData;
    private List<string> friendsName;
    private List<int> friendsId;
    private List<string> friendsLevel;
    private List<string> friendsHead;
	public GameObject ReceiveName;
	public GameObject IsEnsure;
	public int  id;
	private object messagesLocker = new object();
    private ArrayList messages = new ArrayList();
	public GameObject del;
    public GameObject saveMessage;
    private string message;
    private string hireMes = string.Empty;
    public GameObject HireRes;
	
	/// <summary>
	/// Without an initialized connection this goes back to the login scene and registers nothing,
	/// so smartFox stays null and FixedUpdate returns early.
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
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
		// Tells the first FixedUpdate to send the initial player-list request.
		running = true;		
	}
    void Start()
    {
        uId = UserData.UserId;
        Debug.Log("startttttttttttttt:"+uId);        
    }
	void FixedUpdate()
	{
		if(smartFox == null) return;
		if(running)
		{
			// Cleared first so the request goes out only once; later lists come from the refresh
			// button.
			running = false;
			Debug.Log("lastJoinedRoom:" + smartFox.LastJoinedRoom);
			smartFox.Send(new ExtensionRequest("randomPlayer", new SFSObject(), smartFox.LastJoinedRoom));
		}
		// SmartFox queues incoming events until this call, so no handler in this class runs unless
		// FixedUpdate keeps calling it.
		smartFox.ProcessEvents();
	}
	
	/// <summary>
	/// Runs after a join requested by JoinRoomRequest. It removes every listener on the shared
	/// connection and then hands the stored action to the button's ButtonNetWorkFunction. buttonObj
	/// is cleared so a later join event does nothing.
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
    private void OnJoinError(BaseEvent evt)
    {
        Debug.Log("Join room Error");
    }
	
	/// <summary>
	/// Routes each extension reply by its "cmd" string. Any other command is ignored.
	/// </summary>
	private void OnExtensionResponse(BaseEvent evt)
	{
        cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		if(cmd == "randomPlayer")
		{
			RequestRandomPlayerList(obj);
		}
        else if(cmd == "viewInformation")
        {
            showInformation(obj);
        }
		
	}
    /// <summary>
    /// The reply is passed to the PlayerMessageShow on the object tagged "assist", so that object
    /// must already exist when "viewInformation" comes back.
    /// </summary>
    private void showInformation(ISFSObject obj)
    {
        GameObject.FindWithTag("assist").GetComponent<PlayerMessageShow>().InitInformation(obj);
    }
    /// <summary>
    /// Each key is a player id in decimal text, and each value is "name,level,head". For example,
    /// key "42" with value "Bob,7,3" gives id 42, name "Bob", level "7" and sprite "M_Head3". A
    /// non-numeric key makes Convert.ToInt32 throw, and a value with fewer than three comma parts
    /// makes fsStr[2] throw.
    /// </summary>
    private void RequestRandomPlayerList(ISFSObject obj)
    {
        // Destroy only takes effect at the end of the frame, so the child count and indexes stay
        // stable while this loop runs.
        for (int i = 0; i < playerList.transform.GetChildCount(); i++)
        {
            Destroy(playerList.transform.GetChild(i).gameObject);
        }

        // The lists are rebuilt in parallel, so index i in each one refers to the same player.
        fsData = new List<string>();
        friendsId = new List<int>();
        friendsName = new List<string>();
        friendsLevel = new List<string>();
        friendsHead = new List<string>();
        string strLog = string.Empty;
        string[] keys = obj.GetKeys();
        Debug.Log("str:.lenght" + keys.Length);
        foreach (string key in obj.GetKeys())
        {
            int fsId = Convert.ToInt32(key);
            friendsId.Add(fsId);
            string fsName = obj.GetUtfString(key);
            string[] fsStr = Division(fsName);
            Debug.Log("strsssssssssssss:" + fsStr[0]+"    ++++    "+fsStr[1]+"++++++++"+fsStr[2]);
            friendsName.Add(fsStr[0]);
            friendsLevel.Add(fsStr[1]);
            friendsHead.Add("M_Head"+fsStr[2]);
            fsData.Add(fsName);            
            strLog += GetComponent<StaticMessage>().GetMessage(159) + fsName;
            Debug.Log("id : " + key + "  uName:  " + fsName);
        }
        createPlayerList();
    }
    /// <summary>
    /// Creates one row from the Player prefab for each entry in fsData and fills it from the
    /// parallel lists at the same index.
    /// </summary>
    private void createPlayerList()
    {
        for (int i=0;i<fsData.Count;i++)
        {
            GameObject playerRow = Instantiate(this.Player) as GameObject;
            // Parenting comes first so that the scale, rotation and local position that follow are
            // set relative to the list.
            playerRow.transform.parent = playerList.transform;           
            playerRow.transform.localScale = new Vector3(1f, 1f, 1f);
            playerRow.transform.rotation = Quaternion.identity;
            playerRow.transform.localPosition = new Vector3(playerRow.transform.localPosition.x, playerRow.transform.localPosition.y, -10f);
            Debug.Log("friendsNamellllllllllllllll:" + friendsName[i]);
            playerRow.transform.FindChild("Name").GetComponent<UILabel>().text = friendsName[i];
            Debug.Log("friendsLevelllllllllllllllll:" + friendsLevel[i]);
            playerRow.transform.FindChild("Level").GetComponent<UILabel>().text = friendsLevel[i];
            Debug.Log("friendsId::::::::::" + friendsId[i]);
            // Both buttons carry the player id. The add button also carries the name, which
            // ExtensionRequestRequestSaversystemmes sends.
            playerRow.transform.FindChild("AddFriendButton").GetComponent<Button>().id = friendsId[i];
            playerRow.transform.FindChild("ButtonSee").GetComponent<Button>().id = friendsId[i];
            playerRow.transform.FindChild("AddFriendButton").GetComponent<Button>().userName = friendsName[i];
            playerRow.transform.FindChild("headP").GetComponentInChildren<UISprite>().spriteName = friendsHead[i];
        }
        // Makes the UIGrid lay out the new rows.
        playerList.GetComponent<UIGrid>().repositionNow = true;
    }
    private string[] Division(string str)
    {
        return str.Split(',');
    }
	/// <summary>
	/// Stores the pressed button and its action before the switch, because later handlers such as
	/// OnJoin and ExtensionRequestRequestSaversystemmes read them.
	/// </summary>
	private void OnButtonPress(GameObject obj)
	{		
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction)
		{
			case Button.ButtonActions.ButtonLoadScene:
				ButtonLeaveScene();
				break;
			case Button.ButtonActions.ButtonAddFriend:
                // Sends the friend request immediately and then shows the confirmation panel.
                // ButtonYes only hides that panel.
                ExtensionRequestRequestSaversystemmes();
                string strAdd = GetComponent<StaticMessage>().GetMessage(164);
                IsEnsure.SetActiveRecursively(true);
                IsEnsure.transform.FindChild("Label").GetComponent<UILabel>().text = strAdd;
				break;
			case Button.ButtonActions.ButtonYes:
				IsEnsure.SetActiveRecursively(false);				
				break;
			case Button.ButtonActions.ButtonRefreshPlayer:
				ExtensionRequestRequestRandomPlayer();
				break;
            case Button.ButtonActions.ButtonLeave:
                JoinRoomRequest();
				break;
            case Button.ButtonActions.ButtonMessagesReturn:
                Destroy(GameObject.FindWithTag("ShowUserInfo"));
                break;
            case Button.ButtonActions.ButtonMessagesLoad:
                // Stores the current scene name before the details scene is loaded additively on
                // top of it.
                UserData.MessageReturnData = Application.loadedLevelName;
                Debug.Log(UserData.UserDataArray.GetSFSObject(0).GetInt("uId"));
                // The server's reply is routed to showInformation, which fills the additively
                // loaded scene.
                ViewInformationRequest(buttonObj.GetComponent<Button>().id);
                Application.LoadLevelAdditive(buttonObj.GetComponent<Button>().text);
                break;
		}
	}
    private void ViewInformationRequest(int id)
    {
        ISFSObject sendObj = new SFSObject();
        sendObj.PutInt("id",id);
        smartFox.Send(new ExtensionRequest("viewInformation",sendObj,smartFox.LastJoinedRoom,false));
    }
	private void ButtonLeaveScene()
	{
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel(buttonObj.GetComponent<Button>().text);
	}
    /// <summary>
    /// Reads the target id and name from the stored button, so OnButtonPress must have set
    /// buttonObj first. The id is also kept in the public id field.
    /// </summary>
    public void ExtensionRequestRequestSaversystemmes()
    {
        Button pressedButton = buttonObj.GetComponent<Button>();
        id = pressedButton.id;
        ISFSObject obj = new SFSObject();        
        obj.PutUtfString("sName",pressedButton.userName);
        obj.PutInt("sId",id);        
        smartFox.Send(new ExtensionRequest("saveSystemMes", obj, smartFox.LastJoinedRoom));
        
    }
	public void ExtensionRequestRequestRandomPlayer()
	{        
		smartFox.Send(new ExtensionRequest("randomPlayer", new SFSObject(), smartFox.LastJoinedRoom));
	}
	/// <summary>
	/// Sends a join only if the room named by the button differs from the current one. The current
	/// room's id is passed so the server can move the user out of it. The scene change then happens
	/// in OnJoin.
	/// </summary>
	private void JoinRoomRequest()
	{
        RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
        Debug.Log("JoinRoomRequest:"+room.ToString());
        if (smartFox.LastJoinedRoom.Name == room.ToString())
        {
            Debug.Log("You are already in this room!");
        }
        else
        {
            // Request to join the room
            smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
        }
	}
	/// <summary>
	/// Removes every listener on the shared connection, including ones this class did not add, so
	/// no handler fires after this scene is left.
	/// </summary>
	private void UnregisterSFSSceneCallbacks()
    {
       smartFox.RemoveAllEventListeners();
    }
	
	private void OnLogout(BaseEvent evt)
	{
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel("System_Login");
	}
	/// <summary>
	/// Listeners are cleared before the login scene is loaded, and the flag tells later code that
	/// the connection dropped.
	/// </summary>
	private void OnConnectionLost(BaseEvent evt)
	{
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel("System_Login");
		UserData.ConnectionLostFlag = true;
	}
}
