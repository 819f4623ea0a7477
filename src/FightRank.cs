/*
 * Runs a fight-ranking screen over the shared SmartFox connection, sending constructionId with
 * each fight and using netMessageBox to hold off input while a fight is pending. Start asks for
 * page 0 of the fight list; the reply goes to UserData.FightArray and the RankingBar draws id,
 * level and winning columns. A fight press turns page and row into an entry id, maps it to the
 * owner's uId and sends "fight"; the reply fills UserData's fight arrays and totals and adds
 * Level_Fight. Room buttons send a join request, and OnJoin drops the listeners before handing the
 * button's action on.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

[RequireComponent(typeof(ButtonNetWork))]
public class FightRank : MonoBehaviour
{
	public GameObject messageBox;
    /// <summary>
    /// Works as a busy flag: while active, fight, leave and paging presses return at once.
    /// </summary>
    public GameObject netMessageBox;
	/// <summary>
	/// Sent as "buildingId" with each fight request.
	/// </summary>
	public int constructionId;

    /// <summary>
    /// Gates FixedUpdate so ProcessEvents runs only after Awake found a connection.
    /// </summary>
    private bool running; 

    private ISFSObject obj;
    private string cmd;

    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    /// <summary>
    /// uId of the opponent from the latest fight press; 0 and the user's own id are rejected.
    /// </summary>
    private int targetId;

    #region UNITY MONOBEHAVIOUR METHODS

    // Use this for initialization
    void Awake()
    {
        // Keeps the game updating while unfocused, so server events go on being pumped.
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
            smartFox = SmartFoxConnection.Connection;
        else
        {
            // The user entered the scene through double-click or the Play button
            // Return to login scene and reconnect
            Application.LoadLevel("System_Login");
            // Returns before any listener is registered, leaving running false.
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
        // The first page is 0; the answer comes back under "fightData".
        RequestFightRankDataFromServer(0);
	}

    void FixedUpdate()
    {
        // Listeners registered in Awake are called from here, at FixedUpdate's pace.
        if (running)
            smartFox.ProcessEvents();
    }

    #endregion

    #region SmartFox event listeners
    private void OnExtensionResponse(BaseEvent evt)
    {
        // The command name picks the handler; other commands are ignored.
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
    private void RequestFightRankDataFromServer(int page)
    {
        ISFSObject sendData = new SFSObject();
        // The page number is the only field of the list request.
        sendData.PutInt("page", page);
        smartFox.Send(new ExtensionRequest("fightData", sendData, smartFox.LastJoinedRoom,false));
    }

    private void RequestFightRankDataBackServer(ISFSObject obj)
    {
        // UserDataComplete is false while FightArray is being replaced and true afterwards.
        UserData.UserDataComplete = false;
        UserData.FightArray = obj.GetSFSArray("data");
        UserData.UserDataComplete = true;
        // Paging is redrawn from the new array before the rows.
        gameObject.GetComponent<RankingBar>().DrawPage();
        RefreshInfo();
    }

    private void RequestFightRankFromServer(int enemyId)
    {
        ISFSObject sendData = new SFSObject();
        sendData.PutInt("enemyId", enemyId);
		// The building id goes with the opponent's uId.
		sendData.PutInt("buildingId", constructionId);
        smartFox.Send(new ExtensionRequest("fight", sendData, smartFox.LastJoinedRoom,false));
    }

    private void RequestFightRankBackServer(ISFSObject obj)
    {
		// Animation arrays and totals are copied from the reply's keys into UserData for
		// Level_Fight.
		UserData.PlayerAniArray = obj.GetSFSArray("playerAniArray");
		UserData.EnemyAniArray = obj.GetSFSArray("enemyAniArray");
		UserData.BaseEnemyDataArray = obj.GetSFSArray("audienceAniArray");
		UserData.Reward = obj.GetSFSObject("reward");
		UserData.TotalHp = obj.GetInt("totalHp");
		UserData.PlayerTotalHurt = obj.GetInt("playerTotalHurt");
		UserData.EnemyTotalHurt = obj.GetInt("enemyTotalHurt");
		
		// Hiding the wait box frees the guarded buttons before Level_Fight is added.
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
                if (netMessageBox.active) return;
                // Absolute entry number: page 2 with 10 records per page and row 3 gives 2 * 10 +
                // 3 = 23, which FindEnemyId matches against each entry's "id".
                int index = GetComponent<RankingBar>().GetCurrentPage() * GetComponent<RankingBar>().GetRecordCount() + buttonObj.GetComponent<RankingBarIndex>().GetIndex();
                // SetTargetId gets the uId kept from the previous press, because targetId is
                // reassigned only on the next line.
                gameObject.GetComponent<RankingBar>().SetTargetId(targetId);

                targetId = FindEnemyId(index);
                // 0 shows message 32, the user's own uId shows message 33, and any other uId shows
                // the wait box and sends the request.
                if (targetId == 0)
                {
                    // The text is set before the box is activated, and the RotatActor animation
                    // starts afterwards.
                    messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(32));
                    messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<RotatActor>().StartAni(true);
                }
                else if (targetId == UserData.UserId)
                {
                    messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(33));
                    messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<RotatActor>().StartAni(true);
                }
                else
                {
                    netMessageBox.SetActiveRecursively(true);
                    RequestFightRankFromServer(targetId);
                }
                break;

            case Button.ButtonActions.ButtonLeave:
                // Leaving and paging are refused while a fight is pending; the load-scene case has
                // no such check.
                if (netMessageBox.active) return;
                LeaveRoom();
                break;

            case Button.ButtonActions.ButtonPageUp:
                if (netMessageBox.active) return;
                int page = gameObject.GetComponent<RankingBar>().GetCurrentPage();
                // Page stays at 0 or more: page 3 becomes 2, page 0 stays 0. Paging redraws
                // locally and sends nothing.
                gameObject.GetComponent<RankingBar>().SetCurrentPage(page == 0 ? page : page - 1);
                RefreshInfo();
                break;

            case Button.ButtonActions.ButtonPageDown:
                if (netMessageBox.active) return;
                int page2 = gameObject.GetComponent<RankingBar>().GetCurrentPage();
                // Page stays below GetTotalPage(): with 5 pages, page 4 stays 4 and page 2 moves
                // to 3.
                gameObject.GetComponent<RankingBar>().SetCurrentPage(page2 == gameObject.GetComponent<RankingBar>().GetTotalPage() - 1 ? page2 : page2 + 1);
                RefreshInfo();
                break;

			case Button.ButtonActions.ButtonLoadScene:
                // The selected construction and the new-scene flag are reset before the join is
                // asked for.
                UserData.SelectedConstruction = 0;
				UserData.NewSceneFlag = false;
				
				JoinRoomRequest();
				break;
        }

    }

    private void RefreshInfo()
    {
        // Columns for id, level and winning are drawn for the current page.
        List<int> select = new List<int>();
        select.Add(RankingBar.ID);
        select.Add(RankingBar.ULEVEL);
        select.Add(RankingBar.UWINNING);
        gameObject.GetComponent<RankingBar>().DrawRanking(select);
    }

    private int FindEnemyId(int targetId)
    {
        // Linear search: the first entry whose "id" equals the argument gives its "uId"; 0 comes
        // back when none match.
        for (int i = 0; i < UserData.FightArray.Count; i++)
        {
            if (UserData.FightArray.GetSFSObject(i).GetInt("id") == targetId)
                return UserData.FightArray.GetSFSObject(i).GetInt("uId");
        }
        return 0;
    }

    private int FindUserRank()
    {
        // Rank is position in FightArray plus one, so index 0 is rank 1; 0 means the user is
        // absent.
        for (int i = 0; i < UserData.FightArray.Count; i++)
        {
            if (UserData.FightArray.GetSFSObject(i).GetInt("uId") == UserData.UserId)
                return i + 1;
        }
        return 0;
    }

    private void ChangeAct()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            // Each direct child is expected to carry a PlayAnimation, since the result of
            // GetComponent is used without a check.
            gameObject.transform.GetChild(i).gameObject.GetComponent<PlayAnimation>().ChangeAct(23);
        }
    }
	
	private void JoinRoomRequest()
    {
        // Reads the room from the pressed button; if it is already the current room only a log
        // line is written.
        RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;

        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
            return;
        }
        else
        {
            // The third argument leaves the current room while joining the new one; OnJoin
            // finishes the step.
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
            return;
        }
    }

    private void LeaveRoom()
    {
        // Same steps as JoinRoomRequest, again reading the pressed button's RoomEnum.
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
    #endregion

    #region SmartFoxServer event listeners
    private void OnJoin(BaseEvent evt)
    {
        // Only joins started by a press here are forwarded; buttonObj is cleared afterwards.
        if (buttonObj)
        {
            // Listeners are removed first so this screen's handlers get no events once the
            // button's action runs.
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }
    #endregion

    private void UnregisterSFSSceneCallbacks()
    {
        // Removes every listener on the shared connection, not only this component's.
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
            // Each child of the transform root is toggled, including this object when it sits
            // under that root.
            gameObject.transform.root.transform.GetChild(i).gameObject.SetActiveRecursively(isShow);
        }
    }
}
