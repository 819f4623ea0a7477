// The campaign (chapter and level select, the level show, progress) and the fights (world map, random, rank,
// duel), through the host's scenes against the server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	/// <summary>
	/// Returns component T from every active object the engine holds, in the engine's order.
	/// Inactive objects are skipped, so hidden panels and unloaded screens never count.
	/// </summary>
	private static T[] All<T>() where T : Component
	{
		return Engine.AllObjects().Where(o => o.activeInHierarchy && o.GetComponent<T>() != null).Select(o => o.GetComponent<T>()).ToArray();
	}

	/// <summary>
	/// Reads message n from the first active StaticMessage. It throws when none is active, so it is
	/// only called once a scene with one has loaded.
	/// </summary>
	private static string Msg(int n)
	{
		return All<StaticMessage>()[0].GetMessage(n);
	}

	private static string Text(string name)
	{
		// GameHost.Find is expected to find the object; a missing name fails the test with an
		// exception, not an assertion.
		return GameHost.Find(name).GetComponent<UILabel>().text;
	}

	private static string Sprite(string name)
	{
		// The sprite sits on the child named Background. In these tests a "u" prefix marks the
		// entry the player may open.
		return GameHost.Find(name).transform.FindChild("Background").GetComponent<UISprite>().spriteName;
	}

	/// <summary>Logs in and opens a screen, with the player's heroes as the town's user_data_request leaves them.</summary>
	private void Open(string room, string scene, string user = "hero2", string password = "secret2")
	{
		// LogInTo goes straight from the login to the screen and skips the town, so the heroes
		// array the town's request would fill is set here from the server's own profile.
		LogInTo(user, password, room, scene);
		UserData.UserHeroDataArray = GameServer.Profile.UserHeroData(Server.FindPlayer(user));
	}

	[Fact]
	public void CampaignOpensOnlyUnlockedChaptersAndLevels()
	{
		Open("CityR", "Base_Array_City");
		// A fresh hero2 has only chapter 0 open. Clicking the locked chapter 1 leaves the scene
		// unchanged.
		Assert.Equal(new[] { "uFolder0", "Folder1" }, new[] { Sprite("Folder0"), Sprite("Folder1") });
		Do("click Folder1");
		Assert.Equal("Base_Array_City", Scene);
		Do("click Folder0");
		Assert.Equal("Folder_0", Scene);
		Assert.Equal(new[] { "uLevel", "Level" }, new[] { Sprite("Level0"), Sprite("Level1") });
		// The current level pulses; the others keep their size.
		System.Collections.Generic.HashSet<Vector3> current = new System.Collections.Generic.HashSet<Vector3>(), next = new System.Collections.Generic.HashSet<Vector3>();
		// Four samples 0.1 s apart: the pulsing Level0 gives more than one distinct scale, the
		// still Level1 exactly one.
		for (int i = 0; i < 4; i++)
		{
			Do("wait 0.1");
			current.Add(GameHost.Find("Level0").transform.localScale);
			next.Add(GameHost.Find("Level1").transform.localScale);
		}
		Assert.True(current.Count > 1);
		Assert.Single(next);
		// Level1 is locked, so no show object may appear.
		Do("click Level1");
		Assert.Null(GameHost.Find("Show"));
	}

	[Fact]
	public void WonLevelShowOpensTheNextLevelForTheNextLogin()
	{
		Open("CityR", "Base_Array_City");
		// The show is skipped, then given 6 s to end.
		Do("click Folder0", "click Level0", "click ButtonSkipFight", "wait 6");
		// Act 4 on every actor is what the win test ties to a won show.
		Assert.All(All<BaseActor>().Select(a => a.GetComponent<PlayAnimation>().GetAct()), act => Assert.Equal(4, act));
		Assert.StartsWith(Msg(105) + Msg(60) + "10\n" + Msg(61) + "5\n", Text("Label"));
		Do("click ButtonResult", "wait 1");
		Assert.Equal("Folder_0", Scene);
		Assert.Equal("uLevel", Sprite("Level1"));
		// Disconnecting, clearing prefs and reloading the title stand for a new login, so the
		// unlocked level must come back from the server, not from local state.
		SmartFoxConnection.Connection.Disconnect();
		PlayerPrefs.DeleteAll();
		Engine.LoadScene("System_Title");
		Open("CityR", "Base_Array_City");
		Do("click Folder0");
		Assert.Equal(new[] { 0, 1 }, new[] { UserData.Folder, UserData.Level });
		Assert.Equal(1, Server.FindPlayer("hero2").FolderLevel);
	}

	[Fact]
	public void LevelShowsPayWhatTheyShowOpenOnceAndMoveProgressOnlyFromTheFrontier()
	{
		GameServer.Player hero2 = Server.FindPlayer("hero2");
		int[] before = { hero2.Experience, hero2.Gold, hero2.Silver };
		Open("CityR", "Base_Array_City");
		Do("click Folder0");
		// A win at the frontier, a loss at the next level (it pays nothing), then a won replay of the first.
		foreach (int played in new[] { 0, 1, 0 })
		{
			bool won = played == 0;
			Do("click Level" + played, "click ButtonSkipFight", "wait 6");
			// Exactly one Level_Fight shows that the previous show's objects were gone before the
			// next one opened.
			Assert.Single(All<Level_Fight>());
			Assert.Equal(won, All<BaseActor>()[0].GetComponent<PlayAnimation>().GetAct() == 4);
			Assert.Equal(won ? Msg(105) + Msg(60) + "10\n" + Msg(61) + "5\n" + Msg(62) + "20\n" : Msg(106) + Msg(60) + "0\n" + Msg(61) + "0\n" + Msg(62) + "0\n", Text("Label"));
			Do("click ButtonResult", "wait 1");
			Assert.Equal("Folder_0", Scene);
		}
		Assert.DoesNotContain("Exception", Log.ToString());
		// The frontier moved once, from level 0 to 1, so Level2 must stay locked.
		Assert.Equal(new[] { 0, 1, 20, 10, 40 }, new[] { hero2.Folder, hero2.FolderLevel, hero2.Experience - before[0], hero2.Gold - before[1], hero2.Silver - before[2] });
		Assert.Equal("Level", Sprite("Level2"));
	}

	[Fact]
	public void LevelShowWhoseCounterStandsAtTheHurtWhenItEndsOpensTheResult()
	{
		Open("CityR", "Base_Array_City");
		Do("click Folder0", "click Level0");
		// The audience's reactions move the counter; here it stands at the hurt when the show is skipped.
		All<Level_Fight>()[0].CurrentHp = UserData.TotalHurt;
		Do("click ButtonSkipFight", "wait 6");
		Assert.StartsWith(Msg(105), Text("Label"));
	}

	[Fact]
	public void LevelOfAnEarlierChapterIsPlayedAndReportedAsThatChapter()
	{
		GameServer.Player hero2 = Server.FindPlayer("hero2");
		// Chapter 1 is the frontier, so chapter 0 is an earlier one. Doubling the heroes' levels
		// gives a total of 200 hp in the show.
		hero2.Folder = 1;
		foreach (GameServer.PlayerHero h in hero2.Heroes) h.CurrentLevel *= 2;
		int before = hero2.Experience;
		Open("CityR", "Base_Array_City");
		Do("click Folder0", "click Level1", "click ButtonSkipFight", "wait 6");
		Assert.Equal(200, UserData.TotalHp);
		Assert.StartsWith(Msg(105) + Msg(60) + "20\n", Text("Label"));
		Do("click ButtonResult", "wait 1");
		// The replay pays its 20 experience, but the progress stays at chapter 1, level 0.
		Assert.Equal(new[] { 1, 0, 20 }, new[] { hero2.Folder, hero2.FolderLevel, hero2.Experience - before });
	}

	[Theory]
	[InlineData(0, "Scene_Fight", "ButtonLeave")]         // a world-map enemy: its drop is shown
	[InlineData(3, "Scene_Mission", "ButtonLoadScene")]   // an online player of the other camp
	public void WorldMapFightReplaysAndShowsTheResult(int attackId, string scene, string exit)
	{
		// These statics are read when the fight scene loads, so they must be set before Open.
		// AttackId picks the opponent, and LoadedSceneName is where the exit button returns.
		UserData.FightId = 0;
		UserData.CurrentLevel = 0;
		UserData.AttackId = attackId;
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		Open("FightR", scene);
		Assert.Equal(3, All<Actor>().Length);
		Do("wait 1");
		// After 1 s, at least one floating value shows either damage (a leading "-") or message
		// 107.
		Assert.Contains(All<UpValue>(), v => v.GetComponent<UILabel>().text.StartsWith("-") || v.GetComponent<UILabel>().text == Msg(107));
		Do("wait 10");
		Assert.Equal("I_Battle10", GameHost.Find("win").GetComponent<UISprite>().spriteName);
		Assert.Equal(Msg(60) + "10\n" + Msg(61) + "5\n" + Msg(62) + "20\n" + (attackId == 0 ? Msg(124) + "\nIron Sword" : ""), Text("Text"));
		// The player ends with 3 items in both cases, so the Iron Sword shown for attackId 0 is
		// named by the result text alone.
		Assert.Equal(3, Server.FindPlayer("hero2").Items.Count);
		Do("click " + exit);
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void EnteringAWorldMapEnemyKeepsTheCampaignProgress()
	{
		// A minimal scene with a ChooseScene avatar and a clickable target under the enemys3
		// object.
		Engine.RegisterScene("Test_Enemies", () =>
		{
			Scenes.Cameras();
			Scenes.Obj("Avatar").AddComponent<ChooseScene>();
			Scenes.Obj("Target", Scenes.Obj("enemys3")).AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		});
		UserData.UserId = 2;
		UserData.Level = 5;
		Engine.LoadScene("Test_Enemies");
		Do("click Target");
		// The click sets CurrentLevel to 3 but leaves the campaign's Level at 5.
		Assert.Equal(new[] { 3, 5 }, new[] { UserData.CurrentLevel, UserData.Level });
	}

	[Fact]
	public void RandomFightShowsTheWinAndItsExperienceRaisesTheLevel()
	{
		GameServer.Player hero2 = Server.FindPlayer("hero2");
		// 10 experience short of the next level: the win's 20 crosses it, leaving 10 over at level
		// 4, and the main hero follows to level 4.
		hero2.Experience = GameServer.Handlers.Town.NextLevelExperience(3) - 10;
		Open("FightRR", "Base_Array_Fight");
		Assert.Equal(new[] { "Cao", "Sun Quan", "Yuan Shao" }, new[] { "Player0", "Player1", "Player2" }.Select(p => GameHost.Find(p).transform.FindChild("Label1").GetComponent<UILabel>().text));
		Do("click Button", "click ButtonSkipFight", "wait 3");
		Assert.Equal(82, All<CreateFightingHero>()[0].CurrentHp);
		Assert.Equal(Msg(103) + Msg(28) + "20", Text("Label"));
		Assert.Equal(new[] { 4, 10, 4 }, new[] { hero2.Level, hero2.Experience, hero2.Heroes.Single(h => h.MainHero == 1).CurrentLevel });
	}

	[Fact]
	public void RandomFightOnARowWithoutAPlayerSendsNothingAndLeavesTheOtherRowsFree()
	{
		Open("FightRR", "Base_Array_Fight");
		// A uId of 0 in the row's data marks the row as empty, so clicking it sends no request and
		// opens neither a message box nor a fight.
		UserData.RandomData.GetSFSObject(GameHost.Find("Button#0").GetComponent<ActorIndex>().Index).PutInt("uId", 0);
		Do("click Button#0");
		Assert.Null(GameHost.Find("NetMessageBox"));
		Assert.Empty(All<CreateFightingHero>());
		Do("click Button#1", "click ButtonSkipFight", "wait 3");
		Assert.Single(All<CreateFightingHero>());
	}

	[Fact]
	public void NewAccountsRandomFightEndsWithItsResult()
	{
		// The server's lock is held so its thread never sees a half-built account.
		lock (Server.Sync)
		{
			GameServer.Player p = Server.AddPlayer("newbie", "secret9");
			p.IsName = 1; p.Nick = "Newbie"; p.HeroId = 4;
			p.Heroes.Add(new GameServer.PlayerHero { HeroId = 4, MainHero = 1 });
		}
		Open("FightRR", "Base_Array_Fight", "newbie", "secret9");
		Assert.Equal("Ma Chao", GameHost.Find("Player0").transform.FindChild("Label1").GetComponent<UILabel>().text);
		Do("click Button", "click ButtonSkipFight", "wait 3");
		Assert.Equal(12, All<CreateFightingHero>()[0].CurrentHp);
		Assert.Equal(Msg(104) + Msg(28) + "2", Text("Label"));
	}

	[Fact]
	public void RankFightRefusesNobodyAndOneselfThenFightsTheChosenRankForSilver()
	{
		GameServer.Player hero2 = Server.FindPlayer("hero2");
		int[] before = { hero2.Silver, hero2.Experience };
		Open("FightRankR", "Base_Fight_Ranking");
		Assert.Equal(new[] { "2", "Lv.3", "0%" }, new[] { "Label0", "Label1", "Label2" }.Select(l => GameHost.Find("Rank2").transform.FindChild(l).GetComponent<UILabel>().text));
		// Rank2 is refused with message 33. On page 2 of 2, Rank3 is refused with message 32. Back
		// on page 1, Rank3 is the fight that is played.
		Do("click Rank2");
		Assert.Equal(Msg(33), Text("Text"));
		Do("click ButtonPageDown", "click Rank3");
		Assert.Equal("2/2", Text("Page"));
		Assert.Equal(Msg(32), Text("Text"));
		Do("click ButtonPageUp", "click Rank3", "click ButtonSkipFight", "wait 3");
		Assert.Equal(Msg(103) + Msg(27) + "40", Text("Label"));
		// A rank win pays 40 silver and no experience.
		Assert.Equal(new[] { 40, 0 }, new[] { hero2.Silver - before[0], hero2.Experience - before[1] });
		Do("click ButtonBackRanking");
		// Going back closes the show and shows the ranking list again.
		Assert.Null(GameHost.Find("PkShow"));
		Assert.True(GameHost.Find("Rank3").activeInHierarchy);
	}

	[Theory]
	[InlineData("FightOR", "Base_Fight_Officer")]
	[InlineData("FightPR", "Base_Fight_Player")]
	public void DuelShowRunsOnTheDuelsOwnData(string room, string scene)
	{
		Open(room, scene);
		Assert.Equal("2", Text("Rank"));
		Do("click Rank1", "click ButtonFight", "click ButtonSkipFight", "wait 3");
		// Two actors on each side.
		Assert.Equal(2 + 2, All<BaseActor>().Length);
		Assert.Equal(Msg(104) + "2", Text("Label"));
		Do("click ButtonBackRanking");
		Assert.True(GameHost.Find("Rank1").activeInHierarchy);
	}
}
