/*
 * Runs a hero shop over the shared SmartFox connection. On start it requests the shop list, stores
 * the returned array in UserData.ShopDataArray and has ShowHero display the heroes. A pay-message
 * press opens messageBox with either an already-owned notice or a payment summary for ShowHero's
 * target actor. A hire press sends a "buy" request for ShowHero's target index, and each reply or
 * error command shows its own message. Leaving joins the chosen room and forwards the button
 * action once the join event arrives, after all listeners are removed.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Core;
using Sfs2X.Requests;

[RequireComponent(typeof(ButtonNetWork))]
public class Shop : MonoBehaviour {
	
	
	public GameObject messageBox;
	public GameObject[] hideObject;
	
	public string gameName;
	public string itemName;
	public string cpName;
	
	//==============SFS Data===================
	bool running;
	ISFSObject obj;
	string cmd;
	SmartFox smartFox;
	
	GameObject buttonObj;
	Button.ButtonActions buttonAction;
	VariableText variableTextScript;
	ShowHero showHeroScript;
	
	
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
		showHeroScript = gameObject.GetComponent<ShowHero>();
		if(GameObject.FindWithTag("VariableText")) {
			variableTextScript = GameObject.FindWithTag("VariableText").GetComponent<VariableText>();
		}
		RequestShopDataFromServer();
	}
	
	void FixedUpdate () {
		// Pumps queued SmartFox events so the handlers below run inside Unity's fixed update.
		if(running) smartFox.ProcessEvents();
	}
	
	#region SFS Data
	
	/// <summary>
	/// Stores the command and payload in fields, then dispatches; unlisted commands are ignored.
	/// </summary>
	void OnExtensionResponse(BaseEvent evt) {
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		if(cmd == "shop") {
			RequestShopDataBackServer(obj);
		}
		else if(cmd == "buy") {
			RequestBuyBackServer(obj);
		}
		else if(cmd == "error_gold_inadequate") {
			GoldInadequate();
		}
		else if(cmd == "error_already_hava") {
			AlreadyHave();
		}
		else if(cmd == "error_product_not_found") {
			ProductNotFound();
		}
	}
	
	void RequestShopDataFromServer() {
		// Sends an empty parameter object; the reply comes back as the "shop" command.
		smartFox.Send(new ExtensionRequest("shop", new SFSObject(), smartFox.LastJoinedRoom, true));
	}
	
	void RequestShopDataBackServer(ISFSObject obj) {
		// UserDataComplete is false while ShopDataArray is replaced and true again before
		// ShowShopHero runs.
		UserData.UserDataComplete = false;
		UserData.ShopDataArray = obj.GetSFSArray("shop");
		UserData.UserDataComplete = true;
		
		ISFSArray array = obj.GetSFSArray("shop");
		
		ISFSObject obj1 = array.GetSFSObject(0);
		
		showHeroScript.ShowShopHero();
	}
	
	void RequestBuyFromServer() {

		int heroIndex = showHeroScript.GetComponent<ShowHero>().GetTargetIndex();
		// A target index of 0 returns without sending anything, so no reply or message follows.
		if(heroIndex == 0) {
			return;
		}
		ISFSObject param = new SFSObject();
		param.PutInt("id", heroIndex);
		smartFox.Send(new ExtensionRequest("buy", param, smartFox.LastJoinedRoom, true));
	}
	
	void RequestBuyBackServer(ISFSObject obj) {
		messageBox.SetActiveRecursively(true);
		// Message 46 is followed directly by the hero name from the reply.
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(46) + obj.GetUtfString("heroName"));
	}
	
	void GoldInadequate() {
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(2));
	}
	
	void AlreadyHave() {
		messageBox.SetActiveRecursively(true);
		// Also reached from the pay-message press when the targeted hero is already owned.
		messageBox.GetComponent<Info_MessageBox>().ShowSMSText(gameObject.GetComponent<StaticMessage>().GetMessage(0));
	}
	
	void ProductNotFound() {
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(25));
	}
	
	#endregion
	
	void OnButtonPress(GameObject obj) {
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction) {
		case Button.ButtonActions.ButtonPayMessage:
			// The box is shown and other objects are hidden before the ownership check, so both
			// outcomes below write into an open box. A hero whose heroId matches the target's
			// ActorId gets message 0 instead of the summary.
			int heroId = showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<BaseCharacter>().ActorId;
			messageBox.SetActiveRecursively(true);
			HideObjects();
			for(int i = 0; i < UserData.UserHeroDataArray.Count; i++) {
				if(UserData.UserHeroDataArray.GetSFSObject(i).GetInt("heroId") == heroId) {
					AlreadyHave();
					return;
				}
			}
			
				messageBox.GetComponent<Info_MessageBox>().ShowSMSText(GetPayInfoText());
			break;
		case Button.ButtonActions.ButtonHireHero:
			RequestBuyFromServer();
			break;
		case Button.ButtonActions.ButtonLeave:
			LeaveRoom();
			break;
		}
	}
	
	void LeaveRoom() {
		// Joining the room already last joined is skipped, so no join event follows and buttonObj
		// stays set.
		RoomEnum.Room targetRoom = buttonObj.GetComponent<RoomEnum>().room;
		if(smartFox.LastJoinedRoom.Name == targetRoom.ToString()) {
			Debug.Log("You are already in this room!");
			return;
		}
		smartFox.Send(new JoinRoomRequest(targetRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	
	void OnJoin(BaseEvent evt) {
		// Acts only when a button press started the join. All listeners on the shared connection
		// are removed first, and buttonObj is cleared so a later join is not forwarded again.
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
		UserData.ConnectionLostFlag = true;
	}
	
	/// <summary>
	/// Deactivates each listed object and each direct child of this object, each with its whole
	/// hierarchy.
	/// </summary>
	void HideObjects() {
		for(int i = 0; i < hideObject.Length; i++) {
			hideObject[i].SetActiveRecursively(false);
		}
		
		for(int i = 0; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild(i).gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Builds the payment summary from messages 35 to 42, with the target's ActorName and HireCost.
	/// The second price is HireCost divided by 100, so a HireCost of 500 shows as 5. Messages 41
	/// and 42 are appended with no separator.
	/// </summary>
	string GetPayInfoText() {
		string str = string.Empty;
		str += GetComponent<StaticMessage>().GetMessage(35) + "\n";
		str += GetComponent<StaticMessage>().GetMessage(36) + gameName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(37) + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<BaseCharacter>().ActorName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(38) + "\n";
		str += GetComponent<StaticMessage>().GetMessage(39) + cpName + "\n";
		str += GetComponent<StaticMessage>().GetMessage(40) + "\n" + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<BaseCharacter>().HireCost;
		str += GetComponent<StaticMessage>().GetMessage(41) + showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<BaseCharacter>().HireCost/100;
		str += GetComponent<StaticMessage>().GetMessage(42);
		return str;
		
	}
	
	/// <summary>
	/// Picks message 44 for "0", which also increments BillingNum, or message 45 for "1"; other
	/// values keep the current text. The box is then shown, and its children tagged SmsButton are
	/// hidden.
	/// </summary>
	void message(string message){
		
		if(message.Equals("0")){
			UserData.BillingNum++;
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(44));
		}else if(message.Equals("1")){
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(45));
		}
		messageBox.transform.gameObject.SetActiveRecursively(true);
		for(int i = 0; i < messageBox.transform.childCount; i++) {
			if(messageBox.transform.GetChild(i).gameObject.tag == "SmsButton"){
				messageBox.transform.GetChild(i).gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	void OnApplicationQuit() {
		// Listeners are removed first, so no handler here runs on the disconnect.
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	
}
