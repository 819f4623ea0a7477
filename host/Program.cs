// The start: a stand-in for the engine's player. It loads System_Title and reads one command a line from
// standard input (tap, click <object>, type <field> <text>, wait <seconds>, show, quit).
using System;

static class Program
{
	static int Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") GameHost.Port = int.Parse(args[i + 1]);
			if (args[i] == "--prefs") UnityEngine.PlayerPrefs.FilePath = args[i + 1];
		}
		GameHost.Output = Console.WriteLine;
		GameHost.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!GameHost.Do(line))
				break;
		}
		return 0;
	}
}
