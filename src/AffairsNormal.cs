/*
 * Drives one building's repeated action against the game server over the shared SmartFox
 * connection. Awake takes the connection and registers handlers. Start asks for the building's
 * counters. FixedUpdate pumps queued events so that OnExtensionResponse routes each reply by its
 * cmd string. A press shows the busy box and sends a "normal" request, whose reply lowers
 * UserData.Times and refreshes ShowInformation. A leave press sends a room join, and OnJoin then
 * drops all listeners and passes the press to ButtonNetWorkFunction.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

[RequireComponent(typeof(ButtonNetWork))]

public class AffairsNormal : MonoBehaviour
{
	public GameObject messageBox;
	public GameObject netMessageBox;
	private bool running;
	private ISFSObject obj;
	private string cmd;
	
	/// <summary>
	/// Sent as buildingId in both requests this component makes; it is set per instance in the
	/// inspector and defaults to 1.
	/// </summary>
	public int constructionId = 1;
	
	private SmartFox smartFox;
	
	private GameObject buttonObj;
	
	private Button.ButtonActions buttonAction;
	
	private MessageBox messageBoxScript;
	
	private ShowInformation showInfoScript;
	
	void Awake()
	{
		Application.runInBackground = true;
		
		if (SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
			// Without a connection no listener is added and running stays false, so FixedUpdate
			// pumps nothing on a scene that is returning to login.
			Application.LoadLevel("System_Login");
			return;
		}
		
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		
		running = true;
	}
	
	// Use this for initialization
	void Start ()
	{
		// smartFox is null only when Awake sent the player back to login, and then no request is
		// made.
		if (smartFox == null) return;
		showInfoScript = GetComponent<ShowInformation>();
		
		RequestDataFromServer();
	}
	
	// Processes pending SmartFox events every fixed frame
	void FixedUpdate ()
	{
		if (running)
		{
			smartFox.ProcessEvents();
		}
	}
	
	private void RequestDataFromServer()
	{
		ISFSObject data = new SFSObject();
		data.PutInt("buildingId", constructionId);
		smartFox.Send(new ExtensionRequest("normalData", data, smartFox.LastJoinedRoom));
	}
	
	private void OnExtensionResponse(BaseEvent evt)
	{
		cmd = (string)evt.Params["cmd"];
		obj = (ISFSObject)evt.Params["params"];

		if (cmd == "normalData")
		{
			DataFromServer(obj);
		}
		else if (cmd == "normal")
		{
			NormalFromServer(obj);	
		}
		else if (cmd == "time_over")
		{
			TimesOver();
		}
	}
	
	private void DataFromServer(ISFSObject obj)
	{
		// Stores the server's counters in UserData before ShowAffairsNormalInfo refreshes the
		// display.
		UserData.Times = obj.GetInt("times");
		UserData.GetMoney = obj.GetInt("money");
		
		showInfoScript.ShowAffairsNormalInfo();
	}
	
	private void NormalFromServer(ISFSObject obj)
	{
		// The count is lowered on the client rather than read back from the reply; a later
		// normalData reply overwrites it.
		UserData.Times--;
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(93));
		messageBox.GetComponent<RotatActor>().StartAni(true);
		netMessageBox.SetActiveRecursively(false);
		
		showInfoScript.ShowAffairsNormalInfo();
	}
	
	private void TimesOver()
	{
		netMessageBox.SetActiveRecursively(false);
		
		messageBox.SetActiveRecursively(true);
		messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(94));
		messageBox.GetComponent<RotatActor>().StartAni(true);
	}
	
	private void OnButtonPress(GameObject ob)
	{
		buttonObj = ob;
		buttonAction = ob.GetComponent<Button>().buttonAction;
		
		switch (buttonAction)
		{
			case Button.ButtonActions.ButtonPress:
			{
				// While the busy box is visible a request is pending, so repeated presses send
				// nothing.
				if (netMessageBox.active)
				{
					return;	
				}	
			
				netMessageBox.SetActiveRecursively(true);
				
				ISFSObject obj = new SFSObject();

				obj.PutInt("buildingId", constructionId);
				
				smartFox.Send(new ExtensionRequest("normal", obj, smartFox.LastJoinedRoom));
				
				break;	
			}
			
			case Button.ButtonActions.ButtonLeave:
			{
				LeaveRoom();
				
				break;	
			}	
		}
	}
	
	private void LeaveRoom()
	{
		RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
		
		if (smartFox.LastJoinedRoom.Name == room.ToString())
		{
			Debug.Log("You are already in this room!");
			return;
		}
		
		smartFox.Send (new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
	}
	
	private void OnJoin(BaseEvent evt)
	{
		// buttonObj is set by any press, so a join that follows a press runs that press's action,
		// and joins with no press stored are ignored.
		if (buttonObj)
		{
			// Clears every listener on the shared connection, not only this component's, before
			// ButtonNetWorkFunction acts.
			UnregisterSFSSceneCallbacks();
			
			buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
			
			buttonObj = null;
		}
	}
	
	void UnregisterSFSSceneCallbacks()
	{
		// Unsubscribe all SFS events
		smartFox.RemoveAllEventListeners();
	}
	
	void OnConnectionLost(BaseEvent evt)
	{
		UnregisterSFSSceneCallbacks();
		
		Application.LoadLevel("System_Login");
		
		// Unity loads the new level at the end of the frame, so this flag is already set when
		// login starts.
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit()
	{
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
}
