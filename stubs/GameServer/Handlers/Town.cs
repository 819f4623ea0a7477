// Game server stand-in: the town and the player's profile (protocol.md 2.2).
using Sfs2X.Entities.Data;

namespace GameServer.Handlers
{
    public static class Town
    {
        public static void Register(Server server)
        {
            server.On(null, "user_data_request", OnUserData);
        }

        // GameScene: the player's row, heroes (base_hero_data flat), buildings and equipment.
        private static void OnUserData(Session s, ISFSObject p)
        {
            Player me = s.Player;
            var reply = new SFSObject();
            reply.PutSFSArray("user_data", Profile.UserData(me));
            reply.PutSFSArray("user_hero_data", Profile.UserHeroData(me));
            reply.PutSFSArray("base_hero_data", Profile.BaseHeroFlat(s.Server, me));
            reply.PutSFSArray("playerConstruction", Profile.PlayerConstruction(me));
            reply.PutSFSArray("system_wear_equipment", Profile.WearEquipment(s.Server, me));
            reply.PutSFSArray("equipmentData", Profile.EquipmentData(s.Server));
            reply.PutSFSArray("user_skill_data", Officers.UserSkillData(s.Server, me));
            reply.PutSFSObject("replaceSkillsData", Officers.ReplaceSkillsData(me));
            s.Send("user_data_request", reply);
        }
    }
}
