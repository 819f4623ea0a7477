// The town, the world map and its fight maps: the NetWork object with GameScene, the walking avatar with its
// animations, the sites, the online players, the message boxes and the status bar; and the town's sites that have
// no content.
using UnityEngine;

public static partial class Scenes
{
	// The town's sites, each one's id being its place here (Town.SitePrefabs); city c has them all, laid out
	// in a grid turned c places on.
	private static readonly string[] TownSites = { "City", "Ranking", "Fight", "Rob", "Escort", "Setout", "Bazaar",
		"Sacrifice", "Storage", "Force", "Normal", "Station", "Recruit", "Britetro", "Exercise", "Train", "WorldMap" };

	[Scene("Base_Array_Town")]
	private static void BaseArrayTown()
	{
		GameScene game = MapScene();
		Town town = game.gameObject.AddComponent<Town>();
		foreach (string name in TownSites)
			town.SitePrefabs.Add(Engine.BuildPrefab(() => MapSite(name)));
		for (int c = 0; c < 4; c++)
		{
			City city = new City { id = c, name = "Town" + c };
			for (int i = 0; i < TownSites.Length; i++)
				city.citySites.Add(new CitySite { id = (i + c) % TownSites.Length, sPosition = new Vector2(-360 + (i % 6) * 144, 220 - (i / 6) * 170) });
			town.Citys.Add(city);
		}
		game.scene = Obj("Scene");
		game.scene.AddComponent<ShowCity>();
		game.buildMessageBox = InfoBox("BuildMessageBox");
		GetOnlineUser online = Obj("OnlineUsers").AddComponent<GetOnlineUser>();
		online.onlineUser = Engine.BuildPrefab(() =>
		{
			GameObject user = Obj("OnlineUser");
			user.AddComponent<OnlineUserMove>();
			Label("Name", user);
			Label("ID", user);
			MapAnimation("AnimatMove", user);
			MapAnimation("AnimatWait", user);
			Obj("Body", user).AddComponent<BoxCollider>().size = new Vector3(30, 40, 10);
			return user;
		});
		online.mapWidth = Engine.ScreenWidth;
		online.mapHeight = Engine.ScreenHeight;
		game.userScript = online;
		GameObject bar = Obj("StatusBar");
		GameObject info = Obj("PlayerInfo", bar);
		Label("Level", info);
		Label("Gold", info);
		Label("Silver", info);
		info.AddComponent<PlayerInfo>();
		GameObject exp = Obj("ExpBar", bar);
		exp.transform.position = new Vector3(-380, 300, 0);
		exp.AddComponent<BoxCollider>().size = new Vector3(200, 10, 1);
		exp.AddComponent<PlayerExpBar>();
		GameObject menu = AccountMenu();
		Function("ButtonVillage", ButtonFunction.ButtonType.ButtonLoadScene, menu).loadSceneName = "Level_City";
		Function("ButtonHeroes", ButtonFunction.ButtonType.ButtonLoadScene, menu).loadSceneName = "Base_Hero_Data";
		// The screens GameScene opens by their room (ButtonLoadScene: join, then load the button's text).
		foreach (var screen in new[] { ("ButtonShop", RoomEnum.Room.ShopR, "Base_Shop"), ("ButtonRecharge", RoomEnum.Room.RechargeR, "Base_Recharge"),
			("ButtonOnline", RoomEnum.Room.OnlineR, "Base_Online"), ("ButtonFriends", RoomEnum.Room.FriendsR, "Base_Friends"),
			("ButtonAddFriends", RoomEnum.Room.FriendsR, "Base_AddFriends"), ("ButtonEmail", RoomEnum.Room.FriendsR, "Base_Email"),
			("ButtonFightOfficer", RoomEnum.Room.FightOR, "Base_Fight_Officer"), ("ButtonFightPlayer", RoomEnum.Room.FightPR, "Base_Fight_Player") })
			Button(screen.Item1, global::Button.ButtonActions.ButtonLoadScene, screen.Item3, menu).gameObject.AddComponent<RoomEnum>().room = screen.Item2;
		GameObject sound = Function("ButtonSound", ButtonFunction.ButtonType.ButtonCutvoer, menu).gameObject;
		sound.AddComponent<Sound>().texts = new[] { "SoundOn", "SoundOff" };
		Obj("Background", sound).AddComponent<UISprite>();
		Label("Label", sound);
		SoundEffect click = sound.AddComponent<SoundEffect>();
		click.trigger = SoundEffect.Trigger.OnClick;
		click.clip = new AudioClip { name = "Click" };
		Function("ButtonUrl", ButtonFunction.ButtonType.ButtonLoadUrl, menu).loadSceneName = "http://127.0.0.1/help.html";
		for (int i = 0; i < menu.transform.childCount; i++)   // two rows below the sites
			menu.transform.GetChild(i).position = new Vector3(-420 + (i % 8) * 110, -240 - (i / 8) * 50, 0);
	}

	/// <summary>A world-map fight: its enemies, sites that ChooseScene walks into (FightR, Scene_Fight), and the way back.</summary>
	[Scene("Base_Array_Fight0"), Scene("Base_Array_Fight1"), Scene("Base_Array_Fight2"), Scene("Base_Array_Fight3"), Scene("Base_Array_Fight4")]
	[Scene("Base_Array_Fight5"), Scene("Base_Array_Fight6"), Scene("Base_Array_Fight7"), Scene("Base_Array_Fight8"), Scene("Base_Array_Fight9")]
	private static void BaseArrayFightN()
	{
		MapScene();
		for (int i = 0; i < 10; i++)
			MapSite("enemys" + i).transform.position = new Vector3(-360 + (i % 5) * 180, i < 5 ? 150 : 0, 0);
		MapSite("WorldMap").transform.position = new Vector3(0, -200, 0);
	}

	[Scene("Level_WorldMap")]
	private static void LevelWorldMap()
	{
		MapScene();
		for (int i = 0; i < 4; i++)
			MapSite("Town" + i).transform.position = new Vector3(-300 + i * 200, 200, 0);
		for (int i = 0; i < 10; i++)
			MapSite("Fight" + i).transform.position = new Vector3(-360 + (i % 5) * 180, i < 5 ? -100 : -240, 0);
	}

	[Scene("Base_Array_Rob")]
	[Scene("Base_Array_Escort")]
	[Scene("Base_Array_Setout")]
	[Scene("Base_Array_Town_Station")]
	[Scene("Base_Array_Bazaar")]
	[Scene("Base_Array_Storage")]
	private static void EmptySite()
	{
		Cameras();
		GoBackButton();
	}

	/// <summary>The way back from a site the town loads without a room join (GoBack: the scene left).</summary>
	private static void GoBackButton()
	{
		GameObject back = Obj("GoBack");
		back.transform.position = new Vector3(420, -290, 0);
		back.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		back.AddComponent<GoBack>();
	}

	// What the town and the world map share: NetWork with GameScene, and the avatar (Personer) with its two
	// animations, its name and the trigger of ChooseScene.
	private static GameScene MapScene()
	{
		Cameras();
		GameObject network = NetWork();
		GameScene game = network.AddComponent<GameScene>();
		GameObject avatar = Obj("Personer");
		avatar.AddComponent<Personer>();
		game.playerWait = MapAnimation("AnimatWait", avatar);
		game.playerMove = MapAnimation("AnimatMove", avatar);
		game.Name = Label("Name", avatar);
		GameObject choose = Obj("Choose", avatar);
		choose.AddComponent<BoxCollider>().size = new Vector3(20, 20, 10);
		choose.AddComponent<ChooseScene>();
		game.messageBox = InfoBox("MessageBox");
		return game;
	}

	// A site: the object ChooseScene names by, with a collider child that a tap and the avatar reach.
	private static GameObject MapSite(string name)
	{
		GameObject site = Obj(name);
		Label("Door", site, name).AddComponent<BoxCollider>().size = new Vector3(60, 60, 10);
		return site;
	}

	// An animation, holding a hero's until GameScene or GetOnlineUser names the one to play.
	private static GameObject MapAnimation(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<PlayAnimation>().SetAniFileName("A_Hero0.xani");
		return go;
	}
}
