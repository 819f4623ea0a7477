/*
 * A serializable record of one unit's combat stats, camp, character type, animation file and
 * action index. Because it is serializable, Unity can show and save lists of it in the inspector,
 * as ActorInfo does.
 */
using UnityEngine;

[System.Serializable]
public class BaseEnemy
{
    public int id;
    public int Camp;
    public CharacterType type;
    public float hp;
    public float hpUp;                 //单位生命提升
    public float hit;                  //命中率
    public float power;
    public float powerIncrease;        //单位攻击提升
    public float dodge;                //回避率
    public float firingRate;           //射速，普通射速1，快速1/2，歌姬2
    public float reloadRate;           //装弹速度，电击枪3，恶魔棍3.4
    public int clips;                  //子弹补充
    public float fame;                 //名望
    public float crit;                 //暴击
    public TextAsset aniFile;          //人物动画文件
    public int act;                    //人物动作
    public int childCount;             //子物体数量，用来包含武器
}
