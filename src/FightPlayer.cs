/*
 * Drives a player ranking screen over the shared SmartFox connection. Start asks the server
 * extension for the fight list, stores the reply in the static UserData, and has the RankingBar on
 * the same object draw it. Button presses arrive at OnButtonPress, which sends a fight request for
 * the selected entry, pages the list locally, or asks to join another room. Replies reach
 * OnExtensionResponse only while FixedUpdate pumps ProcessEvents. A fight reply fills UserData
 * with both sides' combat data, hides the root's children and adds Level_Fight on top; a room join
 * hands the pressed button's action to its ButtonNetWorkFunction after dropping the listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

[RequireComponent(typeof(ButtonNetWork))]
public class FightPlayer : MonoBehaviour
{
	public GameObject messageBox;

    /// <summary>
    /// Gates FixedUpdate: it stays false when Awake goes back to login, so ProcessEvents is not
    /// called on a null connection.
    /// </summary>
    private bool running; 

    /// <summary>
    /// Payload and command name of the latest extension reply, overwritten by each response.
    /// </summary>
    private ISFSObject obj;
    private string cmd;

    private SmartFox smartFox;
    /// <summary>
    /// Set on each press and cleared by OnJoin; while non-null it marks a room join as one this
    /// component asked for.
    /// </summary>
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    private int targetId;

    #region UNITY MONOBEHAVIOUR METHODS

    // Use this for initialization
    void Awake()
    {
        // Keeps the game updating while unfocused, so FixedUpdate goes on pumping server events.
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
            smartFox = SmartFoxConnection.Connection;
        else
        {
            // The user entered the scene through double-click or the Play button
            // Return to login scene and reconnect
            Application.LoadLevel("System_Login");
            // Returns before any listener is registered, leaving smartFox null and running false;
            // Start and FixedUpdate rely on both.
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
        // Awake found no connection and goes back to login.
        if (smartFox == null)
            return;
        // Page 0 is asked for first; the answer comes back under the command "fightData".
        RequestFightRankDataFromServer(0);
	}

    void FixedUpdate()
    {
        // Listeners registered in Awake are called from here, so replies are handled on the main
        // thread at FixedUpdate's pace.
        if (running)
            smartFox.ProcessEvents();
    }

    #endregion

    #region SmartFox event listeners
    private void OnExtensionResponse(BaseEvent evt)
    {
        // The command name picks the handler; replies with any other command are ignored.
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
        sendData.PutInt("page", page);
        // Goes to the extension in the last joined room; the reply is handled by
        // RequestFightRankDataBackServer.
        smartFox.Send(new ExtensionRequest("fightData", sendData, smartFox.LastJoinedRoom, true));
    }

    private void RequestFightRankDataBackServer(ISFSObject obj)
    {
        // UserDataComplete is false while FightArray is being replaced and true once the new array
        // is in place.
        UserData.UserDataComplete = false;
        UserData.FightArray = obj.GetSFSArray("data");
        UserData.UserDataComplete = true;
        // Paging is redrawn from the new array, then the rows, then the player's own rank, which
        // FindUserRank gives as a 1-based position or 0 when absent.
        gameObject.GetComponent<RankingBar>().DrawPage();
        RefreshInfo();
        gameObject.GetComponent<RankingBar>().SetPlayerRankText(FindUserRank());
    }

    private void RequestFightRankFromServer(int enemyId)
    {
        ISFSObject sendData = new SFSObject();
        // enemyId is the uId that FindEnemyId found for the selected entry.
        sendData.PutInt("enemyId", enemyId);
        smartFox.Send(new ExtensionRequest("fight", sendData, smartFox.LastJoinedRoom, true));
    }

    private void RequestFightRankBackServer(ISFSObject obj)
    {
        UserData.UserDataComplete = false;

        bool fightWin = obj.GetBool("fightResult");
        UserData.EnemyHeroCombatArray = obj.GetSFSArray("enemyCombat");
        UserData.PlayerHeroCombatArray = obj.GetSFSArray("playerCombat");
        UserData.EnemySkillArray = obj.GetSFSArray("EnemySkills");
        // The whole reply is kept in FightInfo besides the fields copied out above.
        UserData.FightInfo = obj;
        // The show of Level_Fight runs on the duel's own heroes and hurts.
        UserData.PlayerAniArray = UserData.PlayerHeroCombatArray;
        UserData.EnemyAniArray = UserData.EnemyHeroCombatArray;
        UserData.BaseEnemyDataArray = obj.GetSFSArray("audienceAniArray");
        UserData.Reward = obj.GetSFSObject("reward");
        UserData.TotalHp = obj.GetInt("totalHp");
        UserData.PlayerTotalHurt = obj.GetInt("playerTotalHurt");
        UserData.EnemyTotalHurt = obj.GetInt("enemyTotalHurt");

        // All of the root's children are hidden before Level_Fight is added, and the ranking
        // selection is reset to 0.
        ShowAndHideChildren(false);
        gameObject.GetComponent<RankingBar>().SetTargetId(0);
        Application.LoadLevelAdditive("Level_Fight");
    }

    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonFight:
                // A fight needs at least one hero; with none, message 31 is shown and no request
                // is sent.
                if (UserData.UserHeroDataArray.Count == 0)
                {
                    messageBox.SetActiveRecursively(true);
                    messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(31));
                    return;
                }
                // RankingBar's target is an entry's "id"; FindEnemyId turns it into that entry's
                // uId, with 0 meaning no match.
                targetId = FindEnemyId(gameObject.GetComponent<RankingBar>().GetTargetId());
                // 0 shows message 32, the user's own uId shows message 33, and any other uId sends
                // the fight request.
                if (targetId == 0)
                {
                    messageBox.SetActiveRecursively(true);
                    messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(32));
                }
                else if (targetId == UserData.UserId)
                {
                    messageBox.SetActiveRecursively(true);
                    messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(33));
                }
                else
                    RequestFightRankFromServer(targetId);
                break;

            case Button.ButtonActions.ButtonLeave:
                LeaveRoom();
                break;

            case Button.ButtonActions.ButtonPageUp:
                // Page stays at 0 or more: page 3 becomes 2, page 0 stays 0. Paging only redraws
                // locally and sends nothing.
                ChangeAct();
                int page = gameObject.GetComponent<RankingBar>().GetCurrentPage();
                gameObject.GetComponent<RankingBar>().SetCurrentPage(page == 0 ? page : page - 1);
                RefreshInfo();
                break;

            case Button.ButtonActions.ButtonPageDown:
                ChangeAct();
                int page2 = gameObject.GetComponent<RankingBar>().GetCurrentPage();
                // With 5 pages the last index is 4, so page 4 stays 4 while page 2 moves to 3.
                gameObject.GetComponent<RankingBar>().SetCurrentPage(page2 == gameObject.GetComponent<RankingBar>().GetTotalPage() - 1 ? page2 : page2 + 1);
                RefreshInfo();
                break;

        }

    }

    /// <summary>
    /// Columns for id, name, level, money and hero count are drawn for the current page.
    /// </summary>
    private void RefreshInfo()
    {
        List<int> select = new List<int>();
        select.Add(RankingBar.ID);
        select.Add(RankingBar.UNAME);
        select.Add(RankingBar.ULEVEL);
        select.Add(RankingBar.MONEY);
        select.Add(RankingBar.HERO_NUM);
        gameObject.GetComponent<RankingBar>().DrawRanking(select);
    }

    /// <summary>
    /// Linear search over FightArray; the first entry whose "id" matches gives its "uId", and 0
    /// comes back when none match.
    /// </summary>
    private int FindEnemyId(int targetId)
    {
        for (int i = 0; i < UserData.FightArray.Count; i++)
        {
            if (UserData.FightArray.GetSFSObject(i).GetInt("id") == targetId)
                return UserData.FightArray.GetSFSObject(i).GetInt("uId");
        }
        return 0;
    }

    /// <summary>
    /// Rank is the entry's position in FightArray plus one, so the array's order is the ranking;
    /// e.g. index 4 gives rank 5.
    /// </summary>
    private int FindUserRank()
    {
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

    private void LeaveRoom()
    {
        // The target room comes from the pressed button's RoomEnum; if it is already the current
        // room only a log line is written.
        RoomEnum.Room roomName = buttonObj.GetComponent<RoomEnum>().room;

        if (smartFox.LastJoinedRoom.Name == roomName.ToString())
        {
            Debug.Log("You are already in this room!");
            return;
        }
        else
        {
            // The third argument makes the server leave the current room while joining the new
            // one; OnJoin finishes the step.
            smartFox.Send(new JoinRoomRequest(roomName.ToString(), null, smartFox.LastJoinedRoom.Id));
            return;
        }
    }
    #endregion

    #region SmartFoxServer event listeners
    private void OnJoin(BaseEvent evt)
    {
        // Joins not started by a press here find buttonObj null and are ignored.
        if (buttonObj)
        {
            // Listeners are removed first so this screen's handlers get no further events once the
            // button's action runs.
            UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonAction);
            buttonObj = null;
        }
    }
    #endregion

    private void UnregisterSFSSceneCallbacks()
    {
        // Removes every listener on the shared connection, not only the ones this component added.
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
        // Listeners go before the disconnect, so no handler here runs for the disconnection.
        smartFox.Disconnect();
    }

    private void ShowAndHideChildren(bool isShow)
    {
        // Children of the transform root are toggled, which covers this object too when it sits
        // under that root.
        for (int i = 0; i < gameObject.transform.root.gameObject.transform.childCount; i++)
        {
            gameObject.transform.root.transform.GetChild(i).gameObject.SetActiveRecursively(isShow);
        }
    }
}
