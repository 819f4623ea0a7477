// The village (Level_City) and a building's screen (Base_Building): menus, build, harvest, upgrade, class
// change, the buttons a building shows, the newcomer and the story tutorials.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class VillageTests : GameTest
{
	/// <summary>
	/// Looks the player up again at every use, so each read sees the server's current record.
	/// </summary>
	private GameServer.Player Hero2 { get { return Server.FindPlayer("hero2"); } }

	private void Village(string user = "hero2", string pass = "secret2")
	{
		// Logs in straight into the village scene and its SceneR room.
		LogInTo(user, pass, "SceneR", "Level_City");
	}

	private void Build(string building, int seconds)
	{
		// The wait has to cover the building time so that the building is done when the test goes
		// on.
		Do("click " + building, "click ButtonBuild", "wait " + seconds);
	}

	// Into the screen of a building owned from the start, through its menu.
	private void Enter(int id)
	{
		// The id picks the building's name, from 1 for Warehouse to 4 for MartialClub; index 0 is
		// never used, and an id above 4 throws.
		Do("click " + new[] { "", "Warehouse", "BambooForest", "Woods", "MartialClub" }[id], "click Info" + id, "click Enter" + id, "wait 1");
	}

	private string Text(string name)
	{
		// Takes the last active object with that name, so when several share the name the latest
		// one in AllObjects wins; null when there is none.
		GameObject o = Engine.AllObjects().LastOrDefault(x => x != null && x.name == name && x.activeInHierarchy);
		return o == null ? null : o.GetComponent<UILabel>().text;
	}

	private string MessageText(string box)
	{
		GameObject o = GameHost.Find(box);
		// Reads the label of the box's child named Text, or null when the box is not shown.
		return o == null ? null : o.transform.FindChild("Text").GetComponent<UILabel>().text;
	}

	[Fact]
	public void BuildingMenusOpenAndClose()
	{
		Village();
		Build("Warehouse", 6);
		Do("click Warehouse");
		Assert.NotNull(GameHost.Find("Info1"));
		// A tap elsewhere closes the building's menu.
		Do("tap");
		Assert.Null(GameHost.Find("Info1"));
		Do("click Warehouse", "click Info1");
		Assert.NotNull(GameHost.Find("Enter1"));
		// Only the menu of the building that was clicked is open.
		Assert.Null(GameHost.Find("Enter2"));
		// ButtonMenuOK closes the info panel with its enter button.
		Do("click ButtonMenuOK");
		Assert.Null(GameHost.Find("Enter1"));
	}

	[Fact]
	public void BuildingCostsResourcesAndSwapsTheButton()
	{
		Village();
		Do("click MartialClub");
		Assert.Equal("竹子200\n木头50\n玉石50\n时间:10秒", MessageText("BuildMessageBox"));
		Do("click ButtonBuild", "wait 1");
		// Resources go from 400, 400 and 150 down by 200, 50 and 50 to 200, 350 and 100, both in
		// UserData and on the server.
		Assert.Equal(new[] { 200, 350, 100 }, new[] { UserData.CurrentBamboo, UserData.CurrentWood, UserData.CurrentJade });
		Assert.Equal(new[] { 200, 350, 100 }, new[] { Hero2.Bamboo, Hero2.Wood, Hero2.Jade });
		Assert.Contains(Hero2.Buildings, b => b.BuildingId == 4);
		// While the building is being built, clicking it shows no info menu; after the ten seconds
		// it does.
		Assert.Null(GameHost.Find("Info4"));
		Do("wait 10");
		Do("click MartialClub");
		Assert.NotNull(GameHost.Find("Info4"));
	}

	[Fact]
	public void BuildingWithoutEnoughResourcesShowsTheMessage()
	{
		// 10 jade is less than the 50 the MartialClub needs.
		Hero2.Jade = 10;
		Village();
		Build("MartialClub", 1);
		Assert.Equal("费用不足。", MessageText("MessageBox"));
		// A failed build leaves every resource and the building list unchanged.
		Assert.Equal(new[] { 400, 400, 10 }, new[] { Hero2.Bamboo, Hero2.Wood, Hero2.Jade });
		Assert.Empty(Hero2.Buildings);
	}

	[Fact]
	public void ProductionIsHarvestedAndTheCountdownRestarts()
	{
		Village();
		Build("BambooForest", 6);
		ProductConstruction forest = GameHost.Find("BambooForest").GetComponent<ProductConstruction>();
		// Right after building, the production countdown is still above ten seconds.
		Assert.True(forest.Second > 10);
		Do("wait 21");
		// One harvest adds 50 to the 400 bamboo, on the server and in UserData alike.
		Assert.Equal(450, Hero2.Bamboo);
		Assert.Equal(450, UserData.CurrentBamboo);
		// After the harvest the flag is cleared and the countdown starts over.
		Assert.False(forest.Flag);
		Assert.True(forest.Second > 15);
	}

	[Fact]
	public void BuildingsStayBuiltAndProducingAcrossVisits()
	{
		LogIn("hero2", "secret2");
		Do("wait 1", "click ButtonVillage", "wait 1");
		Build("Warehouse", 6);
		Build("BambooForest", 6);
		Do("click ButtonBackTown", "wait 1");
		Assert.Equal("Base_Array_Town", Scene);
		// Production goes on during the visit to the town and is harvested after coming back.
		Do("click ButtonVillage", "wait 22");
		Assert.Equal(350, Hero2.Bamboo);
		Enter(1);
		Assert.Equal("Base_Building", Scene);
	}

	[Fact]
	public void UpgradeRaisesTheLevelForGoldAndSilver()
	{
		Hero2.Bamboo = 150;
		Village();
		Build("Warehouse", 6);
		Do("click Warehouse", "click Info1", "click Enter1");
		Assert.Equal("Base_Building", Scene);
		// The level label and the upgrade cost are read from the building screen before and after
		// the upgrade.
		Assert.Equal(new[] { "Lv.1", "300优惠券  500金币" }, new[] { Text("InfoLevel"), Text("InfoCost") });
		Do("click ButtonUpgrade");
		Assert.Equal("恭喜，等级提升了！", MessageText("MessageBox"));
		Assert.Equal(new[] { "Lv.2", "600优惠券  1000金币" }, new[] { Text("InfoLevel"), Text("InfoCost") });
		// Gold goes from 800 to 500 and silver from 3000 to 2500, the 300 and 500 shown as the
		// cost at level 1.
		Assert.Equal(new[] { 2, 500, 2500 }, new[] { Hero2.Buildings[0].BuildingLv, Hero2.Gold, Hero2.Silver });
		// The second panel: the stored constructionData; bamboo 50 left is too little (red), wood 350 is enough (green).
		Do("click ButtonUpdateInfo");
		Assert.StartsWith("仓库 Lv.2\n存放", Text("LabelDescribe"));
		Assert.StartsWith("当前\nLv.2\n", Text("LabelCurrent"));
		// Only the first two lines of the cost label are compared.
		Assert.Equal("升级消耗：\n竹子[ff0000]129  [ffffff]木头[99ff00]79", Text("LabelUpdateCost").Split('\n')[0] + "\n" + Text("LabelUpdateCost").Split('\n')[1]);
		Do("click ButtonLeave", "wait 1");
		Assert.Equal("Level_City", Scene);
	}

	[Theory]
	[InlineData(1, 2, 100, 3000, false, "没有足够的星章了！")]
	[InlineData(1, 2, 800, 100, false, "没有足够的金币了")]
	[InlineData(1, 1, 800, 3000, false, "暂时无法升级，建筑等级不能超过山庄等级！")]
	[InlineData(1, 2, 800, 3000, true, "亲，建筑正在升级中")]
	public void UpgradeErrorsShowTheirMessage(int buildingLv, int playerLevel, int gold, int silver, bool upgrading, string message)
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 1, BuildingLv = buildingLv });
		// The rows fail in turn on too little gold (100 of the 300 needed), on too little silver
		// (100 of the 500 needed), on a building level that would pass the player's level, and on
		// an upgrade still running.
		Hero2.Level = playerLevel; Hero2.Gold = gold; Hero2.Silver = silver;
		if (upgrading)
			Hero2.Upgrading[1] = System.DateTime.UtcNow.AddMinutes(1);
		Village();
		Enter(1);
		Do("click ButtonUpgrade");
		Assert.Equal(message, MessageText("MessageBox"));
		// The error comes as a plain message box, not as a network message box.
		Assert.Null(GameHost.Find("NetMessageBox"));
		// A refused upgrade changes neither the level nor the gold and silver.
		Assert.Equal(new[] { buildingLv, gold, silver }, new[] { Hero2.Buildings[0].BuildingLv, Hero2.Gold, Hero2.Silver });
	}

	[Fact]
	public void ClassChangeMakesTheMainHeroTheBuildingsHero()
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 4 });
		Village();
		Enter(4);
		Do("click ButtonTransferInfo");
		Assert.StartsWith("Guan Yu Lv.3", Text("LabelDescribe"));
		// Before the change the main hero is Zhao Yun, and the building offers Guan Yu.
		Assert.StartsWith("Zhao Yun\nLv.3", Text("LabelCurrentHero"));
		Do("click ButtonTransfer");
		// The main hero's id goes from 1 to 3, and the change takes 200 bamboo, 50 wood and 50
		// jade.
		Assert.Equal(3, Hero2.Heroes[0].HeroId);
		Assert.Equal(new[] { 200, 350, 100 }, new[] { Hero2.Bamboo, Hero2.Wood, Hero2.Jade });
		Assert.Equal("Guan Yu", UserData.BaseHeroDataArray.GetSFSArray(0).GetSFSObject(0).GetUtfString("heroName"));
		Assert.Null(GameHost.Find("NetMessageBox"));
		// A second change to the same class is refused.
		Do("click ButtonMessageOK", "click ButtonTransfer");
		Assert.Equal("亲，不能转相同职业", MessageText("MessageBox"));
	}

	[Theory]
	[InlineData(10, false, "费用不足。")]
	[InlineData(400, true, "亲，建筑正在升级中")]
	public void ClassChangeErrorsShowTheirMessage(int bamboo, bool upgrading, string message)
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 4 });
		Hero2.Bamboo = bamboo;
		if (upgrading)
			Hero2.Upgrading[4] = System.DateTime.UtcNow.AddMinutes(1);
		Village();
		Enter(4);
		Do("click ButtonTransferInfo", "click ButtonTransfer");
		Assert.Equal(message, MessageText("MessageBox"));
		// After either error the main hero stays hero 1.
		Assert.Equal(1, Hero2.Heroes[0].HeroId);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(4, true)]
	public void OnlyAClassChangeBuildingShowsTheClassChangeButton(int id, bool shown)
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = id });
		Village();
		Enter(id);
		// Of the two buildings tried, only building 4, the MartialClub, shows the class change
		// button.
		Assert.Equal(shown, GameHost.Find("ButtonTransferInfo") != null);
	}

	// Buffs of types 1 and 2 grow with the building's level, whatever the player's level.
	[Fact]
	public void BuffOfAHighLevelBuildingCountsItsLevel()
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 4, BuildingLv = 12 });
		// The main hero's level is set to 1 so that only the building's level can raise the buff.
		Hero2.Heroes[0].CurrentLevel = 1;
		Village();
		Enter(4);
		Do("click ButtonUpdateInfo");
		Assert.Equal("当前\nLv.12\n[ff0000]3", Text("LabelCurrent"));
	}

	// A class-change building's upgrade costs and time start from its own base values, once however often the tabs switch.
	[Fact]
	public void UpgradeCostsOfAClassChangeBuildingAreCountedOnce()
	{
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 4 });
		Village();
		Enter(4);
		Do("click ButtonTransferInfo", "click ButtonUpdateInfo");
		// The colour codes, a bracket around six word characters, are stripped so that only the
		// costs and the time are compared.
		Assert.Equal("升级消耗：\n竹子212  木头62\n玉石58\n花费时间：\n0时0分13秒", System.Text.RegularExpressions.Regex.Replace(Text("LabelUpdateCost"), @"\[\w{6}\]", ""));
	}

	// Jade production grows by the same rule as bamboo and wood, so the current level shows what the last level showed as next.
	[Fact]
	public void JadeProductionOfALevelIsWhatTheLevelBelowShowedNext()
	{
		// Changes the server's building data so that building 3 produces type 3.
		Server.Data.Buildings.First(b => b.Id == 3).ProductionType = 3;
		Hero2.Buildings.Add(new PlayerBuilding { BuildingId = 3, BuildingLv = 3 });
		Village();
		Enter(3);
		Do("click ButtonUpdateInfo");
		Assert.Equal("当前\nLv.3\n[ff0000]74", Text("LabelCurrent"));
		Assert.Equal("升级后\nLv.4\n[99ff00]86", Text("LabelNextLevel"));
	}

	[Fact]
	public void NewcomerTutorialRunsOnceForANewAccount()
	{
		// A new account with a role name and one main hero, which gets the newcomer tutorial.
		GameServer.Player p = Server.AddPlayer("panda", "secret9");
		p.IsName = 1;
		p.Heroes.Add(new PlayerHero { HeroId = 1, MainHero = 1 });
		Village("panda", "secret9");
		// The login itself clears IsNew on the server, so the tutorial does not run again on a
		// later login.
		Assert.False(p.IsNew);
		Assert.StartsWith("欢迎来到熊猫村", MessageText("HelpMessageBox"));
		Do("click ButtonHelpOK", "click ButtonHelpOK");
		Assert.StartsWith("首先让我们建造一个仓库", MessageText("HelpMessageBox"));
		Do("click ButtonHelpOK");
		Assert.Null(GameHost.Find("HelpMessageBox"));
		Do("click BambooForest");
		// Before the warehouse exists, clicking another building shows the tutorial's hint instead
		// of its menu.
		Assert.StartsWith("首先让我们建造一个仓库", MessageText("MessageBox"));
		Do("click ButtonMessageOK");
		Build("Warehouse", 6);
		Assert.StartsWith("很好，现在我们可以存放资源了", MessageText("HelpMessageBox"));
		Do("click ButtonHelpOK", "click ButtonHelpOK");
		Build("BambooForest", 6);
		Assert.StartsWith("太棒了", MessageText("HelpMessageBox"));
		Do("click ButtonHelpOK", "click ButtonHelpOK", "click ButtonHelpOK", "click ButtonHelpOK");
		Assert.Null(GameHost.Find("HelpMessageBox"));
		// At the end of the tutorial UserData no longer marks the player as new.
		Assert.False(UserData.NewPlayer);
	}

	[Fact]
	public void StoryTutorialBuildsAndClosesAfterItsLastLine()
	{
		Village();
		Do("click ButtonStory");
		Assert.Equal("Level_Story", Scene);
		Assert.StartsWith("欢迎来到熊猫村", Text("Dialog"));
		// The first dialog takes two clicks to close.
		Do("click Dialog", "click Dialog");
		Assert.Null(GameHost.Find("Dialog"));
		Do("click TmpBuild1");
		// Clicking the placeholder builds the story's warehouse and opens the next dialog.
		Assert.NotNull(GameHost.Find("StoryWarehouse"));
		Assert.StartsWith("仓库建好了", Text("Dialog"));
		Do("click Dialog");
		Assert.Null(GameHost.Find("Dialog"));
		Do("click ButtonBack", "wait 1");
		// The back button leaves the story for the village.
		Assert.Equal("Level_City", Scene);
	}
}
