// The hero shop (gold) and recharge (SMS billing, which the stand-in answers unpaid).
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	private GameServer.Player Hero(string name) { return Server.FindPlayer(name); }

	/// <summary>Opens the screen with the player's heroes known, as the town's user_data_request leaves them.</summary>
	private void Open(string user, string room, string scene)
	{
		// The password follows from the account name: hero3 gives secret3.
		LogInTo(user, user.Replace("hero", "secret"), room, scene);
		UserData.UserHeroDataArray = GameServer.Profile.UserHeroData(Hero(user));
	}

	[Fact]
	public void ShopShowsTheHeroForSaleAndBuysIt()
	{
		Open("hero3", "ShopR", "Base_Shop");
		// The shop text lists the hero's name, stats and price lines.
		Assert.Contains("text HeroText: Zhao Yun\n18\n8\n14\n\n500\n5元", Screen);
		Do("click ButtonPayMessage");
		Assert.Contains("道具名：Zhao Yun", Screen);
		Assert.Contains("点，（即消费5元人民币）", Screen);
		Do("click ButtonHireHero");
		Assert.Contains("label Text: 购买成功，获得武将Zhao Yun", Screen);
		// A gold purchase leaves hero3 with 100 gold and adds hero 1.
		Assert.Equal(100, Hero("hero3").Gold);
		Assert.Contains(Hero("hero3").Heroes, h => h.HeroId == 1);
	}

	[Theory]
	[InlineData("hero2", 800, "该角色已经是队伍的一员了！")]   // owned: this, not the pay text
	[InlineData("hero3", 400, "没有足够的星章了")]
	public void ShopRefusals(string user, int gold, string message)
	{
		// The gold is set before Open so the shop sees it. A refusal must leave it unchanged.
		Hero(user).Gold = gold;
		Open(user, "ShopR", "Base_Shop");
		Do("click ButtonPayMessage", "click ButtonHireHero");
		Assert.Contains("label Text: " + message, Screen);
		Assert.Equal(gold, Hero(user).Gold);
	}

	[Fact]
	public void RechargeStaysUnpaidAndTheTownSaysTheNamedPackageFailed()
	{
		LogIn("hero2", "secret2");
		// Recharge is reached from the town after its 2 s load.
		Do("wait 2", "click ButtonRecharge", "wait 1");
		Assert.Contains("label PackageInfo: 礼包名称:Small gold bag\n礼包效果:可200 gold\n花费点数2", Screen);
		Do("click Icon#1");
		Assert.Contains("label PackageInfo: 礼包名称:Gold bag", Screen);
		Do("click ButtonPress");
		// The billing code appears in the log only partly masked.
		Assert.Contains("code:***** 000000000002", Log.ToString());
		Assert.Contains("发送短信失败", Screen);
		Do("click ButtonLeave", "wait 3");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Contains("label Text: 购买Gold bag礼包失败", Screen);
		Assert.Equal(0, UserData.BillingNum);
		Assert.Empty(Hero("hero2").Purchases);
		Assert.Equal(800, Hero("hero2").Gold);
	}

	[Fact]
	public void RechargeRefusesAnOfficerPackageToAFullTeam()
	{
		// Nine more heroes with ids cycling 2, 3, 4, 1 fill the team, so the officer package is
		// refused before any billing.
		for (int id = 1; id <= 9; id++) Hero("hero2").Heroes.Add(new GameServer.PlayerHero { HeroId = id % 4 + 1 });
		Open("hero2", "RechargeR", "Base_Recharge");
		Do("click Icon", "click ButtonPress");
		Assert.Contains("label Text: 您的队伍已满,不能再购买了", Screen);
		Assert.Equal(0, UserData.BillingNum);
		Assert.Empty(Hero("hero2").Purchases);
	}
}
