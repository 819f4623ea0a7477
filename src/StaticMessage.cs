/*
 * Serves the game's fixed UI strings from an int-keyed table filled in Awake; callers such as
 * Result and PlayerMessageShow fetch them by number through GetMessage and join them with runtime
 * values.
 */
using UnityEngine;
using System.Collections;

public class StaticMessage : MonoBehaviour {
	
	/// <summary>
	/// Keys are boxed ints, so a lookup matches only an int key; GetMessage takes an int, which
	/// keeps lookups consistent with how entries are added.
	/// </summary>
	private Hashtable staticText = new Hashtable();

	// Use this for initialization
	void Awake () {
		// Hashtable.Add throws ArgumentException on a repeated key, so each new entry needs an
		// unused number. Filling the table in Awake makes it ready before any component's Start
		// runs.
		staticText.Add(0,"该角色已经是队伍的一员了！");
		staticText.Add(1,"数据库连接失败！");
		staticText.Add(2,"没有足够的星章了！");
		staticText.Add(3, "暂时没有人想加入！");
		staticText.Add(4,"请先选择要加入的角色！");
		staticText.Add(5, "恭喜，组队成功！");
		staticText.Add(6, "队员数量已经超过了上限，不能再加入了！");
		staticText.Add(7, "连接已断开！");
		staticText.Add(8, "用户名或密码不能为空！");
		staticText.Add(9, "未知");
		staticText.Add(10, "没有足够的金币了");
		staticText.Add(11, "时间:");
		staticText.Add(12, "秒");
		staticText.Add(13, "费用不足。");
		staticText.Add(14, "数据传输失败！");
		staticText.Add(15, "用户名或密码不能为空！");
		staticText.Add(16, "密码输入不一致！");
		staticText.Add(17, "请先阅读用户协议！");
		staticText.Add(18, "用户名和密码必须由字母或数字组成！");
		staticText.Add(19, "用户名已被注册");
		staticText.Add(20, "用户名不存在或密码错误！");
		staticText.Add(21, "恭喜，修改成功！");
		staticText.Add(22, "修改失败，用户名已存在！");
		staticText.Add(23, "用户名长度在2-16之间，密码长度在6-16之间");
		staticText.Add(24, "恭喜，等级提升了！");
		staticText.Add(25, "未找到该商品。");
		staticText.Add(26, "恭喜，充值成功");
		staticText.Add(27, "获得金币：");
		staticText.Add(28, "获得经验：");
		staticText.Add(29, "获得角色：");
		staticText.Add(30, "抱歉，未获得任何奖励。");
		staticText.Add(31, "该队员已经被安排了！");
		staticText.Add(32, "要挑战谁呢？");
		staticText.Add(33, "不能挑战自己的。");
		staticText.Add(34,"购买成功,");
		staticText.Add(35,"尊敬的客户您即将购买的是");
		staticText.Add(36,"游戏名：");
		staticText.Add(37,"道具名：");
		staticText.Add(38,"道具数量：1");
		staticText.Add(39,"服务提供商：");
		staticText.Add(40,"资费说明：");
		staticText.Add(41,"点，（即消费");
		staticText.Add(42,"元人民币）\n点击确定购买\n中国移动");
		staticText.Add(43,"正在发送短信，请稍后...");
		staticText.Add(44, "发送短信成功");
		staticText.Add(45, "发送短信失败");
		staticText.Add(46, "购买成功，获得武将");
		staticText.Add(47, "购买");
		staticText.Add(48, "礼包失败");
		staticText.Add(49, "购买角色");
		staticText.Add(50, "失败");
        staticText.Add(51, "竹子");
        staticText.Add(52, "木头");
        staticText.Add(53, "玉石");
        staticText.Add(54, "储量：");
        staticText.Add(55, "产量：");
		staticText.Add(56, "正在加载数据，请稍后...");
		staticText.Add(57, "恭喜升级！");
		staticText.Add(58, "连接失败，请检查网络设置！");
		staticText.Add(59, "您已经选过形象了。");
		// Result uses entries 60, 61 and 62 as the three reward-line labels, each followed by a
		// value and a newline.
		staticText.Add(60, "获得经验:");
		staticText.Add(61, "获得星章:");
		staticText.Add(62, "获得金币:");
		staticText.Add(63, "消耗魔法：");
		staticText.Add(64, "熟练度：");
        staticText.Add(65, "使用几率");
        staticText.Add(66, "技能槽已满，不能再装备技能了。");
        staticText.Add(67, "亲，你已经装备这个技能了。");
        staticText.Add(68, "亲，使用概率已经是百分之百了。");
        staticText.Add(69, "亲，使用概率不能低于0的。");
        staticText.Add(70, "亲，技能的使用概率之和必须为百分之百。");
        staticText.Add(71, "亲，不能为空的技能设置使用概率。");
        // Entries 72 to 75 end in a newline, so text appended after them starts on a new line.
        staticText.Add(72, "当前\n");
        staticText.Add(73, "升级后\n");
        staticText.Add(74, "升级消耗：\n");
        staticText.Add(75, "花费时间：\n");
        staticText.Add(76, "时");
        staticText.Add(77, "分");
        staticText.Add(78, "恢复血量：");
        staticText.Add(79, "恢复内力：");
        staticText.Add(80, "增加物攻：");
        staticText.Add(81, "增加法攻：");
        staticText.Add(82, "网络连接中，请稍后");
        staticText.Add(83, "连接超时！");
        staticText.Add(84, "亲，建筑正在升级中");
        staticText.Add(85, "确定要解雇该队员吗？");
        // Entry 86 holds five stat labels separated by newlines.
        staticText.Add(86, "HP:\nSP:\n力量:\n智力:\n敏捷");
        staticText.Add(87, "战斗结束\n");
        staticText.Add(88, "亲，不能转相同职业");
        staticText.Add(89, "请至少保持1位演员在表演队列中");
        staticText.Add(90, "演员在表演队伍，暂时无法解雇！");
        staticText.Add(91, "请先选择要解雇的队员");
        staticText.Add(92, "您不能解雇所有人，请至少保留一人！");
        staticText.Add(93, "恭喜，已获得对应资源");
        staticText.Add(94, "今天的剩余次数已超过上限，明天再来吧");
        staticText.Add(95, "没有足够的星章了");
        staticText.Add(96, "获得经验");
        staticText.Add(97, "山庄等级提升啦！");
        staticText.Add(98, "请先选择队员！");
        staticText.Add(99, "该队员已经在工作中...");
        staticText.Add(100, "优惠券");
        staticText.Add(101, "金币");
        staticText.Add(102, "暂时无法升级，建筑等级不能超过山庄等级！");
        staticText.Add(103, "胜利\n");
        staticText.Add(104, "失败\n");
        // Result picks 105 on a win and 106 on a loss; the trailing newline puts the following
        // experience label (60) on the next line.
        staticText.Add(105, "胜利，可以挑战下一位了\n");
        staticText.Add(106, "失败，要继续努力哟\n");
        staticText.Add(107, "躲闪");
        staticText.Add(108, "爆击");
        staticText.Add(109, "我怎么可能会死");
        staticText.Add(110, "我还会再回来的");
        staticText.Add(111, "你杀不死我的");
        staticText.Add(112, "竟然是平局");
        staticText.Add(113, "是否要删除装备");
        staticText.Add(114, "防御:");
        staticText.Add(115, "攻击力:");
        staticText.Add(116, "装弹量:");
        staticText.Add(117, "命中:");
        staticText.Add(118, "闪避:");
        staticText.Add(119, "爆击率:");
        staticText.Add(120, "血量:");
        staticText.Add(121, "解雇成功");
        staticText.Add(122, "不能解雇主英雄");
        staticText.Add(123, "背包已经满了,请及时清理!");
        staticText.Add(124, "您获得装备:");
        staticText.Add(125, "您没有获得装备");
        // Keys jump from 125 to 154: 126 to 153, 156 to 158 and 160 to 162 are absent, and
        // GetMessage on any of them throws.
        staticText.Add(154, "您的昵称已存在");
        staticText.Add(155, "您的昵称含有敏感词汇");
        // Entry 159 is a bare line break used for joining pieces.
        staticText.Add(159,"\n");
        staticText.Add(163,"请去好友列表雇佣好友");
        staticText.Add(164,"请求已发出,请等待好友确认");
        // PlayerMessageShow puts entry 165 in front of the player's name.
        staticText.Add(165,"名称:");
        staticText.Add(166, "没有支援人员!!!");
        staticText.Add(167, "礼包名称:");
        staticText.Add(168, "礼包效果:");
        staticText.Add(169, "花费点数");
        staticText.Add(170, "您的队伍已满,不能再购买了");
        staticText.Add(171,"可");
        staticText.Add(172, "您的账号含有敏感词汇");
	}
	
	void FixedUpdate () {
	
	}
	
	/// <summary>
	/// Looks the index up in the Hashtable; a key never added yields null, and ToString on it
	/// throws NullReferenceException, so callers must use numbers added in Awake.
	/// </summary>
	public string GetMessage(int index){
		return staticText[index].ToString();;
	}
	
}
