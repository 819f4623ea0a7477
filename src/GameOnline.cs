/*
 * Handles an online reward over the shared SmartFox connection. Start sends onlineData. If the
 * reply has an empty or missing time string, the online claim request is sent right away; a
 * non-empty time is only logged. ButtonOnline also sends the claim directly. The online reply logs
 * the money type, value and experience on success, or the time on failure. ButtonLeave joins the
 * room named by the button's RoomEnum, after which OnJoin removes all listeners and passes the
 * action to ButtonNetWorkFunction.
 */
using UnityEngine;
using System;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

[RequireComponent(typeof(ButtonNetWork))]
public class GameOnline: MonoBehaviour
{
    /// <summary>
    /// Set only once Awake has a connection and listeners, so FixedUpdate never touches a null
    /// client.
    /// </summary>
    private bool running = false;
    private ISFSObject obj = null;
    private string cmd;
    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;

    void Awake()
    {
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
        {
            this.smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }

        this.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        this.smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        this.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);

        running = true;
    }

    void Start()
    {
        // Start returns early when Awake found no connection and has already requested the login
        // scene.
        if (smartFox == null) return;
        RequestOnlineDataFromServer();
    }

    void FixedUpdate()
    {
        if (running)
        {
            smartFox.ProcessEvents();
        }
    }

    private void OnExtensionResponse(BaseEvent evt)
    {
        cmd = (string)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];
        if (cmd == "onlineData")
        {
            RequestOnlineDataBackServer(obj);
        }
        else if(cmd == "online")
        {
            RequestOnlineBackServer(obj);
        }
    }

    private void RequestOnlineDataFromServer()
    {
        smartFox.Send(new ExtensionRequest("onlineData", new SFSObject(), smartFox.LastJoinedRoom, true));
    }

    private void RequestOnlineDataBackServer(ISFSObject obj)
    {
        // An empty reply means there is no reward to claim, and it is only logged.
        if (obj.Size() > 0)
        {
            string time = obj.GetUtfString("time");
            // A null or empty time means the reward can be claimed now, so the claim request goes
            // out straight away.
            if ((time == null) || (time.Equals(String.Empty)))
            {
                int moneyType = obj.GetInt("moneyType");
                int value = obj.GetInt("value");
                int exp = obj.GetInt("experience");
                Debug.Log(" can receive  " + time + "  " + moneyType + "   " + value + "   " + exp);
                RequestOnlineFromServer();
            }
            else
            {
                Debug.Log(" time: "+ time);
            }
        }
        else
        {
            Debug.Log(" no spree, please come back tomorrow ");
        }
    }

    private void RequestOnlineFromServer()
    {
        smartFox.Send(new ExtensionRequest("online", new SFSObject(), smartFox.LastJoinedRoom, true));
    }

    private void RequestOnlineBackServer(ISFSObject obj)
    {
        if (obj.Size() > 0)
        {
            bool result = obj.GetBool("result");
            if (result)
            {
                // On success the details are nested in an SFSObject under "time". On failure,
                // "time" is a plain string at the top level.
                ISFSObject objTime = obj.GetSFSObject("time");
                string time = objTime.GetUtfString("time");
                int moneyType = objTime.GetInt("moneyType");
                int value = objTime.GetInt("value");
                int exp = objTime.GetInt("experience");
                Debug.Log(" success " + time + "   "+ moneyType + "   " + value + "   " + exp);
            }
            else
            {
                string time = obj.GetUtfString("time");
                Debug.Log(" failure " + time);
            }
        }
        else
        {
            Debug.Log(" no spree, please come back tomorrow ");
        }
    }
    
    //点击事件
    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonOnline:
                RequestOnlineFromServer();
                break;
            case Button.ButtonActions.ButtonLeave:
                LeaveRoom();
                break;
        }
    }

    private void LeaveRoom()
    {
        RoomEnum.Room newRoom = buttonObj.GetComponent<RoomEnum>().room;
        // The current room's id is passed as the room to leave, so the client moves rooms.
        smartFox.Send(new JoinRoomRequest(newRoom.ToString(), null, this.smartFox.LastJoinedRoom.Id));
    }

    private void OnJoin(BaseEvent evt)
    {
        if (buttonObj)
        {
            // The action of the button that requested the join is carried out only after all
            // listeners are removed.
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(this.buttonAction);
            buttonObj = null;
        }
    }

    private void UnregisterSFSSceneCallbacks()
    {
        this.smartFox.RemoveAllEventListeners();
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
    }

    void OnApplicationQuit()
    {
        // Listeners are cleared before disconnecting, so no handler runs on a component that is
        // shutting down.
        this.UnregisterSFSSceneCallbacks();
        smartFox.Disconnect();
    }
}
