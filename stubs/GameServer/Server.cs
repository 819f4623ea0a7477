// Game server stand-in: plays the SmartFoxServer 2X server for the game. Zone login, rooms, logout, and
// extension requests dispatched by (room, cmd) to the handlers under Handlers/. State is held in memory;
// every request is handled under one lock (Sync).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;

namespace GameServer
{
    public class Server
    {
        private readonly Dictionary<(string, string), Action<Session, ISFSObject>> handlers = new Dictionary<(string, string), Action<Session, ISFSObject>>();
        private readonly List<Room> rooms = new List<Room>();
        private readonly List<Session> sessions = new List<Session>();
        private TcpListener listener;
        private int sessionCount;

        public Server(string dataFile)
        {
            Data = GameData.Load(dataFile);
            for (int i = 0; i < Data.Rooms.Count; i++) rooms.Add(new SFSRoom(i + 1, Data.Rooms[i]));
            // Each file of Handlers/ registers its area's commands.
            foreach (Type t in typeof(Server).Assembly.GetTypes())
                if (t.Namespace == "GameServer.Handlers" && t.GetMethod("Register", new[] { typeof(Server) }) != null)
                    t.GetMethod("Register", new[] { typeof(Server) }).Invoke(null, new object[] { this });
        }

        public object Sync { get; } = new object();
        public GameData Data { get; private set; }
        public List<Player> Players { get { return Data.Players; } }
        public IReadOnlyList<Room> Rooms { get { return rooms; } }
        public IEnumerable<Session> OnlineSessions { get { return sessions.Where(s => s.Player != null); } }

        // room null: the handler serves every room that has no handler of its own for cmd.
        public void On(string room, string cmd, Action<Session, ISFSObject> handler)
        {
            handlers[(room, cmd)] = handler;
        }

        public Room FindRoom(string name) { return rooms.FirstOrDefault(r => r.Name == name); }
        public Room FindRoom(int id) { return rooms.FirstOrDefault(r => r.Id == id); }
        public Player FindPlayer(string userName) { return Players.FirstOrDefault(p => string.Equals(p.UserName, userName, StringComparison.OrdinalIgnoreCase)); }
        public Player FindPlayer(int id) { return Players.FirstOrDefault(p => p.Id == id); }
        public Session FindSession(int playerId) { return OnlineSessions.FirstOrDefault(s => s.Player.Id == playerId); }

        public Player AddPlayer(string userName, string password)
        {
            // A new account starts from the data file's newPlayer values.
            var p = System.Text.Json.JsonSerializer.Deserialize<Player>(System.Text.Json.JsonSerializer.Serialize(Data.NewPlayer, GameData.Options), GameData.Options);
            p.Id = Players.Count == 0 ? 1 : Players.Max(x => x.Id) + 1;
            p.UserName = userName;
            p.Password = password;
            Players.Add(p);
            return p;
        }

        public bool ContainsSensitiveWord(string text)
        {
            return Data.SensitiveWords.Any(w => text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        // Pushes a PRIVATE_MESSAGE from `from` to a logged-in player; false if that player is not online.
        public bool SendPrivateMessage(Session from, int toPlayerId, string message)
        {
            Session to = FindSession(toPlayerId);
            if (to == null) return false;
            SFSObject msg = Event(SFSEvent.PRIVATE_MESSAGE);
            msg.PutUtfString("message", message);
            msg.PutSFSObject("sender", Entity(from.User.Id, from.User.Name));
            to.SendMessage(msg);
            return true;
        }

        public void Log(string line) { Console.WriteLine(line); }

        // Binds 127.0.0.1 only; port 0 takes any free port. Returns the bound port.
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true, Name = "GameServer accept" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (listener != null) listener.Stop();
            lock (Sync)
            {
                foreach (Session s in sessions) s.Close();
                sessions.Clear();
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }   // stopped
                client.NoDelay = true;
                Session s;
                lock (Sync) { s = new Session(this, client, ++sessionCount); sessions.Add(s); }
                new Thread(() => Serve(s)) { IsBackground = true, Name = "GameServer session " + s.Number }.Start();
            }
        }

        private void Serve(Session s)
        {
            try
            {
                SFSObject msg;
                while ((msg = Wire.ReadFrame(s.Stream)) != null)
                {
                    lock (Sync)
                    {
                        try { Handle(s, msg); }
                        catch (Exception e) { Log(s.Who + " request failed: " + e); }
                    }
                }
            }
            catch (Exception) { }   // connection closed or broken
            lock (Sync)
            {
                if (sessions.Remove(s)) Log(s.Who + " disconnected");
                s.Player = null; s.User = null; s.Room = null;
            }
            s.Close();
        }

        private void Handle(Session s, SFSObject msg)
        {
            string action = msg.GetUtfString(Wire.ACTION);
            switch (action)
            {
                case Wire.LOGIN: Login(s, msg.GetUtfString("user"), msg.GetUtfString("pass"), msg.GetUtfString("zone")); break;
                case Wire.LOGOUT: Logout(s); break;
                case Wire.JOIN: JoinRequest(s, msg); break;
                case Wire.EXT: Extension(s, msg.GetUtfString("cmd"), msg.GetSFSObject("params"), msg.ContainsKey("room") ? FindRoom(msg.GetInt("room")) : s.Room); break;
                case Wire.PM: PrivateMessage(s, msg.GetInt("to"), msg.GetUtfString("message")); break;
                default: Log(s.Who + " unknown action " + action); break;
            }
        }

        private void Login(Session s, string user, string pass, string zone)
        {
            Player p = null;
            string error = null;
            short code = 0;
            // Only a missing or empty zone name is refused here, so any other zone name logs in;
            // SFS2X instead answers a zone it doesn't have with a LOGIN_ERROR.
            if (s.LoggedIn) { error = "Already logged in as " + s.User.Name; code = 6; }
            else if (string.IsNullOrEmpty(zone)) { error = "No zone named"; code = 1; }
            else if (user != "")
            {
                p = FindPlayer(user);
                if (p == null) { error = "User " + user + " does not exist"; code = 2; }
                else if (p.Password != pass) { error = "Wrong password for user " + user; code = 3; }
            }
            if (error != null)
            {
                Log(s.Who + " login " + user + " refused: " + error);
                SFSObject err = Event(SFSEvent.LOGIN_ERROR);
                err.PutUtfString("errorMessage", error);
                err.PutShort("errorCode", code);
                s.SendMessage(err);
                return;
            }
            if (p != null)
            {
                Session old = FindSession(p.Id);
                if (old != null)
                {
                    Log(old.Who + " logged in again elsewhere: old connection #" + old.Number + " closed");
                    old.Player = null; old.User = null; old.Room = null;
                    old.Close();
                }
            }
            s.Player = p;
            // A guest gets a negative user id made from the connection number, where SFS2X gives
            // every user a non-negative id.
            s.User = p != null ? new SFSUser(p.Id, p.UserName) : new SFSUser(-s.Number, "Guest#" + s.Number);
            s.Room = null;
            s.Zone = zone;
            Log(s.Who + " logged in" + (p != null ? " (uId " + p.Id + ")" : ""));
            var data = new SFSObject();
            if (p != null)
            {
                data.PutInt("uId", p.Id);          // GameConstant.COLUMN_USER_ID
                data.PutInt("isName", p.IsName);   // GameConstant.COLUMN_ISNAME
                data.PutInt("cityid", p.CityId);   // GameConstant.COLUMN_CITYID
                data.PutBool("newPlayer", p.IsNew);  // GameConstant.CMD_NEW_PLAYER: the tutorial, once
                p.IsNew = false;
            }
            SFSObject ok = Event(SFSEvent.LOGIN);
            ok.PutSFSObject("user", Entity(s.User.Id, s.User.Name));
            ok.PutSFSObject("data", data);
            s.SendMessage(ok);
            if (p == null) Join(s, FindRoom(Data.GuestRoom));   // Register.cs waits for this ROOM_JOIN
        }

        private void Logout(Session s)
        {
            if (!s.LoggedIn) { Log(s.Who + " logout refused: not logged in"); return; }
            Log(s.Who + " logged out");
            s.Player = null; s.User = null; s.Room = null;
            SFSObject msg = Event(SFSEvent.LOGOUT);
            msg.PutUtfString("zoneName", s.Zone);
            s.SendMessage(msg);
        }

        private void JoinRequest(Session s, SFSObject msg)
        {
            string name = msg.ContainsKey("id") ? "id " + msg.GetInt("id") : msg.GetUtfString("name");
            Room room = msg.ContainsKey("id") ? FindRoom(msg.GetInt("id")) : FindRoom(name);
            string error = !s.LoggedIn ? "Not logged in: cannot join " + name : room == null ? "Room " + name + " does not exist" : null;
            if (error != null)
            {
                Log(s.Who + " join refused: " + error);
                SFSObject err = Event(SFSEvent.ROOM_JOIN_ERROR);
                err.PutUtfString("errorMessage", error);
                s.SendMessage(err);
                return;
            }
            Join(s, room);
        }

        private void Join(Session s, Room room)
        {
            s.Room = room;
            Log(s.Who + " joined " + room.Name);
            // The joiner gets only the room's id and name, and no other user in the room is told
            // of the join, unlike SFS2X, which sends the room's full data with its user list and a
            // USER_ENTER_ROOM event to the users already there.
            SFSObject msg = Event(SFSEvent.ROOM_JOIN);
            msg.PutSFSObject("room", Entity(room.Id, room.Name));
            s.SendMessage(msg);
        }

        private void Extension(Session s, string cmd, ISFSObject p, Room room)
        {
            string roomName = room != null ? room.Name : null;
            string json = p.ToJson();
            Log(s.Who + " @" + (roomName ?? "-") + " " + cmd + " " + (json.Length > 100 ? json.Substring(0, 100) + "..." : json));
            if (!s.LoggedIn) { Log("  refused: not logged in"); return; }
            Action<Session, ISFSObject> handler;
            if (!handlers.TryGetValue((roomName, cmd), out handler) && !handlers.TryGetValue((null, cmd), out handler))
            {
                Log("  no handler for (" + (roomName ?? "-") + ", " + cmd + ")");
                return;
            }
            handler(s, p);
        }

        private void PrivateMessage(Session s, int to, string message)
        {
            if (!s.LoggedIn) { Log(s.Who + " private message refused: not logged in"); return; }
            Log(s.Who + " private message to uId " + to + (SendPrivateMessage(s, to, message) ? "" : " (not online)"));
            if (s.Player == null || s.Player.Id != to)
            {
                // As SFS2X does, the sender gets its own message too.
                SFSObject echo = Event(SFSEvent.PRIVATE_MESSAGE);
                echo.PutUtfString("message", message);
                echo.PutSFSObject("sender", Entity(s.User.Id, s.User.Name));
                s.SendMessage(echo);
            }
        }

        internal static SFSObject Event(string type)
        {
            var msg = new SFSObject();
            msg.PutUtfString(Wire.ACTION, type);
            return msg;
        }

        internal static SFSObject Entity(int id, string name)
        {
            var o = new SFSObject();
            o.PutInt("id", id);
            o.PutUtfString("name", name);
            return o;
        }
    }
}
