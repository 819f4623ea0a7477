using UnityEngine;
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

public class FightNetWork : MonoBehaviour
{
		public GameObject loadUI;
		public GameObject showUI;

		private bool running = false;
		private ISFSObject obj;
		private string cmd;
		private SmartFox smartFox;
		private GameObject btnObj;
		private Button.ButtonActions actions;

		// Unity callbacks
		private void Awake ()
		{
				// Make sure the game continues to run when the game window is unfocused
				Application.runInBackground = true;

				// Go back to the login scene if we don't have an SFS2X connection
				if (SmartFoxConnection.IsInitialized) {
						smartFox = SmartFoxConnection.Connection;
				} else {
						Application.LoadLevel ("System_Login");
						return;
				}

				// Register callback delegates
				smartFox.AddEventListener (SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
				smartFox.AddEventListener (SFSEvent.ROOM_JOIN, OnJoin);
				smartFox.AddEventListener (SFSEvent.CONNECTION_LOST, OnConnectionLost);

				// Stays false when there is no connection, so FixedUpdate never touches the null
				// smartFox.
				running = true;
		}

		private void Start ()
		{
				// Awake found no connection and goes back to login.
				if (smartFox == null)
						return;
				// Request fight
				RequestFightRankFromServer ();
		}
	

		private void FixedUpdate ()
		{
				if (running) {
						// SmartFox events are queued and dispatched only here, so handlers run on
						// the main thread during FixedUpdate.
						smartFox.ProcessEvents ();
				}
		}

		/// <summary>
		/// Handles the button presses.
		/// </summary>
		/// <param name="obj">Button</param>		
		private void OnButtonPress (GameObject obj)
		{
				btnObj = obj;
				actions = btnObj.GetComponent<Button> ().buttonAction;

				switch (actions) {
				case Button.ButtonActions.ButtonLeave:
						LeaveRoom ();
						break;
				case Button.ButtonActions.ButtonLoadScene:
						JoinRoomRequest ();
						break;
				case Button.ButtonActions.ButtonDemo:
						showUI.GetComponent<Fight> ().SetDie ();
						btnObj.SetActiveRecursively (false);
						btnObj = null;
						break;
				}
		}

		// SmartFox callbacks


		private void OnExtensionResponse (BaseEvent evt)
		{
				cmd = (string)evt.Params ["cmd"];
				obj = (ISFSObject)evt.Params ["params"];

				if (cmd == "fightData") {
						RequestFightRankBackServer (obj);
				}
		}

//发送对战信息	
		private void RequestFightRankFromServer ()
		{
				ISFSObject message = new SFSObject ();
				// The enemy id is always fixed at 1 here.
				UserData.EnemyUserId = 1;
				UserData.CurrentFolder = UserData.FightId;
				message.PutInt ("uId", UserData.AttackId);
				message.PutInt ("folder", UserData.CurrentFolder);
				message.PutInt ("level", UserData.CurrentLevel);
				// AttackId is reset once sent, so the next request sends 0 unless it is set again.
				UserData.AttackId = 0;

				// The reply arrives as a "fightData" extension response and is handled by
				// OnExtensionResponse.
				smartFox.Send (new ExtensionRequest ("fightData", message, smartFox.LastJoinedRoom, false));
		}
//进入对战场景
		private void RequestFightRankBackServer (ISFSObject obj)
		{
				UserData.FightInfo = obj;

				if (GameObject.FindWithTag ("Map")) {
						if (Application.loadedLevelName == "Scene_Fight") {
								// The fight scene picks one of four maps by level; other scenes
								// pick from 0 to 4.
								GameObject.FindWithTag ("Map").GetComponent<ExchangeMap> ().RandomMap (UserData.CurrentLevel % 4);
						} else {
								GameObject.FindWithTag ("Map").GetComponent<ExchangeMap> ().RandomMap (UnityEngine.Random.Range (0, 5));
						}
				}

				// The loading UI is hidden only once the server data has arrived.
				loadUI.SetActiveRecursively (false);
				showUI.SetActiveRecursively (true);
		}


		private void JoinRoomRequest ()
		{
				RoomEnum.Room buttonRoom = btnObj.GetComponent<RoomEnum> ().room;

				// Join the room only if isn't already joined
				if (smartFox.LastJoinedRoom.Name == buttonRoom.ToString ()) {
						Debug.Log ("You are already in this room!");
				} else {
						// The last room id is passed so the server leaves that room while joining
						// the new one.
						smartFox.Send (new JoinRoomRequest (buttonRoom.ToString (), null, smartFox.LastJoinedRoom.Id));
				}
		}

		private void LeaveRoom ()
		{
				RoomEnum.Room buttonRoom = btnObj.GetComponent<RoomEnum> ().room;

				// Join the room only if isn't already joined
				if (smartFox.LastJoinedRoom.Name == buttonRoom.ToString ()) {
						Debug.Log ("You are already in this room!");
				} else {
						smartFox.Send (new JoinRoomRequest (buttonRoom.ToString (), null, smartFox.LastJoinedRoom.Id));
				}
		}


		private void OnJoin (BaseEvent evt)
		{
				// Only a join caused by a button press moves on; btnObj is cleared so a later join
				// does nothing here.
				if (btnObj) {
						// Listeners go before the button action, which may load another scene
						// using the shared connection.
						UnregisterSFSSceneCallbacks ();
						btnObj.GetComponent<ButtonNetWorkFunction> ().OnButtonAction (actions);
						btnObj = null;
				}
		}

		// This function unregisters the delgates
		// It MUST be called before passing the SmartFox instance to the NextScene!!!!
		private void UnregisterSFSSceneCallbacks ()
		{
				smartFox.RemoveAllEventListeners ();
		}

		// This function unregisters the SFSDelegates 
		// because the manager is a DontDestroyOnLoad object!
		// In the Disconnection Event the scene is not the Lobby anymore
		private void OnConnectionLost (BaseEvent evt)
		{
				UnregisterSFSSceneCallbacks ();
				// The flag is set after LoadLevel, which takes effect at frame end, so the login
				// scene still sees it.
				Application.LoadLevel ("System_Login");

				UserData.ConnectionLostFlag = true;
		}

		private void OnApplicationQuit ()
		{
				UnregisterSFSSceneCallbacks ();
				smartFox.Disconnect ();
		}
}
