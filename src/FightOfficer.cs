/*
 * Runs the ranking screen where the player picks a listed rival and fights them through the
 * server. Start asks for page 0 of the ranking, and the fightData reply is stored in
 * UserData.FightArray and drawn by RankingBar, which keeps the current page and the selected row.
 * A fight press checks for heroes, maps the selected row to the rival's user id and sends a fight
 * request. The fight reply loads the combat arrays and totals into UserData, hides the root's
 * children and adds Level_Fight on top. Page presses only move RankingBar's page over the stored
 * array and do not ask the server again.
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

[RequireComponent(typeof(ButtonNetWork))]

public class FightOfficer : MonoBehaviour
{
	public GameObject messageBox;
	private bool running;
	private ISFSObject obj;
	private string cmd;
	
	private SmartFox smartFox;
	
	private GameObject buttonObj;
	
	private Button.ButtonActions buttonAction;
	
	/// <summary>
	/// User id of the chosen rival; it is 0 when the selected row maps to no entry.
	/// </summary>
	private int targetId;
	
	void Awake()
	{
		Application.runInBackground = true;
		
		if (SmartFoxConnection.IsInitialized)
		{
			smartFox = SmartFoxConnection.Connection;
		}
		else
		{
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
		// Awake found no connection and goes back to login.
		if (smartFox == null)
			return;
		// Only page 0 is ever requested; paging below works over the array this reply returns.
		RequestFightRankDataFromServer(0);
	}
	
	// Processes pending SmartFox events every fixed frame
	void FixedUpdate ()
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
		
		if (cmd == "fightData")
		{
			RequestFightRankDataBackServer(obj);
		}
		else if (cmd == "fight")
		{
			RequestFightRankBackServer(obj);
		}
	}
	
	private void RequestFightRankDataFromServer(int page)
	{
		ISFSObject obj = new SFSObject();
		
		obj.PutInt("page", page);
		
		smartFox.Send(new ExtensionRequest("fightData", obj, smartFox.LastJoinedRoom, true));
	}
	
	private void RequestFightRankDataBackServer(ISFSObject obj)
	{	
		// UserDataComplete is false while FightArray is being replaced and true once it is set.
		UserData.UserDataComplete = false;

		UserData.FightArray = obj.GetSFSArray("data");

		UserData.UserDataComplete = true;
		
		gameObject.GetComponent<RankingBar>().DrawPage();
		
		RefreshInfo();
		
		// The rank shown is the player's 1-based position in the received array, or 0 if the
		// player is not in it.
		gameObject.GetComponent<RankingBar>().SetPlayerRankText(FindUserRank());
	}
	
	private void RequestFightRankFromServer(int enemyId)
	{
		ISFSObject obj = new SFSObject();
		
		obj.PutInt("enemyId", enemyId);
		
		smartFox.Send(new ExtensionRequest("fight", obj, smartFox.LastJoinedRoom, true));
	}
	
	private void RequestFightRankBackServer(ISFSObject obj)
	{
		UserData.UserDataComplete = false;

		bool fightResult = obj.GetBool("fightResult");
		
		// Enemy Hero Detail. Was an array need to saved.
		UserData.EnemyHeroCombatArray = obj.GetSFSArray("enemyCombat");
		// Player's Hero Detail. Was an array need to saved.
		UserData.PlayerHeroCombatArray = obj.GetSFSArray("playerCombat");
		// Enemy Skill Matrix.
		UserData.EnemySkillArray = obj.GetSFSArray("EnemySkills");
		// Need to get the boss state after a battle.
		UserData.FightInfo = obj;
		// The show of Level_Fight runs on the duel's own heroes and hurts.
		UserData.PlayerAniArray = UserData.PlayerHeroCombatArray;
		UserData.EnemyAniArray = UserData.EnemyHeroCombatArray;
		// The audience list is stored under BaseEnemyDataArray together with the reward and hurt
		// totals.
		UserData.BaseEnemyDataArray = obj.GetSFSArray("audienceAniArray");
		UserData.Reward = obj.GetSFSObject("reward");
		UserData.TotalHp = obj.GetInt("totalHp");
		UserData.PlayerTotalHurt = obj.GetInt("playerTotalHurt");
		UserData.EnemyTotalHurt = obj.GetInt("enemyTotalHurt");

		// Every child of the root is hidden before Level_Fight is added, because LoadLevelAdditive
		// keeps this scene loaded underneath.
		ShowAndHideChildren(false);

		// Set target to null.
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
			{
				// If user has no hero return
				if (UserData.UserHeroDataArray.Count == 0)
				{
					messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(31));
					return;
				}
				
				// GetTargetId gives the selected row's id and FindEnemyId turns it into that row's
				// uId; for example, row id 7 holding uId 1520 gives 1520, and no match gives 0.
				targetId = FindEnemyId(gameObject.GetComponent<RankingBar>().GetTargetId());
				
				// If there is no target then return because we have nothing to do with nothing.
				if (targetId == 0)
				{
					messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(32));
					return;
				}
				
				// if the target is ourselves then return
				if (targetId == UserData.UserId)
				{
					messageBox.SetActiveRecursively(true);
					messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(33));
					return;
				}
				
				// No busy box is shown for a fight; the reply leads straight to Level_Fight.
				RequestFightRankFromServer(targetId);
				
				break;	
			}
			
			case Button.ButtonActions.ButtonLeave:
			{
				LeaveRoom();
				
				break;	
			}
			
			case Button.ButtonActions.ButtonPageUp:
			{		
				ChangeAct();
					
				int currentPage = gameObject.GetComponent<RankingBar>().GetCurrentPage();
				
				// Page 0 stays at 0; any other page goes back by one, so 3 becomes 2.
				gameObject.GetComponent<RankingBar>().SetCurrentPage((currentPage == 0)?(currentPage):(currentPage - 1));
				
				RefreshInfo();
				
				break;	
			}
			
			case Button.ButtonActions.ButtonPageDown:
			{	
				ChangeAct();
				
				int currentPage = gameObject.GetComponent<RankingBar>().GetCurrentPage();
				
				// The last page, GetTotalPage() - 1, stays put; otherwise the page goes forward,
				// so with 5 pages page 4 stays 4 and page 1 becomes 2.
				gameObject.GetComponent<RankingBar>().SetCurrentPage((currentPage == (gameObject.GetComponent<RankingBar>().GetTotalPage() - 1))?(currentPage):(currentPage + 1));
				
				RefreshInfo();
				
				break;	
			}
		}
	}
	
	private void RefreshInfo()
	{
		// Column constants from RankingBar, passed to DrawRanking in this order.
		List<int> list = new List<int>();
		list.Add(RankingBar.ID);
		list.Add(RankingBar.HERO_NAME);
		list.Add(RankingBar.LEVEL);
		list.Add(RankingBar.HWINNING);
		list.Add(RankingBar.UNAME);
		
		gameObject.GetComponent<RankingBar>().DrawRanking(list);
	}
	
	private int FindEnemyId(int targetId)
	{
		// Searches the whole array in order, and the first row with a matching id wins.
		for (int i = 0; i < UserData.FightArray.Count; i++)
		{
			if (UserData.FightArray.GetSFSObject(i).GetInt("id") == targetId)
			{
				return UserData.FightArray.GetSFSObject(i).GetInt("uId");
			}
		}
		
		return 0;
	}
	
	private int FindUserRank()
	{
		for (int i = 0; i < UserData.FightArray.Count; i++)
		{
			if (UserData.FightArray.GetSFSObject(i).GetInt("uId") == UserData.UserId)
			{
				// Index 0 is rank 1, so a player found at index 2 gets rank 3.
				return (i + 1);
			}
		}
		
		return 0;
	}
	
	private void ChangeAct()
	{
		// Every direct child is expected to carry PlayAnimation, since GetComponent is called on
		// each without a check.
		for (int i = 0; i < gameObject.transform.childCount; i++)
		{
			gameObject.transform.GetChild(i).gameObject.GetComponent<PlayAnimation>().ChangeAct(23);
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
		// Acts only after a press stored buttonObj; that press's action goes to
		// ButtonNetWorkFunction once every listener is gone.
		if (buttonObj)
		{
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
		
		// The flag is set after LoadLevel, but Unity switches levels at the end of the frame, so
		// login sees it.
		Application.LoadLevel("System_Login");
		
		UserData.ConnectionLostFlag = true;
	}
	
	void OnApplicationQuit()
	{
		UnregisterSFSSceneCallbacks();
		smartFox.Disconnect();
	}
	
	private void ShowAndHideChildren(bool isShow)
	{
		// Walks the root object's direct children, so the whole hierarchy this object sits in is
		// hidden or shown, not only its own children.
		for (int i = 0; i < gameObject.transform.root.gameObject.transform.childCount; i++)
		{
			gameObject.transform.root.transform.GetChild(i).gameObject.SetActiveRecursively(isShow);
		}	
	}
}
