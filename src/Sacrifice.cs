/*
 * Runs a sacrifice screen for one building and currency type, both set in the inspector and sent
 * with each request. On start it fetches the cost, stores it in UserData.SpendMoney and refreshes
 * ShowInformation. A press sends a "sacrifice" request while netMessageBox marks it as pending.
 * Each result or error command hides that box and shows its outcome in messageBox, using the
 * experience saved from the last "sacrifice" reply. Leaving joins the chosen room and, once
 * joined, forwards the button action after all listeners are removed.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;

[RequireComponent(typeof(ButtonNetWork))]
public class Sacrifice : MonoBehaviour {
	
	
	public GameObject messageBox;
	public GameObject netMessageBox;
	
	/// <summary>
	/// Sent as "moneyType" in both requests; ErrorMoneyInadequate tells gold from silver by the
	/// reply command, not by this value.
	/// </summary>
	public int moneyType = 1;
	public int constructionId = 3;
	
	//==============SFS Data===================
	bool running;
	ISFSObject obj;
	/// <summary>
	/// Last command received, which ErrorMoneyInadequate reads to choose its message.
	/// </summary>
	string cmd;
	SmartFox smartFox;
	
	GameObject buttonObj;
	Button.ButtonActions buttonAction;
	
	MessageBox messageBoxScript;
	ShowInformation showInfoScript;
	
	int money;
	int spend;
	/// <summary>
	/// Saved from each "sacrifice" reply and reused by Upgrade.
	/// </summary>
	int experience;
	
	/// <summary>
	/// Without an initialized connection the login scene is loaded and nothing is registered, so
	/// smartFox stays null and running false.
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
		showInfoScript = GetComponent<ShowInformation>();
		RequestSacrificeDataFromServer();
	}
	
	void FixedUpdate () {
		// Pumps queued SmartFox events so the handlers below run inside Unity's fixed update.
		if(running) smartFox.ProcessEvents();
	}
	
	#region SFS Data

	void OnExtensionResponse(BaseEvent evt) {
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		if(cmd == "sacrificeData") {
			RequestSacrificeDataBackServer(obj);
		}
		else if(cmd == "sacrifice") {
			RequestSacrificeBackServer(obj);
		}
		else if(cmd == "upgrade") {
			Upgrade();
		}else if (cmd == "error_already_hava"){
			AlreadyHave();
		}else if(cmd == "error_gold_inadequate" || cmd == "error_silver_inadequate") {
			ErrorMoneyInadequate();
		}
		
	}
	
	
	void RequestSacrificeDataFromServer() {
		ISFSObject param = new SFSObject();
		param.PutInt("moneyType", moneyType);
		param.PutInt("buildingId", constructionId);
		
		smartFox.Send(new ExtensionRequest("sacrificeData", param, smartFox.LastJoinedRoom));
	}
	
	void RequestSacrificeDataBackServer(ISFSObject obj) {
		// Stored before ShowSacificeInfo runs so that it can read the new cost.
		UserData.SpendMoney = obj.GetInt("money");
		showInfoScript.ShowSacificeInfo();
	}
	
	void RequestSacrificeFromServer() {
		
		ISFSObject param = new SFSObject();
		param.PutInt("moneyType", moneyType);
		param.PutInt("buildingId", constructionId);
		smartFox.Send(new ExtensionRequest("sacrifice", param, smartFox.LastJoinedRoom));
	}

	
	/// <summary>
	/// Shows message 96 followed directly by the gained experience; an experience of 120, for
	/// example, is appended right after the text.
	/// </summary>
	void RequestSacrificeBackServer(ISFSObject obj) {
		experience = obj.GetInt("experience");
		
		netMessageBox.SetActiveRecursively(false);
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(96) + experience);
		messageBox.GetComponent<RotatActor>().StartAni(true);	
		
	}
	
	/// <summary>
	/// Uses experience saved by the last "sacrifice" reply; it is zero if "upgrade" arrives first.
	/// </summary>
	void Upgrade() {
		netMessageBox.SetActiveRecursively(false);
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(96)
															+ experience + "\n" 
															+ GetComponent<StaticMessage>().GetMessage(97));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void AlreadyHave() {
		Debug.Log("  already have hero " );
		netMessageBox.SetActiveRecursively(false);
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(94));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void ErrorMoneyInadequate() {
		netMessageBox.SetActiveRecursively(false);
		messageBox.SetActiveRecursively(true);
		// A gold shortfall shows message 2 and a silver shortfall message 10. This depends on cmd
		// having just been set by OnExtensionResponse.
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(cmd == "error_gold_inadequate" ? 2 : 10));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	#endregion

	void OnButtonPress(GameObject obj) {
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction) {
		case Button.ButtonActions.ButtonPress:
			// An active netMessageBox means a sacrifice request is pending, and presses and
			// leaving are ignored until a reply hides it.
			if(netMessageBox.active) {
				return;
			}
			netMessageBox.SetActiveRecursively(true);
			RequestSacrificeFromServer();
			break;
		case Button.ButtonActions.ButtonLeave:
			if(netMessageBox.active) {
				return;
			}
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
		smartFox.Send(new JoinRoomRequest(targetRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	
	void OnJoin(BaseEvent evt) {
		// Acts only when a leave press started the join. All listeners on the shared connection
		// are removed before the action is forwarded, and buttonObj is cleared so a later join is
		// not forwarded again.
		if(buttonObj) {
			UnregisterSFSSceneCallbacks();
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	void UnregisterSFSSceneCallbacks() {
		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt) {
		UnregisterSFSSceneCallbacks();
		
		Application.LoadLevel("System_Login");
		// Marks the lost connection for code that reads UserData after the login scene loads.
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit() {
		// Listeners are removed first, so no handler here runs on the disconnect.
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	
}
