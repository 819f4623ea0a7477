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

	[Fact]
	public void AnOfficerWithoutAModelKeepsItsPlaceAndTheNextIsHired()
	{
		Server.Data.BaseHeroes.Single(h => h.Id == 3).HeroAnimation = "";
		LogInTo("hero2", "secret2", "RecruitR", "Base_Officer_Recruit");
		Do("click ButtonRefresh");
		Assert.Contains("label Hp: 140", Screen);          // Guan Yu, shown without a model
		Do("click ButtonHeroDown", "click ButtonHireHero");
		Assert.Equal(4, Hero2.Heroes.Last().HeroId);      // Zhuge Liang
	}

	[Theory]
	[InlineData(50, 4, "没有足够的金币了")]                       // the notice cannot be paid
	[InlineData(150, 4, "没有足够的金币了")]                      // the notice can, the officer's price cannot
	[InlineData(800, 2, "队员数量已经超过了上限，不能再加入了！")]   // no free slot
	public void HireIsRefusedWithoutMoneyOrAFreeSlot(int gold, int maxHero, string message)
	{
		Hero2.Gold = gold;
		Server.Data.Officers.MaxHero = maxHero;
		LogInTo("hero2", "secret2", "RecruitR", "Base_Officer_Recruit");
		Do("click ButtonRefresh", "click ButtonHireHero");
		Assert.Contains(message, Screen);
		Assert.Equal(2, Hero2.Heroes.Count);
	}

	[Fact]
	public void TalentSearchMeetsAnOfficerWhoCanBeHired()
	{
		LogInTo("hero3", "secret3", "BritetroR", "Base_Officer_Britetro");
		Assert.Contains("label SpendMoney: 50", Screen);
		Assert.Contains("label FreeSlots: 3", Screen);
		int gold = Server.FindPlayer("hero3").Gold;
		Do("click ButtonRefresh");
		Assert.Contains("label Hp: 120", Screen);          // Zhao Yun, the first officer hero3 lacks
		Assert.Equal(gold - 50, Server.FindPlayer("hero3").Gold);
		Do("click ButtonHireHero");
		Assert.Contains(1, Server.FindPlayer("hero3").Heroes.Select(h => h.HeroId));
		Assert.Contains("label FreeSlots: 2", Screen);
		Do("click ButtonRefresh");
		Assert.Contains("label Hp: 80", Screen);           // the next search meets Zhuge Liang
	}

	[Fact]
	public void ExerciseStartsTheHerosCountdownOnceUntilItEnds()
	{
		LogInTo("hero2", "secret2", "ExerciseR", "Base_Officer_Exercise");
		Assert.Contains("label Name: Zhao Yun", Screen);
		Assert.Contains("label ExerciseTime: 00:00:00", Screen);
		Do("click ButtonExercise", "wait 2");
		Assert.Contains("该队员已经被安排了！", Screen);
		Assert.Matches("label ExerciseTime: 00:59:5[6-9]", Screen);
		Assert.Equal(30, Hero2.Heroes[0].CurrentExperience);
		Do("click ButtonHeroDown");
		Assert.Contains("label Name: Diao Chan", Screen);
		Assert.Contains("label ExerciseTime: 00:00:00", Screen);
		Do("click ButtonHeroUp", "click ButtonExercise");
		Assert.Contains("该队员已经在工作中...", Screen);
		Assert.Equal(750, Hero2.Gold);
	}

	[Theory]
	[InlineData(new[] { 1, 0, 0 }, "TeamBack1", new[] { 1, 2, 0 }, true)]
	[InlineData(new[] { 0, 0, 1 }, "TeamBack0", new[] { 2, 0, 1 }, true)]    // the team's hero in its own slot, not the first
	[InlineData(new[] { 1, 0, 0 }, "TeamBack1", new[] { 1, 2, 0 }, false)]   // no UI camera: the drag goes through the main camera
	public void TeamTakesADraggedHeroAndIsSavedUnlessEmpty(int[] team, string target, int[] saved, bool uiCamera)
	{
		Hero2.Team = team.ToList();
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		LogInTo("hero2", "secret2", "TeamR", "Base_Hero_Team");
		GameHost.Find("Camera").GetComponent<UICamera>().enabled = uiCamera;
		Do("click HeroBack1");
		Assert.Contains("label Name: Diao Chan", Screen);
		Do("drag HeroBack1 " + target);
		Do("click ButtonLeave");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Equal(saved, Hero2.Team);
	}

	[Fact]
	public void AnEmptyTeamIsNotSavedAndAHeroInTheTeamIsNotDismissed()
	{
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		LogInTo("hero2", "secret2", "TeamR", "Base_Hero_Team");
		Do("click ButtonDropOut");
		Assert.Contains("请先选择要解雇的队员", Screen);
		Do("click HeroBack0", "click ButtonDropOut");
		Assert.Contains("演员在表演队伍，暂时无法解雇！", Screen);
		Do("click TeamBack0", "click ButtonLeave");        // the team hero's own button takes it out
		Assert.Contains("请至少保持1位演员在表演队列中", Screen);
		Do("drag HeroBack0 TeamBack1", "click TeamBack1", "click ButtonLeave");   // and out of another slot
		Assert.Equal("Base_Hero_Team", Scene);
		Assert.Equal(new[] { 1, 0, 0 }, Hero2.Team);
		Do("click HeroBack0", "click ButtonDropOut", "click ButtonDropOut");
		Assert.Contains("您不能解雇所有人，请至少保留一人！", Screen);     // the main hero stays
		Do("click HeroBack1", "click ButtonDropOut");
		Assert.Contains("确定要解雇该队员吗？", Screen);
		Do("click ButtonDropOut");
		Assert.Equal(new[] { 1 }, Hero2.Heroes.Select(h => h.HeroId));
		Assert.DoesNotContain("label Name: Diao Chan", Screen);
		Do("drag HeroBack0 TeamBack0", "click ButtonLeave", "wait 1");   // the hero taken out goes back
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void AfterADismissalTheHeroesMovedUpKeepTheirOwnTeamMarks()
	{
		Hero2.Heroes.Add(new GameServer.PlayerHero { HeroId = 3 });
		Hero2.Heroes.Add(new GameServer.PlayerHero { HeroId = 4 });
		Hero2.Team[1] = 3;
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		LogInTo("hero2", "secret2", "TeamR", "Base_Hero_Team");
		Do("click HeroBack1", "click ButtonDropOut", "click ButtonDropOut");   // Diao Chan: Guan Yu and Zhuge Liang move up
		Do("drag HeroBack2 TeamBack2", "click ButtonLeave", "wait 1");       // Zhuge Liang, in Guan Yu's old place
		Assert.Equal(new[] { 1, 3, 4 }, Hero2.Team);
	}

	[Fact]
	public void TeamIsSavedAndLeftWhateverIsPressedMeanwhile()
	{
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		LogInTo("hero2", "secret2", "TeamR", "Base_Hero_Team");
		lock (Server.Sync)
			Do("drag HeroBack1 TeamBack1", "click ButtonLeave", "click HeroBack1", "click ButtonDropOut");   // while the save is sent
		System.Threading.Thread.Sleep(200);
		lock (Server.Sync)
			Do("click HeroBack1", "click ButtonDropOut");     // while the save's reply joins the room
		Do("wait 1");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Equal(new[] { 1, 2, 0 }, Hero2.Team);
	}

	[Theory]
	[InlineData("ExerciseR", "Base_Officer_Exercise", "ButtonExercise")]
	[InlineData("RecruitR", "Base_Officer_Recruit", "ButtonRefresh")]
	public void APressWhileLeavingDoesNotStopTheLeave(string room, string scene, string button)
	{
		ButtonNetWorkFunction.LoadedSceneName = "Base_Array_Town";
		LogInTo("hero2", "secret2", room, scene);
		int gold = Hero2.Gold;
		lock (Server.Sync)
			Do("click ButtonLeave", "click " + button);
		Do("wait 1");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Equal(gold, Hero2.Gold);
	}

	[Fact]
	public void HeroPanelShowsStatsWithItemsAndDismissesAllButTheMainHero()
	{
		LogInTo("hero2", "secret2", "SceneR", "Base_Hero_Data");
		Do("click ButtonShowMenu");
		Assert.Contains("label level: Lv:3", Screen);
		Assert.Contains("攻击力:23(+5)", Screen);          // Zhao Yun's 18 and the Iron Sword's 5
		Do("click ButtonUpdate");
		Assert.Contains("不能解雇主英雄", Screen);
		Do("drag playerAni ButtonShowMenu");             // a swipe to the left: the next hero
		Assert.Contains("label level: Lv:2", Screen);
		Assert.Contains("攻击力:14(+0)", Screen);
		Do("click ButtonUpdate");
		Assert.Contains("解雇成功", Screen);
		Assert.Equal(new[] { 1 }, Hero2.Heroes.Select(h => h.HeroId));
		Assert.Contains("label level: Lv:3", Screen);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]     // no UI camera: the drag goes through the main camera
	public void ItemFromTheBagIsWornAndTheHerosStatsShowIt(bool uiCamera)
	{
		LogInTo("hero2", "secret2", "SceneR", "Base_Hero_Data");
		Do("click ButtonTeam");
		Assert.Equal("Base_Hero_Team", Scene);     // base_hero_data nested from here
		ButtonNetWorkFunction.LoadedSceneName = "Base_Equipment";
		Do("click ButtonLeave", "wait 1");
		Assert.Contains("label name: Zhao Yun", Screen);
		GameHost.Find("Camera").GetComponent<UICamera>().enabled = uiCamera;
		Do("drag equipBack0 playerAni");              // the sword over a collider that is no slot: the drag is cancelled
		Do("drag equipBack(Clone)#0 equipBack1");     // the hat, from the bag onto the hat slot
		Assert.DoesNotContain("Error", Log.ToString());
		Assert.Equal(1, Hero2.Items.Single(i => i.Id == 2).HeroId);
		Assert.Equal("I_Equip1", GameHost.Find("equipBack1").transform.FindChild("equip").GetComponent<UISprite>().spriteName);
		Engine.LoadScene("Base_Hero_Data");
		Do("wait 1", "click ButtonShowMenu");
		Assert.Contains("防御:8(+2)", Screen);        // phyDef 6 and the hat's 2
	}

	[Fact]
	public void ItemDroppedOutsideIsThrownAwayOnlyWhenConfirmed()
	{
		LogInTo("hero2", "secret2", "SceneR", "Base_Hero_Data");
		Do("click ButtonEquipment", "wait 1", "drag equipBack0 MainName");
		Assert.Contains("是否要删除装备", Screen);
		Do("click ButtonPageUp");
		Assert.DoesNotContain("是否要删除装备", Screen);
		Do("drag equipBack0 MainName", "click ButtonDemo");
		Assert.DoesNotContain(Hero2.Items, i => i.Id == 1);
		Assert.Equal("EquipNull", GameHost.Find("equipBack0").transform.FindChild("equip").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SkillsScreenOpensWithThePlayersSkillsAndSavesAChange()
	{
		LogInTo("hero2", "secret2", "SceneR", "Base_Hero_Data");
		Do("click ButtonSkill");
		Assert.Contains("label SkillName: Whirlwind", Screen);
		Assert.Contains("label ConsumeSp: 14", Screen);      // 10 + (20 - 10) / 5 * proficiency 2
		Assert.Contains("label Probability: 100%", Screen);
		Do("click ButtonWearSkill");
		Assert.Contains("亲，你已经装备这个技", Screen);
		Do("click ButtonPageDown", "click ButtonWearSkill");
		Assert.Contains("label SkillName: Fireball", Screen);
		Assert.Contains("label ConsumeSp: 12", Screen);      // its own proficiency 0, not Whirlwind's 2
		Assert.Contains("label Proficiency: 0", Screen);
		Do("click ButtonWearSkill");                          // Heal, the last free skill: all are worn
		Assert.Contains("label ConsumeSp: 8", Screen);
		Assert.DoesNotContain("Error", Log.ToString());
		Do("click ButtonSkillDown1");
		Assert.Contains("亲，使用概率已经是百分", Screen);       // the bag's text, 12 characters a line
		Do("click ButtonSkillUp0", "click ButtonSkillDown1", "click ButtonLeave", "wait 1");
		Assert.Equal("Base_Hero_Data", Scene);
		Assert.Equal("SceneR", SmartFoxConnection.Connection.LastJoinedRoom.Name);
		Assert.Equal(new[] { 1, 2, 3, 95, 5, 0 }, Hero2.UsingSkills.Concat(Hero2.SkillP));
		Do("click ButtonSkill", "wait 1");
		Assert.Contains("label SkillName: Heal", Screen);
		Assert.Contains("label Probability: 5%", Screen);
	}

	[Theory]
	[InlineData("ButtonSkillUp0", "亲，技能的使用概率之和必须为百分之百。")]   // 95% in all
	[InlineData("ButtonCancelSkill0", "亲，不能为空的技能设置使用概率。")]      // an empty slot keeps 100%
	public void SkillRulesRefuseAndNothingIsSaved(string button, string message)
	{
		LogInTo("hero2", "secret2", "SceneR", "Base_Hero_Data");
		Do("click ButtonSkill", "click " + button, "click ButtonLeave");
		Assert.Contains(message.Substring(0, 10), Screen);
		Assert.Equal("Base_Hero_Skill", Scene);
		Assert.Equal(new[] { 1, 0, 0, 100, 0, 0 }, Hero2.UsingSkills.Concat(Hero2.SkillP));
	}
}
