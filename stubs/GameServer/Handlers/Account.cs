// Game server stand-in: account commands.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Sfs2X.Entities.Data;

namespace GameServer.Handlers
{
    public static class Account
    {
        private static readonly Random random = new Random();
        private static readonly string[] familyNames = { "Zhao", "Qian", "Sun", "Li", "Zhou", "Wu", "Zheng", "Wang" };
        private static readonly string[] givenNames = { "Feng", "Yun", "Long", "Hu", "Bao", "Wei", "Ming", "Jun" };

        public static void Register(Server server)
        {
            server.On(null, "register", OnRegister);
            server.On(null, "random", OnRandom);
            server.On(null, "harmonious", OnHarmonious);
            server.On(null, "namerole", OnNameRole);
            server.On(null, "accountData", OnAccountData);
            server.On(null, "account", OnAccount);
        }

        // Letters and digits only, name 3-16 and password 6-16 long, no sensitive word in the name.
        private static bool Allowed(Server server, string name, string pass)
        {
            return Regex.IsMatch(name, "^[A-Za-z0-9]{3,16}$") && Regex.IsMatch(pass, "^[A-Za-z0-9]{6,16}$")
                && !server.ContainsSensitiveWord(name);
        }

        // Register.cs, sent by a guest from the room it was joined to: {username, password} -> "register" {result};
        // a name that is taken -> "error_bad_user_name" {} (message 19), one not allowed -> result false (message 172).
        // The new account can log in at once.
        private static void OnRegister(Session s, ISFSObject p)
        {
            string name = p.GetUtfString("username") ?? "";
            string pass = p.GetUtfString("password") ?? "";
            if (s.Server.FindPlayer(name) != null)
            {
                s.Send("error_bad_user_name", new SFSObject());
                return;
            }
            bool ok = Allowed(s.Server, name, pass);
            if (ok) s.Server.AddPlayer(name, pass);
            var reply = new SFSObject();
            reply.PutBool("result", ok);
            s.Send("register", reply);
        }

        private static bool NickTaken(Server server, Player me, string nick)
        {
            return nick != "" && server.Players.Any(x => x != me && string.Equals(x.Nick, nick, StringComparison.OrdinalIgnoreCase));
        }

        // The nick with its sensitive words starred out.
        private static string Filter(Server server, string nick)
        {
            return server.Data.SensitiveWords.Aggregate(nick, (t, w) => Regex.Replace(t, Regex.Escape(w), new string('*', w.Length), RegexOptions.IgnoreCase));
        }

        // GameName: {} -> "random" {randomResultData}, a nick nobody has yet.
        private static void OnRandom(Session s, ISFSObject p)
        {
            string nick = familyNames[random.Next(familyNames.Length)] + givenNames[random.Next(givenNames.Length)];
            if (NickTaken(s.Server, s.Player, nick)) nick += s.Player.Id;
            var reply = new SFSObject();
            reply.PutUtfString("randomResultData", nick);
            s.Send("random", reply);
        }

        // GameName: {message} -> "harmonious" {harmoniousResultData, isHarmonious (empty or a sensitive word), isRepeat (taken)}.
        private static void OnHarmonious(Session s, ISFSObject p)
        {
            string nick = (p.GetUtfString("message") ?? "").Trim();
            string filtered = Filter(s.Server, nick);
            var reply = new SFSObject();
            reply.PutUtfString("harmoniousResultData", filtered);
            reply.PutBool("isHarmonious", nick == "" || filtered != nick);
            reply.PutBool("isRepeat", NickTaken(s.Server, s.Player, nick));
            s.Send("harmonious", reply);
        }

        // GameName: {randomStr, camp, heroId} names the role; the chosen hero becomes the main hero of a player
        // who has none. No reply (the client handles none); a nick not allowed or taken, or an unknown hero, is refused.
        private static void OnNameRole(Session s, ISFSObject p)
        {
            Player me = s.Player;
            string nick = (p.GetUtfString("randomStr") ?? "").Trim();
            int heroId = p.GetInt("heroId");
            if (nick == "" || Filter(s.Server, nick) != nick || NickTaken(s.Server, me, nick) || Profile.Hero(s.Server, heroId) == null)
            {
                s.Server.Log("  namerole refused: " + nick + ", hero " + heroId);
                return;
            }
            me.Nick = nick;
            me.Camp = p.GetInt("camp");
            me.HeroId = heroId;
            me.IsName = 1;
            if (me.Heroes.Count == 0) me.Heroes.Add(new PlayerHero { HeroId = heroId, MainHero = 1 });
        }

        // AccountManager: {} -> "accountData" {uName}; the stored password is never handed back.
        private static void OnAccountData(Session s, ISFSObject p)
        {
            var reply = new SFSObject();
            reply.PutUtfString("uName", s.Player.UserName);
            s.Send("accountData", reply);
        }

        // AccountManager: {name, pword} -> "account": changed {uName, password} (message 21); a name another account
        // has {result true} (message 22); one not allowed {result false} (message 172).
        private static void OnAccount(Session s, ISFSObject p)
        {
            string name = p.GetUtfString("name") ?? "";
            string pass = p.GetUtfString("pword") ?? "";
            Player other = s.Server.FindPlayer(name);
            var reply = new SFSObject();
            if (other != null && other != s.Player) reply.PutBool("result", true);
            else if (!Allowed(s.Server, name, pass)) reply.PutBool("result", false);
            else
            {
                s.Player.UserName = name;
                s.Player.Password = pass;
                reply.PutUtfString("uName", name);
                reply.PutUtfString("password", pass);
            }
            s.Send("account", reply);
        }
    }
}
