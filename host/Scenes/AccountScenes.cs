// The account scenes: registration, naming the role, the account screen, and the town's account menu.
using UnityEngine;

public static partial class Scenes
{
	[Scene("System_Register")]
	private static void SystemRegister()
	{
		Cameras();
		GameObject network = NetWork();
		Register register = network.AddComponent<Register>();
		register.GuiUserName = Input("GuiUserName");
		register.GuiPassword = Input("GuiPassword");
		register.GuiConfirmPass = Input("GuiConfirmPass");
		register.messageBox = Label("messageBox");
		Button("ButtonRegister", global::Button.ButtonActions.ButtonRegister);
	}

	[Scene("Level_Name")]
	private static void LevelName()
	{
		Cameras();
		GameName gameName = Obj("NetWork", null, "NetWork").AddComponent<GameName>();
		GameObject messageBox = Obj("MessageBox");
		messageBox.AddComponent<StaticMessage>();
		messageBox.AddComponent<Info_MessageBox>();
		Label("Text", messageBox);
		messageBox.SetActive(false);
		gameName.messageBox = messageBox;
		gameName.buildMessageBox = Obj("BuildMessageBox");
		gameName.mex = Input("mex");
		gameName.role1 = Obj("Role");
		gameName.role1.AddComponent<PlayAnimation>().SetAniFileName("A_Hero0.xani");
		// One button per hero to choose, each of a camp; the first is chosen until another is pressed.
		for (int heroId = 1; heroId <= 4; heroId++)
		{
			SelectPlayerData data = Button("Hero" + heroId, global::Button.ButtonActions.ButtonSelectPlayer).gameObject.AddComponent<SelectPlayerData>();
			data.heroId = heroId;
			data.camp = (heroId + 1) / 2;
			if (gameName.introduce == null) gameName.introduce = data.gameObject;
		}
		Button("ButtonRandom", global::Button.ButtonActions.ButtonRandom);
		Button("ButtonOK", global::Button.ButtonActions.ButtonLoadScene, "Base_Array_Town").gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
	}

	[Scene("System_Account")]
	private static void SystemAccount()
	{
		Cameras();
		GameObject network = NetWork();
		AccountManager account = network.AddComponent<AccountManager>();
		account.showUserName = Label("ShowUserName");
		account.showPassword = Label("ShowPassword");
		account.inputUser = Input("InputUser");
		account.inputPass = Input("InputPass");
		account.inputConfirmPass = Input("InputConfirmPass");
		account.messageBox = Label("MessageBox");
		Button("ButtonAccount", global::Button.ButtonActions.ButtonAccount);
		Button("ButtonLeave", global::Button.ButtonActions.ButtonLeave).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.SceneR;
	}

	/// <summary>The town's account buttons: the account screen, back to the main menu, quit the game.</summary>
	private static GameObject AccountMenu()
	{
		GameObject menu = Obj("Menu");   // a parent, as ChooseScene reads the parent of what the avatar's ray hits
		Button("ButtonLoadAccount", global::Button.ButtonActions.ButtonLoadScene, "System_Account", menu).gameObject.AddComponent<RoomEnum>().room = RoomEnum.Room.AccountR;
		Function("ButtonBackMenu", ButtonFunction.ButtonType.ButtonBackMenu, menu);
		Function("ButtonQuitGame", ButtonFunction.ButtonType.ButtonQuitGame, menu);
		return menu;
	}
}
