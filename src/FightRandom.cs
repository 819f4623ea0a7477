/*
 * Runs a random-opponent fight screen over the shared SmartFox connection. Start asks the
 * extension for a candidate list, kept in UserData.RandomData with names in RandomNameData, and
 * ShowInformation displays it. A fight button carries an ActorIndex into that list; the chosen uId
 * and constructionId go out as a "fight" request while netMessageBox is shown as a wait box, and
 * the reply fills UserData and adds Level_Fight. Leave and load-scene buttons ask to join a room;
 * OnJoin then removes all listeners and passes the button's action to its ButtonNetWorkFunction.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

[RequireComponent(typeof(ButtonNetWork))]
public class FightRandom : MonoBehaviour
{
    public GameObject messageBox;
    /// <summary>
    /// Also acts as a busy flag: while it is active, fight and load-scene presses return at once.
    /// </summary>
    public GameObject netMessageBox;
	/// <summary>
	/// Sent as "buildingId" with each fight request.
	/// </summary>
	public int constructionId;

    private bool running;
    private bool init = true;

    private ISFSObject obj;
    private string cmd;

    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    private ShowInformation showInfoScript;

    private SmartFox smartFox;

    /// <summary>
    /// Row of RandomData picked by the latest fight press; RequestFightRankFromServer reads it.
    /// </summary>
    private int enemyIndex = 0;

    #region UNITY MONOBEHAVIOUR METHODS

    // Use this for initialization
    void Awake()
    {
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
            smartFox = SmartFoxConnection.Connection;
        else
        {
            // The user entered the scene through double-click or the Play button
            // Return to login scene and reconnect
            Application.LoadLevel("System_Login");
            return;
        }

        // Register callback for data response
        smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);

        // Register callback for room joining response
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);

        // Register callback for disconnection
        smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);

        running = true;
    }

    void Start()
    {
        // Fetched before the connection check; the list reply handler calls into it.
        showInfoScript = gameObject.GetComponent<ShowInformation>();
        // Awake found no connection and goes back to login.
        if (smartFox == null)
            return;
        RequestFightRankDataFromServer();
    }

    void FixedUpdate()
    {
        if (running)
            smartFox.ProcessEvents();
    }

    #endregion

    #region SmartFox event listeners
    private void OnExtensionResponse(BaseEvent evt)
    {
        cmd = (string)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];

        if (cmd == "fightData")
        {
            RequestFightRankDataBackServer(obj);
        }
        else if (cmd == "fight")
        {
            RequestFightRankBackServer(obj);
        }
    }
    #endregion

    #region Private Methods
    private void RequestFightRankDataFromServer()
    {
        ISFSObject sendData = new SFSObject();
        // The list request carries no fields, unlike the paged rank requests.
        smartFox.Send(new ExtensionRequest("fightData", sendData, smartFox.LastJoinedRoom, false));
    }

    private void RequestFightRankFromServer()
    {
        ISFSObject sendData = new SFSObject();
        // OnButtonPress has already checked enemyIndex against RandomData.Count, so this read
        // stays in range.
        int enemyUserId = UserData.RandomData.GetSFSObject(enemyIndex).GetInt("uId");
        // A uId of 0 sends nothing, and hides the wait box that OnButtonPress showed.
        if (enemyUserId == 0)
        {
            netMessageBox.SetActiveRecursively(false);
            return;
        }
        sendData.PutInt("id", enemyUserId);
        sendData.PutInt("buildingId", constructionId);
        smartFox.Send(new ExtensionRequest("fight", sendData, smartFox.LastJoinedRoom,false));
    }

    private void RequestFightRankDataBackServer(ISFSObject obj)
    {
        // Both arrays are replaced whole by each list reply.
        UserData.RandomData = obj.GetSFSArray("data");
        UserData.RandomNameData = obj.GetSFSArray("fightUname");
        showInfoScript.ShowRandomDataInfo();
    }

    private void RequestFightRankBackServer(ISFSObject obj)
    {
        // Here the animation arrays come straight from the reply's own keys.
        UserData.PlayerAniArray = obj.GetSFSArray("playerAniArray");
        UserData.EnemyAniArray = obj.GetSFSArray("enemyAniArray");
        UserData.BaseEnemyDataArray = obj.GetSFSArray("audienceAniArray");
        UserData.Reward = obj.GetSFSObject("reward");
        UserData.TotalHp = obj.GetInt("totalHp");
        UserData.PlayerTotalHurt = obj.GetInt("playerTotalHurt");
        UserData.EnemyTotalHurt = obj.GetInt("enemyTotalHurt");

        // Hiding the wait box frees the fight and load-scene buttons again before Level_Fight is
        // added.
        netMessageBox.SetActiveRecursively(false);
        Application.LoadLevelAdditive("Level_Fight");
    }

    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonFight:
                // A fight is already pending, so the press is dropped.
                if(netMessageBox.active) return;
                enemyIndex = buttonObj.GetComponent<ActorIndex>().Index;
                // An index at or past the end means the slot has no candidate: with 3 entries,
                // index 3 shows message 32 with the RotatActor animation and sends nothing.
                if (enemyIndex >= UserData.RandomData.Count) {
                    messageBox.SetActiveRecursively(true);
                    messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(32));
                    messageBox.GetComponent<RotatActor>().StartAni(true);
                    return;
                } 
                // The wait box goes up before the send and blocks repeat presses until the reply
                // arrives or a uId of 0 hides it.
                netMessageBox.SetActiveRecursively(true);
                RequestFightRankFromServer();
                break;

            case Button.ButtonActions.ButtonLeave:
                LeaveRoom();
                break;

            case Button.ButtonActions.ButtonLoadScene:
                if (netMessageBox.active) return;
                // The selected construction and the new-scene flag are reset before the join is
                // asked for.
                UserData.SelectedConstruction = 0;
                UserData.NewSceneFlag = false;
                JoinRoomRequest();
                break;
        }

    }

    private void JoinRoomRequest()
    {
        // Reads the room from the pressed button, whereas LeaveRoom reads it from this object.
        RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;

        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
            return;
        }
        else
        {
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
            return;
        }
    }

    public void LeaveRoom()
    {
        // Uses this object's RoomEnum; when called from a press, buttonObj is still set, so OnJoin
        // forwards that button's action.
        RoomEnum.Room roomName = gameObject.GetComponent<RoomEnum>().room;

        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
            return;
        }
        else
        {
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
            return;
        }
    }
    #endregion

    #region SmartFoxServer event listeners
    private void OnJoin(BaseEvent evt)
    {
        // Only joins started by a press here are forwarded; buttonObj is cleared after.
        if (buttonObj)
        {
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }
    #endregion

    private void UnregisterSFSSceneCallbacks()
    {
        // Removes every listener on the shared connection, including those other components added.
        smartFox.RemoveAllEventListeners();
    }

    // Event triggered when the connection to the server is lost (ie network failure)
    private void OnConnectionLost(BaseEvent evt)
    {
        // Remove SFS2X listeners
        UnregisterSFSSceneCallbacks();

        // Return to login scene
        Application.LoadLevel("System_Login");

        // Show error message
        UserData.ConnectionLostFlag = true;
    }

    void OnApplicationQuit()
    {
        UnregisterSFSSceneCallbacks();
        // Listeners go before the disconnect, so no handler here runs for it.
        smartFox.Disconnect();
    }

    private void ShowAndHideChildren(bool isShow)
    {
        for (int i = 0; i < gameObject.transform.root.gameObject.transform.childCount; i++)
        {
            // Children tagged "NetWork" keep their state; all other root children are toggled.
            if (gameObject.transform.root.transform.GetChild(i).gameObject.tag == "NetWork")
                continue;
            gameObject.transform.root.transform.GetChild(i).gameObject.SetActiveRecursively(isShow);
        }
    }
}
