// Friends, finding players and friend requests, a player's profile, mail and system messages, between two
// players: hero2 (Liu) and hero3 (Cao).
using System.Collections;
using System.Threading;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
	/// <summary>
	/// Looks up a player record on Server by login name; the tests read and change its Friends and
	/// Mails lists directly instead of going through the client.
	/// </summary>
	private GameServer.Player Hero(string name) { return Server.FindPlayer(name); }

	/// <summary>Logs in (out of another player first) and opens a friends screen, with the player's row as the town leaves it.</summary>
	private void Open(string user, string scene)
	{
		// Drops any open connection first, so a test can switch from one user to the other and the
		// next login is a new session.
		if (SmartFoxConnection.IsInitialized) SmartFoxConnection.Connection.Disconnect();
		// Only the title scene is left alone; from any other scene the client is sent back to the
		// login scene before logging in again.
		if (Scene != "System_Title") Engine.LoadScene("System_Login");
		// The password comes from the user name, for example "hero3" becomes "secret3", matching
		// the accounts the other tests log in with.
		LogInTo(user, user.Replace("hero", "secret"), "FriendsR", scene);
		// Set after the login so that it overwrites whatever the login filled in with the server's
		// own profile of that player.
		UserData.UserDataArray = GameServer.Profile.UserData(Hero(user));
	}

	/// <summary>
	/// Friendship is stored on both sides by player id (hero2 is id 2, hero3 is id 3), and the
	/// tests check both lists.
	/// </summary>
	private void Befriend()
	{
		Hero("hero2").Friends.Add(3);
		Hero("hero3").Friends.Add(2);
	}

	private void Mail(string to, int from, string text, bool system)
	{
		// Ids start at 100 on an empty list and follow the list's count, so two mails added in a
		// row get 100 and 101; System marks a system message such as a friend request, false a
		// private mail.
		Hero(to).Mails.Add(new GameServer.Mail { Id = Hero(to).Mails.Count + 100, FromId = from, Text = text, System = system });
	}

	[Fact]
	public void FindAPlayerAndAskForFriendship()
	{
		Open("hero2", "Base_Friends");
		Do("click ButtonAddFriends");
		Assert.Equal("Base_AddFriends", Scene);
		Assert.Contains("label Name: Cao\n  label Level: 2", Screen);   // hero1 has no role name yet: not listed
		Do("click AddFriendButton");
		Assert.Contains("label Label: 请求已发出,请等待好友确认", Screen);
		// The request reaches the other player as a system mail from id 2, not as a friend entry.
		Assert.Contains(Hero("hero3").Mails, m => m.System && m.FromId == 2);
	}

	[Theory]
	[InlineData("ButtonAddFriendSure")]
	[InlineData("ButtonAddFriend")]
	public void AcceptAFriendRequestInTheSystemMessages(string button)
	{
		Mail("hero3", 2, "asks to be your friend", true);
		Open("hero3", "Base_Email");
		// Opens the system message so its text and the sender's name are shown before either
		// accept button is pressed.
		Do("click Button");
		Assert.Contains("label Label: asks to be your friend", Screen);
		Assert.Contains("label LabelName: Liu", Screen);
		Do("click " + button);
		// Accepting from either button adds each player to the other's list, one entry each.
		Assert.Equal(new[] { 2 }, Hero("hero3").Friends);
		Assert.Equal(new[] { 3 }, Hero("hero2").Friends);
		// Logging in as the sender checks that the new friend also shows on their own friends
		// screen.
		Open("hero2", "Base_Friends");
		Assert.Contains("label Name: Cao", Screen);
	}

	[Fact]
	public void EachOfTwoFriendRequestsOpensItsOwnSender()
	{
		GameServer.Player sun = Server.AddPlayer("hero4", "secret4");
		// Without IsName set the player has no role name, and such players are not listed, as the
		// comment in the first test notes.
		sun.Nick = "Sun"; sun.IsName = 1;
		Mail("hero3", 2, "asks to be your friend", true);
		Mail("hero3", sun.Id, "asks to be your friend", true);
		Open("hero3", "Base_Email");
		Do("click Button#0");
		Assert.Contains("label LabelName: Liu", Screen);
		// Accepts the first request, then opens the second, which has to show its own sender and
		// not the first one again.
		Do("click ButtonAddFriend", "click Button#1");
		Assert.Contains("label LabelName: Sun", Screen);
		Do("click ButtonAddFriend");
		// The friend ids follow the order in which the requests were accepted.
		Assert.Equal(new[] { 2, sun.Id }, Hero("hero3").Friends);
		Assert.Equal(new[] { 3 }, sun.Friends);
	}

	[Fact]
	public void FriendsListHireAndPrivateMessage()
	{
		Befriend();
		Open("hero2", "Base_Friends");
		Assert.Contains("label Name: Cao\n  label Level: 2", Screen);
		// The head sprite of the friend's row is checked as well as the labels.
		Assert.Equal("M_Head3", GameHost.Find("headP").GetComponent<UISprite>().spriteName);
		Do("click HireButton");
		Assert.Contains("label Label: Cao's Guan Yu is hired", Screen);
		// The hire confirmation has to be closed before the message button can be pressed.
		Do("click ButtonOk", "click MessageButton");
		Assert.Contains("label Label: Cao", Screen);
		Do("type Message hello Cao", "click ButtonSend");
		Assert.Contains(Hero("hero3").Mails, m => !m.System && m.FromId == 2 && m.Text == "hello Cao");
		// Once the message is sent, the send button is gone from the screen.
		Assert.DoesNotContain("button ButtonSend", Screen);
	}

	[Fact]
	public void IncomingPrivateMessageIsCollected()
	{
		Befriend();
		Open("hero2", "Base_Friends");
		// Reads the private messages list of the GameFriends component through reflection and
		// keeps the reference, so entries added later by the client show up in this same list.
		ArrayList messages = (ArrayList)typeof(GameFriends).GetField("messages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.GetValue(GameObject.FindWithTag("NetWork").GetComponent<GameFriends>());
		// A second client logged in as hero3 while hero2 stays on the friends screen.
		var other = new Sfs2X.SmartFox();   // hero3, at the same time
		bool loggedIn = false;
		other.AddEventListener(Sfs2X.Core.SFSEvent.LOGIN, e => loggedIn = true);
		other.Connect("127.0.0.1", GameHost.Port);
		// Polls for up to 400 times 5 ms, about two seconds, for the connection.
		for (int i = 0; i < 400 && !other.IsConnected; i++) Thread.Sleep(5);
		other.Send(new Sfs2X.Requests.LoginRequest("hero3", "secret3", GameConstant.GAMEZONE));
		// Events are only handled from ProcessEvents here, so the LOGIN listener cannot set the
		// flag without this call.
		for (int i = 0; i < 400 && !loggedIn; i++) { Thread.Sleep(5); other.ProcessEvents(); }
		var message = new SFSObject();
		message.PutUtfString("message", "hi Liu");
		// sId names the receiver, here hero2.
		message.PutInt("sId", 2);
		other.Send(new Sfs2X.Requests.ExtensionRequest("saveMessage", message, null));
		// Lets the game run for up to 50 steps of 0.1 s, stopping as soon as the message has
		// arrived.
		for (int i = 0; i < 50 && messages.Count == 0; i++) Do("wait 0.1");
		other.Disconnect();
		// Each collected entry is the sender's login name and the text, joined by a space.
		Assert.Equal(new ArrayList { "hero3 hi Liu" }, messages);
	}

	[Fact]
	public void DeleteAFriendAfterConfirming()
	{
		Befriend();
		Open("hero2", "Base_Friends");
		// Cancelling the confirmation leaves the friend in place; only ButtonYes deletes.
		Do("click DelButton", "click ButtonNo");
		Assert.Contains("label Name: Cao", Screen);
		Do("click DelButton", "click ButtonYes");
		Assert.DoesNotContain("label Name: Cao", Screen);
		Assert.Empty(Hero("hero2").Friends);
		// Deleting removes the friendship from both players' lists.
		Assert.Empty(Hero("hero3").Friends);
	}

	[Fact]
	public void ViewAPlayersProfile()
	{
		Befriend();
		Open("hero2", "Base_Friends");
		Do("click ButtonSee");
		// The profile panel puts a prefix in front of the friend's name.
		Assert.Contains("label Name: 名称:Cao", Screen);
		Assert.Contains("label Level: 2", Screen);
		Do("click ButtonMessagesReturn");
		// Returning destroys the profile panel but stays in the friends scene.
		Assert.Null(GameObject.FindWithTag("ShowUserInfo"));
		Assert.Equal("Base_Friends", Scene);
	}

	[Fact]
	public void ReadAndDeleteAMail()
	{
		Mail("hero3", 2, "hello Cao", false);
		Open("hero3", "Base_Email");
		// EmailButton switches to the private mails, where this non-system mail is listed.
		Do("click EmailButton", "click Button");
		Assert.Contains("label Label: hello Cao", Screen);
		Assert.Contains("label LabelName: Liu", Screen);
		// Declining the delete keeps the mail on screen.
		Do("click ButtonDelMess", "click ButtonDelMesNo");
		Assert.Contains("label Label: hello Cao", Screen);
		Do("click ButtonDelMess", "click ButtonDelMesYes");
		Assert.DoesNotContain("hello Cao", Screen);
		// The mail is removed on the server as well as on screen.
		Assert.Empty(Hero("hero3").Mails);
	}

	[Fact]
	public void AMailWithCommasShowsItsWholeText()
	{
		// Commas are part of the text here and must not cut it short.
		Mail("hero3", 2, "hello, Cao, see you", false);
		Open("hero3", "Base_Email");
		Do("click EmailButton", "click Button");
		Assert.Contains("label Label: hello, Cao, see you", Screen);
	}

	[Theory]
	[InlineData(10, false)]
	[InlineData(11, true)]
	public void CleanUpPromptAboveTenSystemMessages(int count, bool prompt)
	{
		// Each request comes from a new player, so every sender is different.
		for (int i = 0; i < count; i++) Mail("hero3", Server.AddPlayer("sender" + i, "secret").Id, "asks to be your friend", true);
		Open("hero3", "Base_Email");
		// Ten system messages show no clean-up button, eleven do.
		Assert.Equal(prompt, Screen.Contains("button ButtonCleanMes"));
	}
}
