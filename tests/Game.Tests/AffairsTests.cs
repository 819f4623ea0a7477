// Normal and forced levy, sacrifice and the online-time gift, against the server stand-in's daily rules.
using Xunit;

public class AffairsTests : GameTest
{
	private GameServer.Player Hero(string name) { return Server.FindPlayer(name); }

	[Fact]
	public void NormalLevyGivesMoneyUntilNoTimesAreLeft()
	{
		LogInTo("hero2", "secret2", "AffairsNR", "Base_Affairs_Normal");
		// The player starts with three normal levies a day, each giving 200.
		Assert.Contains("label Times: 3", Screen);
		Assert.Contains("label Money: 200", Screen);
		Do("click ButtonPress");
		Assert.Contains("label Text: 恭喜，已获得对应资源", Screen);
		Assert.Contains("label Times: 2", Screen);
		// Of these three clicks, two succeed and the third is refused, so three levies paid in
		// all: 3000 + 3 × 200 = 3600 silver.
		Do("click ButtonPress", "click ButtonPress", "click ButtonPress");
		Assert.Contains("label Text: 今天的剩余次数已超过上限，明天再来吧", Screen);
		Assert.Contains("label Times: 0", Screen);
		Assert.Equal(3000 + 3 * 200, Hero("hero2").Silver);
	}

	[Fact]
	public void ForcedLevyPaysGoldForMoney()
	{
		LogInTo("hero2", "secret2", "AffairsFR", "Base_Affairs_Force");
		Assert.Contains("label SpendMoney: 100", Screen);
		Do("click ButtonPress");
		Assert.Contains("label Text: 恭喜，已获得对应资源", Screen);
		Assert.Contains("label Times: 1", Screen);
		// One forced levy costs 100 gold and gives 600 silver: gold 800 − 100 = 700 and silver
		// 3000 + 600 = 3600, and Times shows the one use left of two.
		Assert.Equal(new[] { 700, 3600 }, new[] { Hero("hero2").Gold, Hero("hero2").Silver });
	}

	[Theory]
	[InlineData(50, 0, "没有足够的星章了")]                    // too little gold
	[InlineData(800, 2, "今天的剩余次数已超过上限，明天再来吧")]  // no times left
	public void ForcedLevyRefusals(int gold, int used, string message)
	{
		Hero("hero2").Gold = gold;
		// Uses up the day's forced levies on the server directly, before the screen opens.
		for (int i = 0; i < used; i++) GameServer.Handlers.Affairs.Use(Hero("hero2"), "force");
		LogInTo("hero2", "secret2", "AffairsFR", "Base_Affairs_Force");
		Do("click ButtonPress");
		Assert.Contains("label Text: " + message, Screen);
		// The refusal must close the network wait box as well as show the message, and no gold may
		// be taken.
		Assert.DoesNotContain("NetMessageBox", Screen);
		Assert.Equal(gold, Hero("hero2").Gold);
	}

	[Theory]
	[InlineData("hero2", "获得经验120", 3)]
	[InlineData("hero1", "获得经验120\n山庄等级提升啦！", 2)]   // the manor rises
	public void SacrificeGivesExperience(string user, string message, int level)
	{
		// The password follows from the user name, hero1 giving secret1.
		LogInTo(user, user.Replace("hero", "secret"), "SacrificeR", "Base_Mall_Sacrifice");
		Assert.Contains("label SpendMoney: 500", Screen);
		Do("click ButtonPress");
		Assert.Contains("label Text: " + message, Screen);
		// A sacrifice gives 120 experience for 500 silver; that raises hero1 to level 2, while
		// hero2 stays at 3.
		Assert.Equal(level, Hero(user).Level);
	}

	[Fact]
	public void SacrificeThatRaisesTheLevelShowsItInTheTown()
	{
		// 290 + 120 = 410 experience, enough to take hero2 from level 3 to 4.
		Hero("hero2").Experience = 290;
		LogIn("hero2", "secret2");
		Do("wait 2", "click Sacrifice", "wait 2", "click ButtonPress");
		Assert.Contains("label Text: 获得经验120\n山庄等级提升啦！", Screen);
		// Waits for the town to reload so its Level label shows the raised level.
		Do("click ButtonLeave", "wait 7");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Contains("label Level: 4", Screen);
	}

	[Theory]
	[InlineData(100, 0, "没有足够的金币了")]               // too little silver: was left unhandled
	[InlineData(3000, 1, "今天的剩余次数已超过上限，明天再来吧")]   // done today: the wait box stayed up
	public void SacrificeRefusalsFreeTheScreen(int silver, int used, string message)
	{
		// With 100 silver the 500 cost cannot be paid; with one use the day's single sacrifice is
		// already spent.
		Hero("hero2").Silver = silver;
		for (int i = 0; i < used; i++) GameServer.Handlers.Affairs.Use(Hero("hero2"), "sacrifice");
		LogInTo("hero2", "secret2", "SacrificeR", "Base_Mall_Sacrifice");
		Do("click ButtonPress");
		Assert.Contains("label Text: " + message, Screen);
		Assert.DoesNotContain("NetMessageBox", Screen);
		Assert.Equal(silver, Hero("hero2").Silver);
	}

	[Fact]
	public void OnlineGiftIsClaimedWhenDueAndTheNextWaits()
	{
		LogInTo("hero2", "secret2", "OnlineR", "Base_Online");
		// Opening the scene claims the due gift at once: 3000 + 100 = 3100 silver.
		Assert.Contains(" can receive    1   100   10", Log.ToString());
		Assert.Contains(" success 10:00   1   100   10", Log.ToString());
		Assert.Equal(3100, Hero("hero2").Silver);
		Do("click ButtonOnline");
		// The second click is refused with the next gift's wait, logged as 9:mm or 09:mm, and gold
		// stays at 800.
		Assert.Matches(" failure 0?9:[0-9][0-9]", Log.ToString());
		Assert.Equal(800, Hero("hero2").Gold);
	}
}
