// The village (Level_City) with its building buttons and tutorials, a building's screen (Base_Building, room
// BuildingR) and the story tutorial (Level_Story, opened from the village).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// The village's buildings: id, name, the resource it produces (null: none).
	private static readonly (int id, string name, ProductType? product)[] Buildings =
	{
		(1, "Warehouse", null), (2, "BambooForest", ProductType.BAMBOO), (3, "Woods", ProductType.WOOD), (4, "MartialClub", null),
	};

	[Scene("Level_City")]
	private static void LevelCity()
	{
		Cameras();
		GameObject network = NetWork();
		// The avatar and message box are made as in MapScene, but without its Choose trigger and
		// with OK buttons that close the boxes.
		GameScene game = network.AddComponent<GameScene>();
		GameObject avatar = Obj("Personer");
		avatar.AddComponent<Personer>();
		game.playerWait = MapAnimation("AnimatWait", avatar);
		game.playerMove = MapAnimation("AnimatMove", avatar);
		game.Name = Label("Name", avatar);
		game.messageBox = InfoBox("MessageBox");
		Ok("ButtonMessageOK", game.messageBox);
		game.buildMessageBox = InfoBox("BuildMessageBox");
		// The build box gets ButtonBuild and a cancel button of the Ok kind.
		Button("ButtonBuild", global::Button.ButtonActions.ButtonBuild, null, game.buildMessageBox);
		Ok("ButtonCancel", game.buildMessageBox);

		GameObject info = Obj("PlayerInfo");
		info.AddComponent<PlayerInfo>();
		foreach (string row in new[] { "PlayerLevel", "Gold", "Silver" })
			Label(row, info);

		GameObject levelObj = Obj("Level", null, "Level");
		levelObj.AddComponent<HelpMessage>();
		// Level shares the game's messageBox object rather than a box of its own, and gets its own
		// help box, closed by ButtonHelpOK.
		Level level = levelObj.AddComponent<Level>();
		level.messageBox = game.messageBox;
		level.helpMessageBox = InfoBox("HelpMessageBox");
		Function("ButtonHelpOK", ButtonFunction.ButtonType.ButtonHelpOK, level.helpMessageBox);
		level.buildingButtons = Obj("Buildings");
		level.unBuildButtons = Obj("UnBuild");

		// The building menu, with one panel "Team<id>" per building that leads into its screen.
		GameObject menu = Obj("Menu");
		GameObject teams = Obj("Teams");
		teams.AddComponent<RotatActor>();
		// Pressing the menu's OK shows the Teams object as its child menu.
		ButtonFunction ok = Ok("ButtonMenuOK", menu);
		ok.isShowChild = true;
		ok.childMenu = teams;
		// For each of the four buildings this makes an unbuilt button, a hidden worker, a hidden
		// built button with a hidden Info child, and an Enter button; for example id 2,
		// BambooForest, also gets ProductConstruction with BAMBOO, while Warehouse and MartialClub
		// get none.
		foreach (var b in Buildings)
		{
			// The unbuilt button stays active and carries the id in ConstructionID, as do the
			// built, Info and Enter objects.
			Button(b.name, global::Button.ButtonActions.ButtonBuildInfo, null, level.unBuildButtons).gameObject.AddComponent<ConstructionID>().id = b.id;
			GameObject worker = Obj("Worker" + b.id, levelObj);
			worker.AddComponent<BuildWorker>().id = b.id;
			worker.SetActive(false);

			ButtonFunction built = Function(b.name, ButtonFunction.ButtonType.ButtonShowChildren, level.buildingButtons);
			// Built buttons are tagged Button2, which the unbuilt ones are not.
			built.gameObject.tag = "Button2";
			built.gameObject.AddComponent<ConstructionID>().id = b.id;
			if (b.product != null)
				built.gameObject.AddComponent<ProductConstruction>().productType = b.product.Value;
			// The Info button opens the building menu with Teams as its child menu and starts
			// hidden, as does its built parent.
			ButtonFunction show = Function("Info" + b.id, ButtonFunction.ButtonType.ButtonShowMenu, built.gameObject);
			show.gameObject.AddComponent<ConstructionID>().id = b.id;
			show.showMenu = menu;
			show.childMenu = teams;
			show.gameObject.SetActive(false);
			built.gameObject.SetActive(false);

			// Enter lives under Team<id> inside Teams and loads Base_Building; its RoomEnum names
			// BuildingR.
			Button enter = Button("Enter" + b.id, global::Button.ButtonActions.ButtonLoadScene, "Base_Building", Obj("Team" + b.id, teams));
			enter.gameObject.AddComponent<ConstructionID>().id = b.id;
			enter.gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.BuildingR;
		}
		// Menu and Teams are hidden only after the loop has filled them.
		menu.SetActive(false);
		teams.SetActive(false);
		Function("ButtonStory", ButtonFunction.ButtonType.ButtonLoadScene).loadSceneName = "Level_Story";
		Function("ButtonBag", ButtonFunction.ButtonType.ButtonLoadMenu).loadSceneName = "Base_Hero_Skill";
		BackTownButton();
		// All of it under the UI root, as the scene holds it: the bag hides the root of the Level-tagged object.
		GameObject ui = GameObject.Find("UI Root (2D)");
		// SkipWhile drops every object Engine.AllObjects gives before the UI root, so only root
		// objects after it, in that order, move under it, and the root itself is left out; if Find
		// returns null, every non-null object is skipped and nothing moves.
		foreach (GameObject o in Engine.AllObjects().SkipWhile(o => o != ui))
			if (o.transform.parent == null && o != ui)
				o.transform.parent = ui.transform;
	}

	/// <summary>The way back to the town, whichever screen was left last.</summary>
	private static void BackTownButton()
	{
		// It always loads Base_Array_Town.
		Function("ButtonBackTown", ButtonFunction.ButtonType.ButtonLoadScene).loadSceneName = "Base_Array_Town";
	}

	[Scene("Base_Building")]
	private static void BaseBuilding()
	{
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<BuildingInfo>();
		// BuildingInfo, ShowInformation, Constructions and ShowConstructionInfo all share the
		// network object.
		ShowInformation info = network.AddComponent<ShowInformation>();
		info.infos = Obj("Infos");
		foreach (string row in new[] { "InfoName", "InfoLevel", "InfoCost" })
			Label(row, info.infos);
		Constructions constructions = network.AddComponent<Constructions>();
		constructions.netMessageBox = InfoBox("NetMessageBox");
		constructions.netMessageBox.AddComponent<StaticMessage>();
		// The net box carries StaticMessage and ConnectionTimeout, while the plain message box
		// carries RotatActor and an Ok button.
		constructions.netMessageBox.AddComponent<ConnectionTimeout>();
		constructions.messageBox = InfoBox("MessageBox");
		constructions.messageBox.AddComponent<RotatActor>();
		Ok("ButtonMessageOK", constructions.messageBox);

		ShowConstructionInfo panel = network.AddComponent<ShowConstructionInfo>();
		panel.labelDescribe = Label("LabelDescribe");
		panel.updateTab = Obj("UpdateTab");
		foreach (string row in new[] { "LabelCurrent", "LabelNextLevel", "LabelResource", "LabelUpdateCost" })
			Label(row, panel.updateTab);
		// Each tab is filled first, then hidden.
		panel.updateTab.SetActive(false);
		panel.transferTab = Obj("TransferTab");
		foreach (string row in new[] { "LabelCurrentHero", "LabelInfo", "LabelTransfer" })
			Label(row, panel.transferTab);
		Button("ButtonTransfer", global::Button.ButtonActions.ButtonTransfer, null, panel.transferTab);
		panel.transferTab.SetActive(false);

		Button("ButtonUpgrade", global::Button.ButtonActions.ButtonUpdate);
		// ButtonLeave carries RoomEnum SceneR; Britetro's handler of that action joins the room
		// named by such a RoomEnum.
		Button("ButtonLeave", global::Button.ButtonActions.ButtonLeave).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
		GameObject toggle = Obj("PanelToggle");
		toggle.SetActive(false);
		// The two info buttons share one hidden PanelToggle as hideShowButton, and the transfer
		// one also has HideAndShowSelf set to UPGRADE.
		Function("ButtonUpdateInfo", ButtonFunction.ButtonType.ButtonUpdate).hideShowButton = toggle;
		ButtonFunction transfer = Function("ButtonTransferInfo", ButtonFunction.ButtonType.ButtonTransfer);
		transfer.hideShowButton = toggle;
		transfer.gameObject.AddComponent<HideAndShowSelf>().buttonType = InConstructionButton.UPGRADE;
	}

	[Scene("Level_Story")]
	private static void LevelStory()
	{
		Cameras();
		GameObject box = Obj("StoryBox", null, "Finish");
		box.AddComponent<SampleXml>();
		ClerkStoryBox story = box.AddComponent<ClerkStoryBox>();
		story.face = Obj("Face", box);
		story.face.AddComponent<UISprite>();
		Set(story, "name", Label("Speaker", box));
		story.dialog = Place(Label("Dialog", box));
		// Tagged Sign, with the same 80 by 40 tap area as the row buttons.
		story.dialog.tag = "Sign";
		story.dialog.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		GameObject tmpButtons = Obj("TmpButtons");
		// The story warehouse is a hidden root label; the TmpButton with index 1 is given it as
		// its building.
		GameObject building = Label("StoryWarehouse", null, "Warehouse");
		building.SetActive(false);
		TmpButton tmp = Place(Obj("TmpBuild1", tmpButtons)).AddComponent<TmpButton>();
		tmp.gameObject.AddComponent<BoxCollider>().size = new Vector3(80, 40, 1);
		tmp.index = 1;
		tmp.building = building;
		Function("ButtonBack", ButtonFunction.ButtonType.ButtonBackGame);
	}

	// A button that closes its parent (no new screens to open, as an empty inspector list).
	private static ButtonFunction Ok(string name, GameObject parent)
	{
		ButtonFunction ok = Function(name, ButtonFunction.ButtonType.ButtonOK, parent);
		// An empty array rather than null, so showObjs is set but lists no screen.
		ok.showObjs = new GameObject[0];
		return ok;
	}
}
