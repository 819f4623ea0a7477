// Game server stand-in: account commands (protocol.md 2.1).
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;

namespace GameServer.Handlers
{
    public static class Account
    {
        public static void Register(Server server)
        {
            server.On(null, "register", OnRegister);
        }

        // Register.cs, sent by a guest from the room it was joined to: {username, password} -> "register" {result};
        // a name holding a sensitive word -> "error_bad_user_name" {}. The new account can log in at once.
        private static void OnRegister(Session s, ISFSObject p)
        {
            string name = p.GetUtfString("username") ?? "";
            string pass = p.GetUtfString("password") ?? "";
            if (s.Server.ContainsSensitiveWord(name))
            {
                s.Send("error_bad_user_name", new SFSObject());
                return;
            }
            bool ok = Regex.IsMatch(name, "^[A-Za-z0-9]{3,16}$") && Regex.IsMatch(pass, "^[A-Za-z0-9]{6,16}$")
                && s.Server.FindPlayer(name) == null;
            if (ok) s.Server.AddPlayer(name, pass);
            var reply = new SFSObject();
            reply.PutBool("result", ok);
            s.Send("register", reply);
        }
    }
}
