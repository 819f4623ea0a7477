/*
 * Runs a friends screen over a shared SmartFox connection. On the first FixedUpdate it sends a
 * friendsList extension request for the stored user id. The reply is split into parallel id, name,
 * level and head lists, which then become one prefab row per friend under the viewlist grid. Each
 * row's buttons carry that friend's id, level and name, so OnButtonPress can build addfriend,
 * delfriend, HIRE, saveMessage and viewInformation requests from the button that was pressed.
 * Server replies reach OnExtensionResponse only while FixedUpdate pumps ProcessEvents. When Awake
 * finds no initialized connection, it loads the login scene and registers nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Unity adds a ButtonNetWork component next to this one when the script is attached, and keeps it
/// from being removed while this script is present.
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class GameFriends : MonoBehaviour
{
    public GameObject messageBox;
    public GameObject buildMessageBox;
    public GameObject viewlist;
    public GameObject privateMessage;
    /// <summary>
    /// These hold the command and payload of the most recent extension response, overwritten on
    /// every reply.
    /// </summary>
    private ISFSObject obj = null;
    private string cmd;
    private SmartFox smartFox;
    /// <summary>
    /// The last pressed button and its action persist after OnButtonPress returns, because OnJoin
    /// uses them once a requested room join succeeds.
    /// </summary>
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    /// <summary>
    /// One-shot flag: Awake sets it only after the listeners are registered, and the first
    /// FixedUpdate clears it when it sends the friendsList request.
    /// </summary>
    private bool running = false;
    private int uId;
    /// <summary>
    /// Raw "name,level,head" strings from the last friendsList reply; its Count bounds the row loop
    /// in CreateFriendList.
    /// </summary>
    private List<string> fsData;
    private List<string> friendsName;//好友名字列表
    private List<int> friendsId;//好友ID列表
    private List<string> friendsLevel;//好友等级列表
    /// <summary>
    /// Sprite names built as "M_Head" plus the third field of each entry.
    /// </summary>
    private List<string> friendsHead;

    public GameObject ReceiveName;
    public GameObject IsEnsure;
    /// <summary>
    /// Friend id shared between presses: ButtonDeleteFriend sets it for ButtonYes, and the private
    /// message button sets it for ButtonSend.
    /// </summary>
    public int id;
    /// <summary>
    /// The friend row chosen for deletion, destroyed only when ButtonYes confirms.
    /// </summary>
    public GameObject del;
    public GameObject saveMessage;
    private string message;
    public GameObject HireRes;
    /// <summary>
    /// OnPrivateMessage appends "sender message" strings here while holding messagesLocker.
    /// </summary>
    private object messagesLocker = new object();
    private ArrayList messages = new ArrayList();

    void Awake()
    {
        // Keeps the player running without focus, so FixedUpdate keeps pumping network events.
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
        {
            this.smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            // Returning here leaves smartFox null and running false, which the null check in
            // FixedUpdate relies on.
            Application.LoadLevel("System_Login");
            return;
        }

        // These listeners sit on the shared connection until UnregisterSFSSceneCallbacks removes
        // them.
        this.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        this.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        this.smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        this.smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
        this.smartFox.AddEventListener(SFSEvent.PRIVATE_MESSAGE, OnPrivateMessage);
        running = true;
    }

    void Start()
    {
        Debug.Log("startttttttt:");
        // Unity runs Start before the first FixedUpdate, so the friendsList request already
        // carries this id.
        uId = UserData.UserId;
        Debug.Log("startttttttttttttt:" + uId);
    }

    void FixedUpdate()
    {
        if (smartFox == null) return;
        if (this.running)
        {
            // Clearing the flag before sending means the list is requested once per scene load,
            // not once per physics step.
            this.running = false;
            ISFSObject sfsObject = new SFSObject();
            sfsObject.PutInt("uId", uId);
            Debug.Log("lastJoinedRoom:" + smartFox.LastJoinedRoom);
            smartFox.Send(new ExtensionRequest("friendsList", sfsObject, smartFox.LastJoinedRoom));
        }
        // Queued server events are dispatched to the handlers from this call, so every handler in
        // this class runs inside FixedUpdate.
        smartFox.ProcessEvents();
    }
    //好友列表
    private void CreateFriendList()
    {
        // The loop indexes all four lists with the same i. RequestFriendsList adds one item to
        // each list per key, so they stay the same length.
        GameObject friendPrefab = Resources.Load("Prefabs/FriendPreFabs/friend") as GameObject;
        for (int i = 0; i < fsData.Count; i++)
        {

            GameObject friendGroup = (GameObject)GameObject.Instantiate(friendPrefab);
            // Reparenting through transform.parent keeps world scale, so localScale is reset to 1
            // afterwards.
            friendGroup.transform.parent = viewlist.transform;
            friendGroup.transform.localScale = new Vector3(1, 1, 1);
            friendGroup.transform.rotation = Quaternion.identity;
            Debug.Log("friendsNamellllllllllllllll:" + friendsName[i]);
            friendGroup.transform.FindChild("Name").GetComponent<UILabel>().text = friendsName[i];
            Debug.Log("friendsLevelllllllllllllllll:" + friendsLevel[i]);
            friendGroup.transform.FindChild("Level").GetComponent<UILabel>().text = friendsLevel[i];
            Debug.Log("friendsId::::::::::" + friendsId[i]);
            // All four row buttons carry the friend's id, so any of them can address that friend
            // when pressed.
            friendGroup.transform.FindChild("DelButton").GetComponent<Button>().id = friendsId[i];
            friendGroup.transform.FindChild("HireButton").GetComponent<Button>().id = friendsId[i];
            friendGroup.transform.FindChild("MessageButton").GetComponent<Button>().id = friendsId[i];
            friendGroup.transform.FindChild("ButtonSee").GetComponent<Button>().id = friendsId[i];
            // The level arrives as text; Convert.ToInt32 throws FormatException if the field is
            // not numeric.
            int level = Convert.ToInt32(friendsLevel[i]);
            friendGroup.transform.FindChild("DelButton").GetComponent<Button>().levelName = level;
            friendGroup.transform.FindChild("HireButton").GetComponent<Button>().levelName = level;
            friendGroup.transform.FindChild("MessageButton").GetComponent<Button>().levelName = level;
            friendGroup.transform.FindChild("MessageButton").GetComponent<Button>().userName = friendsName[i];
            friendGroup.transform.FindChild("DelButton").GetComponent<Button>().userName = friendsName[i];
            friendGroup.transform.FindChild("HireButton").GetComponent<Button>().userName = friendsName[i];
            // Only z is meaningful here, since the grid reposition below sets each child's layout
            // position.
            friendGroup.transform.localPosition = new Vector3(0, 0, -10);
            // For example, a head field of "3" is stored as "M_Head3" and used as the sprite name.
            friendGroup.transform.FindChild("headP").GetComponentInChildren<UISprite>().spriteName = friendsHead[i];
        }
        // UIGrid lays out its children on its next update once this flag is set, which places the
        // new rows.
        viewlist.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnJoin(BaseEvent evt)
    {
        // Acts only when a button press started the join. The listeners are removed before the
        // stored action is handed to ButtonNetWorkFunction, and buttonObj is cleared so a later
        // join event does nothing.
        if (buttonObj)
        {
            this.UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(this.buttonAction);
            buttonObj = null;
        }
    }

    private void OnJoinError(BaseEvent evt)
    {
        Debug.Log("Join room Error");
    }

    private void OnPrivateMessage(BaseEvent evt)
    {
        try
        {
            // A missing key or an unexpected type throws here and is caught below, so one bad
            // message only produces a log line.
            string message = (string)evt.Params["message"];
            User sender = (User)evt.Params["sender"];

            // Messages whose sender name matches the local user are skipped.
            if (sender.Name != this.smartFox.MySelf.Name)
            {
                lock (this.messagesLocker)
                {
                    this.messages.Add(sender.Name + " " + message);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Exception handling private message: " + e.Message + e.StackTrace);
        }
    }

    private void OnExtensionResponse(BaseEvent evt)
    {
        Debug.Log("OnExtensionResponseeeeeeeeeeeeee");
        // The cmd string picks the handler. Replies to other commands, such as delfriend or
        // saveMessage, fall through with no action.
        cmd = (string)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];
        if (cmd == "friendsList")
        {
            RequestFriendsList(obj);
        }
        else if (cmd == "addfriend")
        {
            Debug.Log("fIdddddddddddddddddddd:" + obj.GetInt("fId"));
        }
        else if (cmd == "HIRE")
        {
            RequestHireFriend(obj);

        }
        else if (cmd == "viewInformation")
        {
            showInformation(obj);
        }

    }

    private void showInformation(ISFSObject obj)
    {
        // ButtonMessagesLoad sends viewInformation and loads a scene additively in the same step;
        // the reply goes to the PlayerMessageShow on the object tagged assist.
        GameObject.FindWithTag("assist").GetComponent<PlayerMessageShow>().InitInformation(obj);
    }

    private string hireMes = string.Empty;
    private void RequestHireFriend(ISFSObject obj)
    {
        Debug.Log("RequestHireFriend");
        hireMes = obj.GetUtfString("hireRes");
        Debug.Log("hireMes:" + hireMes);
        // The server's hireRes text replaces the friend list on screen until ButtonOk hides
        // HireRes and shows viewlist again.
        HireRes.transform.FindChild("Label").GetComponent<UILabel>().text = hireMes;
        viewlist.SetActiveRecursively(false);
        HireRes.SetActiveRecursively(true);
    }

    //得到好友列表
    private void RequestFriendsList(ISFSObject obj)
    {
        Debug.Log("OnExtensionResponse");

        // The lists are rebuilt for each reply, so they hold only the friends in this reply.
        fsData = new List<string>();
        friendsId = new List<int>();
        friendsName = new List<string>();
        friendsLevel = new List<string>();
        friendsHead = new List<string>();
        string mes = string.Empty;
        string[] str = null;
        // Each key is a friend id in decimal text, and each value is "name,level,head". For
        // example, key "1024" with value "Knight,12,3" gives id 1024, name Knight, level "12" and
        // sprite "M_Head3".
        foreach (string key in obj.GetKeys())
        {
            // Convert.ToInt32 throws if a key is not a decimal integer.
            int friendId = Convert.ToInt32(key);
            friendsId.Add(friendId);
            string friends = obj.GetUtfString(key);
            str = Division(friends);
            // An entry with fewer than three comma-separated fields throws
            // IndexOutOfRangeException here.
            Debug.Log("strsssssssssssss:" + str[0] + "    ++++    " + str[1] + "+++++" + str[2]);
            friendsName.Add(str[0]);
            friendsLevel.Add(str[1]);
            friendsHead.Add("M_Head" + str[2]);
            fsData.Add(friends);
            // Text entry 159 from StaticMessage is added in front of each raw entry as mes grows.
            mes = mes + gameObject.GetComponent<StaticMessage>().GetMessage(159) + friends;
            Debug.Log("id : " + key + "  uName:  " + friends);
        }
        Debug.Log("RequestFriendsList'fsData:" + fsData.Count);
        CreateFriendList();
    }

    private string[] Division(string str)
    {
        // The split happens at every comma, so a name containing a comma would shift the level and
        // head fields.
        return str.Split(',');
    }

    private void OnButtonPress(GameObject obj)
    {
        // The button and its action are stored first, because OnJoin and the later confirm and
        // send branches read them.
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        Button pressedButton = buttonObj.GetComponent<Button>();
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonLoadScene:
                ButtonLeaveScene();
                break;
            case Button.ButtonActions.ButtonAddFriend:
                ISFSObject addFriendData = new SFSObject();
                addFriendData.PutInt("afId", pressedButton.id);
                smartFox.Send(new ExtensionRequest("addfriend", addFriendData, smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtonDeleteFriend:
                Debug.Log("deleteFriend");
                // Deletion takes two steps. This press records the friend id and the row, which is
                // the button's parent, and shows IsEnsure. ButtonYes then acts on them, and
                // ButtonNo only hides the dialog.
                IsEnsure.SetActiveRecursively(true);
                id = pressedButton.id;
                del = buttonObj.transform.parent.gameObject;
                break;
            case Button.ButtonActions.ButtonNo:
                IsEnsure.SetActiveRecursively(false);
                break;
            case Button.ButtonActions.ButtonYes:
                IsEnsure.SetActiveRecursively(false);
                ISFSObject deleteFriendData = new SFSObject();
                deleteFriendData.PutInt("dfId", id);
                Debug.Log("aaaaaaaaaaaaaaa:" + buttonObj.transform.parent.name);
                // The row is removed on screen right away, without waiting for a server reply.
                Destroy(del);
                viewlist.GetComponent<UIGrid>().repositionNow = true;
                Debug.Log("dfIddddddd:" + id);
                smartFox.Send(new ExtensionRequest("delfriend", deleteFriendData, smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtonHire:
                id = pressedButton.id;
                Debug.Log("idddddddddd:" + id);
                ISFSObject hireData = new SFSObject();
                hireData.PutInt("fId", id);
                smartFox.Send(new ExtensionRequest("HIRE", hireData, smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtoonPrivateMessage:
                Button messageButton = buttonObj.GetComponent<Button>();
                // The id stored here is the sId that ButtonSend uses, and the previous message
                // text is cleared.
                id = messageButton.id;
                privateMessage.SetActiveRecursively(true);
                string userN = buttonObj.GetComponent<Button>().userName;
                Debug.Log("username:" + userN);
                ReceiveName.transform.FindChild("Label").GetComponent<UILabel>().text = userN;
                privateMessage.transform.FindChild("Message").GetComponentInChildren<UILabel>().text = string.Empty;
                break;
            case Button.ButtonActions.ButtonBack:
                Debug.Log("ButtonBack");
                privateMessage.SetActiveRecursively(false);
                break;
            case Button.ButtonActions.ButtonSend:
                Debug.Log("ButtonSend");
                // The message goes to the friend id from the latest row press, read from the
                // saveMessage input's UIInput.
                message = saveMessage.transform.GetComponent<UIInput>().text;
                ISFSObject messageData = new SFSObject();
                messageData.PutUtfString("message", message);
                messageData.PutInt("sId", id);
                smartFox.Send(new ExtensionRequest("saveMessage", messageData, smartFox.LastJoinedRoom));
                privateMessage.SetActiveRecursively(false);
                break;
            case Button.ButtonActions.ButtonFor:
                break;
            case Button.ButtonActions.ButtonOk:
                HireRes.SetActiveRecursively(false);
                viewlist.SetActiveRecursively(true);
                break;
            case Button.ButtonActions.ButtonLeave:
                // On a successful join, OnJoin runs the stored ButtonLeave action.
                JoinRoomRequest();
                break;
            case Button.ButtonActions.ButtonMessagesReturn:
                Destroy(GameObject.FindWithTag("ShowUserInfo"));
                break;
            case Button.ButtonActions.ButtonMessagesLoad:               
                // The current level name is saved so the additively loaded scene can return to it.
                // The request uses the button's id, and the scene name comes from the button's
                // text.
                UserData.MessageReturnData = Application.loadedLevelName;
                Debug.Log(UserData.UserDataArray.GetSFSObject(0).GetInt("uId"));
                ViewInformationRequest(buttonObj.GetComponent<Button>().id);
                Application.LoadLevelAdditive(buttonObj.GetComponent<Button>().text);
                break;
        }
    }

    private void ViewInformationRequest(int id)
    {
        ISFSObject sfsObject = new SFSObject();
        sfsObject.PutInt("id", id);
        smartFox.Send(new ExtensionRequest("viewInformation", sfsObject, smartFox.LastJoinedRoom, false));
    }

    private void JoinRoomRequest()
    {
        // The target room is read from a RoomEnum on the pressed button, so buttons that join
        // rooms must carry one.
        RoomEnum.Room newRoom = buttonObj.GetComponent<RoomEnum>().room;
        Debug.Log("JoinRoomRequest:" + newRoom.ToString());
        if (smartFox.LastJoinedRoom.Name == newRoom.ToString())
        {
            Debug.Log("You are already in this room!");
        }
        else
        {
            // The third argument is the id of the room to leave, so the client moves from the
            // current room instead of staying in both.
            smartFox.Send(new JoinRoomRequest(newRoom.ToString(), null, this.smartFox.LastJoinedRoom.Id));
        }
    }

    private void ButtonLeaveScene()
    {
        // Listeners are removed before the scene changes, so the shared connection does not call
        // into this destroyed component.
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel(buttonObj.GetComponent<Button>().text);
    }

    private void UnregisterSFSSceneCallbacks()
    {
        // This clears every listener on the shared SmartFox instance, including ones not added by
        // this class.
        this.smartFox.RemoveAllEventListeners();
    }

    private void OnLogout(BaseEvent evt)
    {
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
        // Application.LoadLevel finishes loading on a later frame, so this flag is set before the
        // login scene starts.
        UserData.ConnectionLostFlag = true;
    }
}
