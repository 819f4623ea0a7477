// Game server stand-in: friends, friend requests (system messages), mail and a player's profile.
// Lists are objects keyed by the other player's id, each value "name,level,head" or
// "name,message,messageId"; so a sender shows with his latest mail only.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        public List<int> Friends { get; set; } = new List<int>();
        public List<Mail> Mails { get; set; } = new List<Mail>();   // received mails and friend requests
        public int HiredHero { get; set; }                             // a friend's main hero, hired
    }

    public class Mail
    {
        public int Id { get; set; }
        public int FromId { get; set; }
        public string Text { get; set; }
        public bool System { get; set; }     // a friend request
    }
}

namespace GameServer.Handlers
{
    public static class Social
    {
        public static void Register(Server server)
        {
            server.On(null, "friendsList", (s, p) => s.Send("friendsList", Rows(s.Server, s.Player.Friends)));
            server.On(null, "randomPlayer", OnRandomPlayer);
            server.On(null, "viewInformation", OnViewInformation);
            server.On(null, "delfriend", (s, p) => Unfriend(s.Player, s.Server.FindPlayer(p.GetInt("dfId"))));
            server.On(null, "addfriend", OnAddFriend);
            server.On(null, "HIRE", OnHire);
            server.On(null, "saveSystemMes", OnFriendRequest);
            server.On(null, "saveMessage", OnSaveMessage);
            server.On(null, "systemMesList", (s, p) => s.Send("systemMesList", MailRows(s.Server, s.Player, true)));
            server.On(null, "messageList", (s, p) => s.Send("messageList", MailRows(s.Server, s.Player, false)));
            server.On(null, "deleteMessage", (s, p) => s.Player.Mails.RemoveAll(m => m.Id == p.GetInt("sId")));
        }

        private static SFSObject Rows(Server server, IEnumerable<int> ids)
        {
            var o = new SFSObject();
            foreach (Player p in ids.Select(server.FindPlayer).Where(p => p != null))
                o.PutUtfString(p.Id.ToString(), p.Nick + "," + p.Level + "," + p.HeroId);
            return o;
        }

        // Named players other than me and my friends, five at most, in random order.
        private static void OnRandomPlayer(Session s, ISFSObject p)
        {
            Player me = s.Player;
            var others = s.Server.Players.Where(o => o.IsName == 1 && o != me && !me.Friends.Contains(o.Id));
            s.Send("randomPlayer", Rows(s.Server, others.OrderBy(o => System.Guid.NewGuid()).Take(5).Select(o => o.Id)));
        }

        private static void OnViewInformation(Session s, ISFSObject p)
        {
            Player who = s.Server.FindPlayer(p.GetInt("id"));
            var reply = new SFSObject();
            if (who != null)
            {
                reply.PutInt("uId", who.Id);
                reply.PutUtfString("uName", who.Nick);
                reply.PutInt("uLevel", who.Level);
                reply.PutInt("camp", who.Camp);
            }
            s.Send("viewInformation", reply);
        }

        private static void Unfriend(Player a, Player b)
        {
            if (b == null) return;
            a.Friends.Remove(b.Id);
            b.Friends.Remove(a.Id);
        }

        // From the mail screen {mId, sId}: accepts that request; or {afId}. Both become friends.
        private static void OnAddFriend(Session s, ISFSObject p)
        {
            Player me = s.Player;
            Player other = s.Server.FindPlayer(p.ContainsKey("afId") ? p.GetInt("afId") : p.GetInt("sId"));
            if (p.ContainsKey("mId")) me.Mails.RemoveAll(m => m.Id == p.GetInt("mId") && m.System);
            if (other != null && other != me && !me.Friends.Contains(other.Id))
            {
                me.Friends.Add(other.Id);
                other.Friends.Add(me.Id);
            }
            var reply = new SFSObject();
            reply.PutInt("fId", other != null ? other.Id : 0);
            s.Send("addfriend", reply);
        }

        // A friend's main hero joins the player.
        private static void OnHire(Session s, ISFSObject p)
        {
            Player friend = s.Server.FindPlayer(p.GetInt("fId"));
            PlayerHero hero = friend == null || !s.Player.Friends.Contains(friend.Id) ? null : friend.Heroes.FirstOrDefault(h => h.MainHero == 1);
            string result;
            if (hero == null) result = "No hero of that player can be hired";
            else if (s.Player.HiredHero == hero.HeroId) result = Profile.Hero(s.Server, hero.HeroId).HeroName + " is already hired";
            else
            {
                s.Player.HiredHero = hero.HeroId;
                result = friend.Nick + "'s " + Profile.Hero(s.Server, hero.HeroId).HeroName + " is hired";
            }
            var reply = new SFSObject();
            reply.PutUtfString("hireRes", result);
            s.Send("HIRE", reply);
        }

        private static void Deliver(Server server, Player from, Player to, string text, bool system)
        {
            int id = server.Players.SelectMany(x => x.Mails).Select(m => m.Id).DefaultIfEmpty(0).Max() + 1;
            to.Mails.Add(new Mail { Id = id, FromId = from.Id, Text = text, System = system });
        }

        // A friend request to {sId} named {sName}; one a pair while it waits, none to a friend.
        private static void OnFriendRequest(Session s, ISFSObject p)
        {
            Player me = s.Player, to = s.Server.FindPlayer(p.GetInt("sId"));
            if (to == null || to == me || to.Nick != p.GetUtfString("sName") || me.Friends.Contains(to.Id)
                || to.Mails.Any(m => m.System && m.FromId == me.Id)) return;
            Deliver(s.Server, me, to, "asks to be your friend", true);
        }

        // A private message to {sId}: kept as mail, and pushed at once if the friend is online.
        private static void OnSaveMessage(Session s, ISFSObject p)
        {
            Player to = s.Server.FindPlayer(p.GetInt("sId"));
            string text = p.GetUtfString("message");
            if (to == null || string.IsNullOrEmpty(text)) return;
            Deliver(s.Server, s.Player, to, text, false);
            s.Server.SendPrivateMessage(s, to.Id, text);
        }

        private static SFSObject MailRows(Server server, Player me, bool system)
        {
            var o = new SFSObject();
            foreach (Mail m in me.Mails.Where(m => m.System == system))
            {
                Player from = server.FindPlayer(m.FromId);
                o.PutUtfString(m.FromId.ToString(), (from != null ? from.Nick : "") + "," + m.Text + "," + m.Id);
            }
            return o;
        }
    }
}
