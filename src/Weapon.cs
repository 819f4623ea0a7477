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
    private float lbScale = 1;         //暴击扩大大小

    void Start()
    {
        critLable = transform.FindChild("Crit");
        imgClip = transform.FindChild("Clip");
        imgScale = imgClip.localScale;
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
        // The share of the clip left, for example 3/6 gives 0.5, is the clip image's share of its
        // width at Start; with allClip not yet set the image is empty.
        float scale = allClip > 0 ? (float)clip / allClip : 0;               //改变弹夹剩余空间
        imgClip.localScale = new Vector3(imgScale.x * scale, imgScale.y, imgScale.z);
    }

    //攻击时添加暴击特效
    public void DoCrit()
    {
        // Grows the Crit label by lbScale every 0.1 s until x reaches 5, then shrinks it back and
        // stops at 0 or below, with lbScale turned back for the next crit.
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
            lbScale = -lbScale;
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
