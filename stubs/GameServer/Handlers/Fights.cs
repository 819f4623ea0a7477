// Game server stand-in: the campaign and the fights. Outcomes come from the two sides'
// stats: a side's hurt is the sum of its heroes' power times their level; the grid fight is played out turn by
// turn with a generator seeded by the request, so the same request gives the same fight.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        public int Folder { get; set; }          // campaign progress: the highest chapter and level open
        public int FolderLevel { get; set; }
        public int Wins { get; set; }
        public int Fights { get; set; }
        [JsonIgnore] public int[] LastShow;      // folder, level, grade, won (1/0) of the last "city" show
    }

    public partial class GameData
    {
        public List<Player> RankingOpponents { get; set; } = new List<Player>();   // ranked players without an account
    }
}

namespace GameServer.Handlers
{
    public static class Fights
    {
        private const int BagSize = 20;

        public static void Register(Server server)
        {
            server.On(null, "cityData", OnCityData);
            server.On(null, "city", OnCity);
            server.On(null, "gameOver", OnGameOver);
            server.On("FightR", "fightData", OnGridFight);
            server.On("FightRR", "fightData", OnRandomList);
            server.On("FightRR", "fight", (s, p) => Show(s, Find(s.Server, p.GetInt("id")), false));
            // The town opens the ranking and random-fight screens without a room join: in the scene room
            // their requests are told apart by their keys.
            server.On("SceneR", "fightData", (s, p) => { if (p.ContainsKey("page")) OnRanking(s, p); else OnRandomList(s, p); });
            server.On("SceneR", "fight", (s, p) => Show(s, Find(s.Server, p.ContainsKey("enemyId") ? p.GetInt("enemyId") : p.GetInt("id")), p.ContainsKey("enemyId")));
            foreach (string room in new[] { "FightRankR", "FightOR", "FightPR" })
            {
                server.On(room, "fightData", OnRanking);
                server.On(room, "fight", (s, p) => Show(s, Find(s.Server, p.GetInt("enemyId")), room == "FightRankR"));
            }
        }

        private static Player Find(Server server, int uId)
        {
            return server.FindPlayer(uId) ?? server.Data.RankingOpponents.FirstOrDefault(o => o.Id == uId);
        }

        private static IEnumerable<Player> Named(Server server)
        {
            return server.Players.Where(p => p.IsName == 1).Concat(server.Data.RankingOpponents);
        }

        // A side's hurt: the power of each hero times its level.
        private static int Hurt(Server server, Player p)
        {
            return (int)p.Heroes.Sum(h => Profile.Hero(server, h.HeroId).Power * h.CurrentLevel);
        }

        private static SFSArray Animations(Server server, Player p, string key)
        {
            var a = new SFSArray();
            foreach (PlayerHero h in p.Heroes)
            {
                var o = new SFSObject();
                o.PutUtfString(key, Profile.Hero(server, h.HeroId).HeroAnimation);
                a.AddSFSObject(o);
            }
            return a;
        }

        private static SFSArray Audience(int count)
        {
            var a = new SFSArray();
            for (int i = 0; i < Math.Min(count, 20); i++)
            {
                var o = new SFSObject();
                o.PutUtfString("animation", "A_Audience0.xani");
                a.AddSFSObject(o);
            }
            return a;
        }

        // GameCity: the campaign progress.
        private static void OnCityData(Session s, ISFSObject p)
        {
            var reply = new SFSObject();
            reply.PutInt("folder", s.Player.Folder);
            reply.PutInt("level", s.Player.FolderLevel);
            s.Send("cityData", reply);
        }

        // GameCity ButtonLoadLevel {folder, level, levelGrade}: the show of an open level. The audience's
        // strength (totalHp) grows with the grade; the heroes' hurt is their power. A lost level pays nothing (the
        // game reports only a win), as its failure reward says.
        private static void OnCity(Session s, ISFSObject p)
        {
            Player me = s.Player;
            int folder = p.GetInt("folder"), level = p.GetInt("level"), grade = p.GetInt("levelGrade");
            bool open = folder < me.Folder || (folder == me.Folder && level <= me.FolderLevel);
            int totalHp = 100 * grade * (folder + 1);
            int hurt = open ? Math.Min(Hurt(s.Server, me), totalHp) : 0;
            me.LastShow = new[] { folder, level, grade, hurt > (int)(totalHp * 0.75) ? 1 : 0 };
            var reward = new SFSObject();
            reward.PutInt("victoryExperience", 10 * grade);
            reward.PutInt("victoryGold", 5 * grade);
            reward.PutInt("victorySilver", 20 * grade);
            reward.PutInt("failureExperience", 0);
            reward.PutInt("failureGold", 0);
            reward.PutInt("failureSilver", 0);
            var reply = new SFSObject();
            reply.PutSFSArray("actorAniArray", Animations(s.Server, me, "heroAnimation"));
            reply.PutSFSArray("audienceAniArray", Audience(4 + grade));
            reply.PutSFSObject("reward", reward);
            reply.PutInt("totalHp", totalHp);
            reply.PutInt("totalHurt", hurt);
            s.Send("city", reply);
        }

        // GameCity ButtonResult {heroId, folder, level, skills}: the result of the last show of that level. A won
        // level pays its reward; a won frontier level opens the next one (after level 9, the next chapter).
        private static void OnGameOver(Session s, ISFSObject p)
        {
            Player me = s.Player;
            int folder = p.GetInt("folder"), level = p.GetInt("level");
            int[] show = me.LastShow;
            bool won = show != null && show[0] == folder && show[1] == level && show[3] == 1;
            me.LastShow = null;
            if (won)
            {
                int grade = show[2];
                Town.GainExperience(s, 10 * grade); me.Gold += 5 * grade; me.Silver += 20 * grade;
                if (folder == me.Folder && level == me.FolderLevel)
                {
                    if (level < 9) me.FolderLevel++;
                    else { me.Folder++; me.FolderLevel = 0; }
                }
            }
            var reply = new SFSObject();
            reply.PutBool("result", won);
            s.Send("gameOver", reply);
        }

        // FightRandom: up to three other named players, the nearest in level first.
        private static void OnRandomList(Session s, ISFSObject p)
        {
            var data = new SFSArray();
            var names = new SFSArray();
            foreach (Player o in Named(s.Server).Where(o => o.Id != s.Player.Id).OrderBy(o => Math.Abs(o.Level - s.Player.Level)).ThenBy(o => o.Id).Take(3))
            {
                var row = new SFSObject();
                row.PutInt("uId", o.Id);
                row.PutInt("uLevel", o.Level);
                data.AddSFSObject(row);
                var name = new SFSObject();
                name.PutUtfString("uName", o.Nick);
                names.AddSFSObject(name);
            }
            var reply = new SFSObject();
            reply.PutSFSArray("data", data);
            reply.PutSFSArray("fightUname", names);
            s.Send("fightData", reply);
        }

        // FightRank / FightOfficer / FightPlayer: every named player, the strongest first; id is the 1-based rank.
        private static void OnRanking(Session s, ISFSObject p)
        {
            var data = new SFSArray();
            int rank = 0;
            foreach (Player o in Named(s.Server).OrderByDescending(o => Hurt(s.Server, o)).ThenBy(o => o.Id))
            {
                PlayerHero main = o.Heroes.FirstOrDefault(h => h.MainHero == 1) ?? o.Heroes.FirstOrDefault();
                double winning = o.Fights == 0 ? 0 : (double)o.Wins / o.Fights;
                var row = new SFSObject();
                row.PutInt("id", ++rank);
                row.PutInt("uId", o.Id);
                row.PutUtfString("uName", o.Nick);
                row.PutUtfString("heroName", main == null ? "" : Profile.Hero(s.Server, main.HeroId).HeroName);
                row.PutInt("level", main == null ? 0 : main.CurrentLevel);
                row.PutDouble("hWinning", winning);
                row.PutInt("money", o.Gold);
                row.PutInt("heroNum", o.Heroes.Count);
                row.PutInt("uLevel", o.Level);
                row.PutDouble("uWinning", winning);
                data.AddSFSObject(row);
            }
            var reply = new SFSObject();
            reply.PutSFSArray("data", data);
            s.Send("fightData", reply);
        }

        // "fight" of the random, rank and duel screens: the show of the player against the opponent. The side
        // with more hurt wins (a tie is a loss). The reward is what the screen shows: silver on the rank screen
        // ("金币", the game's silver), experience elsewhere.
        private static void Show(Session s, Player enemy, bool silver)
        {
            Player me = s.Player;
            if (enemy == null || enemy.Id == me.Id) return;
            int mine = Hurt(s.Server, me), theirs = Hurt(s.Server, enemy);
            bool won = mine > theirs;
            int gain = won ? 10 * enemy.Level : 2;
            if (silver) me.Silver += gain; else Town.GainExperience(s, gain);
            me.Fights++; enemy.Fights++;
            if (won) me.Wins++; else enemy.Wins++;
            var reward = new SFSObject();
            reward.PutInt("goldExperience", gain);
            var reply = new SFSObject();
            reply.PutSFSArray("playerAniArray", Animations(s.Server, me, "heroAnimation"));
            reply.PutSFSArray("enemyAniArray", Animations(s.Server, enemy, "heroAnimation"));
            reply.PutSFSArray("audienceAniArray", Audience(6));
            reply.PutSFSObject("reward", reward);
            reply.PutInt("totalHp", Math.Max(1, mine + theirs));
            reply.PutInt("playerTotalHurt", mine);
            reply.PutInt("enemyTotalHurt", theirs);
            // The duel screens (FightOfficer / FightPlayer) read these.
            reply.PutBool("fightResult", won);
            reply.PutSFSArray("playerCombat", Animations(s.Server, me, "heroAnimation"));
            reply.PutSFSArray("enemyCombat", Animations(s.Server, enemy, "heroAnimation"));
            reply.PutSFSArray("EnemySkills", new SFSArray());
            s.Send("fight", reply);
        }

        private class Unit
        {
            public bool IsPlayer; public int Role, Row, Col; public BaseHero Hero; public int Level; public float Hp;
            public SFSArray Entry = new SFSArray();
        }

        // FightNetWork {uId, folder, level}: the player's heroes against a world-map enemy (uId 0: monsters that grow
        // with folder and level) or against the player uId, on two 3x3 grids. Each turn every living unit strikes
        // the first living unit of the other side: it misses on the target's dodge, crits (double) on its own crit,
        // and harms power times level less the target's defence.
        private static void OnGridFight(Session s, ISFSObject p)
        {
            Server server = s.Server;
            Player me = s.Player;
            int uId = p.GetInt("uId"), folder = p.GetInt("folder"), level = p.GetInt("level");
            Player rival = uId != 0 ? Find(server, uId) : null;
            var units = new List<Unit>();
            for (int i = 0; i < Math.Min(9, me.Heroes.Count); i++)
                units.Add(new Unit { IsPlayer = true, Role = me.Heroes[i].HeroId, Level = me.Heroes[i].CurrentLevel, Row = i / 3, Col = i % 3 });
            if (rival != null)
                for (int i = 0; i < Math.Min(9, rival.Heroes.Count); i++)
                    units.Add(new Unit { Role = rival.Heroes[i].HeroId, Level = rival.Heroes[i].CurrentLevel, Row = i / 3, Col = i % 3 });
            else
                for (int i = 0; i < 1 + level % 3; i++)
                    units.Add(new Unit { Role = server.Data.BaseHeroes[(folder + i) % server.Data.BaseHeroes.Count].Id, Level = 1 + folder + level / 2, Row = i, Col = 0 });
            foreach (Unit u in units)
            {
                u.Hero = Profile.Hero(server, u.Role);
                u.Hp = (float)(u.Hero.Hp + u.Hero.HpIncrease * (u.Level - 1));
                u.Entry.AddBool(u.IsPlayer); u.Entry.AddInt(u.Role); u.Entry.AddFloat(u.Hp); u.Entry.AddInt(u.Row); u.Entry.AddInt(u.Col);
            }
            var rng = new Random(me.Id * 1000 + uId * 100 + folder * 10 + level);
            var doom = new SFSArray();
            for (int turn = 0; turn < 20 && units.Any(u => u.IsPlayer && u.Hp > 0) && units.Any(u => !u.IsPlayer && u.Hp > 0); turn++)
                foreach (Unit a in units.Where(u => u.Hp > 0).ToList())
                {
                    Unit t = units.FirstOrDefault(u => u.IsPlayer != a.IsPlayer && u.Hp > 0);
                    if (a.Hp <= 0 || t == null) continue;
                    var hit = new SFSObject();
                    hit.PutInt("row", t.Row); hit.PutInt("col", t.Col);
                    bool lands = rng.NextDouble() >= t.Hero.Dodge;
                    hit.PutBool("mingzhong", lands);
                    if (lands)
                    {
                        bool crit = rng.NextDouble() < a.Hero.Crit;
                        float harm = (float)Math.Max(1, (a.Hero.Power * a.Level - t.Hero.PhyDef) * (crit ? 2 : 1));
                        hit.PutBool("crit", crit); hit.PutFloat("harm", harm);
                        t.Hp -= harm;
                        if (t.Hp <= 0)
                        {
                            var d = new SFSObject();
                            d.PutBool("player", t.IsPlayer); d.PutInt("row", t.Row); d.PutInt("col", t.Col);
                            doom.AddSFSObject(d);
                        }
                    }
                    a.Entry.AddSFSObject(hit);
                }
            bool won = units.Any(u => u.IsPlayer && u.Hp > 0) && !units.Any(u => !u.IsPlayer && u.Hp > 0);
            int grade = 1 + folder + level;
            int exp = won ? 10 * grade : 0, gold = won ? 5 * grade : 0, silver = won ? 20 * grade : 0;
            Town.GainExperience(s, exp); me.Gold += gold; me.Silver += silver;
            // A won fight drops an item into the bag: the one that follows the level in the equipment table.
            bool bagFull = me.Items.Count(i => i.Wear == 0) >= BagSize;
            Equipment drop = won && !bagFull && server.Data.Equipment.Count > 0 ? server.Data.Equipment[level % server.Data.Equipment.Count] : null;
            if (drop != null)
                me.Items.Add(new PlayerItem { Id = me.Items.Count == 0 ? 1 : me.Items.Max(i => i.Id) + 1, ItemId = drop.Id });
            var reply = new SFSObject();
            var array = new SFSArray();
            foreach (Unit u in units) array.AddSFSArray(u.Entry);
            reply.PutSFSArray("arrayData", array);
            reply.PutSFSArray("basePlayerRole", Roles(server, units.Where(u => u.IsPlayer)));
            reply.PutSFSArray("baseMonsterRole", Roles(server, units.Where(u => !u.IsPlayer)));
            reply.PutSFSArray("doomData", doom);
            reply.PutInt("kunko", won ? 1 : 2);
            reply.PutInt("Experience", exp);
            reply.PutInt("Gold", gold);
            reply.PutInt("Silver", silver);
            reply.PutBool("equipments", won && bagFull);
            reply.PutBool("equipment", drop != null);
            if (drop != null)
            {
                var e = new SFSObject();
                e.PutUtfString("name", drop.Name);
                e.PutUtfString("aniName", drop.AniName);
                reply.PutSFSObject("equipmentData", e);
            }
            s.Send("fightData", reply);
        }

        private static SFSArray Roles(Server server, IEnumerable<Unit> side)
        {
            var a = new SFSArray();
            foreach (int id in side.Select(u => u.Role).Distinct())
            {
                var o = new SFSObject();
                o.PutInt("id", id);
                o.PutUtfString("heroAnimation", Profile.Hero(server, id).HeroAnimation);
                a.AddSFSObject(o);
            }
            return a;
        }
    }
}
