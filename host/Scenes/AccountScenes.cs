// The account scenes: registration, naming the role, the account screen.
using UnityEngine;

public static partial class Scenes
{
	[Scene("System_Register")]
	private static void SystemRegister()
	{
		Cameras();
		GameObject network = Obj("NetWork", null, "NetWork");
		network.AddComponent<StaticMessage>();
		Register register = network.AddComponent<Register>();
		register.GuiUserName = Input("GuiUserName");
		register.GuiPassword = Input("GuiPassword");
		register.GuiConfirmPass = Input("GuiConfirmPass");
		register.messageBox = Label("messageBox");
		Button("ButtonRegister", global::Button.ButtonActions.ButtonRegister);
	}
}
