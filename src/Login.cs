using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;
using UnityEngine;
using System;

/// <summary>
/// Network script of the login scene: connects to the server named in ServerHost, logs into the
/// zone with the name and password of the System_Login form, joins the scene room (the naming
/// room while the role has no name) and then lets the pressed button go on (ButtonLogin loads
/// System_Loading). Other buttons of the scene, such as the one to the registration screen, only
/// need the connection before they go on.
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class Login : MonoBehaviour
{
    public GameObject messageBox;
    public int port = 9933;
    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    private System_Login loginForm;
    private ServerHost serverHost;

    void Awake()
    {
        Application.runInBackground = true;
        loginForm = GetComponent<System_Login>();
        serverHost = GetComponent<ServerHost>();

        if (SmartFoxConnection.IsInitialized)
        {
            smartFox = SmartFoxConnection.Connection;
            AddListeners();
        }
    }

    void Start()
    {
        if (UserData.ConnectionLostFlag)
        {
            ShowMessage(7); //"连接已断开！"
            UserData.ConnectionLostFlag = false;
        }
    }

    void FixedUpdate()
    {
        if (smartFox != null)
        {
            smartFox.ProcessEvents();
        }
    }

    private void AddListeners()
    {
        smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
        smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
    }

    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = obj.GetComponent<Button>().buttonAction;

        if (buttonAction == Button.ButtonActions.ButtonLogin
            && (String.IsNullOrEmpty(loginForm.GetUserName()) || String.IsNullOrEmpty(loginForm.GetPassword())))
        {
            ShowMessage(8); //"用户名或密码不能为空！"
            return;
        }

        serverHost.SaveServerName();
        if (smartFox != null && smartFox.IsConnected)
        {
            OnConnected();
        }
        else
        {
            smartFox = new SmartFox();
            AddListeners();
            smartFox.Connect(serverHost.serverName, port);
        }
    }

    private void OnConnection(BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            SmartFoxConnection.Connection = smartFox;
            OnConnected();
        }
        else
        {
            ShowMessage(58); //"连接失败，请检查网络设置！"
        }
    }

    private void OnConnected()
    {
        if (buttonAction == Button.ButtonActions.ButtonLogin)
        {
            smartFox.Send(new LoginRequest(loginForm.GetUserName(), loginForm.GetPassword(), GameConstant.GAMEZONE));
        }
        else
        {
            GoOn();
        }
    }

    private void OnLogin(BaseEvent evt)
    {
        ISFSObject data = (ISFSObject)evt.Params["data"];
        UserData.NewPlayer = data.GetBool(GameConstant.CMD_NEW_PLAYER);
        UserData.UserId = data.GetInt(GameConstant.COLUMN_USER_ID);
        UserData.IsName = data.GetInt(GameConstant.COLUMN_ISNAME);
        UserData.CityId = data.GetInt(GameConstant.COLUMN_CITYID);
        SetKeepPassword();
        smartFox.Send(new JoinRoomRequest(UserData.IsName == 1 ? GameConstant.ROOM_SCENE : GameConstant.ROOM_NAME));
    }

    private void OnLoginError(BaseEvent evt)
    {
        Debug.Log("Login error: " + evt.Params["errorMessage"]);
        ShowMessage(20); //"用户名不存在或密码错误！"
    }

    private void OnJoin(BaseEvent evt)
    {
        GoOn();
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        smartFox.RemoveAllEventListeners();
        ShowMessage(7);
    }

    private void GoOn()
    {
        smartFox.RemoveAllEventListeners();
        buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
    }

    /// <summary>
    /// Stores the form's name and password for the next start while its keep-password box is on,
    /// and forgets them when it is off.
    /// </summary>
    public void SetKeepPassword()
    {
        if (loginForm.isKeepPassword())
        {
            PlayerPrefs.SetInt("KeepPassword", 1);
            PlayerPrefs.SetString("UserName", loginForm.GetUserName());
            PlayerPrefs.SetString("Password", loginForm.GetPassword());
        }
        else
        {
            PlayerPrefs.SetInt("KeepPassword", 0);
            PlayerPrefs.DeleteKey("UserName");
            PlayerPrefs.DeleteKey("Password");
        }
    }

    private void ShowMessage(int id)
    {
        messageBox.SetActiveRecursively(true);
        messageBox.GetComponent<UILabel>().text = GetComponent<StaticMessage>().GetMessage(id);
    }
}
