// Game server stand-in: the console program. `dotnet run --project stubs/GameServer [-- --port N] [--data FILE]`
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 9933;
            string data = Path.Combine(AppContext.BaseDirectory, "data.json");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--port N] [--data FILE]");
                    return 2;
                }
            }
            var server = new Server(data);
            int bound = server.Start(port);
            Console.WriteLine("GameServer listening on 127.0.0.1:" + bound + " (data " + data + "); Enter stops it");
            // Without a console (stdin closed) keep running until killed.
            if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            server.Stop();
            return 0;
        }
    }
}
