// General UI: the sound button and the music, the navigation buttons and their way back, the title variants.
using UnityEngine;
using Xunit;

public class UITests : GameTest
{
	private void OpenMenu()
	{
		LogIn("hero2", "secret2");
		Engine.LoadScene("UI_Menu");
		Do("wait 0.5");
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesAndTheClickSoundsOnlyWithSoundOn()
	{
		OpenMenu();
		Do("click ButtonSound");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("sprite Background: SoundOff", Screen);
		Assert.True(Camera.main.audio.isPlaying);

		Engine.LoadScene("UI_Menu");
		Do("wait 0.5");
		Assert.Contains("label Label: SoundOff", Screen);
		Do("click ButtonSound");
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
		Assert.Same(titleMusic, GameObject.FindWithTag("AudioClip"));
		AudioSource music = GameHost.Find("Source").audio;
		Assert.Equal("BackMusic", music.clip.name);
		Assert.True(music.isPlaying);

		LogIn("hero2", "secret2");
		Assert.Null(GameObject.FindWithTag("AudioClip"));
		Engine.RegisterScene("Folder_UI", Scenes.Cameras);
		Engine.LoadScene("Folder_UI");
		Do("wait 0.1");
		Assert.False(music.gameObject.activeInHierarchy);
		Engine.LoadScene("UI_Menu");
		Do("wait 0.1");
		Assert.True(music.gameObject.activeInHierarchy);
	}

	[Fact]
	public void TitleNameComesInThenStaysOnItsNameAnimation()
	{
		PlayAnimation name = GameHost.Find("TitleName").GetComponent<PlayAnimation>();
		Assert.Equal(1, name.GetAct());
		Do("wait 2");
		Assert.Equal(0, name.GetAct());
		Assert.True(name.transform.GetChild(0).gameObject.active);
		Assert.DoesNotContain("Error", Log.ToString());
	}

	[Theory]
	[InlineData("System_Title", true, "System_Login")]
	[InlineData("System_Title1", true, "System_Title1")]
	[InlineData("System_Title1", false, "System_Title1")]
	public void OnAndroidTitle1WaitsForThePhoneIdAndTakesTheMusicSetting(string title, bool music, string afterTap)
	{
		Engine.Platform = RuntimePlatform.Android;
		CmBillingAndroid.Instance.MusicEnabled = music;
		try
		{
			Engine.LoadScene(title);
			Do("wait 0.5", "tap");
			Assert.Equal(afterTap, Scene);
			Assert.Equal(music ? 1f : 0f, AudioListener.volume);
			Assert.Equal(title == "System_Title1", Screen.Contains("label Message:"));
		}
		finally
		{
			CmBillingAndroid.Instance.MusicEnabled = true;
		}
	}

	[Theory]
	[InlineData("ButtonScreen", "ButtonLeave")]
	[InlineData("ButtonScreen", "ButtonBack")]
	[InlineData("ButtonOpen", "ButtonLeave")]
	[InlineData("ButtonOpen", "ButtonBack")]
	public void EveryBackButtonReturnsToTheMenuTheScreenWasOpenedFrom(string open, string back)
	{
		OpenMenu();
		Do("click " + open, "wait 0.5");
		Assert.Equal("UI_Screen", Scene);
		Do("click " + back, "wait 0.5");
		Assert.Equal("UI_Menu", Scene);
	}

	[Fact]
	public void UrlButtonOpensItsAddressAndPanelsOpenOnTopOfTheMenu()
	{
		OpenMenu();
		Do("click ButtonUrl");
		Assert.Equal("http://127.0.0.1/help.html", Engine.LastOpenedUrl);
		Assert.Contains("OpenURL: http://127.0.0.1/help.html", Log.ToString());

		Do("click ButtonBag");
		Assert.Null(GameHost.Find("Menu"));
		Assert.NotNull(GameHost.Find("ButtonClose"));
		Do("click ButtonClose", "wait 0.5");
		Assert.Equal("UI_Menu", Scene);
		Assert.NotNull(GameHost.Find("Menu"));

		Do("click ButtonPanel", "wait 0.5");
		Assert.Equal("UI_Menu", Scene);
		Assert.NotNull(GameHost.Find("ButtonClose"));
		Assert.Null(GameHost.Find("Hint"));
		Assert.Null(GameHost.Find("Caption"));
	}
}
