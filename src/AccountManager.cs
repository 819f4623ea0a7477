/*
 * Runs an account screen over a shared SmartFox connection. Awake takes the connection from
 * SmartFoxConnection and registers three listeners, or loads System_Login when there is none.
 * Start asks the server for "accountData", and FixedUpdate dispatches queued events while copying
 * the three UIInput texts into fields. OnExtensionResponse routes each reply by its cmd string. A
 * button press either checks the inputs and sends an "account" request, or asks to join another
 * room; the ROOM_JOIN reply then drops every listener and passes the stored button action to
 * ButtonNetWorkFunction.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;
using System;
using System.Text.RegularExpressions;

[RequireComponent(typeof(ButtonNetWork))]
public class AccountManager : MonoBehaviour
{
    public GameObject inputUser, inputPass, inputConfirmPass, messageBox;
    public GameObject showUserName;
    public GameObject showPassword;
    /// <summary>
    /// Refreshed from the input widgets on every FixedUpdate, so CheckLegality and
    /// RequestAccountFromServer see the text as of the last physics step.
    /// </summary>
    private String username, password, confirmPass;
    /// <summary>
    /// Stays false when Awake returns early to the login scene, so FixedUpdate does not call
    /// ProcessEvents on a connection that was never assigned.
    /// </summary>
    private bool running;
    private ISFSObject obj;
    private String cmd;
    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    /// <summary>
    /// Raised only after CheckLegality passes and the request is sent; OnButtonPress and
    /// RequestAccountBackServer are the only places that change it.
    /// </summary>
    private bool accountRequested;

    void Awake()
    {
        // Keeps the frame loop, and with it the event pumping in FixedUpdate, running while the
        // window has no focus.
        Application.runInBackground = true;

        if (SmartFoxConnection.IsInitialized)
        {
            smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }

        //Register callback delegates
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        running = true;
    }

    // Use this for initialization
    void Start()
    {
        RequestAccountDataFromServer();
    }

    void FixedUpdate()
    {
        if (running)
        {
            // Queued SmartFox events are handed to the listeners registered in Awake from this
            // call.
            smartFox.ProcessEvents();
        }
        username = inputUser.GetComponent<UIInput>().text;
        password = inputPass.GetComponent<UIInput>().text;
        confirmPass = inputConfirmPass.GetComponent<UIInput>().text;
    }

    private void OnExtensionResponse(BaseEvent evt)
    {
        cmd = (String)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];

        if (cmd == "accountData")
        {
            RequestAccountDataBackServer(obj);
        }

        else if (cmd == "account")
        {
            RequestAccountBackServer(obj);
        }
    }

    #region 从服务器获得用户名
    private void RequestAccountDataFromServer()
    {
        // Sent with an empty SFSObject to the last joined room; the answer arrives with cmd
        // "accountData".
        smartFox.Send(new ExtensionRequest("accountData", new SFSObject(), smartFox.LastJoinedRoom));
    }

    private void RequestAccountDataBackServer(ISFSObject obj)
    {
        UserData.UserDataComplete = false;
        String name = obj.GetUtfString("uName");
        UserData.UserDataComplete = true;
        showUserName.GetComponent<UILabel>().text = name;
    }
    #endregion

    #region 从服务器请求帐号
    private void RequestAccountFromServer()
    {
        ISFSObject info = new SFSObject();
        info.PutUtfString("name", username);
        info.PutUtfString("pword", password);
        // Sends the current username and password under the keys "name" and "pword"; the trailing
        // false is the UDP flag, so the request uses the normal TCP channel.
        smartFox.Send(new ExtensionRequest("account", info, smartFox.LastJoinedRoom, false));
    }

    private void RequestAccountBackServer(ISFSObject obj)
    {
        //用户账户重复
        if (obj.Size() > 1)
        {
            String name = obj.GetUtfString("uName");
            String pass = obj.GetUtfString("password");

            messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(21);            
        }
        else
        {
            // A single-entry reply shows a result only while accountRequested is set, and the flag
            // is cleared after that one reply, so a later stray reply shows nothing. Replies with
            // more than one entry take the branch above whatever the flag is.
            if (accountRequested)
            {
                if (obj.GetBool("result"))
                {
                    messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(22);
                }
                else
                {
                    messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(172);
                }
                accountRequested = false;
            }
        }
    }
    #endregion

    #region 按钮的回调函数
    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        // Only the account and leave actions are handled; any other button action does nothing
        // here.
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonAccount:
                if (CheckLegality())
                {
                    RequestAccountFromServer();
                    accountRequested = true;
                }
                break;
            case Button.ButtonActions.ButtonLeave:
                LeaveRoom();
                break;
        }
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure writes its message and returns false. The
    /// order is: blank name or password after trimming, password differing from its confirmation,
    /// any character outside ASCII letters and digits, then length (name 3 to 16, password 6 to
    /// 16). For example, name "ab" with password and confirmation "abc123" passes the first three
    /// checks and fails on length, because 2 &lt;= 2.
    /// </summary>
    private bool CheckLegality()
    {
        if (username.Trim().Equals(String.Empty) || (password.Trim().Equals(String.Empty)))
        {
            messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(15);
            return false;
        }
        if (!password.Equals(confirmPass))
        {
            messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(16);
            return false;
        }
        if (!Regex.IsMatch(username, @"^[A-Za-z0-9]+$") || !Regex.IsMatch(password, @"^[A-Za-z0-9]+$"))
        {
            messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(18);
            return false;
        }
        if (username.Length <= 2 || username.Length > 16 || password.Length < 6 || password.Length > 16)
        {
            messageBox.GetComponent<UILabel>().text = this.gameObject.GetComponent<StaticMessage>().GetMessage(23);
            return false;
        }
        return true;
    }

    private void LeaveRoom()
    {
        // The target room is the RoomEnum value on the pressed button, compared by its enum name
        // with the current room's name.
        RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;
        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
        }
        else
        {
            // No password is given, and the third argument makes the join also leave the last
            // joined room.
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
        }
    }

    /// <summary>
    /// buttonObj is set only by OnButtonPress, so joins not started from a button here are ignored.
    /// RemoveAllEventListeners clears every listener on the shared connection, not only this
    /// component's, before control passes on. buttonObj is then cleared so a later join does not
    /// repeat the action.
    /// </summary>
    private void OnJoin(BaseEvent evt)
    {
        //Check id the event comes from ButtonObj
        if (buttonObj)
        {
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }
    #endregion
    private void UnregisterSFSSceneCallbacks()
    {
        smartFox.RemoveAllEventListeners();
    }


    private void OnConnectionLost(BaseEvent evt)
    {
        UnregisterSFSSceneCallbacks();
        // Application.LoadLevel takes effect at the end of the frame, so the flag set after the
        // call is in place before the login scene starts.
        Application.LoadLevel("System_Login");
        UserData.ConnectionLostFlag = true;
    }

    void OnApplicationQuit()
    {
        UnregisterSFSSceneCallbacks();
        smartFox.Disconnect();
    }
}
