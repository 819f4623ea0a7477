using UnityEngine;

/// <summary>
/// Holds weapon stats and plays the crit label effect.
/// </summary>
public class Weapon : MonoBehaviour
{
    private int clip;                  //当前枪的弹夹空间
    private int allClip;               //弹夹总的空间
    private float power;               //伤害力
    private float powerIncrease;       //透支伤害
    private float crit;                //暴击
    private Transform critLable;       //暴击显示面板
    private Transform imgClip;         //弹夹
    private Vector3 imgScale;          //面板大小
    private float lbScale;             //暴击扩大大小

    void Start()
    {
        critLable = transform.FindChild("Crit");
    }

    public void ChangeClip(bool isUsed)
    {
        if (isUsed)
        {
            clip--;
        }
        else
        {
            clip++;
        }
        // clip / allClip is integer division, so the result is 0 or 1, for example 3/6 gives 0,
        // and allClip of 0 throws.
        float scale = clip / allClip;               //改变弹夹剩余空间
    }

    //攻击时添加暴击特效
    public void DoCrit()
    {
        // Scales the Crit label by lbScale every 0.1 s; lbScale starts at 0, so the label does not
        // change size until lbScale is given a value.
        InvokeRepeating("ShowCrit", 0, 0.1f);
    }
    private void ShowCrit()
    {
        critLable.localScale += new Vector3(lbScale, lbScale, 0);
        if (critLable.localScale.x >= 5f)
        {
            lbScale = -lbScale;
        }
        if (critLable.localScale.x <= 0f)
        {
            CancelInvoke("ShowCrit");
        }
    }

    public int Clip
    {
        get { return clip; }
        set { clip = value; }
    }
    public int AllClip
    {
        get { return allClip; }
        set { allClip = value; }
    }
    public float Power
    {
        get { return power; }
        set { power = value; }
    }
    public float PowerIncrease
    {
        get { return powerIncrease; }
        set { powerIncrease = value; }
    }
    public float Crit
    {
        get { return crit; }
        set { crit = value; }
    }


}
