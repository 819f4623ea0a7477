/*
 * Drives a recharge screen over the shared SmartFox connection. On start it asks the server for
 * the recharge list and passes the returned array to ShowHero.InitSMS. Choosing an entry stores
 * it. A press then sends a recharge request, increments the billing counter and starts device
 * billing, and the billing callback shows a result box. Other presses open a payment summary or
 * join another room; once the join event arrives, all listeners are removed and the stored button
 * action is handed on. Handlers run only when FixedUpdate pumps the connection's event queue.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;

[RequireComponent(typeof(ButtonNetWork))]
public class Recharge : MonoBehaviour {
	
	
	public GameObject messageBox;
	public GameObject[] hideObject;
	
	public string gameName;
	public string itemName;
	public string cpName;
	
	/// <summary>
	/// The entry chosen last through OnShowSMS; OnSendSMS does nothing while it is unset.
	/// </summary>
	GameObject sms;
	
	//==============SFS Data===================
	bool running;
	ISFSObject obj;
	string cmd;
	SmartFox smartFox;
	
	GameObject buttonObj;
	Button.ButtonActions buttonAction;
	VariableText variableTextScript;
	ShowHero showHeroScript;
	bool isPaying;
	
	
	/// <summary>
	/// Without an initialized connection the login scene is loaded and no listeners are registered,
	/// leaving smartFox null and running false, so Start and FixedUpdate then do nothing.
	/// </summary>
	void Awake() {
		// Make the game run even when it's in background
		Application.runInBackground = true;
		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		// If a login error shortcut from another scene (e.g. sfs config)
		else {
			Application.LoadLevel("System_Login");
			return;
		}
		
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		
		running = true;
	}

	void Start () {
		if(smartFox == null) return;
		if(GameObject.FindWithTag("VariableText")) {
			variableTextScript = GameObject.FindWithTag("VariableText").GetComponent<VariableText>();
		}
		showHeroScript = gameObject.GetComponent<ShowHero>();
		
		RequestRechargeDataFromServer();
	}
	
	void FixedUpdate () {
		// SmartFox queues incoming events, and processing them here makes the registered handlers
		// run inside Unity's fixed update, at most once per step.
		if(running) smartFox.ProcessEvents();
	}
	
	public void OnShowSMS(GameObject obj) {
		sms = obj;
		showHeroScript.ShowMessage(obj.GetComponent<RechargeSMS>());
	}
	
	public void OnSendSMS() {
		if(sms) {
			// Entries with an id above 5 are refused once the player owns more than 8 heroes. For
			// example, id 6 with 9 heroes shows message 170 and stops, while id 5, or any id with
			// 8 heroes, goes on.
			if(sms.GetComponent<RechargeSMS>().id > 5 && UserData.UserHeroDataArray.Count > 8) {
				messageBox.SetActiveRecursively(true);
				messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(170));
				messageBox.GetComponent<RotatActor>().StartAni(true);
				return;
			}
			// Left-pads uId with zeros to 16 characters, so uId 123 becomes thirteen zeros
			// followed by 123; a uId of 16 or more digits gets no padding.
			string str=string.Empty;
			for (int i = 0; i < 16-sms.GetComponent<RechargeSMS>().uId.ToString().Length; i++) {
				str =str+ 0;
			}
			str=str + sms.GetComponent<RechargeSMS>().uId;
			// The recharge request reaches the server before billing starts, whatever the billing
			// outcome.
			RequestRechargeFromServer();
			UserData.BillingNum++;
			Debug.Log("UserData.BillingNum:***** " + UserData.BillingNum);
			Debug.Log("sms.GetComponent<RechargeSMS>().code:***** " + sms.GetComponent<RechargeSMS>().code);
			
      		// The final two arguments are the strings "NetWork" and "OnBillingResult", the latter
      		// matching the handler below.
      		CmBillingAndroid.Instance.DoBilling(true,true,sms.GetComponent<RechargeSMS>().code,str,"NetWork","OnBillingResult");
		}
	}
	
	/// <summary>
	/// The result string is not inspected, so every callback shows message 45 through message("1").
	/// </summary>
	public void OnBillingResult(string result){
		message("1");
    }
	#region SFS Data
	
	/// <summary>
	/// Stores the command and payload in fields, then dispatches; commands other than these two are
	/// ignored.
	/// </summary>
	void OnExtensionResponse(BaseEvent evt) {
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		if(cmd == "rechargeData") {
			RequestRechargeDataBackServer(obj);
		}
		else if(cmd == "recharge") {
			RequestRechargeBackServer(obj);
		}
	}
	
	void RequestRechargeDataFromServer() {
		ISFSObject param = new SFSObject();
		
		// Sends an empty parameter object to the last joined room; the reply arrives as the
		// "rechargeData" command.
		smartFox.Send(new ExtensionRequest("rechargeData", param, smartFox.LastJoinedRoom));
	}
	
	void RequestRechargeDataBackServer(ISFSObject obj) {
		showHeroScript.InitSMS(obj.GetSFSArray("recharge"));
	}
	
	void RequestRechargeFromServer() {
		
		int id = sms.GetComponent<RechargeSMS>().id;
		ISFSObject param = new SFSObject();
		param.PutInt("id", id);
		smartFox.Send(new ExtensionRequest("recharge", param, smartFox.LastJoinedRoom, true));
	}
	
	void RequestRechargeBackServer(ISFSObject obj) {
	}
	#endregion
	
	/// <summary>
	/// Keeps the pressed object and its action because LeaveRoom reads the target room from it and
	/// OnJoin later forwards the action.
	/// </summary>
	void OnButtonPress(GameObject obj) {
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction) {
		case Button.ButtonActions.ButtonPayMessage:
			messageBox.SetActiveRecursively(true);
			HideObjects();
			messageBox.GetComponent<Info_MessageBox>().ShowSMSText(GetPayInfoText());
			break;
		case Button.ButtonActions.ButtonPress:
			OnSendSMS();
			break;
		case Button.ButtonActions.ButtonLeave:
			LeaveRoom();
			break;
		}
	}
	
	void LeaveRoom() {
		RoomEnum.Room targetRoom = buttonObj.GetComponent<RoomEnum>().room;
		// Joining the room already last joined is skipped, so no join event follows and buttonObj
		// stays set.
		if(smartFox.LastJoinedRoom.Name == targetRoom.ToString()) {
			Debug.Log("You are already in this room!");
			return;
		}
		// No password is given, and the last joined room is named as the one to leave.
		smartFox.Send(new JoinRoomRequest(targetRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	
	void OnJoin(BaseEvent evt) {
		// Acts only when a button press started the join. Listeners come off first so this
		// component gets no further events from the shared connection, and buttonObj is cleared so
		// a later join is not forwarded again.
		if(buttonObj) {
			UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	void UnregisterSFSSceneCallbacks() {
		// Removes every listener on the shared connection, not only the three added in Awake.
		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt) {
		UnregisterSFSSceneCallbacks();
		
		Application.LoadLevel("System_Login");
		UserData.ConnectionLostFlag = true;
	}
	
	void HideObjects() {
		// Deactivates each listed object and each direct child of this object, each with its whole
		// hierarchy.
		for(int i = 0; i < hideObject.Length; i++) {
			hideObject[i].SetActiveRecursively(false);
		}
		
		for(int i = 0; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
	}
	
	
	/// <summary>
	/// Builds the payment summary from messages 35 to 42, the configured names, and the gold, point
	/// and rmb values of ShowHero's target actor. Message 40 is followed by a line break before the
	/// point value, and messages 41 and 42 are appended with no separator.
	/// </summary>
	string GetPayInfoText() {
		string str = string.Empty;
		str += GetComponent<StaticMessage>().GetMessage(35) + "\n";
		str += GetComponent<StaticMessage>().GetMessage(36) + gameName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(37) + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<GoldGiftBag>().GetGold() + itemName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(38) + "\n";
		str += GetComponent<StaticMessage>().GetMessage(39) + cpName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(40) + "\n" + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<GoldGiftBag>().GetPoint();
		str += GetComponent<StaticMessage>().GetMessage(41) + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<GoldGiftBag>().GetRmb();
		str += GetComponent<StaticMessage>().GetMessage(42);
		return str;
	}
	
	/// <summary>
	/// Picks message 44 for "0", which also increments BillingNum, or message 45 for "1"; any other
	/// value keeps the box's current text. The box is then shown, and its children tagged SmsButton
	/// are hidden.
	/// </summary>
	void message(string message){
		
		if(message.Equals("0")){
			UserData.BillingNum++;
			messageBox.GetComponent<Info_MessageBox>().ShowSMSText(gameObject.GetComponent<StaticMessage>().GetMessage(44));
		}else if(message.Equals("1")){
			messageBox.GetComponent<Info_MessageBox>().ShowSMSText(gameObject.GetComponent<StaticMessage>().GetMessage(45));
		}
		messageBox.transform.gameObject.SetActiveRecursively(true);
		for(int i = 0; i < messageBox.transform.childCount; i++) {
			if(messageBox.transform.GetChild(i).gameObject.tag == "SmsButton"){
				messageBox.transform.GetChild(i).gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	void OnApplicationQuit() {
		// Listeners are removed before disconnecting, so no handler of this component runs on the
		// disconnect.
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	
}
