/*
 * Each frame resizes this bar along x to show a share of a value. Health and mana bars compare HP
 * or SP with their starting values, read from the BaseCharacter on the object tagged "Player" or,
 * for non-player bars, "Hero". The free bar compares the current HP of the Level_Fight or
 * CreateFightingHero on the "MainObject" object with UserData.TotalHp. The bar is then shifted by
 * half the width it lost, so it seems to shrink toward one end.
 */
using UnityEngine;
//血条
public class FlexBar : MonoBehaviour
{
    public enum BarType
    {
        healthBar,
        manaBar,
        freeBar
    }

    public BarType barType;
    public bool isPlayerBar;
    public bool isFreeBar = false;
    Vector3 flexBarInitPosition;
    float flexBarInitWidth;
    GameObject owner;
    float initHp, hp;
    float initSp, sp;
    int currentExp, nextLevelExp;
    bool fightFlag = false;

    Level_Fight levelFightScript = null;
    CreateFightingHero pkScript = null;
    // Use this for initialization
    void Start()
    {
        // The starting scale and position are taken once, so every later width is a share of the
        // original width, not of the last one.
        flexBarInitPosition = this.transform.localPosition;
        flexBarInitWidth = this.transform.localScale.x;
    }

    // Update is called once per frame

    void Update()
    {

        if (isFreeBar)
        {       
            if (GameObject.FindWithTag("MainObject"))
            {
                if (GameObject.FindWithTag("MainObject").GetComponent<Level_Fight>())
                {
                    levelFightScript = GameObject.FindWithTag("MainObject").GetComponent<Level_Fight>();
                }
                else if (GameObject.FindWithTag("MainObject").GetComponent<CreateFightingHero>())
                {
                    pkScript = GameObject.FindWithTag("MainObject").GetComponent<CreateFightingHero>();
                }
            }
        }
        else if (isPlayerBar)
        {
            if (GameObject.FindWithTag("Player"))
            {
                owner = GameObject.FindWithTag("Player");
            }
            else
            {
                // Without the tagged owner the bar keeps its last size and position.
                return;
            }
        }
        else
        {
            if (GameObject.FindWithTag("Hero"))
            {
                owner = GameObject.FindWithTag("Hero");
            }
            else
            {
                return;
            }
        }


        int barCurrentWidth = 0;

        switch (barType)
        {
            case BarType.healthBar:
                hp = owner.GetComponent<BaseCharacter>().HP;
                initHp = owner.GetComponent<BaseCharacter>().InitHp;
                if (hp > 0)
                {
                    // Float division, then truncation: hp 30 of 120 on a 200-wide bar gives 50.
                    barCurrentWidth = (int)((hp / initHp) * flexBarInitWidth);
                }
                else
                {
                    barCurrentWidth = 0;
                }
                break;
            case BarType.manaBar:
                sp = owner.GetComponent<BaseCharacter>().SP;
                initSp = owner.GetComponent<BaseCharacter>().InitSp;
                if (sp > 0)
                {
                    barCurrentWidth = (int)((sp / initSp) * flexBarInitWidth);
                }
                else
                {
                    barCurrentWidth = 0;
                }
                break;
            case BarType.freeBar:
                initHp = UserData.TotalHp;

                // A CreateFightingHero found on MainObject takes precedence; otherwise Level_Fight
                // supplies the value.
                if (pkScript)
                {
                    hp = pkScript.CurrentHp;
                }
                else
                {
                    hp = levelFightScript.CurrentHp;
                }

                // Current HP above UserData.TotalHp is clamped, so the bar never grows past its
                // starting width.
                if (hp > initHp)
                {
                    hp = initHp;
                    barCurrentWidth = (int)flexBarInitWidth;
                }
                else if (hp > 0)
                {
                    barCurrentWidth = (int)((hp / initHp) * flexBarInitWidth);
                }
                else
                {
                    barCurrentWidth = 0;
                }

                break;
        }

        this.transform.localScale = new Vector3(barCurrentWidth, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);

        if (isPlayerBar)
        {
            // In the 200-to-50 example the centre moves 75 to the right for the player's bar and
            // 75 to the left otherwise.
            this.transform.localPosition = new Vector3(flexBarInitPosition.x + (flexBarInitWidth - barCurrentWidth) / 2, flexBarInitPosition.y, flexBarInitPosition.z);
        }
        else
        {
            this.transform.localPosition = new Vector3(flexBarInitPosition.x - (flexBarInitWidth - barCurrentWidth) / 2, flexBarInitPosition.y, flexBarInitPosition.z);
        }
    }
}
