/*
 * Exposes one Room value per object, set in the Inspector, from 23 listed identifiers.
 */
using UnityEngine;

public class RoomEnum : MonoBehaviour {
	public  Room  room;

	public enum Room{AffairsNR, AffairsFR, ExerciseR, FightRankR,FightRR,FightPR,FightOR, FightR,  BritetroR, RecruitR, SceneR,AccountR,OnlineR,ShopR,SacrificeR,RechargeR,CityR,BuildingR,SkillR,TeamR,NameR,EquipmentR,FriendsR};
}
