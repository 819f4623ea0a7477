// Game server stand-in: the player's profile (resources, heroes, buildings, items) and the base tables, with
// the rows the client reads built from them in the key types it reads.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        public int Level { get; set; } = 1;
        public int Experience { get; set; }
        public int Gold { get; set; }
        public int Silver { get; set; }
        public int Bamboo { get; set; }
        public int Wood { get; set; }
        public int Jade { get; set; }
        public int CityId { get; set; }
        public List<PlayerHero> Heroes { get; set; } = new List<PlayerHero>();
        public List<PlayerBuilding> Buildings { get; set; } = new List<PlayerBuilding>();
        public List<PlayerItem> Items { get; set; } = new List<PlayerItem>();
    }

    public class PlayerHero
    {
        public int HeroId { get; set; }          // a BaseHero id
        public int CurrentLevel { get; set; } = 1;
        public int CurrentExperience { get; set; }
        public int MainHero { get; set; }
    }

    public class PlayerBuilding
    {
        public int BuildingId { get; set; }
        public int BuildingLv { get; set; } = 1;
    }

    public class PlayerItem
    {
        public int Id { get; set; }              // inventory row id
        public int ItemId { get; set; }          // an Equipment id
        public int HeroId { get; set; }          // the hero wearing it, 0 in the bag
        public int Wear { get; set; }            // 0 = in the bag
    }

    public class BaseHero
    {
        public int Id { get; set; }
        public string HeroName { get; set; }
        public string HeroAnimation { get; set; }
        public int Race { get; set; }
        public double Hp { get; set; }
        public double HpIncrease { get; set; }
        public double Power { get; set; }
        public double PhyDef { get; set; }
        public double Hit { get; set; }
        public double Dodge { get; set; }
        public double Crit { get; set; }
        public int Ammunition { get; set; }
        public double Strength { get; set; }
        public double Intellect { get; set; }
        public double StrengthPotential { get; set; }
        public double IntellectPotential { get; set; }
        public double Sp { get; set; }
        public double SpIncrease { get; set; }
        public double Agility { get; set; }
        public double AgilityPotential { get; set; }
    }

    public class Equipment
    {
        public int Id { get; set; }
        public int Type { get; set; }            // 0 weapon, 1 hat, 2 clothes, 3 trousers, 4 shoes
        public string AniName { get; set; }
        public string Name { get; set; }
        public string Describe { get; set; }
        public int Ammunition { get; set; }
        public double Power { get; set; }
        public double Crit { get; set; }
        public int Def { get; set; }
        public int Dodge { get; set; }
        public int Hit { get; set; }
    }

    public partial class GameData
    {
        public Player NewPlayer { get; set; } = new Player();   // starting values of a new account
        public List<BaseHero> BaseHeroes { get; set; } = new List<BaseHero>();
        public List<Equipment> Equipment { get; set; } = new List<Equipment>();
    }

    public static class Profile
    {
        public static BaseHero Hero(Server server, int id)
        {
            return server.Data.BaseHeroes.FirstOrDefault(h => h.Id == id);
        }

        // user_data: row 0 is the player.
        public static SFSArray UserData(Player p)
        {
            var row = new SFSObject();
            row.PutInt("uId", p.Id);
            row.PutUtfString("uName", p.Nick);
            row.PutInt("camp", p.Camp);
            row.PutInt("cityid", p.CityId);
            row.PutInt("gold", p.Gold);
            row.PutInt("silver", p.Silver);
            row.PutInt("uLevel", p.Level);
            row.PutInt("currentExperience", p.Experience);
            var a = new SFSArray();
            a.AddSFSObject(row);
            return a;
        }

        public static SFSArray UserHeroData(Player p)
        {
            var a = new SFSArray();
            foreach (PlayerHero h in p.Heroes)
            {
                var o = new SFSObject();
                o.PutInt("heroId", h.HeroId);
                o.PutInt("currentLevel", h.CurrentLevel);
                o.PutInt("currentExperience", h.CurrentExperience);
                o.PutInt("mainHero", h.MainHero);
                a.AddSFSObject(o);
            }
            return a;
        }

        public static SFSObject HeroRow(BaseHero h)
        {
            var o = new SFSObject();
            o.PutInt("id", h.Id);
            o.PutUtfString("heroName", h.HeroName);
            o.PutUtfString("heroAnimation", h.HeroAnimation);
            o.PutInt("race", h.Race);
            o.PutDouble("hp", h.Hp);
            o.PutDouble("hpIncrease", h.HpIncrease);
            o.PutDouble("power", h.Power);
            o.PutDouble("phyDef", h.PhyDef);
            o.PutDouble("hit", h.Hit);
            o.PutDouble("dodge", h.Dodge);
            o.PutDouble("crit", h.Crit);
            o.PutInt("ammunition", h.Ammunition);
            o.PutDouble("strength", h.Strength);
            o.PutDouble("intellect", h.Intellect);
            o.PutDouble("strengthPotential", h.StrengthPotential);
            o.PutDouble("intellectPotential", h.IntellectPotential);
            o.PutDouble("sp", h.Sp);
            o.PutDouble("spIncrease", h.SpIncrease);
            o.PutDouble("agility", h.Agility);
            o.PutDouble("agilityPotential", h.AgilityPotential);
            return o;
        }

        // base_hero_data as showData, GameEquipment and Level_Fight read it: one object per owned hero.
        public static SFSArray BaseHeroFlat(Server server, Player p)
        {
            var a = new SFSArray();
            foreach (PlayerHero h in p.Heroes)
                a.AddSFSObject(HeroRow(Hero(server, h.HeroId)));
            return a;
        }

        // base_hero_data as the team, exercise and info screens read it: a one-element array per owned hero.
        public static SFSArray BaseHeroNested(Server server, Player p)
        {
            var a = new SFSArray();
            foreach (PlayerHero h in p.Heroes)
            {
                var inner = new SFSArray();
                inner.AddSFSObject(HeroRow(Hero(server, h.HeroId)));
                a.AddSFSArray(inner);
            }
            return a;
        }

        public static SFSArray PlayerConstruction(Player p)
        {
            var a = new SFSArray();
            foreach (PlayerBuilding b in p.Buildings)
            {
                var o = new SFSObject();
                o.PutInt("buildingId", b.BuildingId);
                o.PutInt("buildingLv", b.BuildingLv);
                a.AddSFSObject(o);
            }
            return a;
        }

        // system_wear_equipment: per hero the itemId worn in each of the five slots (0 = empty).
        public static SFSArray WearEquipment(Server server, Player p)
        {
            string[] slots = { "weapon", "hat", "clothing", "trousers", "shoes" };
            var a = new SFSArray();
            foreach (PlayerHero h in p.Heroes)
            {
                var o = new SFSObject();
                o.PutInt("heroId", h.HeroId);
                for (int t = 0; t < slots.Length; t++)
                {
                    PlayerItem worn = p.Items.FirstOrDefault(i => i.Wear != 0 && i.HeroId == h.HeroId
                        && server.Data.Equipment.Any(e => e.Id == i.ItemId && e.Type == t));
                    o.PutInt(slots[t], worn == null ? 0 : worn.ItemId);
                }
                a.AddSFSObject(o);
            }
            return a;
        }

        // system_equipment: every item the player has, worn or in the bag.
        public static SFSArray SystemEquipment(Player p)
        {
            var a = new SFSArray();
            foreach (PlayerItem i in p.Items)
            {
                var o = new SFSObject();
                o.PutInt("id", i.Id);
                o.PutInt("heroId", i.HeroId);
                o.PutInt("itemId", i.ItemId);
                o.PutInt("wear", i.Wear);
                a.AddSFSObject(o);
            }
            return a;
        }

        public static SFSArray EquipmentData(Server server)
        {
            var a = new SFSArray();
            foreach (Equipment e in server.Data.Equipment)
            {
                var o = new SFSObject();
                o.PutInt("id", e.Id);
                o.PutInt("type", e.Type);
                o.PutUtfString("aniName", e.AniName);
                o.PutUtfString("name", e.Name);
                o.PutUtfString("describe", e.Describe);
                o.PutInt("ammunition", e.Ammunition);
                o.PutDouble("power", e.Power);
                o.PutDouble("crit", e.Crit);
                o.PutInt("def", e.Def);
                o.PutInt("dodge", e.Dodge);
                o.PutInt("hit", e.Hit);
                a.AddSFSObject(o);
            }
            return a;
        }
    }
}
