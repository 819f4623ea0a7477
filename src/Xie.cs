/*
 * Animates a health bar by scaling the blood child along x toward a target. InitHp maps hp onto a
 * 0 to 100 range and sets both current and target values. CutHp moves the target and rewrites the
 * label when hp changes. Update steps the current value by speed each frame, and nothing moves
 * until InitHp has run.
 */
using UnityEngine;

public class Xie : MonoBehaviour
{
    public GameObject blood;
    UILabel label;
    int hp, maxHp;
    float hpOff;
    Vector3 nowHpOff;
    public Vector3 cutHpOff;
    Vector3 maxHpOff;
    float MAX_HP_OFF = 100;
    public float speed;
    bool isOK, hpRising;
    // Use this for initialization
    void Start()
    {
        
        if (blood == null)
        {
            blood = gameObject.transform.Find("blood").gameObject;
        }
        if (label == null)
        {
            label = gameObject.GetComponentInChildren<UILabel>();
        }
        nowHpOff = blood.transform.localScale;
        cutHpOff = blood.transform.localScale;

        maxHpOff = blood.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (isOK)
        {
            // hpRising gives the direction of the last change, so a bar that is already moving only
            // continues the same way.
            if (cutHpOff.x < nowHpOff.x && !hpRising)
            {
                nowHpOff.x -= speed;
                if (nowHpOff.x < 0)
                {
                    nowHpOff.x = 0;
                }
            }
            else if (cutHpOff.x > nowHpOff.x && hpRising)
            {
                nowHpOff.x += speed;
                if (nowHpOff.x > maxHpOff.x)
                {
                    nowHpOff.x = maxHpOff.x;
                }
            }
            blood.transform.localScale = nowHpOff;
        }
    }

    public void InitHp(int hp, int maxHp)
    {
        this.maxHp = maxHp;
        this.hp = hp;
        // hpOff is hp per scale unit. Example: maxHp 250 gives 2.5, so hp 100 maps to x 40. The
        // float divisor keeps the result fractional.
        hpOff = this.maxHp / MAX_HP_OFF;
        nowHpOff.x = this.hp / hpOff;
        cutHpOff.x = nowHpOff.x;
        isOK = true;
    }

    public void CutHp(int hp)
    {
        if (isOK)
        {
            if (hp < this.hp)
            {
                if (hp <= maxHp)
                {
                    this.hp = hp;
                    cutHpOff.x = this.hp / hpOff;
                }
                // A negative hp empties the bar at once and stops all later updates, because isOK
                // gates both Update and CutHp.
                if (hp < 0)
                {
                    this.hp = 0;
                    cutHpOff.x = 0;
                    isOK = false;
                    nowHpOff.x = 0;
                    blood.transform.localScale = nowHpOff;
                }
                hpRising = false;
            }
            else if (hp > this.hp)
            {
                if (hp < maxHp)
                {
                    this.hp = hp;
                    cutHpOff.x = this.hp / hpOff;
                }
                // At or above maxHp the target snaps to maxHpOff.x, the bar's starting scale, not
                // to 100.
                if (hp >= maxHp)
                {
                    this.hp = maxHp;
                    cutHpOff.x = maxHpOff.x;
                }
                hpRising = true;
            }
            label.text = this.hp + "/" + maxHp;
        }
    }
}
