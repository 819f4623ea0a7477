// Replacement for the SmartFoxServer 2X C# client API: SmartFox, the client. One TCP connection (requests
// flagged for UDP use it too); a background thread reads what the server sends and queues it as events,
// which ProcessEvents hands to the listeners on the calling thread (the real client's thread-safe mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Protocol;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        private readonly object sync = new object();
        private readonly object writeLock = new object();
        private readonly List<BaseEvent> queue = new List<BaseEvent>();
        private readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        private readonly bool debug;
        private TcpClient tcp;          // the current connection, also while connecting; null when closed
        private NetworkStream stream;   // set once connected

        public SmartFox() : this(false) { }
        public SmartFox(bool debug) { this.debug = debug; }

        public bool IsConnected { get { lock (sync) return stream != null; } }
        public Room LastJoinedRoom { get; set; }
        public User MySelf { get; set; }

        // The result arrives as a CONNECTION event: Params "success" (bool), and "errorMessage" on failure.
        public void Connect(string host, int port)
        {
            var client = new TcpClient();
            lock (sync)
            {
                if (tcp != null) { Log("Connect: already connected"); client.Dispose(); return; }
                tcp = client;
            }
            new Thread(() => Run(client, host, port)) { IsBackground = true, Name = "Sfs2X reader" }.Start();
        }

        // A voluntary disconnect: no CONNECTION_LOST.
        public void Disconnect()
        {
            TcpClient client;
            // Unlike the real client, which follows a voluntary disconnect with CONNECTION_LOST
            // and the reason "manual", this stub raises no event and drops any events still
            // queued.
            lock (sync) { client = tcp; tcp = null; stream = null; queue.Clear(); }
            MySelf = null;
            LastJoinedRoom = null;
            if (client != null) client.Dispose();
        }

        public void Send(IRequest request)
        {
            SFSObject msg = ToMessage(request);
            NetworkStream s;
            lock (sync) s = stream;
            if (s == null) { Log("Send: not connected, request dropped: " + msg.ToJson()); return; }
            if (debug) Log("out: " + msg.ToJson());
            try { lock (writeLock) Wire.WriteFrame(s, msg); }
            catch (Exception e) { Log("Send failed: " + e.Message); }   // the reader reports the lost connection
        }

        // Listeners may remove listeners or send during dispatch: the queue is taken as a snapshot and the
        // listeners are looked up again for each event.
        public void ProcessEvents()
        {
            BaseEvent[] batch;
            lock (sync) { batch = queue.ToArray(); queue.Clear(); }
            for (int i = 0; i < batch.Length; i++)
            {
                BaseEvent evt = batch[i];
                Apply(evt);
                EventListenerDelegate handlers;
                lock (sync) listeners.TryGetValue(evt.Type, out handlers);
                if (handlers == null) continue;
                try { handlers(evt); }
                catch
                {
                    // Keep the events not yet dispatched for the next call.
                    lock (sync) queue.InsertRange(0, new ArraySegment<BaseEvent>(batch, i + 1, batch.Length - i - 1));
                    throw;
                }
            }
        }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (sync)
            {
                listeners.TryGetValue(eventType, out EventListenerDelegate d);
                listeners[eventType] = d + listener;
            }
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            lock (sync)
            {
                listeners.TryGetValue(eventType, out EventListenerDelegate d);
                d -= listener;
                if (d == null) listeners.Remove(eventType); else listeners[eventType] = d;
            }
        }

        public void RemoveAllEventListeners()
        {
            lock (sync) listeners.Clear();
        }

        private void Apply(BaseEvent evt)
        {
            switch (evt.Type)
            {
                case SFSEvent.LOGIN: MySelf = (User)evt.Params["user"]; break;
                case SFSEvent.ROOM_JOIN: LastJoinedRoom = (Room)evt.Params["room"]; break;
                case SFSEvent.LOGOUT:
                case SFSEvent.CONNECTION_LOST: MySelf = null; LastJoinedRoom = null; break;
            }
        }

        private void Run(TcpClient client, string host, int port)
        {
            NetworkStream s;
            try
            {
                client.Connect(host, port);
                client.NoDelay = true;
                s = client.GetStream();
            }
            catch (Exception e)
            {
                client.Dispose();
                lock (sync)
                {
                    if (tcp != client) return;
                    tcp = null;
                    queue.Add(NewEvent(SFSEvent.CONNECTION, "success", false, "errorMessage", e.Message));
                }
                return;
            }
            lock (sync)
            {
                if (tcp != client) { client.Dispose(); return; }
                stream = s;
                queue.Add(NewEvent(SFSEvent.CONNECTION, "success", true));
            }
            try
            {
                SFSObject msg;
                while ((msg = Wire.ReadFrame(s)) != null)
                {
                    BaseEvent evt = ToEvent(msg);
                    if (debug) Log("in: " + evt);
                    lock (sync) { if (tcp != client) return; queue.Add(evt); }
                }
            }
            catch (Exception e)
            {
                if (debug) Log("read: " + e.Message);
            }
            lock (sync)
            {
                if (tcp != client) return;   // closed by Disconnect
                tcp = null;
                stream = null;
                // The reason is always "unknown" here, while the real client also reports reasons
                // such as idle, kick or ban.
                queue.Add(NewEvent(SFSEvent.CONNECTION_LOST, "reason", "unknown"));
            }
            client.Dispose();
        }

        private static SFSObject ToMessage(IRequest request)
        {
            var m = new SFSObject();
            switch (request)
            {
                case LoginRequest r:
                    m.PutUtfString(Wire.ACTION, Wire.LOGIN);
                    m.PutUtfString("user", r.UserName ?? "");
                    m.PutUtfString("pass", r.Password ?? "");
                    m.PutUtfString("zone", r.ZoneName ?? "");
                    if (r.Parameters != null) m.PutSFSObject("params", r.Parameters);
                    break;
                case LogoutRequest _:
                    m.PutUtfString(Wire.ACTION, Wire.LOGOUT);
                    break;
                case JoinRoomRequest r:
                    m.PutUtfString(Wire.ACTION, Wire.JOIN);
                    if (r.Id is int id) m.PutInt("id", id); else m.PutUtfString("name", Convert.ToString(r.Id));
                    if (r.Password != null) m.PutUtfString("pass", r.Password);
                    if (r.RoomIdToLeave.HasValue) m.PutInt("leave", r.RoomIdToLeave.Value);
                    break;
                case ExtensionRequest r:
                    m.PutUtfString(Wire.ACTION, Wire.EXT);
                    m.PutUtfString("cmd", r.Command);
                    m.PutSFSObject("params", r.Parameters ?? new SFSObject());
                    if (r.Room != null) m.PutInt("room", r.Room.Id);
                    m.PutBool("udp", r.UseUDP);
                    break;
                case PrivateMessageRequest r:
                    m.PutUtfString(Wire.ACTION, Wire.PM);
                    m.PutUtfString("message", r.Message);
                    m.PutInt("to", r.RecipientId);
                    break;
                // Only these five request types become messages. Any other type throws here, where
                // the real client would send it.
                default:
                    throw new ArgumentException("request not supported by this replacement: " + request);
            }
            return m;
        }

        private static BaseEvent ToEvent(SFSObject msg)
        {
            var args = new Hashtable();
            foreach (KeyValuePair<string, SFSDataWrapper> e in msg.Data)
            {
                if (e.Key == Wire.ACTION) continue;
                object v = e.Value.Data;
                // Only "room", "user" and "sender" become SFSRoom or SFSUser, built from just
                // their id and name. Every other value is passed on as it was decoded.
                if (v is ISFSObject o && (e.Key == "room" || e.Key == "user" || e.Key == "sender"))
                    v = e.Key == "room" ? new SFSRoom(o.GetInt("id"), o.GetUtfString("name")) : (object)new SFSUser(o.GetInt("id"), o.GetUtfString("name"));
                args[e.Key] = v;
            }
            return new SFSEvent(msg.GetUtfString(Wire.ACTION), args);
        }

        private static BaseEvent NewEvent(string type, params object[] keyValues)
        {
            var args = new Hashtable();
            for (int i = 0; i < keyValues.Length; i += 2) args[keyValues[i]] = keyValues[i + 1];
            return new SFSEvent(type, args);
        }

        private static void Log(string line) { Console.WriteLine("[Sfs2X] " + line); }
    }
}
