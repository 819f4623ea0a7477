// Replacement for the SmartFoxServer 2X C# client API: the requests the game sends (Login, Logout, JoinRoom, Extension, PrivateMessage).
using Sfs2X.Entities;
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
    /// <summary>
    /// IRequest declares no members here, unlike the SmartFoxServer 2X client, where it has
    /// Validate and Execute methods; these request classes only hold their constructor arguments as
    /// read-only properties and check none of them.
    /// </summary>
    public interface IRequest { }

    public class LoginRequest : IRequest
    {
        public LoginRequest(string userName, string password, string zoneName) : this(userName, password, zoneName, null) { }
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            UserName = userName; Password = password; ZoneName = zoneName; Parameters = parameters;
        }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string ZoneName { get; private set; }
        public ISFSObject Parameters { get; private set; }
    }

    public class LogoutRequest : IRequest { }

    public class JoinRoomRequest : IRequest
    {
        public JoinRoomRequest(object id) : this(id, null, null) { }
        // id: the room's name (string) or id (int).
        public JoinRoomRequest(object id, string pass, int? roomIdToLeave)
        {
            Id = id; Password = pass; RoomIdToLeave = roomIdToLeave;
        }
        public object Id { get; private set; }
        public string Password { get; private set; }
        public int? RoomIdToLeave { get; private set; }
    }

    public class ExtensionRequest : IRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room) : this(extCmd, parameters, room, false) { }
        // useUDP: there is no UDP channel here; the request goes over the TCP connection like the others.
        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room, bool useUDP)
        {
            Command = extCmd; Parameters = parameters; Room = room; UseUDP = useUDP;
        }
        public string Command { get; private set; }
        public ISFSObject Parameters { get; private set; }
        public Room Room { get; private set; }
        public bool UseUDP { get; private set; }
    }

    public class PrivateMessageRequest : IRequest
    {
        public PrivateMessageRequest(string message, int recipientId) { Message = message; RecipientId = recipientId; }
        public string Message { get; private set; }
        public int RecipientId { get; private set; }
    }
}
