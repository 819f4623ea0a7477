/*
 * Runs the hero team screen over the shared SmartFox connection. It uses the same Awake, Start and
 * FixedUpdate pattern as the other screens: take the connection or go to login, register handlers,
 * pump events. Start requests "heroTeamData", and the reply fills UserData and draws the team and
 * hero lists. Saving sends the hero id in each team slot and, on reply, joins the room named by
 * the pressed button. Dismissing a hero takes two presses: the first opens confrimDropOutBox, the
 * second sends "heroDropOut". netMessageBox marks a request in flight and blocks other presses
 * until a reply or check hides it.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

[RequireComponent (typeof(ButtonNetWork))]
public class HeroTeam : MonoBehaviour {

	public GameObject netMessageBox;
	public GameObject messageBox;
	/// <summary>
	/// While this box is active, the next drop-out press sends the request instead of asking again.
	/// </summary>
	public GameObject confrimDropOutBox;
	
	private SmartFox smartFox;
	private bool running;
	private string cmd;
	private ISFSObject obj;
	
	/// <summary>
	/// The last accepted button. RequestHeroTeam and OnJoin read it after the reply arrives, which
	/// works because presses are ignored while netMessageBox is active.
	/// </summary>
	private GameObject buttonObj;
	private Button.ButtonActions buttonAction;
	private ShowTeamInfo showTeamInfoScript;
	
	private void Awake() {
	
		Application.runInBackground = true;
	
		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			// Returning leaves smartFox null and listeners unregistered; Start then does nothing.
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
		showTeamInfoScript = GetComponent<ShowTeamInfo>();
		RequestHeroTeamDataServer();
	}
	
	void FixedUpdate () {
	
		if(running)
		{
			// Dispatches queued SmartFox events so the handlers below run.
			smartFox.ProcessEvents();
		}
	}
	
	void OnButtonPress (GameObject obj){
		
		// While a request is in flight a press changes nothing, so its reply still finds the
		// button that sent it.
		if (netMessageBox.active){
			return ;
		}
		
		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch(buttonAction){
			
		case Button.ButtonActions.ButtonLeave: //保存
			
			if (netMessageBox.active){
				return ;
			}
			
			// Counts empty (inactive) team slots. For example, with MaxTeamMembers 5 and all five
			// slots inactive the count is 5, so message 89 is shown and nothing is sent.
			int count = 0;
			for (int i = 0; i < showTeamInfoScript.TeamHeroList.Count; i++){
				if (!showTeamInfoScript.TeamHeroList[i].active){
					count ++;
				}
			}
			
			if (count == UserData.MaxTeamMembers){
				
				messageBox.SetActiveRecursively(true);
				messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(89));
				messageBox.GetComponent<RotatActor>().StartAni(true);
				
				return ;
			}
			
			// The box stays up until LeaveRoom or OnJoin ends the save.
			netMessageBox.SetActiveRecursively(true);
			RequestHeroTeamServer();
			break;
			
		case Button.ButtonActions.ButtonDropOut:
			
			if (netMessageBox.active){
				return ;
			}
			
			// This is the second press, which sends the request and closes the confirmation.
			if (confrimDropOutBox.active){
				
				netMessageBox.SetActiveRecursively(true);
				confrimDropOutBox.SetActiveRecursively(false);
				RequestHeroDropOutServer();
				return ;
			}
			
			// An active SelectBox means a hero is picked. CanDropOutHero then decides between
			// asking for confirmation (message 85) and refusing (message 90). With nothing picked,
			// message 91 is shown.
			if (showTeamInfoScript.SelectBox.active){
				
				if (showTeamInfoScript.CanDropOutHero()){
					
					confrimDropOutBox.SetActiveRecursively(true);
					confrimDropOutBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(85));
				} else{
				
					messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(90));
					messageBox.GetComponent<RotatActor>().StartAni(true);
				}
			} else{
				
				messageBox.SetActiveRecursively(true);
				messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(91));
				messageBox.GetComponent<RotatActor>().StartAni(true);
			}
			
			break;
		}
	}
	
	void RequestHeroTeamDataServer(){
		
		ISFSObject objectData = new SFSObject();
		
		// The request carries an empty parameter object.
		smartFox.Send(new ExtensionRequest("heroTeamData", objectData, smartFox.LastJoinedRoom));
	}
	
	void RequestHeroTeamServer(){
		
		ISFSObject objectData = new SFSObject();
		
		// Every slot i becomes key "teamIndex"+i, and an inactive slot sends 0. For example, slots
		// [active with Index 4, inactive] give teamIndex0 = BaseHeroDataArray[4][0].id and
		// teamIndex1 = 0.
		for (int i = 0; i < showTeamInfoScript.TeamHeroList.Count; i ++){
			
			int targetIndex = 0;
			int heroId = 0;
			
			if (showTeamInfoScript.TeamHeroList[i].active){
				
				// ActorIndex.Index on the slot is the row in BaseHeroDataArray for that hero.
				targetIndex = showTeamInfoScript.TeamHeroList[i].GetComponent<ActorIndex>().Index;
				heroId= UserData.BaseHeroDataArray.GetSFSArray(targetIndex).GetSFSObject(0).GetInt("id");
			}
			
			objectData.PutInt("teamIndex" + i, heroId);
		}
		
		smartFox.Send(new ExtensionRequest("heroTeam", objectData, smartFox.LastJoinedRoom));
	}
	
	void RequestHeroDropOutServer(){
		
		ISFSObject objectData = new SFSObject();
		
		// The selected hero's row comes from the ActorIndex on SelectBox.
		int targetIndex = showTeamInfoScript.SelectBox.GetComponent<ActorIndex>().Index;
		int heroId = UserData.BaseHeroDataArray.GetSFSArray(targetIndex).GetSFSObject(0).GetInt("id");
		
		objectData.PutInt("id", heroId);
		
		smartFox.Send(new ExtensionRequest("heroDropOut", objectData, smartFox.LastJoinedRoom));
	}
	
	void OnExtensionResponse(BaseEvent evt) {

		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		// Any cmd not listed here is ignored, and netMessageBox keeps its state.
		if (cmd == "heroTeamData"){
			RequestHeroTeamData (obj);
		} else if (cmd == "heroTeam"){
			RequestHeroTeam (obj);
		} else if (cmd == "heroDropOut"){
			RequestHeroDropOut (obj);
		} else if (cmd == "error_actors_equals_zero"){
			ActorsEqualsZero (obj);
		} 
	}
	
	void RequestHeroTeamData (ISFSObject obj){
		
		UserData.CurrentTeam = obj.GetSFSArray("heroTeamData");
		UserData.UserHeroDataArray = obj.GetSFSArray("user_hero_data");
		UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
		
		showTeamInfoScript.ShowTeamAndHeroInfo();
	}
	
	void RequestHeroTeam (ISFSObject obj){
		
		// The reply's content is not read; a successful save moves on to the room of the button
		// that started it.
		LeaveRoom();
	}
	
	void RequestHeroDropOut(ISFSObject obj) {
		
		// The same three arrays as the initial load are replaced, but the lists are redrawn
		// through RefreshHeroInfo.
		UserData.CurrentTeam = obj.GetSFSArray("heroTeamData");
		UserData.UserHeroDataArray = obj.GetSFSArray("user_hero_data");
		UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
		
		showTeamInfoScript.RefreshHeroInfo();
		
		netMessageBox.SetActiveRecursively(false);
	}
	
	void ActorsEqualsZero (ISFSObject obj){
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(92));
		messageBox.GetComponent<RotatActor>().StartAni(true);
		
		// Clearing the box here lets presses work again after the refusal.
		netMessageBox.SetActiveRecursively(false);
	}

	void OnJoin(BaseEvent evt) {
		if (buttonObj) {
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}
	
	/// <summary>
	/// Sends the same join as LeaveRoom but never touches netMessageBox.
	/// </summary>
	void JoinRoomRequest(){

		// The room name comes from the RoomEnum on buttonObj, so buttonObj must be set before this
		// is called.
		RoomEnum.Room enumRoom = buttonObj.GetComponent<RoomEnum>().room;
	
		if (smartFox.LastJoinedRoom.Name == enumRoom.ToString())
			Debug.Log ("You are already in this room!");
		else
			smartFox.Send(new JoinRoomRequest(enumRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	void LeaveRoom(){

		RoomEnum.Room enumRoom = buttonObj.GetComponent<RoomEnum>().room;
	
		// A join to the current room is skipped and only logged.
		if (smartFox.LastJoinedRoom.Name == enumRoom.ToString())
			Debug.Log ("You are already in this room!");
		else
			smartFox.Send(new JoinRoomRequest(enumRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
		
		// With no join to wait for, the in-flight state ends here; else it lasts until OnJoin
		// leaves the screen.
		if (netMessageBox.active && smartFox.LastJoinedRoom.Name == enumRoom.ToString()){
			netMessageBox.SetActiveRecursively(false);
		}
	}
	
	void UnregisterSFSSceneCallbacks() {

		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt){

		UnregisterSFSSceneCallbacks();
		
		Application.LoadLevel("System_Login");
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit() {
		
		UnregisterSFSSceneCallbacks();
		
		smartFox.Disconnect();
	}
	
	/// <summary>
	/// Gives other components read access to the waiting box.
	/// </summary>
	public GameObject NetMessageBox{
		get{return netMessageBox;}
	}
}
