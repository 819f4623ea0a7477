/*
 * Runs the talent search screen over the connection made at login: Awake takes it from
 * SmartFoxConnection or sends the player back to System_Login, Start asks for britetroData, and
 * FixedUpdate calls ProcessEvents, which dispatches queued server events to the handlers. Replies
 * fill UserData and redraw through the ShowInformation on the same object. Presses arrive in
 * OnButtonPress; a leave becomes a room join, and OnJoin then passes the press on to
 * ButtonNetWorkFunction. A lost connection returns to the login scene.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

/// <summary>
/// Network script of the roaming talent search scene (room BritetroR). "britetroData" brings the cost, the free
/// slots and the officers that may be met; ButtonRefresh pays for a search ("britetro"), which brings the officer
/// met; ButtonHireHero hires that officer as OfficerRecruit does.
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class Britetro : MonoBehaviour
{
	public int moneyType;
	public GameObject messageBox;
	public GameObject netMessageBox;
	/// <summary>
	/// Sent as buildingId with each search request, while moneyType goes with both the data and the
	/// search requests.
	/// </summary>
	public int constructionId = 3;

	/// <summary>
	/// Stays false when Awake leaves for the login scene, so FixedUpdate then processes nothing.
	/// </summary>
	private bool running;
	private SmartFox smartFox;
	/// <summary>
	/// The last press, kept so OnJoin can hand its action on after a room join.
	/// </summary>
	private GameObject buttonObj;
	private Button.ButtonActions buttonAction;
	private ShowInformation showInfoScript;

	private void Awake() {

		Application.runInBackground = true;

		if(SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			Application.LoadLevel("System_Login");
			return;
		}

		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, 	     new EventListenerDelegate(OnExtensionResponse));
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN,	     		 new EventListenerDelegate(OnJoin));
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST,          new EventListenerDelegate(OnConnectionLost));
		running = true;
	}

	void Start () {

		showInfoScript = GetComponent<ShowInformation>();

		ISFSObject objectData = new SFSObject();
		objectData.PutInt("moneyType", moneyType);
		smartFox.Send(new ExtensionRequest("britetroData", objectData, smartFox.LastJoinedRoom));
	}

	void FixedUpdate () {

		if(running)
		{
			smartFox.ProcessEvents();
		}
	}

	void OnExtensionResponse(BaseEvent evt) {

		string cmd = (string)evt.Params["cmd"];
		ISFSObject obj = (ISFSObject)evt.Params["params"];

		// britetroData and hire both redraw through ShowBritetroInfo; britetro instead shows the
		// officer met through ShowBritetroBackInfo and stores its hireMoney in SpendMoney.
		if (cmd == "britetroData"){

			UserData.HeroCount = obj.GetInt("heroCount");
			UserData.MaxHeroCount = obj.GetInt("maxHero");
			UserData.SpendMoney = obj.GetInt("spendMoney");
			UserData.BaseOfficerArray = obj.GetSFSArray("hero_data");
			showInfoScript.ShowBritetroInfo();
			GameObject.FindWithTag("VariableText").GetComponent<VariableText>().DrawBritetroText();
		} else if (cmd == "britetro"){

			netMessageBox.SetActiveRecursively(false);
			UserData.BaseOfficerArray = obj.GetSFSArray("hero_data");
			UserData.SpendMoney = obj.GetInt("hireMoney");
			showInfoScript.ShowBritetroBackInfo();
		} else if (cmd == "hire"){

			UserData.HeroCount = obj.GetInt("heroCount");
			showInfoScript.ShowBritetroInfo();
			ShowMessage(5);
		} else if (cmd == "error_sql_failed"){
			// Errors map to StaticMessage entries, with gold and silver shortage sharing 10; any
			// other command is ignored.
			ShowMessage(1);
		} else if (cmd == "error_gold_inadequate" || cmd == "error_silver_inadequate"){
			ShowMessage(10);
		} else if (cmd == "error_already_hava"){
			ShowMessage(0);
		} else if (cmd == "error_actors_outof_bounds"){
			ShowMessage(6);
		}
	}

	/// <summary>
	/// Hides the wait box, fills the message box with StaticMessage text number index from this
	/// object, and starts its RotatActor animation.
	/// </summary>
	void ShowMessage(int index){

		netMessageBox.SetActiveRecursively(false);
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(index));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}

	void OnButtonPress (GameObject obj){

		buttonObj = obj;
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;

		// netMessageBox acts as the busy flag: refresh and hire turn it on before sending, and the
		// britetro reply or any ShowMessage turns it off, so presses in between do nothing.
		if (netMessageBox.active){
			return ;
		}

		switch(buttonAction){

		case Button.ButtonActions.ButtonRefresh: //云游
			netMessageBox.SetActiveRecursively(true);
			ISFSObject objectData = new SFSObject();
			objectData.PutInt("moneyType", moneyType);
			objectData.PutInt("buildingId", constructionId);
			smartFox.Send(new ExtensionRequest("britetro", objectData, smartFox.LastJoinedRoom));
			break;

		case Button.ButtonActions.ButtonHireHero:
			// A negative index means nobody was met, and nothing is sent.
			if (showInfoScript.HeroIndex < 0){
				return ;
			}
			// The hero at HeroIndex in the last received officer array supplies the id, the hire
			// money type and the amount sent.
			ISFSObject hero = UserData.BaseOfficerArray.GetSFSObject(showInfoScript.HeroIndex);
			netMessageBox.SetActiveRecursively(true);
			ISFSObject hireData = new SFSObject();
			hireData.PutInt("heroId", hero.GetInt("id"));
			hireData.PutInt("hireMoneyType", hero.GetInt("hireMoneyType"));
			hireData.PutInt("hireMoney", hero.GetInt("hireMoney"));
			smartFox.Send(new ExtensionRequest("hire", hireData, smartFox.LastJoinedRoom));
			break;

		case Button.ButtonActions.ButtonLeave:
			RoomEnum.Room enumRoom = buttonObj.GetComponent<RoomEnum>().room;
			// Joining the room the enum names also leaves the last joined room; if the player is
			// already there, nothing is sent and OnJoin never fires.
			if (smartFox.LastJoinedRoom.Name == enumRoom.ToString())
				Debug.Log ("You are already in this room!");
			else
				smartFox.Send(new JoinRoomRequest(enumRoom.ToString(), null, smartFox.LastJoinedRoom.Id));
			break;
		}
	}

	void OnJoin(BaseEvent evt) {
		// A join with no pending press is ignored; with one, all listeners are dropped before the
		// press goes on, so this script handles no further events.
		if (buttonObj) {
			smartFox.RemoveAllEventListeners();

			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			buttonObj = null;
		}
	}

	void OnConnectionLost(BaseEvent evt){

		smartFox.RemoveAllEventListeners();

		Application.LoadLevel("System_Login");
		// The flag makes Login.Start show message 7 on the login screen.
		UserData.ConnectionLostFlag = true;
	}

	void OnApplicationQuit() {

		smartFox.RemoveAllEventListeners();

		smartFox.Disconnect();
	}
}
