// Replacement for the SmartFoxServer 2X C# client API: BaseEvent, SFSEvent and EventListenerDelegate.
using System.Collections;

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, Hashtable args)
        {
            Type = type;
            Params = args ?? new Hashtable();
        }

        public string Type { get; private set; }
        public Hashtable Params { get; private set; }

        public override string ToString()
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (DictionaryEntry e in Params) parts.Add(e.Key + "=" + e.Value);
            return Type + " {" + string.Join(", ", parts) + "}";
        }
    }

    public class SFSEvent : BaseEvent
    {
        /// <summary>
        /// Only ten event types are defined here; the real SFSEvent also has many others, such as
        /// USER_ENTER_ROOM and ROOM_VARIABLES_UPDATE.
        /// </summary>
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string LOGOUT = "logout";
        public const string ROOM_JOIN = "roomJoin";
        public const string ROOM_JOIN_ERROR = "roomJoinError";
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string PRIVATE_MESSAGE = "privateMessage";
        public const string PUBLIC_MESSAGE = "publicMessage";

        public SFSEvent(string type, Hashtable args) : base(type, args) { }
    }
}
