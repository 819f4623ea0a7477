// Game server stand-in: normal and forced levy, sacrifice and the online-time gift.
// moneyType 0 is gold, 1 silver. Uses are counted per day; the online gifts are given in order, each when
// its minutes have passed since the last one (or since the player first asked today).
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        public Dictionary<string, int> DailyUses { get; set; } = new Dictionary<string, int>();
        public DateTime OnlineFrom { get; set; }
    }

    public class AffairsRules
    {
        public int NormalTimes { get; set; }
        public int NormalMoney { get; set; }
        public int ForceTimes { get; set; }
        public int ForceCost { get; set; }
        public int ForceMoney { get; set; }
        public int SacrificeCost { get; set; }
        public int SacrificeExperience { get; set; }
        public List<OnlineGift> OnlineGifts { get; set; } = new List<OnlineGift>();
    }

    public class OnlineGift
    {
        public int Minutes { get; set; }
        public int MoneyType { get; set; }
        public int Value { get; set; }
        public int Experience { get; set; }
    }

    public partial class GameData
    {
        public AffairsRules Affairs { get; set; } = new AffairsRules();
    }
}

namespace GameServer.Handlers
{
    public static class Affairs
    {
        public static void Register(Server server)
        {
            server.On(null, "normalData", (s, p) => Reply(s, "normalData", "times", Left(s, "normal"), "money", s.Server.Data.Affairs.NormalMoney));
            server.On(null, "normal", OnNormal);
            server.On(null, "forceData", (s, p) => Reply(s, "forceData", "spendMoney", s.Server.Data.Affairs.ForceCost,
                "times", Left(s, "force"), "money", s.Server.Data.Affairs.ForceMoney));
            server.On(null, "force", OnForce);
            server.On(null, "sacrificeData", (s, p) => Reply(s, "sacrificeData", "money", s.Server.Data.Affairs.SacrificeCost));
            server.On(null, "sacrifice", OnSacrifice);
            server.On(null, "onlineData", (s, p) => OnOnline(s, false));
            server.On(null, "online", (s, p) => OnOnline(s, true));
        }

        private static string Today(string what) { return what + " " + DateTime.Today.ToString("yyyy-MM-dd"); }

        public static int Used(Player p, string what)
        {
            int n;
            return p.DailyUses.TryGetValue(Today(what), out n) ? n : 0;
        }

        public static void Use(Player p, string what) { p.DailyUses[Today(what)] = Used(p, what) + 1; }

        private static int Left(Session s, string what)
        {
            AffairsRules r = s.Server.Data.Affairs;
            return Math.Max(0, (what == "normal" ? r.NormalTimes : r.ForceTimes) - Used(s.Player, what));
        }

        private static void Reply(Session s, string cmd, params object[] keyValues)
        {
            var o = new SFSObject();
            for (int i = 0; i < keyValues.Length; i += 2) o.PutInt((string)keyValues[i], (int)keyValues[i + 1]);
            s.Send(cmd, o);
        }

        // Takes the cost in gold (moneyType 0) or silver; false, with the error sent, if there is too little.
        private static bool Pay(Session s, int moneyType, int cost)
        {
            Player p = s.Player;
            if ((moneyType == 0 ? p.Gold : p.Silver) < cost)
            {
                s.Send(moneyType == 0 ? "error_gold_inadequate" : "error_silver_inadequate", new SFSObject());
                return false;
            }
            if (moneyType == 0) p.Gold -= cost; else p.Silver -= cost;
            return true;
        }

        private static void OnNormal(Session s, ISFSObject p)
        {
            if (Left(s, "normal") == 0) { s.Send("time_over", new SFSObject()); return; }
            Use(s.Player, "normal");
            s.Player.Silver += s.Server.Data.Affairs.NormalMoney;
            s.Send("normal", new SFSObject());
        }

        private static void OnForce(Session s, ISFSObject p)
        {
            if (Left(s, "force") == 0) { s.Send("time_over", new SFSObject()); return; }
            if (!Pay(s, p.GetInt("moneyType"), s.Server.Data.Affairs.ForceCost)) return;
            Use(s.Player, "force");
            s.Player.Silver += s.Server.Data.Affairs.ForceMoney;
            s.Send("force", new SFSObject());
        }

        // Once a day; "upgrade" follows when the experience raises the player's level.
        private static void OnSacrifice(Session s, ISFSObject p)
        {
            Player me = s.Player;
            if (Used(me, "sacrifice") > 0) { s.Send("error_already_hava", new SFSObject()); return; }
            if (!Pay(s, p.GetInt("moneyType"), s.Server.Data.Affairs.SacrificeCost)) return;
            Use(me, "sacrifice");
            int experience = s.Server.Data.Affairs.SacrificeExperience;
            Reply(s, "sacrifice", "experience", experience);
            Town.GainExperience(s, experience);
        }

        // onlineData (claim false) tells the next gift; online (claim true) gives it if it is due.
        private static void OnOnline(Session s, bool claim)
        {
            Player me = s.Player;
            List<OnlineGift> gifts = s.Server.Data.Affairs.OnlineGifts;
            int next = Used(me, "online");
            if (next >= gifts.Count) { s.Send(claim ? "online" : "onlineData", new SFSObject()); return; }
            if (me.OnlineFrom.Date != DateTime.Today) me.OnlineFrom = DateTime.Now;
            OnlineGift g = gifts[next];
            TimeSpan wait = me.OnlineFrom.AddMinutes(g.Minutes) - DateTime.Now;
            var reply = new SFSObject();
            if (!claim)
            {
                reply.PutUtfString("time", wait > TimeSpan.Zero ? wait.ToString(@"mm\:ss") : "");
                Gift(reply, g);
            }
            else if (wait > TimeSpan.Zero)
            {
                reply.PutBool("result", false);
                reply.PutUtfString("time", wait.ToString(@"mm\:ss"));
            }
            else
            {
                Use(me, "online");
                me.OnlineFrom = DateTime.Now;
                if (g.MoneyType == 0) me.Gold += g.Value; else me.Silver += g.Value;
                Town.GainExperience(s, g.Experience);
                var given = new SFSObject();
                given.PutUtfString("time", next + 1 < gifts.Count ? TimeSpan.FromMinutes(gifts[next + 1].Minutes).ToString(@"mm\:ss") : "");
                Gift(given, g);
                reply.PutBool("result", true);
                reply.PutSFSObject("time", given);
            }
            s.Send(claim ? "online" : "onlineData", reply);
        }

        private static void Gift(ISFSObject o, OnlineGift g)
        {
            o.PutInt("moneyType", g.MoneyType);
            o.PutInt("value", g.Value);
            o.PutInt("experience", g.Experience);
        }
    }
}
