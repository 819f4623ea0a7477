// Base of the tests: a game server stand-in in the test process, fresh PlayerPrefs, the game's static
// state reset, and the host's scenes on a fresh engine, driven through the host's own commands.
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly GameServer.Server Server;
	protected readonly StringBuilder Log = new StringBuilder();
	private readonly string prefsFile = Path.GetTempFileName();

	protected GameTest()
	{
		Server = new GameServer.Server(Path.Combine(AppContext.BaseDirectory, "data.json"));
		GameHost.Port = Server.Start(0);
		PlayerPrefs.FilePath = prefsFile;
		PlayerPrefs.DeleteAll();
		ResetGameStatics();
		GameHost.Output = s => { lock (Log) Log.AppendLine(s); };
		GameHost.Start();
	}

	/// <summary>Carries out host commands, as typed at the host's prompt.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string c in commands)
			GameHost.Do(c);
	}

	protected string Screen { get { return GameHost.Show(); } }

	protected string Scene { get { return Application.loadedLevelName; } }

	/// <summary>From the title through the login form with that account, as a player would.</summary>
	protected void LogIn(string user, string password)
	{
		if (Scene == "System_Title")
			Do("tap");
		Do("type System_Login#0 " + user, "type System_Login#1 " + password, "click ButtonLogin", "wait 1");
	}

	/// <summary>
	/// Logs in, then opens a screen the way GameScene.OnMoveRoom does: joins its room and loads its scene.
	/// </summary>
	protected void LogInTo(string user, string password, string room, string scene)
	{
		LogIn(user, password);
		Sfs2X.SmartFox sfs = SmartFoxConnection.Connection;
		sfs.RemoveAllEventListeners();
		sfs.Send(new Sfs2X.Requests.JoinRoomRequest(room));
		for (int i = 0; i < 200 && (sfs.LastJoinedRoom == null || sfs.LastJoinedRoom.Name != room); i++)
		{
			System.Threading.Thread.Sleep(5);
			sfs.ProcessEvents();
		}
		Engine.LoadScene(scene);
		Do("wait 1");
	}

	public virtual void Dispose()
	{
		if (SmartFoxConnection.IsInitialized && SmartFoxConnection.Connection.IsConnected)
			SmartFoxConnection.Connection.Disconnect();
		Server.Stop();
		File.Delete(prefsFile);
	}

	/// <summary>
	/// The game keeps its state in statics, as the engine does between scenes: start each test anew, from the
	/// values the static initializers give.
	/// </summary>
	private static void ResetGameStatics()
	{
		foreach (Type t in typeof(UserData).Assembly.GetTypes())
		{
			if (t.IsGenericTypeDefinition || t.IsDefined(typeof(CompilerGeneratedAttribute), false))
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}
			// Invoked through reflection a type initializer runs only once per process: call its body instead.
			if (t.TypeInitializer != null)
			{
				DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
				init.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
				init.GetILGenerator().Emit(OpCodes.Ret);
				init.Invoke(null, null);
			}
		}
	}
}
