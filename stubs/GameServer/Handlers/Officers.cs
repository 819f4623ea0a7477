// Game server stand-in: officers and heroes: recruit and hire, the talent search, exercise,
// the team and dismissal, equipment, skills.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public class OfficerRules
    {
        public int MaxHero { get; set; }
        public int RecruitMoney { get; set; }     // a recruitment notice, in the money of moneyType
        public int HireMoney { get; set; }        // an officer's price, in the money of the notice
        public int BritetroMoney { get; set; }    // a talent search, in gold
        public List<Exercise> Exercise { get; set; } = new List<Exercise>();
    }

    public class Exercise
    {
        public int Type { get; set; }             // 1 exercise, 2 training
        public int Experience { get; set; }
        public int Value { get; set; }            // the cost, in the money of moneyType
        public string Time { get; set; }          // "HH:MM:SS"
    }

    public partial class Player
    {
        public List<int> UsingSkills { get; set; } = new List<int> { 0, 0, 0 };        // skill ids in the three slots
        public List<int> SkillP { get; set; } = new List<int> { 0, 0, 0 };             // their chances, in percent
        public List<int> SkillProficiency { get; set; } = new List<int>();             // by position in the skill table
        public List<int> Team { get; set; } = new List<int> { 0, 0, 0 };   // hero ids in the three team slots
        [JsonIgnore] public int Searches { get; set; }   // talent searches made
        [JsonIgnore] public Dictionary<int, DateTime> ExerciseEnds { get; } = new Dictionary<int, DateTime>();   // by hero id
    }

    public class Skill
    {
        public int Id { get; set; }
        public string SkillName { get; set; }
        public string Describe { get; set; }
        public int MinSp { get; set; }
        public int MaxSp { get; set; }
        public int MaxProficiency { get; set; }
    }

    public partial class GameData
    {
        public List<Skill> Skills { get; set; } = new List<Skill>();
        public OfficerRules Officers { get; set; } = new OfficerRules();
    }
}

namespace GameServer.Handlers
{
    public static class Officers
    {
        public static void Register(Server server)
        {
            server.On(null, "recruitData", (s, p) => s.Send("recruitData", RecruitData(s, s.Server.Data.Officers.RecruitMoney)));
            server.On(null, "recruit", OnRecruit);
            server.On(null, "hire", OnHire);
            server.On(null, "britetroData", OnBritetroData);
            server.On(null, "britetro", OnBritetro);
            server.On(null, "exerciseData", OnExerciseData);
            server.On(null, "exercise", OnExercise);
            server.On(null, "heroTeamData", (s, p) => s.Send("heroTeamData", TeamData(s)));
            server.On(null, "heroTeam", OnHeroTeam);
            server.On(null, "heroDropOut", OnHeroDropOut);
            server.On(null, "deleteHeroRequest", OnDeleteHero);
            server.On(null, "eqyipmentData", (s, p) => s.Send("eqyipmentData", EquipmentData(s, true)));
            server.On(null, "eqyipmentWearData", OnWear);
            server.On(null, "eqyipmentlevelData", OnDeleteItem);
            server.On(null, "replaceSkills", OnReplaceSkills);
        }

        // moneyType 0 is gold, 1 silver (GameConstant). False and the error sent when the player has too little.
        public static bool Pay(Session s, int moneyType, int amount)
        {
            Player me = s.Player;
            if ((moneyType == 1 ? me.Silver : me.Gold) < amount)
            {
                s.Send(moneyType == 1 ? "error_silver_inadequate" : "error_gold_inadequate", new SFSObject());
                return false;
            }
            if (moneyType == 1) me.Silver -= amount; else me.Gold -= amount;
            return true;
        }

        private static SFSObject RecruitData(Session s, int spendMoney)
        {
            var o = new SFSObject();
            o.PutInt("heroCount", s.Player.Heroes.Count);
            o.PutInt("maxHero", s.Server.Data.Officers.MaxHero);
            o.PutInt("spendMoney", spendMoney);
            o.PutInt("heroLimit", s.Server.Data.Officers.MaxHero);
            return o;
        }

        // The base heroes the player does not own, each with its price in the money of the notice.
        private static SFSArray Offered(Session s, int moneyType)
        {
            var a = new SFSArray();
            foreach (BaseHero h in s.Server.Data.BaseHeroes.Where(h => !s.Player.Heroes.Any(o => o.HeroId == h.Id)))
            {
                SFSObject row = Profile.HeroRow(h);
                row.PutInt("hireMoneyType", moneyType);
                row.PutInt("hireMoney", s.Server.Data.Officers.HireMoney);
                a.AddSFSObject(row);
            }
            return a;
        }

        // OfficerRecruit ButtonRefresh: a notice costs recruitMoney and brings the officers on offer.
        private static void OnRecruit(Session s, ISFSObject p)
        {
            int moneyType = p.GetInt("moneyType");
            if (!Pay(s, moneyType, s.Server.Data.Officers.RecruitMoney)) return;
            var reply = new SFSObject();
            reply.PutSFSArray("hero_data", Offered(s, moneyType));
            reply.PutInt("hireMoney", s.Server.Data.Officers.HireMoney);
            s.Send("recruit", reply);
        }

        // Britetro: the cost of a search, the free slots and the officers that may be met (one empty row if none).
        private static void OnBritetroData(Session s, ISFSObject p)
        {
            SFSObject reply = RecruitData(s, s.Server.Data.Officers.BritetroMoney);
            reply.PutSFSArray("hero_data", Met(Offered(s, 0), -1));
            s.Send("britetroData", reply);
        }

        // Britetro ButtonRefresh: a search costs britetroMoney in gold and meets the officers on offer in turn.
        private static void OnBritetro(Session s, ISFSObject p)
        {
            if (!Pay(s, 0, s.Server.Data.Officers.BritetroMoney)) return;
            var reply = new SFSObject();
            reply.PutSFSArray("hero_data", Met(Offered(s, 0), s.Player.Searches++));
            reply.PutInt("hireMoney", s.Server.Data.Officers.HireMoney);
            s.Send("britetro", reply);
        }

        // The officers, or the one at search % count; one empty row when there is nobody.
        private static SFSArray Met(SFSArray offered, int search)
        {
            if (offered.Size() == 0) offered.AddSFSObject(new SFSObject());
            if (search < 0) return offered;
            var a = new SFSArray();
            a.AddSFSObject(offered.GetSFSObject(search % offered.Size()));
            return a;
        }

        private static Exercise ExerciseOf(Session s, ISFSObject p)
        {
            return s.Server.Data.Officers.Exercise.First(e => e.Type == p.GetInt("exerciseType"));
        }

        // The time a hero still trains, "HH:MM:SS", or "0".
        private static string Remaining(Player me, int heroId)
        {
            DateTime end;
            TimeSpan left = me.ExerciseEnds.TryGetValue(heroId, out end) ? end - DateTime.UtcNow : TimeSpan.Zero;
            return left > TimeSpan.Zero ? left.ToString(@"hh\:mm\:ss") : "0";
        }

        // HeroExercise: the exercise's terms, the heroes, and base_hero_data nested with a last entry of their times.
        private static void OnExerciseData(Session s, ISFSObject p)
        {
            Exercise e = ExerciseOf(s, p);
            var exercise = new SFSObject();
            exercise.PutInt("experience", e.Experience);
            exercise.PutInt("value", e.Value);
            exercise.PutUtfString("time", e.Time);
            SFSArray heroes = Profile.BaseHeroNested(s.Server, s.Player);
            var times = new SFSArray();
            foreach (PlayerHero h in s.Player.Heroes)
            {
                var t = new SFSObject();
                t.PutUtfString("datetime", Remaining(s.Player, h.HeroId));
                times.AddSFSObject(t);
            }
            heroes.AddSFSArray(times);
            var reply = new SFSObject();
            reply.PutSFSObject("exercise", exercise);
            reply.PutSFSArray("user_hero_data", Profile.UserHeroData(s.Player));
            reply.PutSFSArray("base_hero_data", heroes);
            s.Send("exerciseData", reply);
        }

        // HeroExercise ButtonExercise: a hero not yet training pays, gains the experience and trains for the time.
        private static void OnExercise(Session s, ISFSObject p)
        {
            Exercise e = ExerciseOf(s, p);
            PlayerHero hero = s.Player.Heroes.FirstOrDefault(h => h.HeroId == p.GetInt("heroId"));
            if (hero == null) { s.Send("error_sql_failed", new SFSObject()); return; }
            var reply = new SFSObject();
            bool free = Remaining(s.Player, hero.HeroId) == "0";
            if (free && !Pay(s, p.GetInt("moneyType"), e.Value)) return;
            if (free)
            {
                hero.CurrentExperience += e.Experience;
                s.Player.ExerciseEnds[hero.HeroId] = DateTime.UtcNow + TimeSpan.Parse(e.Time);
            }
            reply.PutBool("result", free);
            reply.PutUtfString("exerciseTime", Remaining(s.Player, hero.HeroId));
            s.Send("exercise", reply);
        }

        // HeroTeam: the team (request keys teamIndex0..2 are reply keys Hero1..3), the heroes, base_hero_data nested.
        private static SFSObject TeamData(Session s)
        {
            var team = new SFSObject();
            for (int i = 0; i < s.Player.Team.Count; i++) team.PutInt("Hero" + (i + 1), s.Player.Team[i]);
            var teams = new SFSArray();
            teams.AddSFSObject(team);
            var reply = new SFSObject();
            reply.PutSFSArray("heroTeamData", teams);
            reply.PutSFSArray("user_hero_data", Profile.UserHeroData(s.Player));
            reply.PutSFSArray("base_hero_data", Profile.BaseHeroNested(s.Server, s.Player));
            return reply;
        }

        private static void OnHeroTeam(Session s, ISFSObject p)
        {
            for (int i = 0; i < s.Player.Team.Count; i++) s.Player.Team[i] = p.GetInt("teamIndex" + i);
            s.Send("heroTeam", new SFSObject());
        }

        // Dismisses a hero: it leaves the team and its items go back to the bag. The main hero stays.
        public static bool Dismiss(Player me, int heroId)
        {
            PlayerHero hero = me.Heroes.FirstOrDefault(h => h.HeroId == heroId);
            if (hero == null || hero.MainHero == 1) return false;
            me.Heroes.Remove(hero);
            for (int i = 0; i < me.Team.Count; i++) if (me.Team[i] == heroId) me.Team[i] = 0;
            foreach (PlayerItem item in me.Items.Where(i => i.HeroId == heroId)) { item.HeroId = 0; item.Wear = 0; }
            return true;
        }

        // HeroTeam ButtonDropOut: the lists without the hero, or error_actors_equals_zero for the main hero.
        private static void OnHeroDropOut(Session s, ISFSObject p)
        {
            if (Dismiss(s.Player, p.GetInt("id"))) s.Send("heroDropOut", TeamData(s));
            else s.Send("error_actors_equals_zero", new SFSObject());
        }

        // GameScene ButtonUpdate on the hero panel: the lists without the hero (base_hero_data flat), or false.
        private static void OnDeleteHero(Session s, ISFSObject p)
        {
            var reply = new SFSObject();
            bool done = Dismiss(s.Player, p.GetInt("heroId"));
            reply.PutBool("deleteHero", done);
            if (done)
            {
                reply.PutSFSArray("system_wear_equipment", Profile.WearEquipment(s.Server, s.Player));
                reply.PutSFSArray("equipmentData", Profile.EquipmentData(s.Server));
                reply.PutSFSArray("user_hero_data", Profile.UserHeroData(s.Player));
                reply.PutSFSArray("base_hero_data", Profile.BaseHeroFlat(s.Server, s.Player));
            }
            s.Send("deleteHeroRequest", reply);
        }

        // GameEquipment: every item, what each hero wears, and with the item table the heroes (base_hero_data flat).
        private static SFSObject EquipmentData(Session s, bool all)
        {
            var reply = new SFSObject();
            reply.PutSFSArray("system_equipment", Profile.SystemEquipment(s.Player));
            reply.PutSFSArray("system_wear_equipment", Profile.WearEquipment(s.Server, s.Player));
            if (!all) return reply;
            reply.PutSFSArray("equipmentData", Profile.EquipmentData(s.Server));
            reply.PutSFSArray("user_hero_data", Profile.UserHeroData(s.Player));
            reply.PutSFSArray("base_hero_data", Profile.BaseHeroFlat(s.Server, s.Player));
            return reply;
        }

        // A bag item (row id) dropped on the hero's slot of its type: worn, and what the slot held (eqId1) goes to the bag.
        private static void OnWear(Session s, ISFSObject p)
        {
            int heroId = p.GetInt("heroId"), type = p.GetInt("type");
            PlayerItem item = s.Player.Items.FirstOrDefault(i => i.Id == p.GetInt("id") && i.Wear == 0);
            Equipment kind = item == null ? null : s.Server.Data.Equipment.FirstOrDefault(e => e.Id == item.ItemId);
            if (kind == null || kind.Type != type || !s.Player.Heroes.Any(h => h.HeroId == heroId)) { s.Send("error_sql_failed", new SFSObject()); return; }
            foreach (PlayerItem worn in s.Player.Items.Where(i => i.Wear != 0 && i.HeroId == heroId && i.ItemId == p.GetInt("eqId1")))
            {
                worn.HeroId = 0;
                worn.Wear = 0;
            }
            item.HeroId = heroId;
            item.Wear = 1;
            s.Send("eqyipmentWearData", EquipmentData(s, false));
        }

        // An item dropped outside and confirmed is thrown away.
        private static void OnDeleteItem(Session s, ISFSObject p)
        {
            s.Player.Items.RemoveAll(i => i.Id == p.GetInt("id"));
            s.Send("eqyipmentlevelData", new SFSObject());
        }

        // user_skill_data: one [skill] per skill of the table, then an object of proficiencies skill1, skill2 ...
        public static SFSArray UserSkillData(Server server, Player me)
        {
            var a = new SFSArray();
            var proficiency = new SFSObject();
            for (int i = 0; i < server.Data.Skills.Count; i++)
            {
                Skill k = server.Data.Skills[i];
                var o = new SFSObject();
                o.PutInt("id", k.Id);
                o.PutUtfString("skillName", k.SkillName);
                o.PutUtfString("describe", k.Describe);
                o.PutInt("minSp", k.MinSp);
                o.PutInt("maxSp", k.MaxSp);
                o.PutInt("maxProficiency", k.MaxProficiency);
                var inner = new SFSArray();
                inner.AddSFSObject(o);
                a.AddSFSArray(inner);
                proficiency.PutInt("skill" + (i + 1), i < me.SkillProficiency.Count ? me.SkillProficiency[i] : 0);
            }
            a.AddSFSObject(proficiency);
            return a;
        }

        // replaceSkillsData: the skill in each slot (0 empty) and its chance.
        public static SFSObject ReplaceSkillsData(Player me)
        {
            var o = new SFSObject();
            for (int i = 0; i < me.UsingSkills.Count; i++)
            {
                o.PutInt("skill" + (i + 1), me.UsingSkills[i]);
                o.PutInt("probabillity" + (i + 1), me.SkillP[i]);
            }
            return o;
        }

        // ChangeSkills, leaving the skills screen: the slots and chances are kept.
        private static void OnReplaceSkills(Session s, ISFSObject p)
        {
            for (int i = 0; i < s.Player.UsingSkills.Count; i++)
            {
                s.Player.UsingSkills[i] = p.GetInt("skill" + (i + 1));
                s.Player.SkillP[i] = p.GetInt("probabillity" + (i + 1));
            }
            s.Send("replaceSkills", new SFSObject());
        }

        // OfficerRecruit / Britetro ButtonHireHero: the officer joins for the price the request names.
        private static void OnHire(Session s, ISFSObject p)
        {
            Player me = s.Player;
            int heroId = p.GetInt("heroId");
            if (me.Heroes.Any(h => h.HeroId == heroId)) { s.Send("error_already_hava", new SFSObject()); return; }
            if (me.Heroes.Count >= s.Server.Data.Officers.MaxHero) { s.Send("error_actors_outof_bounds", new SFSObject()); return; }
            if (Profile.Hero(s.Server, heroId) == null) { s.Send("error_sql_failed", new SFSObject()); return; }
            if (!Pay(s, p.GetInt("hireMoneyType"), p.GetInt("hireMoney"))) return;
            me.Heroes.Add(new PlayerHero { HeroId = heroId });
            var reply = new SFSObject();
            reply.PutInt("heroCount", me.Heroes.Count);
            s.Send("hire", reply);
        }
    }
}
