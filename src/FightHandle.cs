/*
 * A per-unit component that replays a recorded attack sequence from tmp2. Each Attack step reads
 * the next entry's target id, damage, dodge flag and crit flag, and finds the target among
 * Fight.teamScript by RoleId. It then applies damage and a crit effect, or a dodge effect. Next it
 * shows this unit's attack pose, spends a clip and reschedules itself with InvokeRepeating, using
 * ReloadRate as the delay and FiringRate as the period. The sequence stops when Clips reaches 0,
 * or when index equals the number of registered units, which also increments Fight.isOverCount.
 */
using System;
using Sfs2X.Entities.Data;


using UnityEngine;

//处理和战斗的相关操作
public class FightHandle : MonoBehaviour
{
    public ISFSArray tmp2;          //战斗经过数据
    public Fight_TeamPerson personScript;
    public Weapon weaponScript;
    private Fight_TeamPerson enemyScript;
    private int index = 0;          //记录当前到达哪个
    private bool isOver = false;
    private int beActorId;          //目标ID
    private float harm;             //伤害
    private bool dodge;             //闪避
    private bool crit;              //暴击

    void Start()
    {
        
        // Only personScript is checked; when it is unset, both it and weaponScript are looked up
        // from the Person and Weapon children.
        if(personScript == null)
        {
            personScript = transform.FindChild("Person").GetComponent<Fight_TeamPerson>();
            weaponScript = transform.FindChild("Weapon").GetComponent<Weapon>();
        }
    }

    void Update()
    {
    }

    //攻击使用值
    private void Attack()
    {
        
        Debug.Log("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
        ISFSObject o = tmp2.GetSFSObject(index);                    //获得当前次要求攻击的数据，内包括弹夹数量
        beActorId = o.GetInt("beActorId");                          //获得这一次攻击的目标
        harm = o.GetFloat("harm");
        dodge = o.GetBool("dodge");
        crit = o.GetBool("crit");

        for (int i = 0; i < Fight.teamScript.Count; i++)            //找到受伤者
        {
            
            if (beActorId == Fight.teamScript[i].RoleId)
            {
                enemyScript = Fight.teamScript[i];
                break;
            }
        }
        // The branch depends on harm alone: zero damage shows the dodge effect, and the dodge flag
        // read above does not decide it.
        if (harm != 0)                                              //是否闪避
        {
            enemyScript.Hurt(harm);                                 //让目标减少生命值
            if (crit)
            {
                weaponScript.DoCrit();                              //给目标添加暴击特效
            }
        }
        else
        {
            enemyScript.DoDodge();                                 //目标做闪避的显示特效
        }
        personScript.DoAttack();                                   //自为攻击状态
        // Cancelling here means that at most one repeating Attack schedule is alive after it is
        // restarted below.
        CancelInvoke("Attack");                                               //取消发射

        if(personScript.Clips == 0)
        {
            return;
        }

        personScript.ChangeClips();                                //弹夹数量减一，并修改显示

        //人物加载子弹
        InvokeRepeating("Attack", personScript.ReloadRate, personScript.FiringRate);     //再一次开始

        // Example: with 4 registered units, steps at index 0 to 3 advance index, and the step that
        // finds index 4 ends the sequence without advancing further.
        if (index == Fight.teamScript.Count)                            //等于队员数量说明攻击结束
        {
            isOver = true;
            Fight.isOverCount++;

            CancelInvoke("Attack");                                           //取消发射
        }
        else
        {
            index++;
        }
    }


}
