// General UI: the title's name animation and music, the title variant System_Title1, and the host's own
// scenes to try the sound button and the navigation buttons: UI_Menu (a menu), UI_Screen (a screen with
// its back buttons) and UI_Panel (loaded on top of the menu).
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

	/// <summary>
	/// A menu: GameEmail is its network script, the lightest of the game's that opens a screen by room join
	/// (Button ButtonLoadScene); the ButtonFunction buttons open a screen, the bag menu on top, a web address
	/// and switch the sound. The bag menu hides the Level-tagged root, network script included.
	/// </summary>
	[Scene("UI_Menu")]
	private static void UIMenu()
	{
		Cameras();
		GameObject menu = Obj("Menu", null, "Level");
		GameObject network = Obj("NetWork", menu, "NetWork");
		network.AddComponent<StaticMessage>();
		GameEmail mail = network.AddComponent<GameEmail>();
		mail.systemMes = Obj("SystemMes", menu);
		mail.SystemMessageView = Obj("SystemMessageView", menu);
		mail.PanelClipView = Obj("PanelClipView", menu);
		mail.PanelClipView.AddComponent<UIGrid>();
		mail.SystemMessageView.AddComponent<UIGrid>();
		Label("Caption", menu, "UI_Menu").tag = "DrawText";
		Button("ButtonScreen", global::Button.ButtonActions.ButtonLoadScene, "UI_Screen", menu).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.OnlineR;
		Button panel = Button("ButtonPanel", global::Button.ButtonActions.ButtonLoadScene, "UI_Panel", menu);
		panel.isAdditive = true;
		panel.gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.FriendsR;
		Label("Hint", panel.gameObject, "UI_Panel");
		Function("ButtonOpen", ButtonFunction.ButtonType.ButtonLoadScene, menu).loadSceneName = "UI_Screen";
		Function("ButtonBag", ButtonFunction.ButtonType.ButtonLoadMenu, menu).loadSceneName = "UI_Panel";
		Function("ButtonUrl", ButtonFunction.ButtonType.ButtonLoadUrl, menu).loadSceneName = "http://127.0.0.1/help.html";
		GameObject sound = Function("ButtonSound", ButtonFunction.ButtonType.ButtonCutvoer, menu).gameObject;
		sound.AddComponent<Sound>().texts = new[] { "SoundOn", "SoundOff" };
		Obj("Background", sound).AddComponent<UISprite>();
		Label("Label", sound);
		SoundEffect click = sound.AddComponent<SoundEffect>();
		click.trigger = SoundEffect.Trigger.OnClick;
		click.clip = new AudioClip { name = "Click" };
	}

	/// <summary>A screen (GameOnline as its network script) with a ButtonLeave and a GoBack button.</summary>
	[Scene("UI_Screen")]
	private static void UIScreen()
	{
		Cameras();
		Obj("NetWork", null, "NetWork").AddComponent<GameOnline>();
		Button("ButtonLeave", global::Button.ButtonActions.ButtonLeave).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
		GameObject back = Place(Obj("ButtonBack"));
		back.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		back.AddComponent<GoBack>();
	}

	/// <summary>Loaded on top of the menu, with the menu's camera; ButtonBackGame closes it.</summary>
	[Scene("UI_Panel")]
	private static void UIPanel()
	{
		Function("ButtonClose", ButtonFunction.ButtonType.ButtonBackGame);
	}
}
