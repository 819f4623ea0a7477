// Officers and heroes: recruit and hire, the talent search, exercise, the team, the hero panel, equipment, skills.
using System.Linq;
using UnityEngine;
using Xunit;

public class OfficerTests : GameTest
{
	private GameServer.Player Hero2 { get { return Server.FindPlayer("hero2"); } }

	[Fact]
	public void RecruitShowsOfficersAndHireMakesOneThePlayersAtItsPrice()
	{
		LogInTo("hero2", "secret2", "RecruitR", "Base_Officer_Recruit");
		Assert.Contains("label FreeSlots: 2", Screen);
		Do("click ButtonHireHero");
		Assert.Equal(2, Hero2.Heroes.Count);   // nobody offered yet: nothing is sent
		Do("click ButtonRefresh");
		Assert.Contains("label Hp: 140", Screen);          // Guan Yu, the first hero hero2 lacks
		Do("click ButtonHeroDown");
		Assert.Contains("label Hp: 80", Screen);           // Zhuge Liang
		int gold = Hero2.Gold;
		Do("click ButtonHireHero");
		Assert.Equal(4, Hero2.Heroes.Last().HeroId);
		Assert.Equal(gold - 200, Hero2.Gold);
		Assert.Contains("恭喜，组队成功！", Screen);
		Assert.Contains("label FreeSlots: 1", Screen);
		Do("click ButtonHireHero");
		Assert.Contains("该角色已经是队伍的一员了！", Screen);
	}
}
