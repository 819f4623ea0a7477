// The scenes of the start path: the title, the login form, the loading router.
using UnityEngine;

public static partial class Scenes
{
	[Scene("System_Title")]
	private static void SystemTitle()
	{
		Cameras();
		GameObject title = Obj("Title");
		// The title's message starts as an empty, hidden label handed to System_Title.
		GameObject message = Label("Message", title, "");
		message.SetActive(false);
		title.AddComponent<System_Title>().message = message;
		TitleArt();
	}

	[Scene("System_Login")]
	private static void SystemLogin()
	{
		Cameras();
		GameObject network = NetWork();
		network.AddComponent<System_Login>();
		network.AddComponent<ServerHost>();
		Login login = network.AddComponent<Login>();
		// The port comes from GameHost.Port, replacing the Login field's default of 9933.
		login.port = GameHost.Port;
		login.messageBox = Label("MessageBox");
		Button("ButtonLogin", global::Button.ButtonActions.ButtonLogin);
		Button("ButtonRegister", global::Button.ButtonActions.ButtonLoadScene, "System_Register");
		// The keep-password function is given the network object, which carries System_Login and
		// Login.
		Function("ButtonKeepPass", ButtonFunction.ButtonType.ButtonKeepPass).network = network;
	}

	[Scene("System_Loading")]
	private static void SystemLoading()
	{
		Cameras();
		// Loading holds only LoadDate.
		Obj("Loading").AddComponent<LoadDate>();
	}
}
