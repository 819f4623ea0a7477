/*
 * Runs the screen for the construction chosen in UserData.SelectedConstruction: it loads its data,
 * upgrades it and transfers, all over the shared SmartFox connection. Awake registers handlers,
 * Start requests constructionData, and FixedUpdate pumps events so that OnExtensionResponse can
 * dispatch each reply on its cmd string. Upgrade and transfer presses show the busy box with a
 * zeroed timeout counter and then send their request. Success and error replies hide the busy box
 * and show a message box with a StaticMessage text. A leave press clears the selection and
 * requests a room join, after which OnJoin drops every listener and passes the press to
 * ButtonNetWorkFunction.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

[RequireComponent(typeof(ButtonNetWork))]

public class Constructions : MonoBehaviour
{	
	// Add to process message box.
	public GameObject netMessageBox;
	/// <summary>
	/// Shown with a rotation animation to report the outcome of each upgrade, transfer or error
	/// reply.
	/// </summary>
	public GameObject messageBox;
	
	// Dirty flag for smartFox.ProcessEvents
	private bool running;
	
	// SmartFox instance of the project.
	private SmartFox smartFox;
	
	// Action of the pressed button.
	private Button.ButtonActions buttonAction;
	
	// Processing button lib.
	private GameObject buttonObj;
	
	// Packet choice.
	private string cmd;
	
	// SmartFox data structure.
	private ISFSObject obj;
	
	private ShowConstructionInfo showConstructionScript;
	
	private ShowInformation showInfoScript;
	
	/// <summary>
	/// Gives other components read access to the busy box.
	/// </summary>
	public GameObject NetMessageBox
	{
		get { return netMessageBox; }
	}
	
	void Awake()
	{
		Application.runInBackground = true;
		
		if (SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			// Without a connection the handlers are never added, so none of the replies below can
			// arrive in this scene.
			Application.LoadLevel("System_Login");
			return;
		}
		
		// Add event listener
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);		
		
		// Set only once the handlers are registered, so FixedUpdate never pumps events for a scene
		// that is returning to login.
		running = true;
	}
	
	/// Intialized.
			
	void Start ()
	{
		// smartFox is null only when Awake found no connection.
		if (smartFox == null) return;
		showInfoScript = GetComponent<ShowInformation>();
		showConstructionScript = GetComponent<ShowConstructionInfo>();
		
		// Both info scripts are fetched before this request because its reply draws through
		// showInfoScript.
		RequestConstructionsDataServer();
	}
	
	// Processes pending SmartFox events every fixed frame
	
	void FixedUpdate ()
	{
		// Process Events
		if (running)
		{
			smartFox.ProcessEvents();
		}
	}
	
	private void OnButtonPress(GameObject obj)
	{
		buttonObj = obj;		
				
		buttonAction = buttonObj.GetComponent<Button>().buttonAction;
		
		switch (buttonAction)
		{
			case Button.ButtonActions.ButtonLeave:
			{
				// Leaving is blocked while a request is pending behind the busy box.
				if (netMessageBox.active)
				{
					return;	
				}
				
				LeaveRoom();
				
				break;	
			}
			
			case Button.ButtonActions.ButtonUpdate:
			{
				if (netMessageBox.active)
				{
					return;	
				}
				
				// The busy box gets its text and a zeroed ConnectionTimeout.TimePlus before it is
				// shown, so each wait counts from zero.
				netMessageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(82));	
				
				netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
				netMessageBox.SetActiveRecursively(true);
				
				RequestConstructionsUpdateServer();
				
				break;	
			}
			
			case Button.ButtonActions.ButtonTransfer:
			{
				if (netMessageBox.active)
				{
					return;	
				}
				
				netMessageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(82));	
				
				netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
				netMessageBox.SetActiveRecursively(true);
				
				RequestConstructionsTransferServer();
				
				break;	
			}
		}
	}
	
	private void RequestConstructionsDataServer()
	{
		ISFSObject obj = new SFSObject();
		
		// 0 stands for no selection, which LeaveRoom sets, and then nothing is sent.
		if (UserData.SelectedConstruction != 0)
		{
			obj.PutInt("id", UserData.SelectedConstruction);
		}
		else
		{
			return;	
		}
						
		smartFox.Send(new ExtensionRequest("constructionData", obj, smartFox.LastJoinedRoom));
	}
	
	private void RequestConstructionsUpdateServer()
	{
		ISFSObject obj = new SFSObject();
		
		// Uses the same selection rule as the data request; the id names the construction to
		// upgrade.
		if (UserData.SelectedConstruction != 0)
		{
			obj.PutInt("id", UserData.SelectedConstruction);
		}
		else
		{
			return;	
		}
						
		smartFox.Send(new ExtensionRequest("constructionUpdate", obj, smartFox.LastJoinedRoom));
	}
	
	private void RequestConstructionsTransferServer()
	{
		ISFSObject obj = new SFSObject();
		
		// A transfer also targets the selected construction by its id.
		if (UserData.SelectedConstruction != 0)
		{
			obj.PutInt("id", UserData.SelectedConstruction);
		}
		else
		{
			return;	
		}
						
		smartFox.Send(new ExtensionRequest("transfer", obj, smartFox.LastJoinedRoom));
	}
	
	private void OnExtensionResponse(BaseEvent evt)
	{
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];
		
		// Commands not listed here are ignored; the error commands arrive in place of
		// constructionUpdate or transfer, and each handler closes the busy box.
		if (cmd == "constructionData")
		{
			RequestConstructionsData(obj);
		}
		else if (cmd == "constructionUpdate")
		{
			RequestUpdateConstruction(obj);
		}
		else if (cmd == "error_level_inadequate")
		{
			LevelInadequate();
		}
		else if (cmd == "error_gold_inadequate")
		{
			GoldInadequate();
		}
		else if (cmd == "error_silver_inadequate")
		{
			SilverInadequate();
		}
		else if (cmd == "transfer")
		{
			RequestTransfer(obj);
		}
		else if (cmd == "error_resource_inadequate")
		{
			ResourceInadequate();
		}
		else if (cmd == "error_building_already_update")
		{
			AlreadyUpdate();
		}
		else if (cmd == "error_hero_already_transfer")
		{
			AlreadyTransfer();
		}
	}
	
	private void RequestConstructionsData(ISFSObject obj)
	{
		int costGold = obj.GetInt("costGold");
		int costSilver = obj.GetInt("costSilver");
		int buildingLv = obj.GetInt("buildingLv");
		UserData.CurrentConstructionLevel = buildingLv;
		// The whole reply is kept in UserData.ConstructionData, and its transferData and
		// base_hero_data parts are also stored on their own.
		UserData.ConstructionData = obj;
		UserData.TransferData = obj.GetSFSObject("transferData");
		UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
		
		showInfoScript.ShowBuildingUpdateInfo(costGold, costSilver, buildingLv);
	}
	
	private void RequestUpdateConstruction(ISFSObject obj)
	{
		int costGold = obj.GetInt("costGold");
		int costSilver = obj.GetInt("costSilver");
		int buildingLv = obj.GetInt("buildingLv");
		// Only the level is stored here; UserData.ConstructionData still holds the values from the
		// earlier data reply.
		UserData.CurrentConstructionLevel = buildingLv;
		
		showInfoScript.ShowBuildingUpdateInfo(costGold, costSilver, buildingLv);
		
		// The busy box is hidden before the success message appears.
		netMessageBox.SetActiveRecursively(false);
		
	 	messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(24));	
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	private void LevelInadequate()
	{
		// The level, gold and silver errors differ only in the text shown, and they close the busy
		// box without zeroing its TimePlus.
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(102));	
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	private void GoldInadequate()
	{
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(2));	
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	private void SilverInadequate()
	{
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(10));	
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	private void RequestTransfer(ISFSObject obj)
	{
		// Replaces the stored hero base data with the list returned after the transfer, before
		// ShowTransferInfo redraws.
		UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(87));
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);

		// TimePlus is zeroed as the busy box closes, here and in the three error handlers that
		// follow.
		netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
		netMessageBox.SetActiveRecursively(false);
		
		showConstructionScript.ShowTransferInfo();
	}
	
	private void ResourceInadequate()
	{
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(13));
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);

		netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
		netMessageBox.SetActiveRecursively(false);
	}
	
	private void AlreadyUpdate()
	{
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(84));
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
		
		netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
		netMessageBox.SetActiveRecursively(false);
	}
	
	private void AlreadyTransfer()
	{
		messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(88));
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<RotatActor>().StartAni(true);
		
		netMessageBox.GetComponent<ConnectionTimeout>().TimePlus = 0;
		netMessageBox.SetActiveRecursively(false);
	}
	
	private void OnJoin(BaseEvent evt)
	{
		// Runs only after a press stored buttonObj; the press's action goes to
		// ButtonNetWorkFunction once every listener is gone, and buttonObj is then cleared.
		if (buttonObj)
		{
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			
			buttonObj = null;
		}
	}
	
	private void JoinRoomRequest()
	{
		// Reads the target room from the pressed button's RoomEnum and compares it with the last
		// joined room's name.
		RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
		
		if (smartFox.LastJoinedRoom.Name == room.ToString())
		{
			Debug.Log("You are already in this room!");
			return;
		}
		
		smartFox.Send (new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	private void LeaveRoom()
	{
		// The selection and NewSceneFlag are reset before the same-room check, so they are cleared
		// even when no join is sent.
		UserData.SelectedConstruction = 0;
		
		UserData.NewSceneFlag = false;
		
		RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
		
		// When the enum name equals the current room's name, only a log line results and OnJoin
		// never runs.
		if (smartFox.LastJoinedRoom.Name == room.ToString())
		{
			Debug.Log("You are already in this room!");
			return;
		}
		
		// The current room id is passed as the room to leave, so the join also takes the user out
		// of this room.
		smartFox.Send (new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
	}

	/// <summary>
	/// Removes every listener on the shared connection, including those added by other components.
	/// </summary>
	void UnregisterSFSSceneCallbacks()
	{
		// Unsubscribe all SFS events
		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt)
	{
		UnregisterSFSSceneCallbacks();
		
		// Unity loads the level at the end of the frame, so the flag set next is in place before
		// login runs.
		Application.LoadLevel("System_Login");
		
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit()
	{
		// Listeners are removed before disconnecting so that no handler here runs for the
		// disconnect.
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
}
