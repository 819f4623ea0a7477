/*
 * Runs the officer recruiting screen over the shared SmartFox connection. It takes the connection
 * or goes to login, registers handlers, and pumps events in FixedUpdate. Start requests
 * "recruitData", whose reply fills hero counts, limits and cost in UserData. The refresh button
 * sends "recruit" and stores the returned officer list in UserData.BaseOfficerArray. The hire
 * button sends "hire" with the selected officer's id and cost, and the reply updates the hero
 * count. netMessageBox marks a request in flight. Each listed reply or error clears it, and each
 * error shows a fixed StaticMessage entry.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

[RequireComponent (typeof(ButtonNetWork))]
public class OfficerRecruit : MonoBehaviour {

	public int moneyType;
	public GameObject messageBox;
	public GameObject netMessageBox;

	private bool running;
	
	/// <summary>
	/// Copied from the chosen officer's row just before a hire request.
	/// </summary>
	private int heroId;
	private int hireMoneyType;
	private int hireMoney;
	
	private ISFSObject obj;
	private string cmd;
	
	private SmartFox smartFox;
	private GameObject buttonObj;
	private Button.ButtonActions buttonAction;

	private string message;
	private ShowHero showHeroScript;
	private ShowInformation showInfoScript;
	
	/// <summary>
	/// Sent as "buildingId" only with the refresh request; defaults to 3.
	/// </summary>
	public int constructionId  = 3;
	
	private void Awake() {
	
		Application.runInBackground = true;
	
		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			// Returning leaves smartFox null, which Start checks before any request.
			Application.LoadLevel("System_Login");
			return;
		}
		
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, 	     new EventListenerDelegate(OnExtensionResponse));
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN,	     		 new EventListenerDelegate(OnJoin));
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST,          new EventListenerDelegate(OnConnectionLost));
		running = true;
		
	}
	
	// Use this for initialization
	void Start () {
	
		// Awake found no connection and goes back to login.
		if (smartFox == null){
			return ;
		}
		showInfoScript = GetComponent<ShowInformation>();
		
		// Only counts and limits are requested here. In this file, BaseOfficerArray is filled only
		// by the reply to a refresh.
		RequestRecruitDataFromServer();
	}
	
	void FixedUpdate () {
		
		if(running)
		{
			// Without this pump no response handler runs.
			smartFox.ProcessEvents();
		}
	}
	
	void RequestDataFromServer(){
		
		ISFSObject objectData = new SFSObject();

		objectData.PutInt("moneyType", moneyType);
		objectData.PutInt("buildingId", constructionId);
		
		// The reply comes back with cmd "recruit" and is handled by RequestRecruit.
		smartFox.Send(new ExtensionRequest("recruit", objectData, smartFox.LastJoinedRoom));
	}	
	
	void RequestRecruitDataFromServer(){
		
		ISFSObject objectData = new SFSObject();
		
		objectData.PutInt("moneyType", moneyType);
		
		smartFox.Send(new ExtensionRequest("recruitData", objectData, smartFox.LastJoinedRoom));
	}
	
	void OnExtensionResponse(BaseEvent evt) {

		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		// Gold and silver shortages share one handler and one message. A cmd not listed is ignored
		// and leaves netMessageBox up.
		if (cmd == "recruit"){
			
			RequestRecruit (obj);
		} else if (cmd == "recruitData"){
			
			RequestRecruitData (obj);
		} else if (cmd == "hire"){
			
			HireHero (obj);
		} else if (cmd == "error_sql_failed"){
			
			ErrorSQLFailed();
		} else if (cmd == "error_gold_inadequate" || cmd == "error_silver_inadequate"){
			
			ErrorMoneyInadequate();
		} else if (cmd == "error_already_hava"){
			
			ErrorAlreadyHava();
		} else if (cmd == "error_actors_outof_bounds"){
			
			ErrorActorsOutOfBounds();
		}
		
	}

	void RequestRecruit (ISFSObject obj){
		
		// The reply's hireMoney overwrites the SpendMoney value set by the earlier recruitData
		// reply.
		UserData.BaseOfficerArray = obj.GetSFSArray("hero_data");
		UserData.SpendMoney = obj.GetInt("hireMoney");

		netMessageBox.SetActiveRecursively(false);
		showInfoScript.ShowRecruitBackInfo();
	}
	
	void RequestRecruitData(ISFSObject obj){
		
		// UserDataComplete is false during the four writes and true once all of them are set.
		UserData.UserDataComplete = false;
		
		UserData.HeroCount = obj.GetInt("heroCount");
		UserData.MaxHeroCount = obj.GetInt("maxHero");
		UserData.SpendMoney = obj.GetInt("spendMoney");
		UserData.HeroLimit = obj.GetInt("heroLimit");
		
		UserData.UserDataComplete = true;
		
		showInfoScript.ShowRecruitInfo();
	}
	
	void HireHero(ISFSObject obj){
		
		netMessageBox.SetActiveRecursively(false);
		// Only heroCount is taken from the hire reply before the panel is redrawn and message 5 is
		// shown.
		UserData.HeroCount = obj.GetInt("heroCount");
		showInfoScript.ShowRecruitInfo();
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(5));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	/// <summary>
	/// The error handlers below share one pattern. Each hides the waiting box so presses unblock,
	/// then shows its own StaticMessage entry (10, 1, 0, 6).
	/// </summary>
	void ErrorMoneyInadequate(){
		
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(10));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void ErrorSQLFailed(){
		
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(1));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void ErrorAlreadyHava(){
		
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(0));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void ErrorActorsOutOfBounds(){
		
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(6));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	void OnButtonPress (GameObject obj){
		
		// While a request or the leave's join is in flight a press changes nothing, so its reply
		// still finds the button that sent it.
		if (netMessageBox.active){
			return ;
		}
		
		buttonObj = obj;
		// The pressed button's Button component picks the case below.
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction){
			
		case Button.ButtonActions.ButtonHireHero:
			
			if (netMessageBox.active){
				return ;
			}
			
			// Shown before RequestHireHero, which hides it again when it sends nothing.
			netMessageBox.SetActiveRecursively(true);
			RequestHireHero();
			break;
			
		case Button.ButtonActions.ButtonRefresh: //刷新
		
			if (netMessageBox.active){
				return ;
			}
			
			netMessageBox.SetActiveRecursively(true);
			// Sends moneyType and constructionId; RequestRecruit hides the box when the reply
			// arrives.
			RequestDataFromServer();
			break;
			
		case Button.ButtonActions.ButtonLeave:
			
			if (netMessageBox.active){
				return ;
			}
			
			LeaveRoom();
			break;
		}
	}
	
	/// <summary>
	/// Clears ShowHero's list, then destroys each child of this transform. Destroy takes effect
	/// after the frame, so childCount and the indices stay stable during the loop.
	/// </summary>
	void RemoveChildObject(){
			
		showHeroScript.ClearHeroList();
		
		for(int i=0; i < transform.childCount; i++)
		      Destroy(transform.GetChild(i).gameObject);
		
	}
	
	void LeaveRoom(){

		// The button's RoomEnum names the room to join.
		RoomEnum.Room enumRoom = buttonObj.GetComponent<RoomEnum>().room;
	
		// When already in the room, the code only logs, and netMessageBox stays hidden.
		if (smartFox.LastJoinedRoom.Name == enumRoom.ToString())
			Debug.Log ("You are already in this room!");
		else{
			// The waiting box stays up until OnJoin leaves the screen.
			netMessageBox.SetActiveRecursively(true);
			smartFox.Send(new JoinRoomRequest(enumRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
		}
	}
	
	void OnJoin(BaseEvent evt) {
		// Only a join that follows a press is acted on. Listeners are removed first, then
		// ButtonNetWorkFunction handles the stored action.
		if (buttonObj) {
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	void RequestHireHero(){
		
		// A negative index hides the waiting box and sends nothing, with no message shown.
		int heroIndex = GetComponent<ShowInformation>().HeroIndex;
		
		if (heroIndex < 0){
			netMessageBox.SetActiveRecursively(false);
			return ;
		}
		
		// Rows of BaseOfficerArray are plain objects read directly. For example, index 1 reads id,
		// hireMoneyType and hireMoney from BaseOfficerArray[1].
		ISFSObject hero = UserData.BaseOfficerArray.GetSFSObject(heroIndex);
		
		heroId = hero.GetInt("id");
		hireMoneyType = hero.GetInt("hireMoneyType");
		hireMoney = hero.GetInt("hireMoney");
		
		// An id of 0 is refused with message 4 before anything is sent.
		if (heroId == 0){
			
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(4));
			messageBox.GetComponent<RotatActor>().StartAni(true);
			
			return ;
		}
		
		ISFSObject objectData = new SFSObject();
		
		objectData.PutInt("heroId", heroId);
		// Sends the cost values of the selected officer.
		objectData.PutInt("hireMoneyType", hireMoneyType);
		objectData.PutInt("hireMoney", hireMoney);

		smartFox.Send(new ExtensionRequest("hire", objectData, smartFox.LastJoinedRoom));
	}
	
	void heroData(){
			
		ISFSObject hero = UserData.BaseOfficerArray.GetSFSObject(0);
		// The id comes from ShowHero's target actor, while the cost fields come from row 0 of
		// BaseOfficerArray. An id of 0 shows message 11 and leaves the cost fields unchanged.
		heroId = showHeroScript.GetComponent<ShowHero>().GetTargetActor().GetComponent<BaseCharacter>().ActorId;
		
		if (heroId == 0){
			
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(11));
			messageBox.GetComponent<RotatActor>().StartAni(true);
			
			return ;
		}

		hireMoneyType = hero.GetInt("hireMoneyType");
		hireMoney = hero.GetInt("hireMoney");
	}

	void UnregisterSFSSceneCallbacks() {

		// Removes every listener on the shared connection, not only this component's.
		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt){

		UnregisterSFSSceneCallbacks();
		
		Application.LoadLevel("System_Login");
		// Records in UserData that the connection dropped.
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit() {
		
		UnregisterSFSSceneCallbacks();
		
		// Closes the shared connection when the application quits.
		smartFox.Disconnect();
	}
	
	public int GetMoneyType (){
		
		return moneyType;
	}
}
