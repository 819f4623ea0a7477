// Game server stand-in: the town and the player's profile, online players, level-up and purchase delivery.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        // Purchases ordered and not yet delivered, oldest first; only a paid one is delivered. Never from the data file.
        [JsonIgnore] public List<Purchase> Purchases { get; set; } = new List<Purchase>();
    }

    // A package (gold and experience, its text in Show) or, with a HeroId, a hero.
    public class Purchase
    {
        public string Name { get; set; }
        public string Show { get; set; }
        public int Gold { get; set; }
        public int Experience { get; set; }
        public int HeroId { get; set; }
        public bool Paid { get; set; }
    }
}

namespace GameServer.Handlers
{
    public static class Town
    {
        public static void Register(Server server)
        {
            server.On(null, "user_data_request", OnUserData);
            server.On(null, "onlineUser", OnOnlineUser);
            server.On(null, "reqB", OnBillingNote);
        }

        // The experience a player of that level needs for the next one.
        public static int NextLevelExperience(int level) { return level * 100; }

        // Adds experience; each level reached (the main hero's level with it, as the status bar shows it) is
        // pushed to the player as "upgrade".
        public static void GainExperience(Session s, int experience)
        {
            Player me = s.Player;
            me.Experience += experience;
            while (me.Experience >= NextLevelExperience(me.Level))
            {
                me.Experience -= NextLevelExperience(me.Level);
                me.Level++;
                foreach (PlayerHero h in me.Heroes) if (h.MainHero == 1) h.CurrentLevel = me.Level;
                var push = new SFSObject();
                push.PutInt("currentExperience", me.Experience);
                push.PutInt("uLevel", me.Level);
                push.PutInt("experience", NextLevelExperience(me.Level));
                s.Send("upgrade", push);
            }
        }

        // GameScene: the player's row, heroes (base_hero_data flat), buildings, equipment and the next level's experience.
        private static void OnUserData(Session s, ISFSObject p)
        {
            Player me = s.Player;
            var reply = new SFSObject();
            reply.PutSFSArray("user_data", Profile.UserData(me));
            reply.PutSFSArray("user_hero_data", Profile.UserHeroData(me));
            reply.PutSFSArray("base_hero_data", Profile.BaseHeroFlat(s.Server, me));
            reply.PutSFSArray("playerConstruction", Profile.PlayerConstruction(me));
            Village.AddBuildings(s, reply);
            reply.PutSFSArray("system_wear_equipment", Profile.WearEquipment(s.Server, me));
            reply.PutSFSArray("equipmentData", Profile.EquipmentData(s.Server));
            var level = new SFSObject();
            level.PutInt("experience", NextLevelExperience(me.Level));
            reply.PutSFSObject("level_experience", level);
            reply.PutSFSArray("user_skill_data", Officers.UserSkillData(s.Server, me));
            reply.PutSFSObject("replaceSkillsData", Officers.ReplaceSkillsData(me));
            s.Send("user_data_request", reply);
        }

        // {cityid}: the player is now in that city; the reply holds, by user id, the other named players online there.
        private static void OnOnlineUser(Session s, ISFSObject p)
        {
            s.Player.CityId = p.GetInt("cityid");
            var reply = new SFSObject();
            foreach (Player other in s.Server.OnlineSessions.Select(o => o.Player))
            {
                if (other == s.Player || other.IsName != 1 || other.CityId != s.Player.CityId) continue;
                var o = new SFSObject();
                o.PutUtfString("nick", other.Nick);
                o.PutInt("uLevel", other.Level);
                o.PutInt("id", other.Id);
                o.PutInt("heroId", other.HeroId);
                o.PutInt("camp", other.Camp);
                reply.PutSFSObject(other.Id.ToString(), o);
            }
            s.Send("onlineUser", reply);
        }

        // The billing poll: the oldest purchase is settled. Paid, it is delivered (reqBuyS: gold and experience,
        // reqBuyH: the hero); otherwise the answer is that it failed. With none pending there is no answer.
        private static void OnBillingNote(Session s, ISFSObject p)
        {
            Player me = s.Player;
            Purchase buy = me.Purchases.FirstOrDefault();
            if (buy == null) return;
            me.Purchases.Remove(buy);
            var reply = new SFSObject();
            reply.PutBool("hRet", buy.Paid);
            if (buy.HeroId != 0)
            {
                if (buy.Paid && !me.Heroes.Any(h => h.HeroId == buy.HeroId))
                    me.Heroes.Add(new PlayerHero { HeroId = buy.HeroId });
                reply.PutUtfString("heroName", Profile.Hero(s.Server, buy.HeroId).HeroName);
                s.Send("reqBuyH", reply);
                return;
            }
            var package = new SFSObject();
            package.PutUtfString("name", buy.Name);
            package.PutUtfString("show", buy.Show ?? "");
            reply.PutSFSObject("reqBuyS", package);
            if (buy.Paid) me.Gold += buy.Gold;
            s.Send("reqBuyS", reply);
            if (buy.Paid) GainExperience(s, buy.Experience);
        }
    }
}
