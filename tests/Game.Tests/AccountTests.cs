// Account: register, the loading router, naming the role, the account screen, log out and quit,
// lost connection and the network wait box.
using System;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
	/// <summary>Runs game time until the condition holds: the server answers on its own thread.</summary>
	private void Until(Func<bool> done)
	{
		// Gives up after 300 steps of 0.1 s, that is 30 s of game time, without failing; the
		// caller's following Assert is what reports a condition that never came true.
		for (int i = 0; i < 300 && !done(); i++)
			Do("wait 0.1");
	}

	private void InTown(string user, string password)
	{
		LogIn(user, password);
		Until(() => Scene == "Base_Array_Town");
		// Until never fails on its own, so this check turns a timeout into a test failure.
		Assert.Equal("Base_Array_Town", Scene);
	}

	private void Register(string user, string password, string confirm)
	{
		// The second ButtonRegister click submits the three typed fields; the first only opens the
		// form.
		Do("tap", "click ButtonRegister", "type GuiUserName " + user, "type GuiPassword " + password,
			"type GuiConfirmPass " + confirm, "click ButtonRegister");
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void RegisteredAccountLogsInAtOnceAndIsKeptOnlyWhenAsked(bool keep)
	{
		// With keep, the keep-password option is turned on at the login form before registering,
		// so after registration the Password pref should hold the new password; without it the
		// pref must stay empty.
		if (keep)
			Do("tap", "type System_Login#2 true", "click ButtonKeepPass");
		Register("newbie", "pass123", "pass123");
		Until(() => Scene == "System_Login");
		Assert.Equal("System_Login", Scene);
		Assert.Equal(keep ? "pass123" : "", PlayerPrefs.GetString("Password"));
		if (keep)
			Do("wait 0.1", "click ButtonLogin", "wait 1");
		else
			LogIn("newbie", "pass123");
		// A freshly registered role has no name yet, so loading routes it to the naming scene.
		Until(() => Scene == "Level_Name");
		Assert.Equal("Level_Name", Scene);
	}

	[Fact]
	public void LeftRegistrationScreenSendsNothingMore()
	{
		// The mismatched confirmation is refused and the form stays open; after leaving and
		// playing on as another account, no newbie account may exist on the server.
		Register("newbie", "pass123", "pass124");
		Engine.LoadScene("System_Login");
		InTown("hero2", "secret2");
		Assert.Null(Server.FindPlayer("newbie"));
	}

	[Theory]
	[InlineData("", "pass123", "pass123", "用户名或密码不能为空！")]
	[InlineData("newbie", "pass123", "pass124", "密码输入不一致！")]
	[InlineData("new-bie", "pass123", "pass123", "用户名和密码必须由字母或数字组成！")]
	[InlineData("ab", "pass123", "pass123", "用户名长度在2-16之间，密码长度在6-16之间")]
	[InlineData("HERO1", "pass123", "pass123", "用户名已被注册")]
	[InlineData("admin7", "pass123", "pass123", "您的账号含有敏感词汇")]
	public void RefusedRegistrationShowsWhyAndKeepsNoAccount(string user, string password, string confirm, string message)
	{
		Register(user, password, confirm);
		Until(() => Screen.Contains("label messageBox: " + message));
		Assert.Equal("System_Register", Scene);
		Assert.Contains("label messageBox: " + message, Screen);
		// The count stays at three, so none of the refused attempts added an account.
		Assert.Equal(3, Server.Players.Count);
	}

	[Theory]
	[InlineData("hero1", "secret1", "Level_Name")]
	[InlineData("hero2", "secret2", "Base_Array_Town")]
	public void LoadingGoesToNamingOnlyWhileTheRoleHasNoName(string user, string password, string scene)
	{
		// Per the data, hero1's role is still unnamed and goes to naming, while hero2's is named
		// and goes straight to the town.
		LogIn(user, password);
		Until(() => Scene == scene);
		Assert.Equal(scene, Scene);
	}

	[Fact]
	public void NamedRoleIsSavedBeforeTheTownLoads()
	{
		LogIn("hero1", "secret1");
		// Waiting for the mex input to be filled in shows the naming scene has finished loading.
		Until(() => GameHost.Find("mex").GetComponent<UIInput>().text != "");
		Assert.NotEqual("", GameHost.Find("mex").GetComponent<UIInput>().text);
		Do("click Hero3");
		// Hero3 plays A_Hero2.xani, yet the role saved below has HeroId 3, so the button and the
		// animation file are numbered differently.
		Assert.Equal("A_Hero2.xani", GameHost.Find("Role").GetComponent<PlayAnimation>().aniFileName.name);
		Do("type mex Wukong", "click ButtonOK");
		Until(() => Scene == "Base_Array_Town");
		GameServer.Player p = Server.FindPlayer("hero1");
		// IsName 1 marks the role as named, and the saved camp is 2 and hero id 3, both taken from
		// the Hero3 choice.
		Assert.Equal(new object[] { "Base_Array_Town", "Wukong", 2, 3, 1 }, new object[] { Scene, p.Nick, p.Camp, p.HeroId, p.IsName });
		Assert.Equal(3, Assert.Single(p.Heroes, h => h.MainHero == 1).HeroId);
	}

	[Theory]
	[InlineData("BadAdmin", "您的昵称含有敏感词汇")]
	[InlineData("liu", "您的昵称已存在")]
	public void RefusedNameShowsWhyAndStaysOnNaming(string name, string message)
	{
		LogIn("hero1", "secret1");
		Do("type mex " + name, "click ButtonOK");
		Until(() => Screen.Contains("label Text: " + message));
		Assert.Contains("label Text: " + message, Screen);
		Assert.Equal("Level_Name", Scene);
		// IsName stays 0, so the refused name left the role unnamed.
		Assert.Equal(0, Server.FindPlayer("hero1").IsName);
	}

	[Fact]
	public void ChangedAccountLogsInWithTheNewPair()
	{
		InTown("hero2", "secret2");
		Do("click ButtonLoadAccount");
		Until(() => Screen.Contains("label ShowUserName: hero2"));
		// The account screen shows the user name but never the current password.
		Assert.DoesNotContain("secret2", Screen);
		Do("type InputUser liubei", "type InputPass newpass1", "type InputConfirmPass newpass1", "click ButtonAccount");
		Until(() => Screen.Contains("恭喜，修改成功！"));
		Assert.Contains("label MessageBox: 恭喜，修改成功！", Screen);
		Do("click ButtonLeave");
		Until(() => Scene == "Base_Array_Town");
		// Going back to the menu logs out, so the next login must use the changed pair; logging in
		// as liubei/newpass1 proves the change reached the server.
		Do("click ButtonBackMenu");
		Until(() => Scene == "System_Login");
		InTown("liubei", "newpass1");
	}

	[Theory]
	[InlineData("HERO3", "修改失败，用户名已存在！")]
	[InlineData("sysadmin", "您的账号含有敏感词汇")]
	public void RefusedAccountChangeShowsWhyAndKeepsTheAccount(string name, string message)
	{
		LogInTo("hero2", "secret2", "AccountR", "System_Account");
		Do("type InputUser " + name, "type InputPass newpass1", "type InputConfirmPass newpass1", "click ButtonAccount");
		Until(() => Screen.Contains(message));
		Assert.Contains("label MessageBox: " + message, Screen);
		// The stored password is unchanged, so the refused change saved none of its fields.
		Assert.Equal("secret2", Server.FindPlayer("hero2").Password);
	}

	[Fact]
	public void BackToMenuLogsOutAndQuitEndsTheGame()
	{
		InTown("hero2", "secret2");
		Do("click ButtonBackMenu");
		Until(() => Scene == "System_Login");
		Assert.Equal("System_Login", Scene);
		// Back to menu must end the server session, not only change the scene.
		Assert.Empty(Server.OnlineSessions);
		InTown("hero2", "secret2");
		Do("click ButtonQuitGame");
		// After quitting, Do("show") returns false because the game is no longer running.
		Assert.False(GameHost.Do("show"));
	}

	[Fact]
	public void LostConnectionGoesBackToTheLoginFormWithTheMessage()
	{
		InTown("hero2", "secret2");
		// Stopping the server drops the connection while the player is in the town.
		Server.Stop();
		Until(() => Screen.Contains("连接已断开！"));
		Assert.Equal("System_Login", Scene);
		Assert.Contains("label MessageBox: 连接已断开！", Screen);
	}

	[Fact]
	public void WaitBoxTurnsToTimeoutAfterFifteenSecondsAndHides()
	{
		// The wait box is built by hand so the timer can be checked without a server: at 14.5 s
		// the waiting text still shows, at 15.5 s the timeout text shows, and at 16.5 s the box is
		// hidden.
		GameObject box = Scenes.Obj("NetMessageBox");
		box.AddComponent<StaticMessage>();
		Scenes.Label("Text", box, "网络连接中，请稍后");
		box.AddComponent<ConnectionTimeout>();
		Do("wait 14.5");
		Assert.Contains("label Text: 网络连接中，请稍后", Screen);
		Do("wait 1");
		Assert.Contains("label Text: 连接超时！", Screen);
		Do("wait 1");
		Assert.False(box.activeSelf);
		// Once hidden, the label is set back to the waiting text, so the next time the box is
		// shown it starts from the waiting message.
		Assert.Equal("网络连接中，请稍后", box.transform.FindChild("Text").GetComponent<UILabel>().text);
	}
}
