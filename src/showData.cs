/*
 * Shows one hero's level, animation and stats: the main hero, or in players mode the entry of
 * UserData.UserHeroDataArray chosen by offHero, stepped by horizontal swipes that start on the
 * playerAni collider. Init finds the hero's base record and its EqipWear entry, sums the stats of
 * up to five worn items, adds them to the base stats and derives hp from level. Update then pushes
 * the results to the labels and animation once per Init. Every lookup goes through selectObject.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
public class showData : MonoBehaviour
{
    public enum PlayerType { player, players }
    public PlayerType type;
    public GameObject messageBox;
    public GameObject netMessageBox;
    ISFSObject mainPlayer;
    ISFSObject mainPlayerBase;
    ISFSObject EqData;
    StaticMessage mes;
    double power, crit, def, dodge, hit, hp, ammunition;
    double powers, crits, defs, dodges, hits, ammunitions;
    /// <summary>
    /// offHero indexes UserHeroDataArray. PlayeAni keeps it within the array, and OffHero lets
    /// other code set it before Start reads it.
    /// </summary>
    int level ,heroId,offHero;
    /// <summary>
    /// Set by Init and cleared after one refresh in Update.
    /// </summary>
    bool running;
      Ray ray;
    RaycastHit hitp;
    Vector3 swipeStart, swipeEnd;
    /// <summary>
    /// True only between a press on playerAni and the next release.
    /// </summary>
    bool isSwiping;
    // Use this for initialization
    void Start()
    {
        mes = GetComponent<StaticMessage>();

        switch (type)
        {
            case PlayerType.player:
                Init(UserData.MainHero);
                break;
            case PlayerType.players:
                Init(UserData.UserHeroDataArray.GetSFSObject( offHero));
                break;
        }
    }

    public void Init(ISFSObject mainPlayer)
    {
        // Reset here because every swipe runs Init again; without this, stats would add up across
        // heroes.
        power = 0;
         crit = 0;
         def = 0;
         dodge = 0;
         hit = 0;
         ammunition = 0;

         powers = 0;
         crits = 0;
         defs = 0;
         dodges = 0;
         hits = 0;
         ammunitions = 0;

         heroId = mainPlayer.GetInt("heroId");
         this.mainPlayer = mainPlayer;
         // The base record is the entry whose id equals the hero's heroId, and the EqipWear entry
         // is keyed by that same id.
         mainPlayerBase = selectObject(UserData.BaseHeroDataArray, "id", mainPlayer.GetInt("heroId"));
         EqData = selectObject(UserData.EqipWear, "heroId", mainPlayerBase.GetInt("id"));
        level = mainPlayer.GetInt("currentLevel");

        int eqid = 0;
        ISFSObject eqObject;
            // Slots 0 to 4 read weapon, hat, clothing, trousers and shoes. An id of 0 marks an
            // empty slot that adds nothing.
            for (int i = 0; i < 5; i++)
            {
                switch (i)
                {
                    case 0:
                        eqid = EqData.GetInt("weapon");
                        break;
                    case 1:
                        eqid = EqData.GetInt("hat");
                        break;
                    case 2:
                        eqid = EqData.GetInt("clothing");
                        break;
                    case 3:
                        eqid = EqData.GetInt("trousers");
                        break;
                    case 4:
                        eqid = EqData.GetInt("shoes");
                        break;
                }
                if (eqid == 0)
                {
                    continue;
                }
                // Item stats go into the equipment-only sums that showDatas prints in brackets.
                eqObject = selectObject(UserData.EqipBase, "id", eqid);
                power += eqObject.GetDouble("power");
                crit += eqObject.GetDouble("crit");
                def += eqObject.GetInt("def");
                dodge += eqObject.GetInt("dodge");
                hit += eqObject.GetInt("hit");
                ammunition += eqObject.GetInt("ammunition");
            }
            // Totals are the base stats plus the equipment sums, with base defence read from
            // phyDef.
            powers +=  mainPlayerBase.GetDouble("power");
            crits +=  mainPlayerBase.GetDouble("crit");
            defs +=  mainPlayerBase.GetDouble("phyDef");
            dodges +=  mainPlayerBase.GetDouble("dodge");
            hits +=  mainPlayerBase.GetDouble("hit");
            ammunitions +=  mainPlayerBase.GetInt("ammunition");

            powers += power;
            crits += crit;
            defs += def;
            dodges += dodge;
            hits += hit;
            ammunitions += ammunition;

            // Example: base hp 500, hpIncrease 20 and level 5 give 500 + 4 × 20 = 580, while level
            // 1 adds nothing.
            hp = mainPlayerBase.GetDouble("hp") + (mainPlayer.GetInt("currentLevel") - 1) * mainPlayerBase.GetDouble("hpIncrease");
        running = true;
    }
    // Update is called once per frame
    void Update()
    {
        // The refresh waits for Update, so the labels and animation change once after each Init.
        if (running)
        {
            transform.FindChild("level").GetComponent<UILabel>().text = "Lv:" + level;
            GetComponentInChildren<PlayAnimation>().SetAniFileName( mainPlayerBase.GetUtfString("heroAnimation"));
            GetComponentInChildren<PlayAnimation>().ChangeAni(GetComponentInChildren<PlayAnimation>().act);
            showDatas(transform.FindChild("Data").GetComponent<UILabel>());
            running= false;
        }


        if (type == PlayerType.players)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        if (UICamera.mainCamera != null)
                        {
                            ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(i).position);
                        }
                        else
                        {
                            ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                        }

                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            // A swipe counts only if it starts on the collider named playerAni,
                            // though the release may be anywhere.
                            if (Physics.Raycast(ray, out hitp) && hitp.collider.name == "playerAni")
                            {
                                swipeStart = Input.GetTouch(i).position;
                                isSwiping = true;
                            }
                        }
                        else if (Input.GetTouch(i).phase == TouchPhase.Moved)
                        {

                        }
                        else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                        {
                            if (isSwiping)
                            {
                                swipeEnd = Input.GetTouch(i).position;
                                PlayeAni();
                            }
                        }
                    }
                    break;
                case RuntimePlatform.OSXWebPlayer:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsWebPlayer:
                    if (UICamera.mainCamera != null)
                    {
                        ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                    }
                    else
                    {
                        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (Physics.Raycast(ray, out hitp) && hitp.collider.name == "playerAni")
                        {
                            swipeStart = Input.mousePosition;
                            isSwiping = true;
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {

                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (isSwiping)
                        {
                            swipeEnd = Input.mousePosition;
                            PlayeAni();
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// A right swipe shows the previous hero and a left swipe the next, stopping at either end.
    /// Example: at offHero 0 a right swipe stays at 0. Equal x still re-runs Init on the current
    /// hero.
    /// </summary>
    public void PlayeAni()
    {
        isSwiping = false;
        if (swipeEnd.x > swipeStart.x)//像右移动，显示前一个
        {
            if (offHero > 0)
            {
                offHero -= 1;
            }
        }
        else if(swipeEnd.x < swipeStart.x)//往左移动，显示后一个
        {
            // Size() - 1 is the last index, so offHero stays in range.
            if (offHero < UserData.UserHeroDataArray.Size() - 1)
            {
                offHero += 1;
            }
        }
        Init(UserData.UserHeroDataArray.GetSFSObject(offHero));
    }
    private void showDatas(UILabel label)
    {
        // Each line is a StaticMessage label, then the total and, in brackets, the equipment
        // share. The hp line has no bracket part.
        label.text = mes.GetMessage(120) + hp + "\n" + mes.GetMessage(115) + powers + "(+" + power + ")\n" + mes.GetMessage(114) + defs + "(+" + def + ")\n" +
            mes.GetMessage(116) + ammunitions + "(+" + ammunition + ")\n" + mes.GetMessage(117) + hits + "(+" + hit + ")\n" + mes.GetMessage(118) + dodges + "(+" + dodge + ")\n" +
            mes.GetMessage(119) + crits + "(+" + crit + ")\n";
    }
    //返回值，重名的话永远是第一个
    public ISFSObject selectObject(ISFSArray array, string name, int value) //根据字段值获取一个数据
    {
        // A linear scan that returns null when no entry matches.
        for (int i = 0; i < array.Size(); i++)
        {
            if (array.GetSFSObject(i).GetInt(name) == value)
            {
                return array.GetSFSObject(i);
            }
        }
        return null;
    }
    public int HeroId
    {
        get { return heroId; }
        set { heroId = value; }
    }
    public int OffHero
    {
        // A change here shows only at the next Init, such as the one a swipe triggers.
        get { return offHero; }
        set { offHero = value; }
    }
}
