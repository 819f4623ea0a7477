// The start: the title, the login form and the Login controller against the server stand-in.
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
	[Fact]
	public void RightPasswordLogsInAndGoesOnThroughLoading()
	{
		// A right login passes through System_Loading, which only the log records, ends on
		// Level_Name in the NameR room, and sets UserId 1.
		LogIn("hero1", "secret1");
		Assert.Contains("[scene] System_Loading", Log.ToString());
		Assert.Equal("Level_Name", Scene);
		Assert.True(SmartFoxConnection.IsInitialized && SmartFoxConnection.Connection.IsConnected);
		Assert.Equal("NameR", SmartFoxConnection.Connection.LastJoinedRoom.Name);
		Assert.Equal(1, UserData.UserId);
	}

	[Theory]
	[InlineData("hero1", "wrong1", "用户名不存在或密码错误！")]
	[InlineData("hero1", "", "用户名或密码不能为空！")]
	public void RefusedLoginShowsItsMessageAndStaysOnTheForm(string user, string password, string message)
	{
		LogIn(user, password);
		Assert.Equal("System_Login", Scene);
		Assert.Contains("label MessageBox: " + message, Screen);
	}

	[Fact]
	public void NoServerShowsTheConnectionMessage()
	{
		// The server is stopped before the form is sent, so the connection itself fails.
		Server.Stop();
		LogIn("hero1", "secret1");
		Assert.Contains("label MessageBox: 连接失败，请检查网络设置！", Screen);
	}

	[Fact]
	public void KeptPasswordIsStoredAndFillsTheFormNextTime()
	{
		// The tap leaves the title, so LogIn then goes straight to the form with the keep box
		// already ticked.
		Do("tap", "type System_Login#2 true");
		LogIn("hero1", "secret1");
		Assert.Equal(1, PlayerPrefs.GetInt("KeepPassword", 0));
		Engine.LoadScene("System_Login");
		Do("wait 0.1");
		// The reloaded form is filled from PlayerPrefs, with the password shown masked.
		Assert.Contains("System_Login#0 = hero1", Screen);
		Assert.Contains("System_Login#1 = *******", Screen);

		// Unticking and pressing ButtonKeepPass clears both the flag and the stored password.
		Do("type System_Login#2 false", "click ButtonKeepPass");
		Assert.Equal(0, PlayerPrefs.GetInt("KeepPassword", 1));
		Assert.False(PlayerPrefs.HasKey("Password"));
	}

	[Fact]
	public void LoginStartsInThePlayersOwnCity()
	{
		LogIn("hero2", "secret2");
		// hero2 moves to Town2, which is city 2. hero3 must still start in city 0, and hero2's
		// next login must start back in city 2.
		Do("wait 2", "click WorldMap", "wait 2", "click Town2", "wait 2", "click ButtonBackMenu", "wait 1");
		LogIn("hero3", "secret3");
		Do("wait 2");
		Assert.Equal(0, UserData.CityId);
		Assert.Equal(0, Server.FindPlayer(3).CityId);
		Do("click ButtonBackMenu", "wait 1");
		LogIn("hero2", "secret2");
		Do("wait 2");
		Assert.Equal("Base_Array_Town", Scene);
		Assert.Equal(2, UserData.CityId);
		Assert.Equal(2, Server.FindPlayer(2).CityId);
	}
}
