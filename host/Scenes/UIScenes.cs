// General UI: the title's name animation and music, and the title variant System_Title1.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The title's animated name (TitleName) and the music that the title starts.</summary>
	private static void TitleArt()
	{
		GameObject name = Obj("TitleName");
		PlayAnimation ani = name.AddComponent<PlayAnimation>();
		ani.aniFileName = Resources.Load("Animation/A_Title.xani", typeof(TextAsset)) as TextAsset;
		ani.act = 1; // the name comes in, then TitleName keeps it on act 0
		name.AddComponent<TitleName>();
		GameObject music = Obj("Music");
		SoundPlay play = music.AddComponent<SoundPlay>();
		play.clip = new List<AudioClip> { new AudioClip { name = "TitleMusic" }, new AudioClip { name = "BackMusic" } };
		Obj("Source", music).AddComponent<AudioSource>().loop = true;
		music.AddComponent<PlayerSpecificSoundAlawy>().clip = play.clip[0];
	}

	[Scene("System_Title1")]
	private static void SystemTitle1()
	{
		Cameras();
		GameObject title = Obj("Title");
		GameObject message = Label("Message", title, "未能取得手机号码，请检查SIM卡");
		message.SetActive(false);
		title.AddComponent<System_Title1>().message = message;
		TitleArt();
	}
}
