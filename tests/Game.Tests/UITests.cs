// General UI: the town's sound and web buttons and the music, the ways back to the village and the town, the
// village's bag, the shop's browsing and the title variants.
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
	private void EnterTown()
	{
		// Unlike the other test classes, this helper does not check that the town scene was
		// reached.
		LogIn("hero2", "secret2");
		Do("wait 2");
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesAndTheClickSoundsOnlyWithSoundOn()
	{
		EnterTown();
		Do("click ButtonSound");
		// Muting only sets the listener volume to 0, while the camera's audio source keeps
		// playing.
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("sprite Background: SoundOff", Screen);
		Assert.True(Camera.main.audio.isPlaying);

		// Going to the village and back keeps the mute; the button then shows it on its label.
		Do("click ButtonVillage", "wait 2", "click ButtonBackTown", "wait 2");
		Assert.Contains("label Label: SoundOff", Screen);
		Do("click ButtonSound");
		// After unmuting, the main camera has no audio source and the volume is back to 1.
		Assert.Null(Camera.main.audio);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("sprite Background: SoundOn", Screen);
	}

	[Fact]
	public void TitleMusicLastsUntilLoadingAndTheBackgroundMusicIsSilentInFolderScenes()
	{
		GameObject titleMusic = GameObject.FindWithTag("AudioClip");
		Assert.True(titleMusic.audio.isPlaying);
		Do("tap");
		// Tapping the title keeps the same title music object.
		Assert.Same(titleMusic, GameObject.FindWithTag("AudioClip"));
		AudioSource music = GameHost.Find("Source").audio;
		Assert.Equal("BackMusic", music.clip.name);
		Assert.True(music.isPlaying);

		EnterTown();
		// The title music object is gone once the player is in the town.
		Assert.Null(GameObject.FindWithTag("AudioClip"));
		Do("click City", "wait 2", "click Folder0", "wait 0.5");
		Assert.Equal("Folder_0", Scene);
		// The background music's object is inactive in a folder scene and active again after going
		// back to the map.
		Assert.False(music.gameObject.activeInHierarchy);
		Do("click ButtonBackMap", "wait 0.5");
		Assert.True(music.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TitleNameComesInThenStaysOnItsNameAnimation()
	{
		PlayAnimation name = GameHost.Find("TitleName").GetComponent<PlayAnimation>();
		// The title name first plays action 1 and after two seconds stays on action 0 with its
		// first child shown.
		Assert.Equal(1, name.GetAct());
		Do("wait 2");
		Assert.Equal(0, name.GetAct());
		Assert.True(name.transform.GetChild(0).gameObject.active);
		Assert.DoesNotContain("Error", Log.ToString());
	}

	[Fact]
	public void AnimationWhoseFirstFrameLastsNoTicksKeepsLooping()
	{
		// An .xani on the title's module: two frames of one module each, one action playing both with stored durations 0.
		byte[] ani = { 0, 14, (byte)'M', (byte)'_', (byte)'T', (byte)'i', (byte)'t', (byte)'l', (byte)'e', (byte)'.', (byte)'m', (byte)'o', (byte)'d', (byte)'u', (byte)'l', (byte)'e',
			0, 2, 0, 1, 0, 0, 0xff, 0xe0, 0xff, 0xf0, 0, 1, 0, 1, 0xff, 0xe0, 0xff, 0xf0,
			0, 1, 0, 0, 0, 2, 0, 0, 0, 0, 1, 0 };
		PlayAnimation player = new GameObject("Ani").AddComponent<PlayAnimation>();
		player.aniFileName = new TextAsset(ani);
		Do("wait 0.5");
		bool[] shown = new bool[2];
		for (int i = 0; i < 4; i++)
		{
			Do("wait 0.1");
			// GetAni(0) gives the frame being shown, used as an index into the two flags; four
			// samples 0.1 s apart must see both frames.
			shown[player.GetAni(0)] = true;
		}
		Assert.Equal(new[] { true, true }, shown);
	}

	[Theory]
	[InlineData("System_Title", true, "System_Login")]
	[InlineData("System_Title1", true, "System_Title1")]
	[InlineData("System_Title1", false, "System_Title1")]
	public void OnAndroidTitle1WaitsForThePhoneIdAndTakesTheMusicSetting(string title, bool music, string afterTap)
	{
		Engine.Platform = RuntimePlatform.Android;
		// CmBillingAndroid.Instance is shared by all tests, so the finally block puts music back
		// on for the tests that follow.
		CmBillingAndroid.Instance.MusicEnabled = music;
		try
		{
			Engine.LoadScene(title);
			Do("wait 0.5", "tap");
			// System_Title goes on to the login on a tap, System_Title1 stays where it is.
			Assert.Equal(afterTap, Scene);
			// The music setting decides the listener volume, 1 when it is on and 0 when it is off.
			Assert.Equal(music ? 1f : 0f, AudioListener.volume);
			// Only System_Title1 shows the message label.
			Assert.Equal(title == "System_Title1", Screen.Contains("label Message:"));
		}
		finally
		{
			CmBillingAndroid.Instance.MusicEnabled = true;
		}
	}

	[Fact]
	public void UrlButtonOpensItsAddress()
	{
		EnterTown();
		Do("click ButtonUrl");
		// The button's address is written to the log as an OpenURL call.
		Assert.Contains("OpenURL: http://127.0.0.1/help.html", Log.ToString());
	}

	[Fact]
	public void VillagesBackButtonReturnsToTheTownAfterABuildingsLeave()
	{
		EnterTown();
		// Builds the warehouse and waits six seconds for it, so that its screen can be entered.
		Do("click ButtonVillage", "wait 2", "click Warehouse", "click ButtonBuild", "wait 6");
		Do("click Warehouse", "click Info1", "click Enter1", "wait 1");
		Assert.Equal("Base_Building", Scene);
		Do("click ButtonLeave", "wait 1");
		// Leaving a building returns to the village, whose back button then leads to the town.
		Assert.Equal("Level_City", Scene);
		Do("click ButtonBackTown", "wait 1");
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void HeroPanelsBackButtonReturnsToTheTown()
	{
		EnterTown();
		Do("click ButtonHeroes", "wait 1");
		Assert.Equal("Base_Hero_Data", Scene);
		Do("click ButtonBackTown", "wait 1");
		Assert.Equal("Base_Array_Town", Scene);
	}

	[Fact]
	public void VillagesBagOpensTheSkillsOnTopAndItsLeaveReturnsToTheVillage()
	{
		EnterTown();
		Do("click ButtonVillage", "wait 2", "click ButtonBag", "wait 0.5");
		Assert.Contains("label SkillName: Whirlwind", Screen);
		// The bag covers the village, and the town button is hidden while it is open.
		Assert.Null(GameHost.Find("ButtonBackTown"));
		Do("click ButtonLeave", "wait 1");
		Assert.Equal("Level_City", Scene);
		Assert.NotNull(GameHost.Find("ButtonBackTown"));
		// Leaving the bag shows the town button again and removes the SkillBag object.
		Assert.Null(GameHost.Find("SkillBag"));
	}

	[Fact]
	public void ShopIsBrowsedByDraggingAndBuysTheHeroShown()
	{
		EnterTown();
		// Dragging from one hero card onto the card before it moves the shop one hero further.
		Do("click ButtonShop", "wait 1", "drag Hero(Clone)#1 Hero(Clone)#0");
		Assert.Contains("text HeroText: Guan Yu", Screen);
		Do("drag Hero(Clone)#2 Hero(Clone)#1");
		Assert.Contains("text HeroText: Zhuge Liang", Screen);
		// Drags back to Guan Yu and buys the hero shown then.
		Do("drag Hero(Clone)#1 Hero(Clone)#2", "click ButtonPayMessage", "click ButtonHireHero");
		Assert.Contains("label Text: 购买成功，获得武将Guan Yu", Screen);
		// Gold goes from 800 to 200, so the hero cost 600.
		Assert.Equal(200, Server.FindPlayer(2).Gold);
	}
}
