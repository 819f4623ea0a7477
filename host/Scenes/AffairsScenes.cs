// The daily affairs and the mall: normal and forced levy, sacrifice, the online-time gift, the shop and recharge.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The wait box: a hidden label of that name, showing its name.</summary>
	private static GameObject AreaWaitBox(string name)
	{
		GameObject go = Label(name, null, name);
		go.SetActive(false);
		return go;
	}

	/// <summary>A parent whose child labels ShowInformation writes in order.</summary>
	private static GameObject AreaInfos(params string[] names)
	{
		GameObject infos = Obj("Infos");
		foreach (string n in names) Label(n, infos);
		return infos;
	}

	private static void AreaLeaveButton()
	{
		Button("ButtonLeave", global::Button.ButtonActions.ButtonLeave).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
	}

	[Scene("Base_Affairs_Normal")]
	private static void BaseAffairsNormal()
	{
		// Cameras sets the shared placement counter back to zero, so it must run before any Button
		// or Function here; if it ran later, this screen's buttons would continue from the
		// previous scene's count and land farther down the grid.
		Cameras();
		GameObject network = NetWork();
		AffairsNormal affairs = network.AddComponent<AffairsNormal>();
		// The info labels are made in the order given, "Times" before "Money". Label does not call
		// Place, so these rows keep the origin position and use up no button slot.
		network.AddComponent<ShowInformation>().infos = AreaInfos("Times", "Money");
		affairs.messageBox = InfoBox("MessageBox");
		// A plain hidden label rather than an InfoBox: it has no Info_MessageBox, and when shown
		// it reads its own name.
		affairs.netMessageBox = AreaWaitBox("NetMessageBox");
		// This is the first placed object after Cameras, so it takes slot 0 at (-420, 280), and
		// the leave button below takes slot 1 at (-310, 280).
		Button("ButtonPress", global::Button.ButtonActions.ButtonPress);
		AreaLeaveButton();
	}

	[Scene("Base_Affairs_Force")]
	private static void BaseAffairsForce()
	{
		Cameras();
		GameObject network = NetWork();
		AffairsForce affairs = network.AddComponent<AffairsForce>();
		// The forced levy lists "SpendMoney" first, ahead of the same two rows the normal levy
		// shows.
		network.AddComponent<ShowInformation>().infos = AreaInfos("SpendMoney", "Times", "Money");
		affairs.messageBox = InfoBox("MessageBox");
		affairs.netMessageBox = AreaWaitBox("NetMessageBox");
		Button("ButtonPress", global::Button.ButtonActions.ButtonPress);
		AreaLeaveButton();
	}

	[Scene("Base_Mall_Sacrifice")]
	private static void BaseMallSacrifice()
	{
		Cameras();
		GameObject network = NetWork();
		Sacrifice sacrifice = network.AddComponent<Sacrifice>();
		// Sacrifice shows only the cost row.
		network.AddComponent<ShowInformation>().infos = AreaInfos("SpendMoney");
		sacrifice.messageBox = InfoBox("MessageBox");
		sacrifice.netMessageBox = AreaWaitBox("NetMessageBox");
		Button("ButtonPress", global::Button.ButtonActions.ButtonPress);
		AreaLeaveButton();
	}

	[Scene("Base_Online")]
	private static void BaseOnline()
	{
		Cameras();
		// GameOnline gets no message boxes or info labels, and none of its fields are set here.
		NetWork().AddComponent<GameOnline>();
		Button("ButtonOnline", global::Button.ButtonActions.ButtonOnline);
		AreaLeaveButton();
	}

	/// <summary>The figure ShowHero clones per hero: no animation file is shipped, so it plays none (act -1).</summary>
	private static GameObject ShopHeroPrefab()
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject hero = Obj("Hero");
			hero.AddComponent<PlayAnimation>().act = -1;
			hero.AddComponent<BaseCharacter>();
			return hero;
		});
	}

	[Scene("Base_Shop")]
	private static void BaseShop()
	{
		Cameras();
		GameObject network = NetWork();
		Shop shop = network.AddComponent<Shop>();
		ShowHero show = network.AddComponent<ShowHero>();
		show.baseHeroPrefab = ShopHeroPrefab();
		show.text = "元";
		DragActors drag = network.AddComponent<DragActors>();
		drag.actorOffX = show.heroInterval;
		drag.speed = 50;   // DragActors moves by GetAxis × deltaTime (0.02 s) × speed: at 50 the heroes follow the mouse
		drag.vx = 40;
		// The tag is given as well as the name. The GUIText sits on the "HeroText" child, not on
		// the tagged object.
		GameObject variable = Obj("VariableText", null, "VariableText");
		variable.AddComponent<VariableText>();
		Obj("HeroText", variable).AddComponent<GUIText>();
		// The list of objects the shop hides holds only the VariableText column.
		shop.hideObject = new[] { variable };
		shop.messageBox = InfoBox("MessageBox");
		// The hire button is a child of the shop's InfoBox, which starts hidden, so the button is
		// hidden with it. It still uses up a placement slot (slot 0), which leaves
		// ButtonPayMessage at slot 1.
		Button("ButtonHireHero", global::Button.ButtonActions.ButtonHireHero, null, shop.messageBox);
		Button("ButtonPayMessage", global::Button.ButtonActions.ButtonPayMessage);
		AreaLeaveButton();
	}

	[Scene("Base_Recharge")]
	private static void BaseRecharge()
	{
		Cameras();
		GameObject network = NetWork();
		Recharge recharge = network.AddComponent<Recharge>();
		ShowHero show = network.AddComponent<ShowHero>();
		// Each package prefab is a "Package" parent with one clickable "Icon" child. Because the
		// icon is never passed to Place, cloned packages take no screen slot, and their layout
		// comes from the grid below.
		show.baseHeroPrefab = Engine.BuildPrefab(() =>
		{
			GameObject package = Obj("Package");
			GameObject icon = Obj("Icon", package);
			icon.AddComponent<UISprite>();
			icon.AddComponent<RechargeSMS>();
			Button b = icon.AddComponent<Button>();
			b.buttonAction = global::Button.ButtonActions.ButtonFor;
			// This collider is larger than the 80×40 that the Button helper sets.
			b.boxColliderSize = new Vector3(100, 100, 1);
			return package;
		});
		show.SMSParent = Obj("Packages");
		// The packages start at x = -300, and the UIGrid spaces its cells 150 px apart.
		show.SMSParent.transform.position = new Vector3(-300, 0, 0);
		show.SMSParent.AddComponent<UIGrid>().cellWidth = 150;
		show.showMessage = Label("PackageInfo").GetComponent<UILabel>();
		// An empty array rather than null, so the recharge screen has nothing to hide.
		recharge.hideObject = new GameObject[0];
		recharge.messageBox = InfoBox("MessageBox");
		Button("ButtonPress", global::Button.ButtonActions.ButtonPress);
		AreaLeaveButton();
	}
}
