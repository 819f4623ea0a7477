/*
 * Holds nine tutorial paragraphs keyed 0 to 8, loaded in Awake, and hands them out by index
 * through GetMessage, which returns null past the end.
 */
using UnityEngine;
using System.Collections;

public class HelpMessage : MonoBehaviour {
	
	private Hashtable staticText = new Hashtable();

	// Use this for initialization
	void Awake () {
        staticText.Add(0, "欢迎来到熊猫村，这里是您的村落。当然，我们的周围还有其他村落，里面住着很多功夫高手，我们的目标就是挑战各路高手，最终成为宗师熊猫村。");
        staticText.Add(1, "但是要战胜其他高手首先还是要让自己的村落有更多的小钱钱，这样才能培养出更强大的熊猫，下面来简单介绍一下。");
        staticText.Add(2, "首先让我们建造一个仓库，仓库是村子的重要建筑，所有的资源都会存放在仓库中，请点击建造仓库按钮建造一个仓库。");
        staticText.Add(3, "很好，现在我们可以存放资源了，但是仓库有存储量的限制，要想存放更多的资源可以点击建筑进入升级。当前仓库中拥有的资源可以在屏幕的上方清晰的看到。");
        staticText.Add(4, "下面我们来建造一个竹林，竹林可以定期为我们提供竹子，竹子是建造和升级建筑的必需品，请点击建造竹林按钮建造一个竹林。");
        staticText.Add(5, "太棒了，国宝们可以拥有更多的竹子了。现在你学会了如何建设村落，那让我们来看看如何挑战其他村落的高手。");
        staticText.Add(6, "点击挑战按钮就可以挑战其他村落的高手了，但是目前我们能派出的只有工人，工人的各方面属性和技能都不如其他职业，可以通过建造相应建筑来解锁更多职业。");
        staticText.Add(7, "另外，点击技能按钮可以设置使用的技能，如果不设置技能的话只能是普通攻击，普通攻击的伤害远不如技能伤害大，请快去设置技能吧！");
        staticText.Add(8, "BlaBla说了这么久，早就开始烦了吧，那么就开始建设村落吧。");
	}
	
	public string GetMessage(int index)
    {
        // Keys run without gaps from 0, so Count (9) marks the end and index 9 returns null. A
        // negative index finds no key, and calling ToString on the null entry throws.
        if (index >= staticText.Count) return null;
        return staticText[index].ToString();
    }
}
