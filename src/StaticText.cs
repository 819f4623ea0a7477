/*
 * Shows one of 22 fixed texts, chosen by textIndex, in the first child tagged "Font"; FixedUpdate
 * rewrites that GUIText every fixed step, so a new index from SetTextIndex or the Inspector
 * appears on the next step.
 */
using UnityEngine;
using System.Collections;

public class StaticText : MonoBehaviour {
	
	public int textIndex;
	
	public int maxWordCount = 16;
	
	/// <summary>
	/// Filled in Start with keys 0 to 21; an index outside that range makes FixedUpdate throw when
	/// it calls ToString on the null entry.
	/// </summary>
	private Hashtable staticText = new Hashtable();

	// Use this for initialization
	void Start () {
		staticText.Add(0,"闭关修炼可以获得经验和\n金币的奖励\n\n当前祭祀需花费：\n金币：");
		staticText.Add(1,"兑换100金币只需花费1元\n人民币。\n当前拥有金币：");
		staticText.Add(2,"角色:\t\t:\n花费银币：\n力量：\n智力：\n敏捷：\n视野：");
		staticText.Add(3,"云游花费：\n\n金币：\n\n可能获得武将：\n\n云游访贤可能获得高级武将");
		staticText.Add(4, "\n\n需花费银币：\n\n布榜招贤随机吸引武将前来");
		staticText.Add(5, "强制征收可以获得银币和\n经验的奖励，当前强制\n征收需花费：\n金币：\n您当前能够获得：\n银币：\n经验：\n剩余可征收次数：");
		staticText.Add(6, "普通征收可以获得银币的\n奖励，当前征收能够获\n得：\n银币：\n剩余可征收次数：");
		staticText.Add(7, "角色：\n等级：\n经验：\n训练花费金币：\n力量：\n智力：\n敏捷：\n训练时间：");
		staticText.Add(8, "角色：\n等级：\n经验：\n训练花费银币：\n力量：\n智力：\n敏捷：\n训练时间：");
		staticText.Add(9, "公司全称：示例网络\n          科技有限公司\n客服邮箱：support@example.com\n客服电话：4000000000");
		staticText.Add(10, "确认退出游戏吗？");
		staticText.Add(11,"点击挑战开始战斗吧！");
		staticText.Add(12,"角色：\n力量：\n智力：\n敏捷：\n力量成长：\n智力成长：\n敏捷成长：");
		staticText.Add(13,"距离训练结束还有");
		staticText.Add(14,"获得经验：\n获得金币：\n获得银币：");
		staticText.Add(15, "游戏介绍\n游戏讲述了混沌的世界中，\n魔族、仙族、兽族与妖族混\n战的故事。\n玩法介绍\n玩家最初会选择三大种族中\n的一员，通过设定技能和使\n用概率可以调整角色的战斗\n方式。技能通过使用来提升\n熟练度,从而增强技能威力\n或者效果。技能在最初即是\n全部可用的，但是只有随着\n玩家级别的提升才能更好的\n使用。");
		staticText.Add(16,"角色：\n力量：\n智力：\n敏捷：\n视野：\n花费金币：");
		staticText.Add(17, "获得银币：");
		staticText.Add(18, "增加金币数量：\n花费点数：\n折合人民币：\n");
		staticText.Add(19, "角色：\n力量：\n智力：\n敏捷：\n视野：\n花费点数：\n折合人民币：");
		staticText.Add(20, "角色：\n等级：\n经验：\n力量：\n智力：\n敏捷：\n视野：");
		staticText.Add(21, "要返回主菜单吗？");
	}
	
	void FixedUpdate () {
		// Children are searched in order and only the first "Font" child is written; with none,
		// nothing changes. Text written to that child elsewhere is overwritten on the next step.
		for(int i = 0; i < this.gameObject.transform.childCount; i++){
			if(this.gameObject.transform.GetChild(i).tag == "Font"){
				this.gameObject.transform.GetChild(i).GetComponent<GUIText>().text = staticText[textIndex].ToString();
				break;
			}
		}
	}
	
	public void SetTextIndex(int textIndex){
		this.textIndex = textIndex;
	}
	
	public int GetTextIndex(){
		return textIndex;
	}
}
