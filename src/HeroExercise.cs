/*
 * Runs a hero training screen over the shared SmartFox connection. Awake takes the connection, or
 * loads the login scene when there is none, and registers handlers for extension replies, room
 * joins and connection loss. FixedUpdate pumps queued events so those handlers run. Start asks the
 * server for training data, and the reply fills UserData and redraws the ShowInformation panel. A
 * button press either sends an "exercise" request for the selected hero or joins another room.
 * While netMessageBox is active a request is in flight and further presses are ignored; each reply
 * or local check hides it again.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

/// <summary>
/// Unity adds a ButtonNetWork component to the object if one is missing.
/// </summary>
[RequireComponent (typeof(ButtonNetWork))]
public class HeroExercise : MonoBehaviour {

	/// <summary>
	/// Sent as "buildingId" with the data request only; defaults to 1 unless set in the inspector.
	/// </summary>
	public int constructionId  = 1;
	/// <summary>
	/// Both this and moneyType are sent with the data request and with every exercise request.
	/// </summary>
	public int exerciseType;
	public int moneyType;
	public GameObject messageBox;
	public GameObject netMessageBox;
	
	/// <summary>
	/// The button last accepted by OnButtonPress. It is kept so OnJoin can pass its action on once
	/// the join completes, and it is reset to null there.
	/// </summary>
	private GameObject buttonObj;
	private Button.ButtonActions buttonAction;
	/// <summary>
	/// Set only after Awake registers its listeners, so FixedUpdate never calls into a null
	/// connection.
	/// </summary>
	private bool running;
	private SmartFox smartFox;
	private ISFSObject obj;
	private string cmd;
	private string message;
	private ShowInformation showInfoScript;
	
	private void Awake() {

		// Keeps the player updating while unfocused, so FixedUpdate still pumps server events in
		// the background.
		Application.runInBackground = true;
	
		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			// Returning here skips listener registration and leaves smartFox null, which Start
			// checks.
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
		RequestDataFromServer();
	}

	void FixedUpdate () {
		if(running)
		{
			// Without this call queued SmartFox events are never dispatched and no handler below
			// fires.
			smartFox.ProcessEvents();
		}
	}
	
	void RequestDataFromServer(){
		
		ISFSObject objectData = new SFSObject();
		
		objectData.PutInt("exerciseType", exerciseType);
		objectData.PutInt("moneyType", moneyType);
		objectData.PutInt("buildingId", constructionId);
		
		// Targets the last joined room, so that room's extension answers with cmd "exerciseData".
		smartFox.Send(new ExtensionRequest("exerciseData", objectData, smartFox.LastJoinedRoom));
	}	
	
	void OnExtensionResponse(BaseEvent evt) {

		// A cmd not matched below is ignored and leaves netMessageBox as it was.
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		if (cmd == "exerciseData"){
			
			RequestExerciseData (obj);
		} else if (cmd == "exercise"){
			RequestExercise (obj);
		} else if (cmd == "error_gold_inadequate"){
			// Each error reply hides the waiting box so presses work again, then shows a
			// StaticMessage entry in the animated message box.
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(2));
			messageBox.GetComponent<RotatActor>().StartAni(true);
		} else if (cmd == "error_silver_inadequate"){
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(10));
			messageBox.GetComponent<RotatActor>().StartAni(true);
		} else if (cmd == "error_sql_failed"){
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(14));
			messageBox.GetComponent<RotatActor>().StartAni(true);
		}
	}
	
	void RequestExercise (ISFSObject obj){
		
		// The server returns a success flag and the new training time as a string.
		bool isSucces = obj.GetBool("result");
		string timeData = obj.GetUtfString("exerciseTime");
		
		netMessageBox.SetActiveRecursively(false);
		
		if (isSucces){
			
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(31));
			messageBox.GetComponent<RotatActor>().StartAni(true);
			
			// InitFlag is set before the time is reset from the reply's exerciseTime string.
			showInfoScript.ExerciseTime.GetComponent<ShowTime>().InitFlag = true;
			showInfoScript.ExerciseTime.GetComponent<ShowTime>().ResetCurrentTime(timeData);
		} else{
			
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(99));
			messageBox.GetComponent<RotatActor>().StartAni(true);
		}
	}
	
	void RequestExerciseData (ISFSObject obj){
			
		// Stored in static UserData, because ExerciseHero later indexes BaseHeroDataArray using
		// ShowInformation's HeroIndex.
		UserData.ExerciseInfo = obj.GetSFSObject("exercise");
		UserData.UserHeroDataArray = obj.GetSFSArray("user_hero_data");
		UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
		
		showInfoScript.ShowExerciseInfo();
	}
	
	void OnButtonPress (GameObject obj){
		
		// While a request or the leave's join is in flight a press changes nothing, so its reply
		// still finds the button that sent it.
		if (netMessageBox.active){
			return ;
		}
		
		buttonObj = obj;
		// The action comes from the pressed button's Button component and selects the case below.
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction){
			
		case Button.ButtonActions.ButtonExercise: //训练按钮
			
			if (netMessageBox.active){
				return ;
			}
			
			// Shown before validation; ExerciseHero hides it again when it sends nothing.
			netMessageBox.SetActiveRecursively(true);
			ExerciseHero();
	
			break;
			
		case Button.ButtonActions.ButtonLeave: //返回
			
			if (netMessageBox.active){
				return ;
			}
			
			LeaveRoom();
			break;	
		}
	}
	
	void ExerciseHero(){
		
		ISFSObject objectData = new SFSObject();
		
		// A negative HeroIndex stops here with message 98 and sends no request.
		int heroIndex = showInfoScript.HeroIndex;
		
		if (heroIndex < 0){
			
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(98));
			messageBox.GetComponent<RotatActor>().StartAni(true);
			
			return;
		}
		
		// Each row of BaseHeroDataArray is itself an array whose first object holds "id". For
		// example, HeroIndex 2 reads BaseHeroDataArray[2][0].id, and an id of 0 is refused like a
		// missing selection.
		int heroId = UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetInt("id");
		if (heroId == 0){
			
			netMessageBox.SetActiveRecursively(false);
			messageBox.SetActiveRecursively(true);
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(98));
			messageBox.GetComponent<RotatActor>().StartAni(true);
			
			return;
		}
		
		objectData.PutInt("heroId", heroId);
		objectData.PutInt("exerciseType", exerciseType);
		objectData.PutInt("moneyType", moneyType);
		
		smartFox.Send(new ExtensionRequest("exercise", objectData, smartFox.LastJoinedRoom));
	}
	
	void LeaveRoom(){

		// The target room is the name of the RoomEnum value on the pressed button, which must
		// match the server room name.
		RoomEnum.Room enumRoom = buttonObj.GetComponent<RoomEnum>().room;
	
		// When already in that room, the code only logs, so netMessageBox stays hidden and no join
		// follows.
		if (smartFox.LastJoinedRoom.Name == enumRoom.ToString())
			Debug.Log ("You are already in this room!");
		else{
			// The waiting box stays up until OnJoin leaves the screen.
			netMessageBox.SetActiveRecursively(true);
			// Passing the current room's id as the room to leave makes the join also leave it. The
			// password is null.
			smartFox.Send(new JoinRoomRequest(enumRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
		}
	}

	void OnJoin(BaseEvent evt) {
		// buttonObj is set only by a press, so joins that no press asked for are ignored here.
		if (buttonObj) {
			// Listeners are removed before ButtonNetWorkFunction acts, so this component handles
			// no further events.
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	void UnregisterSFSSceneCallbacks() {

		// This removes every listener on the shared connection, including any that other
		// components added.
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

	public int GetExerciseType (){
		
		return exerciseType;
	}
}
