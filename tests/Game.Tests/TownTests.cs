// The town and the world map: the player's profile, the status bar, the layout, walking into sites, a fight map's
// enemy, the menu's ranking duels, online players, attacking one, the level-up push and purchase delivery, against
// the server stand-in.
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

public class TownTests : GameTest
{
	/// <summary>
	/// Every connection made by Other, in the order they were opened; Dispose disconnects them, and
	/// a test picks one by its index.
	/// </summary>
	private readonly List<SmartFox> others = new List<SmartFox>();

	private void EnterTown()
	{
		// Logs in, waits two seconds and requires the town scene before the test goes on.
		LogIn("hero2", "secret2");
		Do("wait 2");
		Assert.Equal("Base_Array_Town", Scene);
	}

	/// <summary>Another player logged in to the server stand-in on a connection of its own.</summary>
	private SmartFox Other(string user, string password)
	{
		SmartFox sfs = new SmartFox();
		others.Add(sfs);
		sfs.Connect("127.0.0.1", GameHost.Port);
		// Polls for up to about two seconds (400 times 5 ms) for the connection before logging in.
		for (int i = 0; i < 400 && !sfs.IsConnected; i++) Thread.Sleep(5);
		sfs.Send(new LoginRequest(user, password, GameConstant.GAMEZONE));
		// MySelf is only set once the login reply has been handled by ProcessEvents, so the loop
		// keeps handling events while it waits.
		for (int i = 0; i < 400 && sfs.MySelf == null; i++) { Thread.Sleep(5); sfs.ProcessEvents(); }
		return sfs;
	}

	private void NewPlayer(string user, string nick, int camp)
	{
		// Changes the player on the server under Server.Sync, the same lock the tests take around
		// other server-side changes.
		lock (Server.Sync)
		{
			GameServer.Player p = Server.AddPlayer(user, "secret9");
			p.IsName = 1; p.Nick = nick; p.Camp = camp; p.HeroId = 2;
		}
		// Logs the new player in on its own connection so that it is online in the town.
		Other(user, "secret9");
	}

	public override void Dispose()
	{
		// Closes the extra connections before the base class disposes the rest.
		foreach (SmartFox sfs in others) sfs.Disconnect();
		base.Dispose();
	}

	[Fact]
	public void ProfileFillsUserDataTheAvatarAndItsName()
	{
		EnterTown();
		// hero2 is user id 2 and starts in city 0.
		Assert.Equal(2, UserData.UserId);
		Assert.Equal(0, UserData.CityId);
		Assert.Equal(1, UserData.MainHero.GetInt("heroId"));
		Assert.Equal(2, UserData.UserHeroDataArray.Size());
		Assert.Equal("Zhao Yun", UserData.BaseHeroDataArray.GetSFSObject(0).GetUtfString("heroName"));
		Assert.Equal("A_Hero0.xani", GameHost.Find("AnimatWait").GetComponent<PlayAnimation>().GetAniFileName().name);
		Assert.Contains("label Name: Liu", Screen);
		Assert.DoesNotContain("Error", Log.ToString());
	}

	[Fact]
	public void StatusBarShowsLevelGoldSilverAndTheExperienceBar()
	{
		EnterTown();
		// The bar is rounded down: 40 of 300 is 13.3%.
		Assert.Contains("label Level: 3\n  label Gold: 800\n  label Silver: 3000\n  bar ExpBar: 13% full", Screen);   // 40 of 300
	}

	[Fact]
	public void WorldMapTownOpensThatCityWithItsLayout()
	{
		EnterTown();
		// The Rob site's position depends on the city: x is 72 in city 0 and -216 after moving to
		// city 2.
		Assert.Equal(new Vector3(72, 220, 2.2f), GameHost.Find("Rob").transform.localPosition);
		Do("click WorldMap", "wait 2");
		Assert.Equal("Level_WorldMap", Scene);
		Assert.Equal("A_Horse0.xani", GameHost.Find("AnimatWait").GetComponent<PlayAnimation>().GetAniFileName().name);
		Do("click Town2", "wait 2");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Equal(2, UserData.CityId);
		// The city change is stored on the server too, not only in UserData.
		Assert.Equal(2, Server.FindPlayer(2).CityId);
		Assert.Equal(new Vector3(-216, 220, 2.2f), GameHost.Find("Rob").transform.localPosition);
	}

	[Theory]
	[InlineData("Rob", "Base_Array_Rob", "SceneR", "GoBack")]
	[InlineData("Sacrifice", "Base_Mall_Sacrifice", "SacrificeR", "ButtonLeave")]
	public void WalkingIntoASiteEntersItAndItsBackButtonReturns(string site, string scene, string room, string back)
	{
		EnterTown();
		Do("click " + site, "wait 2");
		Assert.Equal(scene, Scene);
		// Each site joins its own room, which the test checks through the last joined room.
		Assert.Equal(room, SmartFoxConnection.Connection.LastJoinedRoom.Name);
		Do("click " + back, "wait 2");
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void WalkingIntoTheSiteOfTheRoomOneIsInLeavesTheMenusButtonsTheirOwnRoom()
	{
		EnterTown();
		Sfs2X.SmartFox sfs = SmartFoxConnection.Connection;
		// Joins RecruitR directly and leaves the current room, so the player is already in the
		// room that the Recruit site would join.
		sfs.Send(new JoinRoomRequest("RecruitR", null, sfs.LastJoinedRoom.Id));   // in the Recruit room, still in the town
		Do("wait 1", "click Recruit", "wait 2");
		// Walking into the site of the current room only logs the already-in-room message.
		Assert.Contains("You are already in this room!", Log.ToString());
		Do("click ButtonShop", "wait 2");
		Assert.Equal("Base_Shop", Scene);
		// The menu's shop button still works afterwards and joins its own room.
		Assert.Equal("ShopR", sfs.LastJoinedRoom.Name);
	}

	[Fact]
	public void WorldMapFightMapLeadsToItsEnemysGridFightAndBack()
	{
		EnterTown();
		Do("click WorldMap", "wait 2", "click Fight3", "wait 2");
		Assert.Equal("Base_Array_Fight3", Scene);
		Assert.Equal(3, UserData.FightId);
		Do("click enemys2", "wait 2");
		Assert.Equal("Scene_Fight", Scene);
		Assert.Equal("FightR", SmartFoxConnection.Connection.LastJoinedRoom.Name);
		// The folder comes from the fight map (Fight3) and the level from the enemy that was
		// clicked (enemys2).
		Assert.Equal(new[] { 3, 2 }, new[] { UserData.CurrentFolder, UserData.CurrentLevel });
		// Gives the fight time to end on its own before the win sprite is checked.
		Do("wait 15");
		Assert.Contains("sprite win: I_Battle", Screen);
		Do("click ButtonLeave", "wait 2");
		Assert.Equal("Base_Array_Fight3", Scene);
		Do("click WorldMap", "wait 2");
		Assert.Equal("Level_WorldMap", Scene);
	}

	[Theory]
	[InlineData("ButtonFightOfficer", "FightOR", "Base_Fight_Officer")]
	[InlineData("ButtonFightPlayer", "FightPR", "Base_Fight_Player")]
	public void MenuOpensARankingWhoseDuelIsFoughtAndItsLeaveReturns(string button, string room, string scene)
	{
		EnterTown();
		Do("click " + button, "wait 1");
		Assert.Equal(scene, Scene);
		Assert.Equal(room, SmartFoxConnection.Connection.LastJoinedRoom.Name);
		// Fights the first-ranked player, skips the fight and goes back to the ranking; the duel
		// is counted on the server.
		Do("click Rank1", "click ButtonFight", "click ButtonSkipFight", "wait 3", "click ButtonBackRanking");
		Assert.Equal(1, Server.FindPlayer(2).Fights);
		Do("click ButtonLeave", "wait 1");
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void OnlinePlayersSeeEachOtherInTheirCampColours()
	{
		// hero3 connects first and hero4 second, so others[0] is Cao and others[1] is Sun.
		Other("hero3", "secret3");
		NewPlayer("hero4", "Sun", 1);
		EnterTown();
		// Waits for the town to show the players who are online.
		Do("wait 7");
		// Cao and Sun come out in different colours; Sun, of camp 1, is green.
		Assert.Contains("label Name: CaoLv:2 (colour 1,0,0)\n  label ID: 3", Screen);
		Assert.Contains("label Name: SunLv:1 (colour 0,1,0)\n  label ID: 4", Screen);
	}

	[Theory]
	[InlineData(1, "CaoLv:2", "SunLv:1")]
	[InlineData(0, "SunLv:1", "CaoLv:2")]   // the one who stays is found at a later place of the list
	public void APlayerWhoLeavesIsTakenOffTheTownAndTheOthersStay(int leaves, string stays, string gone)
	{
		Other("hero3", "secret3");
		NewPlayer("hero4", "Sun", 1);
		EnterTown();
		Do("wait 7");
		// 1 disconnects Sun and 0 disconnects Cao, following the order the connections were opened
		// in.
		others[leaves].Disconnect();
		Do("wait 7");
		Assert.Contains("label Name: " + stays, Screen);
		Assert.DoesNotContain(gone, Screen);
		// Exactly one online player object is left under OnlineUsers.
		Assert.Single(GameObject.Find("OnlineUsers").GetComponentsInChildren<OnlineUserMove>());
	}

	[Theory]
	[InlineData(2, "Scene_Mission", "FightR", 4)]
	[InlineData(1, "Base_Array_Town", "SceneR", 0)]
	public void WalkingIntoAPlayerOfTheOtherCampAttacksIt(int camp, string scene, string room, int attackId)
	{
		Engine.RegisterScene("Scene_Mission", Scenes.Cameras);   // the fight itself would spend AttackId
		NewPlayer("hero4", "Sun", camp);
		EnterTown();
		// Waits for the other player to appear, then walks into it.
		Do("wait 7", "click OnlineUser(Clone)", "wait 3");
		Assert.Equal(scene, Scene);
		Assert.Equal(room, SmartFoxConnection.Connection.LastJoinedRoom.Name);
		// A camp 2 player is attacked and the attack target is its id 4; a camp 1 player is not
		// attacked, and AttackId stays 0.
		Assert.Equal(attackId, UserData.AttackId);
	}

	[Fact]
	public void WalkingPastAPlayerOfOnesCampIntoOneOfTheOtherAttacksTheOther()
	{
		Engine.RegisterScene("Scene_Mission", Scenes.Cameras);
		NewPlayer("hero4", "Sun", 1);
		Other("hero3", "secret3");
		EnterTown();
		Do("wait 7");
		// Finds which clone is Cao, the camp 2 player; the clone order is not fixed.
		int cao = GameHost.Find("OnlineUser(Clone)#0").GetComponent<OnlineUserMove>().camp == 2 ? 0 : 1;
		Vector3 from = GameHost.Find("Personer").transform.position;
		// Cao is placed 300 units to the right and Sun 150 units, so the walk to Cao passes Sun
		// first.
		GameHost.Find("OnlineUser(Clone)#" + cao).transform.position = from + new Vector3(300, 0, 0);
		GameHost.Find("OnlineUser(Clone)#" + (1 - cao)).transform.position = from + new Vector3(150, 0, 0);
		Do("click OnlineUser(Clone)#" + cao, "wait 3");
		Assert.Equal("Scene_Mission", Scene);
		// Only the player of the other camp is attacked: AttackId is Cao's id 3, not Sun's.
		Assert.Equal(3, UserData.AttackId);
	}

	/// <summary>A scene of the UI camera alone (a world unit a pixel, the origin at the screen's centre) and a map 2000 by 1200.</summary>
	private GameObject Map()
	{
		Engine.RegisterScene("Map", Scenes.Cameras);
		Engine.LoadScene("Map");
		GameObject map = new GameObject("Map");
		// The map object's scale sets its size in world units, 2000 by 1200.
		map.transform.localScale = new Vector3(2000, 1200, 1);
		return map;
	}

	[Theory]
	[InlineData(0.02f)]
	[InlineData(0.04f)]   // the press falls on a frame with no physics step
	public void DraggingTheMapWithinItsBordersMovesTheCameraByTheDrag(float fixedStep)
	{
		GameObject map = Map();
		MoveCamera camera = new GameObject("MapCamera").AddComponent<MoveCamera>();
		camera.map = map;
		Do("wait 0.1");
		// The physics step is changed only after the first wait, so the drag itself runs under the
		// step being tested.
		Time.fixedDeltaTime = fixedStep;
		// Presses at x 800, moves 100 pixels to the left, then releases.
		Engine.SetMouse(new Vector3(800, 320, 0), true);
		Do("wait 0.02");
		Engine.SetMouse(new Vector3(700, 320, 0), true);
		Do("wait 0.1");
		Engine.SetMouse(new Vector3(700, 320, 0), false);
		Do("wait 0.1");
		// The camera moves the opposite way to the drag, to x 10.
		Assert.InRange(Vector3.Distance(new Vector3(10, 0, 0), camera.transform.position), 0f, 0.001f);   // 100 a second, five frames
	}

	[Theory]
	[InlineData(0.02f)]
	[InlineData(0.04f)]   // the touch begins on a frame with no physics step
	public void OnAPhoneTheMapFollowsAFingerAndWaitsForOne(float fixedStep)
	{
		// Android makes the map move from touches instead of the mouse.
		Engine.Platform = RuntimePlatform.Android;
		GameObject map = Map();
		new GameObject("MapMove").AddComponent<SceenMove>().moveGameObject = map;
		Do("wait 0.1");
		Time.fixedDeltaTime = fixedStep;
		Engine.SetTouches(new Touch { position = new Vector2(300, 200), phase = TouchPhase.Began });
		Do("wait 0.02");
		// The finger moves by (40, 60) and the map has to move by the same amount.
		Engine.SetTouches(new Touch { position = new Vector2(340, 260), phase = TouchPhase.Moved });
		Do("wait 0.1");
		Assert.InRange(Vector3.Distance(new Vector3(40, 60, 0), map.transform.position), 0f, 0.001f);
		Assert.DoesNotContain("Error", Log.ToString());
	}

	[Theory]
	[InlineData(300, 4, 40, 400)]    // one level up, the rest carried over
	public void ExperienceOverTheLevelPushesTheLevelUp(int gained, int level, int experience, int next)
	{
		EnterTown();
		// 300 gained on top of 40 of 300 makes 340; the 300 needed for level 4 are spent and 40
		// are carried over, with 400 needed next.
		lock (Server.Sync) GameServer.Handlers.Town.GainExperience(Server.FindSession(2), gained);
		Do("wait 0.2");
		Assert.Equal(new[] { level, experience, next }, new[] { UserData.PlayerLevel, UserData.CurrentExp, UserData.NextLevelExp });
		// The pushed values change at once, but the status bar's level label only shows them after
		// this longer wait.
		Do("wait 6");
		Assert.Contains("label Level: " + level, Screen);
	}

	[Theory]
	[InlineData(false, false, 0, 800, "购买Gift礼包失败")]
	[InlineData(false, true, 0, 800, "购买角色Zhuge Liang失败")]
	[InlineData(true, false, 0, 900, "购买成功,100 gold")]
	[InlineData(true, true, 1, 800, "购买成功，获得武将Zhuge Liang")]
	public void PurchaseIsDeliveredOnlyWhenPaid(bool paid, bool hero, int heroesAdded, int gold, string message)
	{
		EnterTown();
		lock (Server.Sync)
			Server.FindPlayer(2).Purchases.Add(new Purchase { Name = "Gift", Show = "100 gold", Gold = 100, HeroId = hero ? 4 : 0, Paid = paid });
		// A pending billing number makes the client check the purchases; it is reset to 0 once the
		// purchase has been handled.
		PlayerPrefs.SetInt("billingNum", 1);
		Do("wait 2");
		Assert.Contains("label Text: " + message, Screen);
		Assert.Equal(0, UserData.BillingNum);
		// Gold starts at 800 and becomes 900 only for a paid gold purchase.
		Assert.Equal(gold, Server.FindPlayer(2).Gold);
		Assert.Equal(2 + heroesAdded, Server.FindPlayer(2).Heroes.Count);
	}
}
