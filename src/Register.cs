/*
 * Runs account sign-up over the shared SmartFox connection. Awake takes the connection made
 * elsewhere, or returns to the login scene, and subscribes to extension, room join, connection
 * loss and logout events. FixedUpdate copies the three input fields and pumps queued events. A
 * button press that passes the local checks logs in without credentials, and once a room is
 * joined, OnJoin sends the register request with the entered name and password. Either server
 * reply leads to a logout, and OnLogout then saves credentials and runs the button's action on
 * success, or shows an error message.
 */
using UnityEngine;
using System;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using System.Text.RegularExpressions;

[RequireComponent(typeof(ButtonNetWork))]

/// <summary>
/// 
/// 成功信息:返回登录界面
/// 失败信息:提示为什么失败
///	错误信息：断开连接重新登录
///	
/// </summary>
public class Register : MonoBehaviour
{
    public GameObject messageBox;
    public GameObject GuiUserName; //账号输入框
    public GameObject GuiPassword; //密码输入框
    public GameObject GuiConfirmPass;  //密码确认框

    private string userName;	//账号
    private string password;	//密码
    private string confirmPass; //确认密码
    private GameObject buttonObj;	//按钮obj
    /// <summary>
    /// Set only by RegisterResult from the server's "result" flag; OnLogout reads it after the
    /// logout that follows.
    /// </summary>
    private bool registerResult;	//注册结果反馈
	private ISFSObject obj;			//服务器返回值类
	private string cmd;				//服务器返回的指令
    private SmartFox smartFox;


    // UI variables
    private Vector2 windowPos, windowSize;
    private Rect windowRect;
    private string errorMessage;
    private bool userNameTaken;


    void Awake()
    {
        Application.runInBackground = true;

        if (SmartFoxConnection.IsInitialized)
        {
            smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            // Without an existing connection there is nothing to register through, so the scene
            // goes back to login and no listeners are attached.
            Application.LoadLevel("System_Login");
            return;
        }

        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);

        //请求Lobby房间成功回调
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        //请求Lobby房间失败回调
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
        //丢失连接回调
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);

        smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);

    }


    void Start()
    {

    }

    void FixedUpdate()
    {

        userName = GuiUserName.GetComponent<UIInput>().text;  //账号
        password = GuiPassword.GetComponent<UIInput>().text;   //密码
        confirmPass = GuiConfirmPass.GetComponent<UIInput>().text;	 //确认密码
        // Handlers added in Awake are dispatched from this call, so they run on the main thread
        // and can update UI components.
        smartFox.ProcessEvents();
    }



    void OnGUI()
    {
    }


    //注册按钮事件
    private void OnButtonPress(GameObject obj)
    {

        // Stored so OnLogout can later run this button's configured action once registration
        // succeeds.
        buttonObj = obj;
        if (CheckLegality())
        {
            // The login carries an empty name and password into a fixed zone; the entered account
            // data travels only in the extension request sent from OnJoin.
            smartFox.Send(new LoginRequest(String.Empty, String.Empty, "WildCowboy"));
        }
    }


    //检测填写的账号密码是否存在非法字符
    private bool CheckLegality()
    {
        Debug.Log(userName);
        // The first failing check sets its message and stops the rest, in this order: blank
        // fields, mismatch, non-alphanumeric characters, then length.
        if (userName.Trim() == String.Empty || password.Trim() == String.Empty)
        {
            messageBox.GetComponent<UILabel>().text = gameObject.GetComponent<StaticMessage>().GetMessage(15); //"昵称或密码不能为空";
            return false;
        }
        if (!password.Equals(confirmPass))
        {
            messageBox.GetComponent<UILabel>().text = gameObject.GetComponent<StaticMessage>().GetMessage(16); //"两次输入的密码不一致";
            return false;
        }

        if (!Regex.IsMatch(userName, "^[A-Za-z0-9]+$") || !Regex.IsMatch(password, "^[A-Za-z0-9]+$"))
        {
            messageBox.GetComponent<UILabel>().text = gameObject.GetComponent<StaticMessage>().GetMessage(18); //"输入的昵称或密码中存在非法字符";
            return false;
        }

        // "输入的昵称或密码长度不符合要求"
        if (userName.Length <= 2 || userName.Length > 16 || password.Length < 6 || password.Length > 16)
        {
            messageBox.GetComponent<UILabel>().text = gameObject.GetComponent<StaticMessage>().GetMessage(23); // "输入的昵称或密码长度不符合要求";
            return false;
        }

        return true;
    }

    //保存账号密码(仅在登录界面选了保存密码时)
    private void SaveUserInfo()
    {
        // Saving happens only when the PlayerPrefs key KeepPassword holds 1; the default of 0
        // skips it.
        if (PlayerPrefs.GetInt("KeepPassword", 0) != 1)
            return;
        PlayerPrefs.SetString("UserName", userName);
        PlayerPrefs.SetString("Password", password);
    }


    //Extension回调(用于自定义服务器返回)
    private void OnExtensionResponse(BaseEvent evt)
    {
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		Debug.Log(cmd + "  " + obj);
        // Only the "register" and "error_bad_user_name" commands are handled; any other command is
        // logged and ignored.
        if (cmd == "register")	//注册消息回调
        {
			RegisterResult(obj);
        }
		else if (cmd == "error_bad_user_name") {
			BadUserName();
		}
    }
	
	//请求Lobby房间成功回调
	private void OnJoin(BaseEvent evt)
	{
		// Fires after the login step places this user in a room; the register request is then sent
		// to that room.
		Debug.Log(smartFox.LastJoinedRoom.Name);
		Room changeRoom = smartFox.LastJoinedRoom;
		
		ISFSObject obj = new SFSObject();
		obj.PutUtfString("username",userName);		        //用户名
		obj.PutUtfString("password",password);  			//密码
		
		//请求注册
		smartFox.Send (new ExtensionRequest("register", obj, changeRoom));
	}
	
	//请求Lobby房间失败回调
	private void OnJoinError(BaseEvent evt)
	{
		Debug.Log("Room Join error: " + evt.Params);
	}
	
	//丢失连接回调
	private void OnConnectionLost(BaseEvent evt) 
	{
		// Removes every listener before leaving, so this object's handlers receive no further
		// events.
		UnregisterSFSSceneCallbacks();
		Application.LoadLevel("System_Login");
		UserData.ConnectionLostFlag=true;

	}

	private void RegisterResult(ISFSObject obj){
		registerResult = obj.GetBool("result");
		Debug.Log (" Register Result : "+registerResult);
		smartFox.Send(new LogoutRequest());
	}

    private void OnLogout(BaseEvent evt)
    {
		//若注册按钮已按下且注册成功
		if (buttonObj && registerResult)
		{

			// Runs only when a button press stored buttonObj and the server reported success;
			// listeners are cleared before the button action takes over.
			SaveUserInfo();
			UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonObj.GetComponent<Button>().buttonAction);

		}
		else if (!this.registerResult) //若注册失败则提示错误信息
		{
            // userNameTaken comes from BadUserName, and message 19 covers that case while 172
            // covers any other failure; the flag is then cleared so the next attempt starts fresh.
            if (userNameTaken)
            {
                messageBox.GetComponent<UILabel>().text = GetComponent<StaticMessage>().GetMessage(19);
            }
            else
            {
                messageBox.GetComponent<UILabel>().text = GetComponent<StaticMessage>().GetMessage(172);
            }
            userNameTaken = false;
		}
    }

	void BadUserName() {
        smartFox.Send(new LogoutRequest());
        // OnLogout reads this flag to choose the name-taken message.
        userNameTaken = true;
	}
	
	private void UnregisterSFSSceneCallbacks()
	{
		// Remove SFS2X listeners
		smartFox.RemoveAllEventListeners();
	}

	//离开场景时移除本对象的监听(连接在场景之间共用)
	void OnDestroy()
	{
		// smartFox stays null when Awake sent the player back to the login scene, so there is
		// nothing to unsubscribe.
		if (smartFox == null)
			return;
		smartFox.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.RemoveEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
		smartFox.RemoveEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.RemoveEventListener(SFSEvent.LOGOUT, OnLogout);
	}
}
