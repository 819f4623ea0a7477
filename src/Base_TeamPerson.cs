/*
 * A base component for a unit in a team, either player or enemy. It keeps the unit's identity,
 * camp, team slot, level and combat stats in private fields behind plain get/set properties that
 * do no checks. Fight_TeamPerson derives from it. FightHandle looks for a hit's target by
 * comparing RoleId with each unit in Fight.teamScript and takes the first match.
 */
using UnityEngine;

//人物实体，可以是PLAYER和ENEMY
public class Base_TeamPerson : MonoBehaviour
{
    private int roleId;                       //唯一ID
    private int camp;                         //阵营
    private int teamIndex;
    private int level;
    private float hp;                         //生命
    private float hpUp;                       //单位生命提升
    private float hit;                        //命中率
    private float phyDef;
    private float dodge;                      //回避率
    private float firingRate;                 //射速，普通射速1，快速1/2，歌姬2
    private float reloadRate;                 //装弹速度，电击枪3
    private int clips;                        //弹夹数量
    private float fame;                       //名望

    public int RoleId
    {
        get { return roleId; }
        set { roleId = value; }
    }

    public int Camp
    {
        get { return camp; } 
        set { camp = value; }
    }

    public int TeamIndex
    {
        get { return teamIndex; }
        set { teamIndex = value; }
    }

    public int Level
    {
        get { return level; }
        set { level = value; }
    }
    /// <summary>
    /// Fight_TeamPerson.Hurt subtracts damage through this property and hides the unit once it
    /// reaches 0 or below. The setter does not clamp, so Hp can go negative.
    /// </summary>
    public float Hp
    {
        get { return hp; }
        set { hp = value; }
    }
    public float HpUp
    {
        get { return hpUp; }
        set { hpUp = value; }
    }
    public float Hit
    {
        get { return hit; }
        set { hit = value; }
    }
    public float PhyDef
    {
        get { return phyDef; }
        set { phyDef = value; }
    }
    public float Dodge
    {
        get { return dodge; }
        set { dodge = value; }
    }
    public float FiringRate
    {
        get { return firingRate; }
        set { firingRate = value; }
    }
    public float ReloadRate
    {
        get { return reloadRate; }
        set { reloadRate = value; }
    }
    /// <summary>
    /// Fight_TeamPerson.ChangeClips decrements this value, and FightHandle stops rescheduling
    /// attacks once it reads 0.
    /// </summary>
    public int Clips
    {
        get { return clips; }
        set { clips = value; }
    }
    public float Fame
    {
        get { return fame; }
        set { fame = value; }
    }
}
