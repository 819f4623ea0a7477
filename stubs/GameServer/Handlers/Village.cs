// Game server stand-in: the village's buildings. Building, harvest, upgrade and
// class change cost the player's resources; the base data of the buildings is data.json's "buildings".
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public partial class Player
    {
        public bool IsNew { get; set; }                                            // sees the newcomer tutorial at its next login
        public Dictionary<int, DateTime> Upgrading = new Dictionary<int, DateTime>();  // building id -> end of its upgrade
    }

    public class BaseBuilding
    {
        public int Id { get; set; }
        public string BuildingName { get; set; }
        public string Describe { get; set; }
        public int Function { get; set; }        // 0 storage, 1 production, 2 class change, 3 challenge
        public int ProductionType { get; set; }  // 1 bamboo, 2 wood, 3 jade
        public int Production { get; set; }      // per harvest and level
        public int ProductTime { get; set; }     // seconds between harvests
        public int MaxBamboo { get; set; }
        public int MaxWood { get; set; }
        public int MaxJade { get; set; }
        public int CostBamboo { get; set; }
        public int CostWood { get; set; }
        public int CostJade { get; set; }
        public int BuildTime { get; set; }
        public int BuffType { get; set; }
        public int BuffValue { get; set; }
        public int UpgradeGold { get; set; }     // per level
        public int UpgradeSilver { get; set; }
        public int TransferHero { get; set; }    // the base hero a class change makes of the main hero
    }

    public partial class GameData
    {
        public List<BaseBuilding> Buildings { get; set; } = new List<BaseBuilding>();
    }
}

namespace GameServer.Handlers
{
    public static class Village
    {
        public static void Register(Server server)
        {
            server.On(null, "buildConstructionInfo", OnBuildInfo);
            server.On(null, "buildConstruction", OnBuild);
            server.On(null, "harvestResource", OnHarvest);
            server.On(null, "constructionData", OnConstructionData);
            server.On(null, "constructionUpdate", OnUpdate);
            server.On(null, "transfer", OnTransfer);
        }

        // Added to user_data_request: the base rows of the player's buildings, in the order of playerConstruction,
        // and the seconds between harvests of each resource.
        public static void AddBuildings(Session s, SFSObject reply)
        {
            var rows = new SFSArray();
            foreach (PlayerBuilding b in s.Player.Buildings)
                rows.AddSFSObject(Row(Base(s, b.BuildingId)));
            reply.PutSFSArray("baseConstruction", rows);
            var products = new SFSObject();
            string[] keys = { "bambooProduct", "woodProduct", "jadeProduct" };
            for (int t = 1; t <= 3; t++)
                products.PutInt(keys[t - 1], s.Server.Data.Buildings.Where(x => x.Function == 1 && x.ProductionType == t).Select(x => x.ProductTime).FirstOrDefault());
            reply.PutSFSObject("products", products);
        }

        private static BaseBuilding Base(Session s, int id) { return s.Server.Data.Buildings.FirstOrDefault(x => x.Id == id); }
        private static PlayerBuilding Own(Session s, int id) { return s.Player.Buildings.FirstOrDefault(x => x.BuildingId == id); }

        private static SFSObject Row(BaseBuilding b)
        {
            var o = new SFSObject();
            o.PutInt("id", b.Id);
            o.PutUtfString("buildingName", b.BuildingName);
            o.PutUtfString("describe", b.Describe);
            o.PutInt("function", b.Function);
            o.PutInt("productionType", b.ProductionType);
            o.PutInt("production", b.Production);
            o.PutInt("maxBamboo", b.MaxBamboo);
            o.PutInt("maxWood", b.MaxWood);
            o.PutInt("maxJade", b.MaxJade);
            o.PutInt("costBamboo", b.CostBamboo);
            o.PutInt("costWood", b.CostWood);
            o.PutInt("costJade", b.CostJade);
            o.PutInt("buildTime", b.BuildTime);
            o.PutInt("buffType", b.BuffType);
            o.PutInt("buffValue", b.BuffValue);
            return o;
        }

        private static SFSObject Resources(Player p)
        {
            var o = new SFSObject();
            o.PutInt("bamboo", p.Bamboo);
            o.PutInt("wood", p.Wood);
            o.PutInt("jade", p.Jade);
            return o;
        }

        // Takes the building's costs in bamboo, wood and jade; false (nothing taken) if the player lacks one.
        private static bool Pay(Player p, BaseBuilding b)
        {
            if (p.Bamboo < b.CostBamboo || p.Wood < b.CostWood || p.Jade < b.CostJade)
                return false;
            p.Bamboo -= b.CostBamboo; p.Wood -= b.CostWood; p.Jade -= b.CostJade;
            return true;
        }

        // GameScene ButtonBuildInfo: {id} -> costs and build time.
        private static void OnBuildInfo(Session s, ISFSObject p)
        {
            s.Send("buildConstructionInfo", Row(Base(s, p.GetInt("id"))));
        }

        // GameScene ButtonBuild: {id} -> the resources left and the build time; the building is listed at level 1.
        private static void OnBuild(Session s, ISFSObject p)
        {
            BaseBuilding b = Base(s, p.GetInt("id"));
            if (Own(s, b.Id) != null) { s.Send("error_building_already_update", new SFSObject()); return; }
            if (!Pay(s.Player, b)) { s.Send("error_resource_inadequate", new SFSObject()); return; }
            s.Player.Buildings.Add(new PlayerBuilding { BuildingId = b.Id });
            SFSObject r = Resources(s.Player);
            r.PutInt("buildTime", b.BuildTime);
            s.Send("buildConstruction", r);
        }

        // ProductConstruction's countdown: {id} -> the production of an owned producer (times its level) added to
        // the player's resources, and the seconds to the next harvest.
        private static void OnHarvest(Session s, ISFSObject p)
        {
            PlayerBuilding own = Own(s, p.GetInt("id"));
            BaseBuilding b = own == null ? null : Base(s, own.BuildingId);
            if (b == null || b.Function != 1) { s.Send("error_product_not_found", new SFSObject()); return; }
            int amount = b.Production * own.BuildingLv;
            if (b.ProductionType == 1) s.Player.Bamboo += amount;
            else if (b.ProductionType == 2) s.Player.Wood += amount;
            else s.Player.Jade += amount;
            SFSObject r = Resources(s.Player);
            r.PutInt("productsAll", b.ProductTime);
            s.Send("harvestResource", r);
        }

        // Constructions.Start: {id} -> the base row with the next upgrade's costs and the level, the player's heroes
        // (base_hero_data nested) and, for a class-change building, the hero it makes (transferData).
        private static void OnConstructionData(Session s, ISFSObject p)
        {
            PlayerBuilding own = Own(s, p.GetInt("id"));
            BaseBuilding b = Base(s, own.BuildingId);
            SFSObject r = Row(b);
            Costs(r, b, own);
            r.PutSFSArray("base_hero_data", Profile.BaseHeroNested(s.Server, s.Player));
            if (b.TransferHero != 0)
            {
                SFSObject hero = Profile.HeroRow(Profile.Hero(s.Server, b.TransferHero));
                hero.PutUtfString("describe", b.Describe);
                r.PutSFSObject("transferData", hero);
            }
            s.Send("constructionData", r);
        }

        private static void Costs(SFSObject r, BaseBuilding b, PlayerBuilding own)
        {
            r.PutInt("costGold", b.UpgradeGold * own.BuildingLv);
            r.PutInt("costSilver", b.UpgradeSilver * own.BuildingLv);
            r.PutInt("buildingLv", own.BuildingLv);
        }

        private static bool Upgrading(Session s, int id)
        {
            DateTime end;
            return s.Player.Upgrading.TryGetValue(id, out end) && end > DateTime.UtcNow;
        }

        // Constructions ButtonUpdate: {id} -> one level up for gold and silver, the next costs and the new level.
        // The upgrade then takes buildTime times the new level in seconds; no building may pass the player's level.
        private static void OnUpdate(Session s, ISFSObject p)
        {
            Player me = s.Player;
            PlayerBuilding own = Own(s, p.GetInt("id"));
            BaseBuilding b = Base(s, own.BuildingId);
            string error = Upgrading(s, b.Id) ? "error_building_already_update"
                : own.BuildingLv + 1 > me.Level ? "error_level_inadequate"
                : me.Gold < b.UpgradeGold * own.BuildingLv ? "error_gold_inadequate"
                : me.Silver < b.UpgradeSilver * own.BuildingLv ? "error_silver_inadequate" : null;
            if (error != null) { s.Send(error, new SFSObject()); return; }
            me.Gold -= b.UpgradeGold * own.BuildingLv;
            me.Silver -= b.UpgradeSilver * own.BuildingLv;
            own.BuildingLv++;
            me.Upgrading[b.Id] = DateTime.UtcNow.AddSeconds(b.BuildTime * own.BuildingLv);
            var r = new SFSObject();
            Costs(r, b, own);
            s.Send("constructionUpdate", r);
        }

        // Constructions ButtonTransfer at a class-change building: {id} -> the main hero becomes the building's hero,
        // for the building's costs in bamboo, wood and jade; the reply holds the heroes (base_hero_data nested).
        private static void OnTransfer(Session s, ISFSObject p)
        {
            Player me = s.Player;
            BaseBuilding b = Base(s, Own(s, p.GetInt("id")).BuildingId);
            PlayerHero main = me.Heroes.First(h => h.MainHero == 1);
            if (Upgrading(s, b.Id)) { s.Send("error_building_already_update", new SFSObject()); return; }
            if (main.HeroId == b.TransferHero) { s.Send("error_hero_already_transfer", new SFSObject()); return; }
            if (!Pay(me, b)) { s.Send("error_resource_inadequate", new SFSObject()); return; }
            main.HeroId = b.TransferHero;
            var r = new SFSObject();
            r.PutSFSArray("base_hero_data", Profile.BaseHeroNested(s.Server, me));
            s.Send("transfer", r);
        }
    }
}
