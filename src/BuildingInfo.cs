/*
 * Holds four fixed building description strings under keys 0 to 3, filled in Awake, and returns
 * one by key through GetMessage.
 */
using UnityEngine;
using System.Collections;

public class BuildingInfo : MonoBehaviour
{
    private Hashtable staticText = new Hashtable();
    
    private void Awake()
    {
        staticText.Add(0, "升级旅店可以提高普通间和VIP室的金币收入（旅店等级不能超过山庄等级）");
        staticText.Add(1, "升级培训中心可以在演员训练后获得更多的经验经验（培训中心等级不能超过山庄等级）");
        staticText.Add(2, "升级事务所可以聘请到更加优秀的演员，提升演出队的实力（事务所等级不能超过山庄等级）");
        staticText.Add(3, "升级大剧院可以让慈善表演获得更多的经验（大剧院等级不能超过山庄等级）");
    }
	
	void FixedUpdate()
	{
	}
    
    public string GetMessage(int index)
    {
        // A key outside 0 to 3 gives null here, so ToString throws NullReferenceException.
        return staticText[index].ToString();
    }
}
