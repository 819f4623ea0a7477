// The officer and hero screens: recruit, talent search, exercise and training, the team, equipment, skills and
// the hero panel.
using UnityEngine;

public static partial class Scenes
{

	/// <summary>A parent with one label per name, in order: the rows ShowInformation and the panels fill.</summary>
	private static GameObject Labels(string name, params string[] rows)
	{
		// The labels are created in the order of rows and are not placed, so they take no button
		// slot.
		GameObject parent = Obj(name);
		foreach (string row in rows)
			Label(row, parent);
		return parent;
	}

	/// <summary>A hero model: PlayAnimation on the animation files under Resources/, drawn with the Sprite prefab.</summary>
	private static GameObject HeroModel(string name, GameObject go = null)
	{
		// Unlike Model, this adds no actor script. When go is given, name is ignored.
		go = go ?? Engine.BuildPrefab(() => new GameObject(name));
		// The "as" cast leaves aniFileName null if the resource is missing or has another type.
		go.AddComponent<PlayAnimation>().aniFileName = Resources.Load("Animation/A_Hero0.xani", typeof(TextAsset)) as TextAsset;
		return go;
	}

	/// <summary>A button whose room GameScene and the screens join before its action (ButtonLeave: back, in SceneR).</summary>
	private static Button Leave(string name, Button.ButtonActions action = global::Button.ButtonActions.ButtonLeave,
		RoomEnum.Room room = RoomEnum.Room.SceneR, string scene = null)
	{
		// The text argument is used as the scene to load. The RoomEnum is attached after the
		// Button is built.
		Button b = Button(name, action, scene);
		b.gameObject.AddComponent<RoomEnum>().room = room;
		return b;
	}

	/// <summary>The NetWork object with its StaticMessage and a ShowInformation with paging buttons.</summary>
	private static GameObject OfficerNetWork(out ShowInformation show)
	{
		// Cameras resets the counter, so ButtonHeroUp and ButtonHeroDown always take slots 0 and 1
		// on every officer screen.
		Cameras();
		GameObject network = NetWork();
		show = network.AddComponent<ShowInformation>();
		show.heroPrefab = HeroModel("Hero");
		show.buttonHeroUp = Function("ButtonHeroUp", ButtonFunction.ButtonType.ButtonHeroUp).gameObject;
		show.buttonHeroDown = Function("ButtonHeroDown", ButtonFunction.ButtonType.ButtonHeroDown).gameObject;
		// The eight stat labels are made in this order, from "Hp" to "HireMoney".
		show.infosA = Labels("Officer", "Hp", "Power", "PhyDef", "Hit", "Dodge", "Crit", "Ammunition", "HireMoney");
		return network;
	}

	[Scene("Base_Officer_Recruit")]
	private static void BaseOfficerRecruit()
	{
		ShowInformation show;
		GameObject network = OfficerNetWork(out show);
		show.infos = Labels("Recruit", "SpendMoney", "FreeSlots");
		OfficerRecruit recruit = network.AddComponent<OfficerRecruit>();
		recruit.messageBox = InfoBox("MessageBox");
		// Here the wait box is a full InfoBox, unlike the plain label used on the affairs screens.
		recruit.netMessageBox = InfoBox("NetMessageBox");
		// After the two hero buttons, Refresh takes slot 2, HireHero slot 3 and Leave slot 4.
		Button("ButtonRefresh", global::Button.ButtonActions.ButtonRefresh);
		Button("ButtonHireHero", global::Button.ButtonActions.ButtonHireHero);
		Leave("ButtonLeave");
	}

	/// <summary>A GUIText column: StaticText's captions (child tagged Font) or VariableText's figures.</summary>
	private static GameObject TextColumn(string name, string tag, string childTag = null)
	{
		// A null tag leaves the column untagged. childTag goes only on the "Text" child, which
		// holds the GUIText.
		GameObject column = Obj(name, null, tag);
		Obj("Text", column, childTag).AddComponent<GUIText>();
		return column;
	}

	[Scene("Base_Officer_Britetro")]
	private static void BaseOfficerBritetro()
	{
		ShowInformation show;
		GameObject network = OfficerNetWork(out show);
		show.infos = Labels("Britetro", "SpendMoney", "FreeSlots");
		Britetro britetro = network.AddComponent<Britetro>();
		britetro.messageBox = InfoBox("MessageBox");
		britetro.netMessageBox = InfoBox("NetMessageBox");
		// The StaticText column is untagged, while its text child is tagged "Font".
		TextColumn("StaticText", null, "Font").AddComponent<StaticText>().textIndex = 3;
		// The VariableText column is tagged itself, and its child has no tag.
		TextColumn("VariableText", "VariableText").AddComponent<VariableText>();
		Button("ButtonRefresh", global::Button.ButtonActions.ButtonRefresh);
		Button("ButtonHireHero", global::Button.ButtonActions.ButtonHireHero);
		Leave("ButtonLeave");
	}

	[Scene("Base_Officer_Exercise")]
	private static void BaseOfficerExercise() { Exercise(1, 0, 7); }

	[Scene("Base_Officer_Train")]
	private static void BaseOfficerTrain() { Exercise(2, 1, 8); }

	private static void Exercise(int exerciseType, int moneyType, int captions)
	{
		ShowInformation show;
		GameObject network = OfficerNetWork(out show);
		network.AddComponent<RaceText>();
		// The eight rows are filled in order, from "Name" to "Time".
		show.infos = Labels("Exercise", "Name", "Race", "Level", "Strength", "Intellect", "Experience", "Cost", "Time");
		// The timer label is created outside the "Exercise" parent and gets its own ShowTime.
		show.time = Label("ExerciseTime", null);
		show.time.AddComponent<ShowTime>();
		HeroExercise exercise = network.AddComponent<HeroExercise>();
		exercise.exerciseType = exerciseType;
		exercise.moneyType = moneyType;
		exercise.messageBox = InfoBox("MessageBox");
		exercise.netMessageBox = InfoBox("NetMessageBox");
		TextColumn("StaticText", null, "Font").AddComponent<StaticText>().textIndex = captions;
		// The placement slots are HeroUp 0, HeroDown 1, Exercise 2 and Leave 3.
		Button("ButtonExercise", global::Button.ButtonActions.ButtonExercise);
		Leave("ButtonLeave");
	}

	/// <summary>A row of places (no collider) at y, 100 px apart from x, each of size px.</summary>
	private static GameObject Places(string name, string child, int count, float x, float y, float size)
	{
		// Places do not call Place, so they take no button slot. Their positions are local to the
		// row, which stays at the origin.
		GameObject row = Obj(name);
		for (int i = 0; i < count; i++)
		{
			GameObject place = Obj(child + i, row);
			// For "HeroBack" (5 places from x = -300), the places sit at x = -300, -200, -100, 0
			// and 100 on y = 0, and each is 60 px.
			place.transform.localPosition = new Vector3(x + 100 * i, y, 0);
			place.transform.localScale = new Vector3(size, size, 1);
		}
		return row;
	}

	[Scene("Base_Hero_Team")]
	private static void BaseHeroTeam()
	{
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<RaceText>();
		ShowTeamInfo show = network.AddComponent<ShowTeamInfo>();
		show.heroIcon = Engine.BuildPrefab(() => new GameObject("HeroIcon"));
		show.heroIcon.transform.localScale = new Vector3(60, 60, 1);
		// The components are added by Type, in this order.
		foreach (System.Type t in new[] { typeof(UISprite), typeof(BoxCollider), typeof(ActorIndex), typeof(DragButton) })
			show.heroIcon.AddComponent(t);
		show.teamHero = Engine.BuildPrefab(() => new GameObject("TeamHero"));
		foreach (System.Type t in new[] { typeof(UISprite), typeof(BoxCollider), typeof(ActorIndex), typeof(ButtonFunction) })
			show.teamHero.AddComponent(t);
		// Clicking a team hero runs the cancel action.
		show.teamHero.GetComponent<ButtonFunction>().buttonType = ButtonFunction.ButtonType.ButtonCancelTeamHero;
		show.heroIconBack = Places("HeroBack", "HeroBack", 5, -300, 0, 60);
		// There is one team place per team member allowed, starting at (-100, -200), each 80 px.
		show.teamIconBack = Places("TeamBack", "TeamBack", UserData.MaxTeamMembers, -100, -200, 80);
		show.heroInTeamInfo = Places("InTeam", "InTeam", UserData.MaxTeamMembers, 0, 0, 1);
		// This uses the same count as the "InTeam" places, so GetChild(i) stays in range. Every
		// InTeam place starts hidden.
		for (int i = 0; i < UserData.MaxTeamMembers; i++)
			show.heroInTeamInfo.transform.GetChild(i).gameObject.SetActive(false);
		show.heroNatureInfo = Labels("Hero", "Name", "Race", "Level", "Strength", "Intellect");
		show.selectBox = Obj("SelectBox");
		show.selectBox.AddComponent<ActorIndex>();
		// The selection box starts hidden, with its ActorIndex already attached.
		show.selectBox.SetActive(false);
		show.heroPrefab = HeroModel("Hero");
		HeroTeam team = network.AddComponent<HeroTeam>();
		team.messageBox = InfoBox("MessageBox");
		team.netMessageBox = InfoBox("NetMessageBox");
		team.confrimDropOutBox = InfoBox("ConfirmBox");
		// No object was placed earlier on this screen, so Leave takes slot 0 and ButtonDropOut
		// takes slot 1.
		Leave("ButtonLeave");
		Button("ButtonDropOut", global::Button.ButtonActions.ButtonDropOut);
	}

	/// <summary>
	/// The hero panel "playerData" (showData) over a GameScene, as the town and village hold them: the player's
	/// avatar and name that GameScene draws, ButtonShowMenu opens the panel, ButtonUpdate dismisses the hero shown.
	/// </summary>
	[Scene("Base_Hero_Data")]
	private static void BaseHeroData()
	{
		Cameras();
		GameObject network = NetWork();
		GameScene game = network.AddComponent<GameScene>();
		GameObject player = Obj("Player");
		player.AddComponent<Personer>();
		game.Name = Label("Name", player);
		// Both the waiting model and the moving model are built on children of "Player", so the
		// null names are ignored.
		game.playerWait = HeroModel(null, Obj("AnimatWait", player));
		game.playerMove = HeroModel(null, Obj("AnimatMove", player));
		GameObject panel = Obj("playerData");
		panel.AddComponent<StaticMessage>();
		showData show = panel.AddComponent<showData>();
		show.type = showData.PlayerType.players;
		show.messageBox = InfoBox("MessageBox");
		show.netMessageBox = InfoBox("NetMessageBox");
		Label("level", panel);
		Label("Data", panel);
		GameObject ani = HeroModel(null, Obj("playerAni", panel));
		// The panel's hero is at (200, 0), with a 100×100 collider for clicks.
		ani.transform.position = new Vector3(200, 0, 0);
		ani.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		Function("ButtonShowMenu", ButtonFunction.ButtonType.ButtonShowMenu).showMenu = panel;
		// ButtonUpdate is inside the panel and hides with it. It still uses up slot 1, after
		// ButtonShowMenu at slot 0.
		Button("ButtonUpdate", global::Button.ButtonActions.ButtonUpdate, null, panel);
		// The panel is hidden only after its children are built, and ButtonShowMenu keeps a
		// reference to it.
		panel.SetActive(false);
		// These three buttons take slots 2, 3 and 4. Each pairs its room with the scene it loads.
		Leave("ButtonTeam", global::Button.ButtonActions.ButtonLoadScene, RoomEnum.Room.TeamR, "Base_Hero_Team");
		Leave("ButtonEquipment", global::Button.ButtonActions.ButtonLoadScene, RoomEnum.Room.EquipmentR, "Base_Equipment");
		Leave("ButtonSkill", global::Button.ButtonActions.ButtonLoadScene, RoomEnum.Room.SkillR, "Base_Hero_Skill");
		BackTownButton();
	}

	/// <summary>An equipment slot: Equipment with its icon "equip" and "Background", 60 px.</summary>
	private static GameObject Slot(GameObject go)
	{
		go.AddComponent<Equipment>();
		// Equipment slots use a 60×60 collider, smaller than a button's 80×40 in width.
		go.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
		Obj("equip", go).AddComponent<UISprite>();
		Obj("Background", go).AddComponent<UISprite>();
		return go;
	}

	/// <summary>The bag (20 slots made from the equipBack prefab) and the hero's five slots equipBack0-4.</summary>
	[Scene("Base_Equipment")]
	private static void BaseEquipment()
	{
		Cameras();
		// The bag slot prefab is built with the same Slot layout as the hero's five slots.
		Engine.RegisterPrefab("Prefabs/Equipment/equipBack", Engine.BuildPrefab(() => Slot(new GameObject("equipBack"))));
		Engine.RegisterPrefab("Prefabs/Equipment/curEquip", Engine.BuildPrefab(() => new GameObject("curEquip")));
		((GameObject)Resources.Load("Prefabs/Equipment/curEquip")).AddComponent<UISprite>();
		Obj("Panel", null, "Panel");
		GameObject network = NetWork();
		GameEquipment equipment = network.AddComponent<GameEquipment>();
		equipment.messageBox = InfoBox("MessageBox");
		equipment.netMessageBox = InfoBox("NetMessageBox");
		equipment.eqAttriBute = InfoBox("Attribute");
		equipment.delEqMessageBox = InfoBox("DeleteBox");
		equipment.equips = Obj("Equips");
		for (int i = 0; i < 5; i++)
			Slot(Obj("equipBack" + i, equipment.equips)).transform.position = new Vector3(-200 + 100 * i, -250, 0);
		equipment.knapsack = Obj("Knapsack");
		equipment.knapsack.transform.position = new Vector3(-400, 150, 0);
		UIGrid grid = equipment.knapsack.AddComponent<UIGrid>();
		// With ten cells per line and 70 px cells, 20 bag slots make two rows of ten.
		grid.maxPerLine = 10;
		grid.cellWidth = grid.cellHeight = 70;
		equipment.playerEqBack = Labels("Hero", "MainName", "name", "level");
		// The hero model is a child of the "Hero" labels parent, at (300, -100), with a 100×100
		// collider.
		GameObject ani = HeroModel(null, Obj("playerAni", equipment.playerEqBack));
		ani.transform.position = new Vector3(300, -100, 0);
		ani.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		Leave("ButtonLeave");
		// Both of these buttons live in the hidden DeleteBox. Leave takes slot 0, and they take
		// slots 1 and 2.
		Button("ButtonDemo", global::Button.ButtonActions.ButtonDemo, null, equipment.delEqMessageBox);
		Button("ButtonPageUp", global::Button.ButtonActions.ButtonPageUp, null, equipment.delEqMessageBox);
	}

	/// <summary>The skills screen: three slots (name, sp, proficiency, chance) with their buttons, and the bag.</summary>
	[Scene("Base_Hero_Skill")]
	private static void BaseHeroSkill()
	{
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<ButtonNetWork>();
		ChangeSkills skills = network.AddComponent<ChangeSkills>();
		// The skill bag is found by its "SkillBag" tag, so it is given one here.
		Label("SkillBag", null).tag = "SkillBag";
		for (int i = 0; i < UserData.MaxSkills; i++)
		{
			skills.skillParent.Add(Labels("Skill" + i, "SkillName", "ConsumeSp", "Proficiency", "Probability"));
			// All three buttons of a skill share buttonCancelIndex i. Each skill uses up three
			// placement slots, so skill i's buttons sit at slots 3i to 3i+2; for example, skill 1
			// uses slots 3, 4 and 5.
			Function("ButtonCancelSkill" + i, ButtonFunction.ButtonType.ButtonCancelSkill).buttonCancelIndex = i;
			Function("ButtonSkillUp" + i, ButtonFunction.ButtonType.ButtonSkillUp).buttonCancelIndex = i;
			Function("ButtonSkillDown" + i, ButtonFunction.ButtonType.ButtonSkillDown).buttonCancelIndex = i;
		}
		// The wear and paging buttons come after every skill's buttons, so their slots depend on
		// UserData.MaxSkills.
		Function("ButtonWearSkill", ButtonFunction.ButtonType.ButtonWearSkill);
		Function("ButtonPageUp", ButtonFunction.ButtonType.ButtonPageUp);
		Function("ButtonPageDown", ButtonFunction.ButtonType.ButtonPageDown);
		Leave("ButtonLeave");
	}
}
