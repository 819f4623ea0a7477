// Game server stand-in: the hero shop and the recharge packages. A shop hero costs its
// value in gold. A recharge is an unpaid purchase, as nothing here can take a payment: the billing poll answers
// that it failed.
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
    public class ShopItem
    {
        public int Id { get; set; }              // a BaseHero id
        public int Value { get; set; }           // the price in gold
        public double Agility { get; set; }
        public double AgilityPotential { get; set; }
    }

    public class RechargePackage
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public int Rmb { get; set; }
        public int Gold { get; set; }
        public int CurrentExperience { get; set; }
        public string Name { get; set; }
        public string Show { get; set; }
        public int HeroId { get; set; }
    }

    public partial class GameData
    {
        public List<ShopItem> Shop { get; set; } = new List<ShopItem>();
        public List<RechargePackage> Recharge { get; set; } = new List<RechargePackage>();
    }
}

namespace GameServer.Handlers
{
    public static class Shop
    {
        public static void Register(Server server)
        {
            server.On(null, "shop", OnShop);
            server.On(null, "buy", OnBuy);
            server.On(null, "rechargeData", OnRechargeData);
            server.On(null, "recharge", OnRecharge);
        }

        private static void OnShop(Session s, ISFSObject p)
        {
            var a = new SFSArray();
            foreach (ShopItem item in s.Server.Data.Shop)
            {
                SFSObject o = Profile.HeroRow(Profile.Hero(s.Server, item.Id));
                o.PutInt("value", item.Value);
                o.PutDouble("agility", item.Agility);
                o.PutDouble("agilityPotential", item.AgilityPotential);
                a.AddSFSObject(o);
            }
            var reply = new SFSObject();
            reply.PutSFSArray("shop", a);
            s.Send("shop", reply);
        }

        // id: the 1-based place in the shop list.
        private static void OnBuy(Session s, ISFSObject p)
        {
            int place = p.GetInt("id");
            Player me = s.Player;
            ShopItem item = place >= 1 && place <= s.Server.Data.Shop.Count ? s.Server.Data.Shop[place - 1] : null;
            string error = item == null ? "error_product_not_found" : me.Heroes.Any(h => h.HeroId == item.Id) ? "error_already_hava"
                : me.Gold < item.Value ? "error_gold_inadequate" : null;
            if (error != null) { s.Send(error, new SFSObject()); return; }
            me.Gold -= item.Value;
            me.Heroes.Add(new PlayerHero { HeroId = item.Id });
            var reply = new SFSObject();
            reply.PutInt("id", item.Id);
            reply.PutUtfString("heroName", Profile.Hero(s.Server, item.Id).HeroName);
            s.Send("buy", reply);
        }

        private static void OnRechargeData(Session s, ISFSObject p)
        {
            var a = new SFSArray();
            foreach (RechargePackage r in s.Server.Data.Recharge)
            {
                var o = new SFSObject();
                o.PutInt("id", r.Id);
                o.PutUtfString("code", r.Code);
                o.PutInt("RMB", r.Rmb);
                o.PutInt("gold", r.Gold);
                o.PutInt("currentExperience", r.CurrentExperience);
                o.PutUtfString("name", r.Name);
                o.PutUtfString("show", r.Show);
                o.PutInt("heroId", r.HeroId);
                a.AddSFSObject(o);
            }
            var reply = new SFSObject();
            reply.PutSFSArray("recharge", a);
            s.Send("rechargeData", reply);
        }

        // The package becomes a purchase, unpaid: no gold or hero is given for it.
        private static void OnRecharge(Session s, ISFSObject p)
        {
            int id = p.GetInt("id");
            RechargePackage r = s.Server.Data.Recharge.FirstOrDefault(x => x.Id == id);
            if (r != null) s.Player.Purchases.Add(new Purchase { Name = r.Name, Show = r.Show, Gold = r.Gold, Experience = r.CurrentExperience, HeroId = r.HeroId });
            var reply = new SFSObject();
            reply.PutInt("id", id);
            s.Send("recharge", reply);
        }
    }
}
