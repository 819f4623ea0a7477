// The friends screens (room FriendsR): friends, finding players, mail and system messages, and the additive
// player-info scene. The friend row ships as the prefab Prefabs/FriendPreFabs/friend.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes a child button placed x units along the row at height 0, with an 80 by 40 collider as
	/// its tap area; FriendsPlayerRow gives text, the scene name Base_PlayerInfo, only to
	/// ButtonMessagesLoad buttons.
	/// </summary>
	private static Button FriendsRowButton(string name, Button.ButtonActions action, GameObject row, float x, string text = null)
	{
		Button b = Obj(name, row).AddComponent<Button>();
		b.transform.localPosition = new Vector3(x, 0, 0);
		b.buttonAction = action;
		b.text = text;
		b.boxColliderSize = new Vector3(80, 40, 1);
		return b;
	}

	/// <summary>A row of a player list: name, level, head sprite and the buttons the list script fills.</summary>
	private static GameObject FriendsPlayerRow(string name, params (string, Button.ButtonActions)[] buttons)
	{
		// The row is built inside the builder that Engine.BuildPrefab takes; BaseFriends registers
		// the result under a path, and BaseAddFriends hands it to GameAddFriends as its row.
		return Engine.BuildPrefab(() =>
		{
			GameObject row = Obj(name);
			Label("Name", row);
			Label("Level", row);
			Obj("headP", row).AddComponent<UISprite>();
			// Buttons sit 100 units apart from x 150, so the friend row's four land at 150, 250,
			// 350 and 450.
			for (int i = 0; i < buttons.Length; i++)
				FriendsRowButton(buttons[i].Item1, buttons[i].Item2, row, 150 + 100 * i,
					buttons[i].Item2 == global::Button.ButtonActions.ButtonMessagesLoad ? "Base_PlayerInfo" : null);
			return row;
		});
	}

	/// <summary>
	/// Each list is a root object at x -400 and the given height, whose UIGrid stacks its children
	/// vertically, 50 units per row.
	/// </summary>
	private static GameObject FriendsGrid(string name, float y)
	{
		GameObject list = Obj(name);
		list.transform.position = new Vector3(-400, y, 0);
		UIGrid grid = list.AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 50;
		return list;
	}

	/// <summary>A hidden panel holding a "Label" and the buttons given.</summary>
	private static GameObject FriendsPanel(string name, params Button.ButtonActions[] buttons)
	{
		GameObject panel = Obj(name);
		Label("Label", panel);
		// Each button is named after its action, so ButtonYes and ButtonNo make children named
		// "ButtonYes" and "ButtonNo", and none has text.
		foreach (Button.ButtonActions a in buttons) Button(a.ToString(), a, null, panel);
		panel.SetActive(false);
		return panel;
	}

	[Scene("Base_Friends")]
	private static void BaseFriends()
	{
		Cameras();
		// The row template is bound to the resource path in the header, with Delete, Hire, Message
		// and See buttons in that order.
		Engine.RegisterPrefab("Prefabs/FriendPreFabs/friend", FriendsPlayerRow("friend",
			("DelButton", global::Button.ButtonActions.ButtonDeleteFriend), ("HireButton", global::Button.ButtonActions.ButtonHire),
			("MessageButton", global::Button.ButtonActions.ButtoonPrivateMessage), ("ButtonSee", global::Button.ButtonActions.ButtonMessagesLoad)));
		GameObject network = NetWork();
		// GameFriends sits on the network object and is handed each list and panel made below.
		GameFriends friends = network.AddComponent<GameFriends>();
		friends.viewlist = FriendsGrid("FriendList", 150);
		friends.IsEnsure = FriendsPanel("IsEnsure", global::Button.ButtonActions.ButtonYes, global::Button.ButtonActions.ButtonNo);
		friends.HireRes = FriendsPanel("HireRes", global::Button.ButtonActions.ButtonOk);
		friends.privateMessage = FriendsPanel("PrivateMessage", global::Button.ButtonActions.ButtonSend, global::Button.ButtonActions.ButtonBack);
		// ReceiveName and the input are children of the private-message panel, so they are hidden
		// and shown with it.
		friends.ReceiveName = Obj("ReceiveName", friends.privateMessage);
		Label("Label", friends.ReceiveName);
		friends.saveMessage = Input("Message", friends.privateMessage);
		Label("Text", friends.saveMessage);
		// The third argument is the scene that each ButtonLoadScene button opens.
		Button("ButtonAddFriends", global::Button.ButtonActions.ButtonLoadScene, "Base_AddFriends");
		Button("ButtonMail", global::Button.ButtonActions.ButtonLoadScene, "Base_Email");
		AreaLeaveButton();
	}

	[Scene("Base_AddFriends")]
	private static void BaseAddFriends()
	{
		Cameras();
		GameAddFriends add = NetWork().AddComponent<GameAddFriends>();
		// Here the row goes straight into GameAddFriends rather than being registered under a
		// path, and it has an add button in place of delete, hire and message.
		add.Player = FriendsPlayerRow("player",
			("AddFriendButton", global::Button.ButtonActions.ButtonAddFriend), ("ButtonSee", global::Button.ButtonActions.ButtonMessagesLoad));
		add.playerList = FriendsGrid("PlayerList", 150);
		// This confirmation panel has only a Yes button, unlike the Yes and No pair on the friends
		// screen.
		add.IsEnsure = FriendsPanel("IsEnsure", global::Button.ButtonActions.ButtonYes);
		Button("ButtonRefreshPlayer", global::Button.ButtonActions.ButtonRefreshPlayer);
		Button("ButtonFriends", global::Button.ButtonActions.ButtonLoadScene, "Base_Friends");
		AreaLeaveButton();
	}

	/// <summary>
	/// A mail-list row: one child named "Button" at x 0, carrying the given action and no text.
	/// </summary>
	private static GameObject FriendsMailRow(string name, Button.ButtonActions action)
	{
		return Engine.BuildPrefab(() =>
		{
			GameObject row = Obj(name);
			FriendsRowButton("Button", action, row, 0);
			return row;
		});
	}

	[Scene("Base_Email")]
	private static void BaseEmail()
	{
		Cameras();
		GameEmail mail = NetWork().AddComponent<GameEmail>();
		// Grid and Message receive the row templates, while PanelClipView and SystemMessageView
		// receive the two list grids.
		mail.Grid = FriendsMailRow("Mail", global::Button.ButtonActions.ButtonEmailShow);
		mail.Message = FriendsMailRow("SystemMessage", global::Button.ButtonActions.ButttonSystemShow);
		mail.PanelClipView = FriendsGrid("MailList", 150);
		mail.SystemMessageView = FriendsGrid("SystemList", 150);
		GameObject tabs = Obj("Tabs");
		Button("EmailButton", global::Button.ButtonActions.ButtonEmail, null, tabs).gameObject.AddComponent<UISprite>();
		Button("SystemButton", global::Button.ButtonActions.ButtonSystem, null, tabs).gameObject.AddComponent<UISprite>();
		mail.messageBox = Obj("MessagePanel");
		mail.content = Obj("Content");
		Label("Label", mail.content);
		// Sender is a root object kept in no GameEmail field; only its LabelName child is made.
		Label("LabelName", Obj("Sender", null, "Name"));
		mail.email = Obj("EmailPanel");
		mail.delButton = Button("ButtonDelMess", global::Button.ButtonActions.ButtonDelMess, null, mail.email).gameObject;
		// The mail panel is hidden once its delete button exists, while the system panel below is
		// left active.
		mail.email.SetActive(false);
		mail.systemMes = Obj("SystemPanel");
		Button("ButtonAddFriendSure", global::Button.ButtonActions.ButtonAddFriendSure, null, mail.systemMes);
		Button("ButtonAddFriend", global::Button.ButtonActions.ButtonAddFriend, null, mail.systemMes);
		mail.isSure = FriendsPanel("IsSure", global::Button.ButtonActions.ButtonDelMesYes, global::Button.ButtonActions.ButtonDelMesNo);
		mail.isCleanMes = FriendsPanel("IsCleanMes", global::Button.ButtonActions.ButtonCleanMes);
		AreaLeaveButton();
	}

	/// <summary>
	/// No Cameras call, unlike the other screens here; the scene adds only the info display and its
	/// return button.
	/// </summary>
	[Scene("Base_PlayerInfo")]
	private static void BasePlayerInfo()
	{
		GameObject root = Obj("PlayerInfo", null, "ShowUserInfo");
		GameObject info = Obj("Info", root, "assist");
		info.AddComponent<StaticMessage>();
		info.AddComponent<PlayerMessageShow>();
		Label("Name", info);
		Label("Level", info);
		// The return button hangs from root, beside Info rather than inside it.
		Button("ButtonMessagesReturn", global::Button.ButtonActions.ButtonMessagesReturn, null, root);
	}
}
