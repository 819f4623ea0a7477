// Game server stand-in: one client connection and what it is logged in as.
using System;
using System.Net.Sockets;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;

namespace GameServer
{
    public class Session
    {
        private readonly TcpClient client;
        private readonly object writeLock = new object();

        internal Session(Server server, TcpClient client, int number)
        {
            Server = server;
            this.client = client;
            Number = number;
        }

        public Server Server { get; private set; }
        public int Number { get; private set; }        // connection number, for guests and the log
        public Player Player { get; internal set; }    // null for a guest and before login
        public User User { get; internal set; }        // null before login
        public Room Room { get; internal set; }        // the room last joined, null if none
        public string Zone { get; internal set; }      // the zone the login named
        public bool LoggedIn { get { return User != null; } }
        public string Who { get { return User != null ? User.Name : "#" + Number; } }

        internal NetworkStream Stream { get { return client.GetStream(); } }

        // An extension response (SFSEvent.EXTENSION_RESPONSE) with this cmd, from the current room.
        public void Send(string cmd, ISFSObject obj)
        {
            SFSObject msg = Server.Event(SFSEvent.EXTENSION_RESPONSE);
            msg.PutUtfString("cmd", cmd);
            msg.PutSFSObject("params", obj ?? new SFSObject());
            if (Room != null) msg.PutSFSObject("room", Server.Entity(Room.Id, Room.Name));
            SendMessage(msg);
        }

        internal void SendMessage(ISFSObject msg)
        {
            try { lock (writeLock) Wire.WriteFrame(client.GetStream(), msg); }
            catch (Exception) { }   // gone: its reader thread ends the session
        }

        internal void Close() { client.Dispose(); }
    }
}
