/*
 * Drives a mail screen over a SmartFoxServer connection kept in SmartFoxConnection. Once Awake has
 * found a connection, FixedUpdate requests the system-message list one time, and the tab buttons
 * fetch the personal or system list again later. Server replies come through OnExtensionResponse,
 * which passes "messageList" and "systemMesList" to parsers that clear their lists, split each
 * entry with Division and make one prefab row per entry under a grid. OnButtonPress handles button
 * actions; the show actions store the picked row in id, sId, del and isAdd, and the delete and
 * add-friend actions read those fields later, so a row must be shown first.
 */
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Logging;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Unity adds a ButtonNetWork to this object if it lacks one.
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class GameEmail : MonoBehaviour
{
    public GameObject messageBox;
    public GameObject buildMessageBox;
    public GameObject viewlist;
	public GameObject privateMessage;
	public GameObject Message;
	public GameObject Grid;
	 
    /// <summary>
    /// Hold the command and parameters of the latest extension response and are overwritten by each
    /// one.
    /// </summary>
    ISFSObject obj;
    
    string cmd;
    
    SmartFox smartFox;
    
    /// <summary>
    /// The pressed button; OnJoin replays its action once a join it started succeeds, then clears
    /// it.
    /// </summary>
    GameObject buttonObj;
    
    Button.ButtonActions buttonAction;
    
    /// <summary>
    /// Set in Awake only after listeners are registered; FixedUpdate clears it so the first
    /// system-list request goes out once.
    /// </summary>
    bool running;
	
	/// <summary>
	/// Copied from UserData in Start, which Unity runs before the first FixedUpdate, so the first
	/// request carries it.
	/// </summary>
	int uId;

	int level; 

    public GameObject isSure;
    
    public GameObject PanelClipView;
    
    public GameObject content;

	public GameObject scrollBar;

	public GameObject isCleanMes;
    
    public GameObject del;
    
    public GameObject isAdd;
    
    /// <summary>
    /// Message id of the last shown row; delete sends it under "sId", add-friend-sure under "mId",
    /// and its default 0 means nothing was picked.
    /// </summary>
    private int id;
    

    public GameObject SystemMessageView;
    
    public GameObject systemMes; 
    
    public GameObject email;
    
    public GameObject delButton;
   
    private List<int> sIds = new List<int>();
    
    /// <summary>
    /// messages, sNames and mIds are parallel: index i of each describes the same personal-list
    /// row.
    /// </summary>
    private List<string> messages= new List<string>();
    
    private List<string> sNames = new List<string>();
    
    private List<int> mIds = new List<int>();

    /// <summary>
    /// Sender of the last shown system message, sent along with addfriend requests.
    /// </summary>
    private int sId;
    
    private string info = string.Empty;
    
    /// <summary>
    /// Request payloads are reused; PutInt replaces "uId", and the System tab resends SystemListObj
    /// relying on the uId FixedUpdate already put in it.
    /// </summary>
    ISFSObject EmailListObj = new SFSObject();

    ISFSObject SystemListObj =  new SFSObject();

    /// <summary>
    /// These four system lists are parallel in the same way, filled in server key order.
    /// </summary>
    private List<string> SystemNames = new List<string>();

    private List<string> SystemMessage= new List<string>();
    
    private List<int> SystemMessageIds = new List<int>();

    private List<int> systemSenderIds = new List<int>();

    /// <summary>
    /// Without an initialized connection the login scene is loaded and no listener is added;
    /// smartFox then stays null, so FixedUpdate does nothing.
    /// </summary>
    void Awake()
    {
		// Keeps the game updating without focus, so queued server events are still processed.
		Application.runInBackground = true;
		
        if (SmartFoxConnection.IsInitialized){
			smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }
        smartFox.AddEventListener( SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        smartFox.AddEventListener( SFSEvent.CONNECTION_LOST, OnConnectionLost);
        smartFox.AddEventListener( SFSEvent.ROOM_JOIN, OnJoin);
        smartFox.AddEventListener( SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
        running = true;
    }
    
	void Start(){
		uId = UserData.UserId;
		Debug.Log("startttttttttttttt:" + uId);
	}
	
    void FixedUpdate()
    {
        // ProcessEvents at the end dispatches queued server events to the listeners added in
        // Awake, so replies arrive only while this runs.
        if (smartFox == null) return;
        if(running)
        {
            running = false;
            systemMes.SetActiveRecursively(true);
            SystemListObj.PutInt("uId",uId);
            Debug.Log("lastJoinedRoom:"+smartFox.LastJoinedRoom);
		    smartFox.Send( new ExtensionRequest("systemMesList",SystemListObj,smartFox.LastJoinedRoom));            
        }
        smartFox.ProcessEvents();
    }
    
    /// <summary>
    /// Acts only when a button started the join; it removes every listener on the shared connection
    /// before handing the action to ButtonNetWorkFunction, so this component hears no more events.
    /// </summary>
    void OnJoin(BaseEvent evt){
        if (buttonObj){
            UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }
 
    void OnJoinError(BaseEvent evt){
        Debug.Log( "Join room Error");
    }
    
    void OnExtensionResponse(BaseEvent evt)
    {
        Debug.Log("OnExtensionResponseeeeeeeeeeeeee");
        // Only "messageList" and "systemMesList" change the screen; "addfriend" is just logged and
        // other commands are ignored.
        cmd = (string) evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];
        if (cmd == "messageList")
        {
            Debug.Log("RequestMessageListttttttttt");
            RequestMessageList(obj);
        }
        else if (cmd == "addfriend")
        {
            Debug.Log("fIdddddddddddddddddddd:" + obj.GetInt("fId"));
        }
        else if (cmd == "systemMesList")
        {
          RequestSystemMesList(obj);
        }
    }
    
    void RequestSystemMesList(ISFSObject obj)
    {
        // Object.Destroy is deferred to the end of the frame, so the child count stays fixed while
        // this loop walks it.
        for (int i = 0; i < SystemMessageView.transform.GetChildCount(); i++)
        {
            Object.Destroy(SystemMessageView.transform.GetChild(i).gameObject);
        }
        SystemNames.Clear();
        SystemMessage.Clear();
        SystemMessageIds.Clear();
        systemSenderIds.Clear();
        Debug.Log("ReeqiestMessageListStart:::::::::");
        string mes = string.Empty;
        // Each key is a sender id written as a decimal string, and its value is "name,message,id".
        // For example, key "7" with "Ann,Hello,42" gives sender 7, name "Ann", text "Hello" and
        // message id 42. Convert.ToInt32 throws on a key or an id that is not a number, and
        // Division on a value without a comma.
        foreach(string key in obj.GetKeys())
        {
            int senderId = System.Convert.ToInt32(key);
            Debug.Log("sIddddddd:"+ senderId);
            systemSenderIds.Add(senderId);
            string data = obj.GetUtfString(key);
            Debug.Log("data:" + data);
            string[] strs = Division(data);
            Debug.Log("strsssssssssssss:"+ strs[0] + "    ++++    " + strs[1]);
            SystemNames.Add(strs[0]);
            SystemMessage.Add(strs[1]);
            SystemMessageIds.Add(System.Convert.ToInt32(strs[2]));
            mes += gameObject.GetComponent<StaticMessage>().GetMessage(159) + obj.GetUtfString(key);
        }
        // More than ten entries, for example eleven, shows the isCleanMes prompt; ten or fewer
        // leaves it as it was.
        if (SystemNames.Count > 10)
        {
            isCleanMes.SetActiveRecursively(true);
        }
        CreateSystemSender();
    }

    /// <summary>
    /// Row i takes entry i from all four parallel lists, so they must keep equal lengths.
    /// </summary>
    private void CreateSystemSender()
    {
        Debug.Log("sNames.Count:"+SystemNames.Count);
        for (int i = 0; i < SystemNames.Count; i++)
        {
            Debug.Log("sNames.Cofdfsjgjhjunt:");
            GameObject Clone = Instantiate(Message) as GameObject;
            Clone.transform.parent = SystemMessageView.transform;
            Clone.transform.localScale = new Vector3(1f, 1f, 1f);
            Clone.transform.localPosition = new Vector3(0f ,0f ,0f);
            Clone.transform.rotation = Quaternion.identity;
            Clone.transform.FindChild("Button").GetComponent<Button>().mId = SystemMessageIds[i];
            Clone.transform.FindChild("Button").GetComponent<Button>().message = SystemMessage[i];
            Clone.transform.FindChild("Button").GetComponent<Button>().text = SystemNames[i];
            Clone.transform.FindChild("Button").GetComponent<Button>().sId = systemSenderIds[i];
        }
        // Asks the NGUI grid to lay out the new rows on its next update instead of leaving them at
        // the origin.
        SystemMessageView.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Parses the same "name,message,id" format keyed by sender id as the system list.
    /// </summary>
    void RequestMessageList(ISFSObject obj)
    {
        Debug.Log("ReeqiestMessageListStart:::::::::");
        for (int i = 0; i < PanelClipView.transform.GetChildCount(); i++)
        {
            Object.Destroy(PanelClipView.transform.GetChild(i).gameObject);
            Debug.Log(111);
        }
        sNames.Clear();
        messages.Clear();
        mIds.Clear();
        string mes = string.Empty;
        foreach(string key in obj.GetKeys())
        {
            int senderId = System.Convert.ToInt32(key);
            Debug.Log("sIddddddd:"+ senderId);
            sIds.Add(senderId);
            string data = obj.GetUtfString(key);
            Debug.Log("data:" + data);
            string[] strs = Division(data);
            Debug.Log("strsssssssssssss:"+ strs[0] + "    ++++    " + strs[1]);
            sNames.Add(strs[0]);
            messages.Add(strs[1]);
            mIds.Add(System.Convert.ToInt32(strs[2]));
            mes += gameObject.GetComponent<StaticMessage>().GetMessage(159) + obj.GetUtfString(key);
        }
        if (sNames.Count > 10)
        {
            isCleanMes.SetActiveRecursively(true);
        }
        CreateEmailSender();
    }
    
    private void CreateEmailSender()
    {
        Debug.Log("sNames.Count:"+sNames.Count);
        for (int i = 0; i < sNames.Count; i++)
        {
            Debug.Log("sNames.Cofdfsjgjhjunt:");
            GameObject Clone = Instantiate(Grid) as GameObject;
            // The prefab's x and y are kept and only z is zeroed, so the grid does the real
            // placement.
            Clone.transform.parent = PanelClipView.transform;
            Clone.transform.localScale = new Vector3(1f, 1f, 1f);
            Clone.transform.localPosition = new Vector3(Clone.transform.localPosition.x ,Clone.transform.localPosition.y ,0f);
            Clone.transform.rotation = Quaternion.identity;
            Debug.Log("sName[i]:" + sNames[i]);
            // Personal rows store the message id in Button.sId, not the sender, which is why
            // ButtonEmailShow reads sId into id.
            Clone.transform.FindChild("Button").GetComponent<Button>().sId = mIds[i];
            Clone.transform.FindChild("Button").GetComponent<Button>().message = messages[i];
            Clone.transform.FindChild("Button").GetComponent<Button>().text = sNames[i];
        }
        PanelClipView.GetComponent<UIGrid>().repositionNow = true;
    }
    
    private string[] Division(string str)
    {
        // The name ends at the first comma and the id follows the last, so the message between
        // them keeps its own commas.
        string[] strs = str.Split(new [] { ',' });
        // "Ann,Hi, there,42" splits into four parts and the join of two from index 1 gives "Hi,
        // there"; "Ann,42" gives an empty message; no comma makes the count -1 and Join throws.
        return new [] { strs[0], string.Join(",", strs, 1, strs.Length - 2), strs[strs.Length - 1] };
    }
    
    /// <summary>
    /// Receives the pressed button's GameObject and acts on the ButtonActions value set on its
    /// Button.
    /// </summary>
    void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        Button pressedButton = buttonObj.GetComponent<Button>();
        switch (buttonAction){
            case Button.ButtonActions.ButtonLoadScene:
                JoinRoomRequest();
                break;
            case Button.ButtonActions.ButtonAddFriend:
                ISFSObject addfriend = new SFSObject();
                addfriend.PutInt("afId", sId);
                smartFox.Send(new ExtensionRequest("addfriend", addfriend, smartFox.LastJoinedRoom));
                break;
            // Remembers the row's parent in del so ButtonDelMesYes can remove it after
            // confirmation.
            case Button.ButtonActions.ButtonEmailShow:
                content.transform.FindChild("Label").GetComponent<UILabel>().text = pressedButton.message;
                GameObject.FindWithTag("Name").transform.FindChild("LabelName").GetComponent<UILabel>().text = pressedButton.text;
                id = pressedButton.sId;
                Debug.Log("iddddd:" + id);
                del = buttonObj.transform.parent.gameObject;
                break;
            // Uses mId for the message and sId for the sender, unlike personal rows, and stores
            // the row in isAdd.
            case Button.ButtonActions.ButttonSystemShow:
                content.transform.FindChild("Label").GetComponent<UILabel>().text = pressedButton.message;
                GameObject.FindWithTag("Name").transform.FindChild("LabelName").GetComponent<UILabel>().text = pressedButton.text;
                id = pressedButton.mId;
                Debug.Log("but.sId:" + sId);
                sId = pressedButton.sId;
                isAdd = buttonObj.transform.parent.gameObject;
                break;
            // Hides the list, content and buttons and shows the isSure confirm box; ButtonDelMesNo
            // and ButtonDelMesYes restore them.
            case Button.ButtonActions.ButtonDelMess:
                PanelClipView.SetActiveRecursively(false);
                content.SetActiveRecursively(false);
                delButton.SetActiveRecursively(false);
                messageBox.SetActiveRecursively(false);
                isSure.SetActiveRecursively(true);
                break;
            case Button.ButtonActions.ButtonEmail:
                buttonObj.GetComponentInChildren<UISprite>().color = Color.white;
                GameObject systemButton = buttonObj.transform.parent.FindChild("SystemButton").gameObject;
                systemButton.GetComponentInChildren<UISprite>().color = Color.gray;
                systemMes.SetActiveRecursively(false);
                content.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                SystemMessageView.SetActiveRecursively(false);
                PanelClipView.SetActiveRecursively(true);
                email.SetActiveRecursively(true);
                EmailListObj.PutInt("uId",uId);
                Debug.Log("lastJoinedRoom:"+smartFox.LastJoinedRoom);
                smartFox.Send( new ExtensionRequest("messageList",EmailListObj,smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtonSystem:
                buttonObj.GetComponentInChildren<UISprite>().color = Color.white;
                GameObject emailButton = buttonObj.transform.parent.FindChild("EmailButton").gameObject;
                emailButton.GetComponentInChildren<UISprite>().color = Color.gray;
                email.SetActiveRecursively(false);
                content.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                PanelClipView.SetActiveRecursively(false);
                systemMes.SetActiveRecursively(true);
                SystemMessageView.SetActiveRecursively(true);
                smartFox.Send( new ExtensionRequest("systemMesList",SystemListObj,smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtonDelMesNo:
                isSure.SetActiveRecursively(false);
                PanelClipView.SetActiveRecursively(true);
                content.SetActiveRecursively(true);
                delButton.SetActiveRecursively(true);
                messageBox.SetActiveRecursively(true);
                break;
            // The row is destroyed and the grid relaid before the server answers, and no reply to
            // "deleteMessage" is handled here.
            case Button.ButtonActions.ButtonDelMesYes:
                Debug.Log("ButtonYes");
                ISFSObject deleteMessageData = new SFSObject();
                deleteMessageData.PutInt("sId", id);
                Debug.Log("del:Id" + id);
                Destroy(del);
                PanelClipView.GetComponent<UIGrid>().repositionNow = true;  
                content.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
                smartFox.Send(new ExtensionRequest("deleteMessage", deleteMessageData, smartFox.LastJoinedRoom));
                PanelClipView.SetActiveRecursively(true);
                content.SetActiveRecursively(true);
                delButton.SetActiveRecursively(true);
                isSure.SetActiveRecursively(false);
                messageBox.SetActiveRecursively(true);
                break;
            case Button.ButtonActions.ButtonCleanMes:
                isCleanMes.SetActiveRecursively(false);
                break;
            case Button.ButtonActions.ButtonAddFriendSure:
                ISFSObject addFriendSureData = new SFSObject();
                // id still 0 means no message has been shown yet, so nothing is sent.
                if (id == 0)
                {
                    return;
                }
                Debug.Log("but.sId:" + id);
                addFriendSureData.PutInt("mId", id);
                addFriendSureData.PutInt("sId",sId);
                smartFox.Send(new ExtensionRequest("addfriend", addFriendSureData, smartFox.LastJoinedRoom));
                break;
            // Needs a RoomEnum on the pressed button, as JoinRoomRequest reads it.
            case Button.ButtonActions.ButtonLeave:
                JoinRoomRequest();
                break;
        }
    }
    
    /// <summary>
    /// Compares the enum's name with the current room's name; the join request passes the current
    /// room id so the server leaves it, and success raises ROOM_JOIN, which runs OnJoin.
    /// </summary>
    void JoinRoomRequest()
    {     
        RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
        Debug.Log("JoinRoomRequest:" + room);
        if (smartFox.LastJoinedRoom.Name == room.ToString()){
            Debug.Log("You are already in this room!");
        }
        else{
            smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
        }
    }
    
    /// <summary>
    /// Clears every listener on the shared connection, not only the ones this component added.
    /// </summary>
    void UnregisterSFSSceneCallbacks()
    {
		smartFox.RemoveAllEventListeners();
    }
    
    void OnLogout(BaseEvent evt){
        UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
    }
    
    /// <summary>
    /// Sends the player back to login and sets UserData.ConnectionLostFlag for later code to read.
    /// </summary>
    void OnConnectionLost(BaseEvent evt){
        UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
        UserData.ConnectionLostFlag = true;
    }
}
