/*
 * A battle-scene unit that adds display behaviour to Base_TeamPerson. It switches between the Wait
 * and Attack child panels, hides itself when Hp drops to 0 or below, updates the Clips label when
 * a clip is spent and plays a grow-and-shrink effect on the Dodge label. Start looks up those
 * children, so they must exist under this object before Update or any other method uses them.
 */
using UnityEngine;

[System.Serializable]
//人物实体
public class Fight_TeamPerson : Base_TeamPerson
{
    private float allHp;                 //总共生命值
    private Weapon weapScript;
    private PlayAnimation ani;
    private Transform dodgeLable;        //回避面板
    private GameObject wait;             //等待面板
    private GameObject attack;           //攻击面板
    private UILabel clipsLable;          //子弹数量显示
    private Transform hpSprite;
    private Vector3 hpScale;
    /// <summary>
    /// The per-step growth of the Dodge label. Its sign flips during each effect.
    /// </summary>
    public Vector3 lbScale = new Vector3(1, 1, 0);
    public Vector3 animatSclae = new Vector3(1, 1, 1);

    public float AllHp
    {
        get { return allHp; }
        set { allHp = value; }
    }

    void Start()
    {
        
        weapScript = gameObject.GetComponent<Weapon>();
        wait = transform.FindChild("Wait").gameObject;
        attack = transform.FindChild("Attack").gameObject;
        dodgeLable = transform.FindChild("Dodge");
        ani = attack.GetComponent<PlayAnimation>();
        attack.SetActiveRecursively(false);
        clipsLable = transform.FindChild("Clips").GetComponent<UILabel>();
    }

    void Update()
    {
        // Polled every frame, so once the attack animation's current act ends, the unit goes back
        // to its waiting panel.
        if (ani.IsEnd(ani.act))                    //攻击动作结束恢复到等待状态显示
        {
            Wait();
        }
    }
    public void DoAttack()
    {
        wait.SetActiveRecursively(false);
        attack.SetActiveRecursively(true);
    }

    public void Hurt(float lostHp)
    {
        Hp -= lostHp;                              //带入的是伤害
        if (Hp <= 0)
        {
            // Example: Hp 50 with lostHp 60 gives -10, and the unit's whole hierarchy is
            // deactivated.
            gameObject.SetActiveRecursively(false);
        }
    }

    //可以是开始，也可以是恢复
    public void Wait()
    {
        attack.SetActiveRecursively(false);
        wait.SetActiveRecursively(true);
    }

    //减少弹夹上的子弹
    public void ChangeClips()
    {
        Clips--;
        // The label shows the count after the decrement, so 3 clips become "2".
        clipsLable.text = Clips.ToString();
    }

    public void DoDodge()
    {
        // Grows the Dodge label by lbScale every 0.1 s until x reaches 5, then shrinks it to 0 or
        // below and stops.
        InvokeRepeating("ShowDodge", 0, 0.1f);
    }
    private void ShowDodge()
    {
        dodgeLable.localScale += lbScale;
        if(dodgeLable.localScale.x >= 5f)
        {
            // Reversing the sign makes the label shrink from now on; it is turned back when the
            // effect ends, so the next dodge grows the label again.
            lbScale = -lbScale;
        }
        if(dodgeLable.localScale.x <= 0f)
        {
            CancelInvoke("ShowDodge");
            lbScale = -lbScale;
        }
    }
}
