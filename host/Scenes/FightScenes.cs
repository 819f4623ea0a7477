// The campaign and the fights: the chapter map, the chapters' level maps, the level show (Level_Mission), the
// world-map grid fight (Scene_Fight / Scene_Mission), the random fight, the ranking and its duel variants, and
// the PvP show (Level_Fight) loaded over them.
using UnityEngine;

public static partial class Scenes
{

	/// <summary>A model that plays an animation file of Resources/Animation, with its actors' script.</summary>
	private static GameObject Model<T>(string name, GameObject go = null) where T : Component
	{
		// When go is passed in, components are added to that object and name is ignored; callers
		// that pass an object give null.
		go = go ?? Engine.BuildPrefab(() => new GameObject(name));
		// Every model loads the same animation resource. The "as" cast leaves aniFileName null if
		// the resource is missing or is not a TextAsset.
		go.AddComponent<PlayAnimation>().aniFileName = Resources.Load("Animation/A_Hero0.xani", typeof(TextAsset)) as TextAsset;
		// For Model<PlayAnimation> this skips a second PlayAnimation, so the result is only the
		// animated model with no actor script.
		if (typeof(T) != typeof(PlayAnimation)) go.AddComponent<T>();
		return go;
	}

	private static GameObject Face()
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject face = new GameObject("Face");
			face.AddComponent<UISprite>();
			face.AddComponent<LittleAnimation>().playTime = 1;
			return face;
		});
	}

	/// <summary>A picture with a "Background" sprite, as City_Folders and City_Levels read it.</summary>
	private static GameObject Tile(GameObject go, string tag, string sprite)
	{
		// The tag goes on the object itself, while the sprite name goes on its "Background" child.
		go.tag = tag;
		Obj("Background", go).AddComponent<UISprite>().spriteName = sprite;
		return go;
	}

	[Scene("Base_Array_City")]
	private static void BaseArrayCity()
	{
		// This runs before Cameras, which sets the placement counter back to zero, so anything it
		// positions through Place is not counted for the folders below.
		GoBackButton();
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<GameCity>().isMap = true;
		network.AddComponent<ChooseFolder>();
		network.AddComponent<InitCitys>();
		for (int i = 0; i < 3; i++)
		{
			// Place puts the folders at slots 0, 1 and 2: (-420, 280), (-310, 280) and (-200,
			// 280). Each folder's sprite is named after it, from "Folder0" to "Folder2".
			GameObject folder = Tile(Place(Obj("Folder" + i)), "Folders", "Folder" + i);
			folder.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
			folder.AddComponent<City_Folders>().folderIndex = i;
		}
	}

	/// <summary>
	/// One builder serves all three scene names, because SceneAttribute allows multiple uses and
	/// RegisterAll registers each name.
	/// </summary>
	[Scene("Folder_0")]
	[Scene("Folder_1")]
	[Scene("Folder_2")]
	private static void FolderN()
	{
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<ChooseFolder>();
		network.AddComponent<InitCitys>();
		Level_Levels levels = network.AddComponent<Level_Levels>();
		levels.playerPrefab = Model<BaseActor>("Hero");
		levels.enemyPrefabs = Model<BaseAudience>("Audience");
		GameCity city = network.AddComponent<GameCity>();
		city.netMessageBox = Label("NetMessageBox", null, "...");
		city.netMessageBox.SetActive(false);
		for (int i = 0; i < 10; i++)
		{
			// Level numbers start at 1 while levelIndex starts at 0, so the button "Level0" stands
			// for level 1.
			levels.levelAttribute.Add(new LevelAttribute { level = i + 1 });
			// The ten level buttons fill slots 0–9: eight in the first row at y = 280, then Level8
			// and Level9 at y = 230.
			Button level = Button("Level" + i, global::Button.ButtonActions.ButtonLoadLevel);
			Tile(level.gameObject, "Levels", "Level");
			level.gameObject.AddComponent<City_Levels>().levelIndex = i;
		}
		// This is slot 10: 10 % 8 = 2 gives x = -200, and 10 / 8 = 1 gives y = 230.
		Function("ButtonBackMap", ButtonFunction.ButtonType.ButtonBackMap);
	}

	[Scene("Level_Mission")]
	private static void LevelMission()
	{
		// The level show does not call Cameras and brings its own camera. Because the counter is
		// not reset, its two buttons continue from the slot count left by the scene built before
		// it.
		GameObject root = Obj("Mission");
		GameObject camera = Obj("MissionCamera", root);
		camera.transform.position = new Vector3(0, 0, -100);
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();
		GameObject show = Obj("Show", root, "MainObject");
		show.AddComponent<StaticMessage>();
		Level_Fight fight = show.AddComponent<Level_Fight>();
		fight.facePrefab = Face();
		// The audience thresholds rise from 10 to 90, from the lowest band up to the highest.
		fight.audActPercent = new AudienceActPercent { lowLPercent = 10, lowMPercent = 20, lowHPercent = 30, middlePercent = 50, highLPercent = 70, highMPercent = 80, highHPercent = 90 };
		fight.result = Obj("Result", root);
		fight.result.AddComponent<Result>();
		fight.result.AddComponent<RotatActor>();
		Label("Label", fight.result);
		Button("ButtonResult", global::Button.ButtonActions.ButtonResult, null, fight.result);
		// The result box is hidden only after its label and button have been added under it.
		fight.result.SetActive(false);
		FlexBar bar = Obj("Morale", root).AddComponent<FlexBar>();
		bar.isFreeBar = true;
		bar.barType = FlexBar.BarType.freeBar;
		bar.transform.localScale = new Vector3(200, 10, 1);
		Function("ButtonSkipFight", ButtonFunction.ButtonType.ButtonSkipFight, root);
	}

	[Scene("Scene_Fight")]
	[Scene("Scene_Mission")]
	private static void SceneFight()
	{
		Cameras();
		// This NetWork object is made by hand rather than with NetWork(), so it gets no
		// StaticMessage; the StaticMessage goes on "Battle" instead.
		GameObject network = Obj("NetWork", null, "NetWork");
		network.AddComponent<ButtonNetWork>();
		FightNetWork net = network.AddComponent<FightNetWork>();
		net.loadUI = Label("Loading", null, "...");
		net.showUI = Obj("Battle");
		net.showUI.SetActive(false);
		net.showUI.AddComponent<StaticMessage>();
		Fight fight = net.showUI.AddComponent<Fight>();
		fight.ourTeam = Obj("OurTeam", net.showUI).transform;
		fight.enemyTeam = Obj("EnemyTeam", net.showUI).transform;
		for (int i = 0; i < 9; i++)
		{
			// Slot i is at column i % 3 and row i / 3. For example, i = 4 puts our unit at (-160,
			// 0) and the enemy at (160, 0), and i = 8 gives (-220, -60) and (220, -60). The two
			// teams mirror each other around x = 0.
			fight.teamPosOur.Add(new Vector3(-100 - 60 * (i % 3), 60 - 60 * (i / 3), 0));
			fight.teamPosEnemy.Add(new Vector3(100 + 60 * (i % 3), 60 - 60 * (i / 3), 0));
		}
		fight.charaterPrefab = Engine.BuildPrefab(() =>
		{
			GameObject unit = new GameObject("Unit");
			unit.AddComponent<StaticMessage>();
			Actor actor = unit.AddComponent<Actor>();
			// The model is a child named "Model", so the actor and the animation sit on separate
			// objects.
			Model<PlayAnimation>("Model", Obj("Model", unit));
			// This object is made without a parent.
			actor.label = Obj("Value");
			actor.label.AddComponent<UILabel>();
			actor.label.AddComponent<UpValue>().interval = 2;
			return unit;
		});
		// The result box is not hidden itself, but it sits under "Battle", which starts inactive.
		fight.messagebox = Obj("FightResult", net.showUI);
		fight.messagebox.AddComponent<Info_MessageBox>();
		Label("Text", fight.messagebox);
		Obj("win", fight.messagebox).AddComponent<UISprite>();
		Obj("Eqip", fight.messagebox).AddComponent<UISprite>();
		Obj("Eqip1", fight.messagebox);
		Button leave = Button("ButtonLeave", global::Button.ButtonActions.ButtonLeave, null, fight.messagebox);
		leave.gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
		// The leave button is also the one the fight holds as its OK button.
		fight.btnOk = leave.gameObject;
		// The Button helper's text argument carries the name of the scene to load.
		Button("ButtonLoadScene", global::Button.ButtonActions.ButtonLoadScene, "Base_Array_Town", fight.messagebox).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
		Button("ButtonDemo", global::Button.ButtonActions.ButtonDemo, null, net.showUI);
	}

	/// <summary>
	/// A ranking or opponents screen: "View" holds the NetWork object and what the PvP show hides, the boxes stay
	/// outside it. Returns the NetWork object.
	/// </summary>
	private static GameObject FightList(out GameObject messageBox, out GameObject netMessageBox)
	{
		// Each ranking or opponents screen gets a fresh camera setup, and its placement count
		// starts again at zero.
		Cameras();
		GameObject view = Obj("View", null, "View");
		GameObject network = Obj("NetWork", view, "NetWork");
		network.AddComponent<StaticMessage>();
		messageBox = InfoBox("MessageBox");
		netMessageBox = Label("NetMessageBox", null, "...");
		netMessageBox.SetActive(false);
		return network;
	}

	[Scene("Base_Array_Fight")]
	private static void BaseArrayFight()
	{
		// This is called before FightList's Cameras resets the counter.
		GoBackButton();
		GameObject box, wait;
		GameObject network = FightList(out box, out wait);
		FightRandom random = network.AddComponent<FightRandom>();
		random.messageBox = box;
		random.netMessageBox = wait;
		GameObject players = Obj("Players");
		network.AddComponent<ShowInformation>().infos = players;
		for (int i = 0; i < 3; i++)
		{
			// Only each row's button is placed on the grid. Its two labels stay at the origin, and
			// the ActorIndex sits on the button itself.
			GameObject row = Obj("Player" + i, players);
			Button("Button", global::Button.ButtonActions.ButtonFight, null, row).gameObject.AddComponent<ActorIndex>();
			Label("Label1", row);
			Label("Label2", row);
		}
	}

	/// <summary>The ranking: rows under NetWork (RankingBar's playerLabel), with the page and the player's rank.</summary>
	private static RankingBar Ranking(GameObject network, bool fightRows)
	{
		RankingBar bar = network.AddComponent<RankingBar>();
		// The record count matches the four rows made below.
		bar.recordCount = 4;
		// The rows are created under NetWork itself, which is why NetWork is also the object that
		// holds the player rows.
		bar.playerLabel = network;
		bar.pageNum = Label("Page");
		bar.playerRank = Label("Rank");
		bar.playerRank.AddComponent<DefaultText>().text = "-";
		for (int i = 1; i <= 4; i++)
		{
			// Ranking rows start fights. On the officer and player screens, the rows are
			// ButtonFunction choices instead.
			GameObject row = fightRows
				? Button("Rank" + i, global::Button.ButtonActions.ButtonFight, null, network).gameObject
				: Function("Rank" + i, ButtonFunction.ButtonType.ButtonChooseEnemy, network).gameObject;
			// Model is given the row object and a null name, so the animation and RankingBarIndex
			// go on the row itself. Indices run from 1 to 4.
			Model<RankingBarIndex>(null, row).GetComponent<RankingBarIndex>().index = i;
			for (int j = 0; j < 5; j++)
				Label("Label" + j, row);
		}
		// The rows take slots 0–3, so page up and page down take slots 4 and 5.
		Button("ButtonPageUp", global::Button.ButtonActions.ButtonPageUp);
		Button("ButtonPageDown", global::Button.ButtonActions.ButtonPageDown);
		return bar;
	}

	[Scene("Base_Fight_Ranking")]
	private static void BaseFightRanking()
	{
		GoBackButton();
		GameObject box, wait;
		GameObject network = FightList(out box, out wait);
		FightRank rank = network.AddComponent<FightRank>();
		rank.messageBox = box;
		rank.netMessageBox = wait;
		Ranking(network, true);
	}

	[Scene("Base_Fight_Officer")]
	private static void BaseFightOfficer()
	{
		GameObject box, wait;
		GameObject network = FightList(out box, out wait);
		network.AddComponent<FightOfficer>().messageBox = box;
		Ranking(network, false);
		// On the officer and player screens, ButtonFight takes slot 6 and the leave button takes
		// slot 7 at (350, 280).
		Button("ButtonFight", global::Button.ButtonActions.ButtonFight);
		Leave("ButtonLeave");
	}

	[Scene("Base_Fight_Player")]
	private static void BaseFightPlayer()
	{
		GameObject box, wait;
		GameObject network = FightList(out box, out wait);
		network.AddComponent<FightPlayer>().messageBox = box;
		Ranking(network, false);
		Button("ButtonFight", global::Button.ButtonActions.ButtonFight);
		Leave("ButtonLeave");
	}

	[Scene("Level_Fight")]
	private static void LevelFight()
	{
		// Like Level_Mission, this show adds no camera and does not reset the placement counter.
		GameObject root = Obj("PkShow");
		Obj("Panel", root, "Panel");
		GameObject stage = Obj("Stage", root, "MainObject");
		stage.AddComponent<StaticMessage>();
		CreateFightingHero show = stage.AddComponent<CreateFightingHero>();
		show.fightingHeroPref = Model<BaseActor>("Hero");
		show.audiencePref = Model<BaseAudience>("Audience");
		show.facePrefab = Face();
		show.result = Obj("PkResult", root);
		Label("Label", show.result);
		Function("ButtonBackRanking", ButtonFunction.ButtonType.ButtonBackRanking, show.result);
		show.result.SetActive(false);
		// The damage bar is built the same way as Level_Mission's morale bar.
		FlexBar bar = Obj("Hurt", root).AddComponent<FlexBar>();
		bar.isFreeBar = true;
		bar.barType = FlexBar.BarType.freeBar;
		bar.transform.localScale = new Vector3(200, 10, 1);
		Function("ButtonSkipFight", ButtonFunction.ButtonType.ButtonSkipFight, root);
	}
}
