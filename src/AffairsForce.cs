/*
 * Runs a screen that fetches and triggers a server "force" action over the shared SmartFox
 * connection, using the same listener, event-pump and room-leave pattern as AccountManager. Start
 * caches the ShowInformation component and sends "forceData" with moneyType and constructionId.
 * That reply fills UserData.SpendMoney, Times and GetMoney and is then displayed. The press button
 * sends "force" with the same two values and shows netMessageBox while it waits. The "force",
 * "time_over" and money-error replies each hide netMessageBox and put a message in messageBox.
 */
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine;
using Sfs2X.Entities.Data;
using Message;
using System;

[RequireComponent(typeof(ButtonNetWork))]
public class AffairsForce : MonoBehaviour
{
    public GameObject messageBox, netMessageBox;
    private bool running;
    private ISFSObject obj;
    private String cmd;
    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    private ShowInformation showInfoScript;
    /// <summary>
    /// Sent as "moneyType" in both requests. It also picks the text in MoneyInadequate: 0 gives one
    /// message, and any other value gives another.
    /// </summary>
    public int moneyType;
    /// <summary>
    /// Sent to the server under the key "buildingId"; it is 1 unless set in the Inspector.
    /// </summary>
    public int constructionId = 1;

    void Awake()
    {
        Application.runInBackground = true;

        if (SmartFoxConnection.IsInitialized) smartFox = SmartFoxConnection.Connection;
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }

        //Register callback delegates
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        running = true;
    }

    // Use this for initialization
    void Start()
    {
        // Cached before the request goes out, so DataFromServer can use it when the reply is
        // dispatched.
        showInfoScript = this.GetComponent<ShowInformation>();
        RequestDataFromServer();
    }

    void FixedUpdate()
    {
        if (running) smartFox.ProcessEvents();
    }

    //Send the Ext response request to the server
    private void RequestDataFromServer()
    {
        ISFSObject obj = new SFSObject();
        obj.PutInt("moneyType", moneyType);
        obj.PutInt("buildingId", constructionId);
        smartFox.Send(new ExtensionRequest("forceData", obj, smartFox.LastJoinedRoom, false));
    }

    private void OnExtensionResponse(BaseEvent evt)
    {
        cmd = (String)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];

        // Unknown cmd values fall through with no effect. Both money errors go to one handler, and
        // the text is chosen from the moneyType field, not from which cmd arrived. For example,
        // with moneyType 1, "error_gold_inadequate" still shows message 10.
        if (cmd == "forceData") DataFromServer(obj);
        else if (cmd == "force") NormalFromServer(obj);
        else if (cmd == "time_over") TimesOver();
        else if (cmd == "error_gold_inadequate" || cmd == "error_silver_inadequate") MoneyInadequate(moneyType);
    }

    //set the variables public
    private void DataFromServer(ISFSObject obj)
    {
        // The reply keys differ from the property names: "money" goes to GetMoney. The values land
        // in static UserData, where other scripts can read them.
        UserData.SpendMoney = obj.GetInt("spendMoney");
        UserData.Times = obj.GetInt("times");
        UserData.GetMoney = obj.GetInt("money");

        //Display the info come from server
        showInfoScript.ShowAffairsForceInfo();
    }

    #region The callback of normal attack
    private void NormalFromServer(ISFSObject obj)
    {
        // Times is lowered locally after each successful "force" reply; no fresh "forceData" is
        // requested here.
        UserData.Times--;

        messageBox.SetActiveRecursively(true);
        messageBox.GetComponent<Info_MessageBox>().ShowText(this.gameObject.GetComponent<StaticMessage>().GetMessage(93));
        messageBox.GetComponent<RotatActor>().StartAni(true);

        // Hiding netMessageBox lets OnButtonPress send again, since it refuses to send while the
        // box is active.
        netMessageBox.SetActiveRecursively(false);
        //Display the info come from server
        showInfoScript.ShowAffairsForceInfo();
    }
    #endregion

    #region The callback when times is over and the money is inadequate
    private void TimesOver()
    {
        netMessageBox.SetActiveRecursively(false);
        messageBox.SetActiveRecursively(true);
        messageBox.GetComponent<Info_MessageBox>().ShowText(this.gameObject.GetComponent<StaticMessage>().GetMessage(94));
        messageBox.GetComponent<RotatActor>().StartAni(true);
    }

    private void MoneyInadequate(int moneyType)
    {
        netMessageBox.SetActiveRecursively(false);
        if (moneyType == 0)
        {
            messageBox.SetActiveRecursively(true);
            messageBox.GetComponent<Info_MessageBox>().ShowText(this.gameObject.GetComponent<StaticMessage>().GetMessage(95));
            messageBox.GetComponent<RotatActor>().StartAni(true);
        }
        else
        {
            messageBox.SetActiveRecursively(true);
            messageBox.GetComponent<Info_MessageBox>().ShowText(this.gameObject.GetComponent<StaticMessage>().GetMessage(10));
            messageBox.GetComponent<RotatActor>().StartAni(true);
        }
    }
    #endregion

    private void OnButtonPress(GameObject ob)
    {
        buttonObj = ob;
        buttonAction = ob.GetComponent<Button>().buttonAction;
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonPress:
                ISFSObject infoObject = new SFSObject();
                // netMessageBox doubles as a busy flag: while it is active, a second press returns
                // before sending. Each reply handler except DataFromServer deactivates it. If none
                // of those replies arrives, the box stays active and further presses do nothing.
                if (netMessageBox.active) return;
                netMessageBox.SetActiveRecursively(true);
                infoObject.PutInt("moneyType", moneyType);
                infoObject.PutInt("buildingId", constructionId);
                smartFox.Send(new ExtensionRequest("force", infoObject, smartFox.LastJoinedRoom, false));
                break;
            case Button.ButtonActions.ButtonLeave:
                LeaveRoom();
                break;
        }
    }

    private void LeaveRoom()
    {
        //Normally there is no need to check, but just in case, let's do it!
        RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;
        // The join is sent only when the button's target room differs by name from the current
        // one, and the join also leaves the current room.
        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
        }
        else
        {
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
        }
    }

    private void OnJoin(BaseEvent evt)
    {
        //Check id the event comes from ButtonObj
        if (buttonObj)
        {
            // All listeners on the shared connection are removed before the stored action is
            // handed to ButtonNetWorkFunction, so this screen's handlers do not fire after the
            // hand-off. buttonObj is then cleared so a later join does not repeat it.
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }

    private void UnregisterSFSSceneCallbacks()
    {
        smartFox.RemoveAllEventListeners();
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        //Remove Event Listeners
        UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
        UserData.ConnectionLostFlag = true;
    }

    void OnApplicationQuit()
    {
        //Remove Event Listeners
        UnregisterSFSSceneCallbacks();
        // Listeners are removed first, so the disconnection does not run OnConnectionLost and load
        // the login scene while quitting.
        smartFox.Disconnect();
    }
}
