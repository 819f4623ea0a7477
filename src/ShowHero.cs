/*
 * Builds on-screen rows of heroes, officers, shop items, gift bags and SMS recharge entries from
 * server data. The data comes from SFS arrays in UserData or passed in by the caller. Most entries
 * are copies of baseHeroPrefab, parented under this object, spaced along x by heroInterval and
 * collected in heroList. The first entry built becomes targetActor and its details are drawn
 * through VariableText; SetTargetActor later selects another entry by index and redraws it in the
 * layout chosen by currentScene. Callers set currentScene, recruitHeroArray, hireCost and the
 * flags first, because InitHeroInfo reads them while building. The exercise and train list is
 * built in FixedUpdate after SetInitHeroFlag(true).
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class ShowHero : MonoBehaviour
{
    #region variable defined
    // scene attribute
    private const int sceneBritetro = 0;
    private const int sceneRecruit = 1;
    private const int sceneExercise = 3;
    private const int sceneTrain = 4;
    private const int sceneStationHero = 5;
    private const int sceneShop = 6;
    private const int sceneRecharge = 7;
    /// <summary>
    /// Horizontal step in world units between consecutive entries; with 400 the third entry of a
    /// row sits at x = 800.
    /// </summary>
    public int heroInterval = 400;                                              //设置英雄之间的距离
    public GameObject baseHeroPrefab = null;
    public GameObject SMSParent = null;
    public UILabel showMessage = null;                                          //消息接受窗口
    /// <summary>
    /// Suffix appended after the price lines in the shop and recharge texts.
    /// </summary>
    public string text = null;
    private int maxRangeHeroCount = 0;
    private VariableText variableTextScript = null;                             //显示文字
    private ShowTime showTimeScript = null;                                     //时间管理
    private Level levelScript = null;
    /// <summary>
    /// Every Instantiate in this class appends here, and entry positions in this list are the
    /// indices SetTargetActor takes; only ClearHeroList empties it, and it only drops the
    /// references.
    /// </summary>
    private System.Collections.Generic.List<GameObject> heroList = new System.Collections.Generic.List<GameObject>(); //经理拥有的英雄
    private GameObject targetActor = null;                                      //目标英雄
    private bool initHeroFlag = false;                                          //判断是否进入该场景采取初始化
    private bool stationHeroFlag = false;                                       //判断是否初始化基地英雄
    /// <summary>
    /// Running x coordinate for the next entry, reset to 0 at the start of each build and advanced
    /// by heroInterval per entry.
    /// </summary>
    private int offPos = 0;
    /// <summary>
    /// Supplied through SetRecruitHeroArray; it must be set before RefreshHero runs on an
    /// OfficerRecruit object or GetRecruitHeroArraySize is called.
    /// </summary>
    private ISFSArray recruitHeroArray = null;
    /// <summary>
    /// Used as HireCost by the array overload of InitHeroInfo when currentScene is the recruit
    /// scene.
    /// </summary>
    private int hireCost = 0;
    private int currentScene = 0;

    #endregion

    /// <summary>
    /// Finds the helper scripts by tag; if a tag is absent the field stays null, so any method that
    /// draws text or plans exercise needs that tagged object in the scene.
    /// </summary>
    void Start()
    {
        if (GameObject.FindWithTag("VariableText"))
        {
            variableTextScript =
            GameObject.FindWithTag("VariableText").GetComponent<VariableText>();
        }
        if (GameObject.FindWithTag("ShowTime"))
        {
            showTimeScript =
            GameObject.FindWithTag("ShowTime").GetComponent<ShowTime>();
        }
        if (GameObject.FindWithTag("Level"))
        {
            levelScript =
            GameObject.FindWithTag("Level").GetComponent<Level>();
        }

    }

    /// <summary>
    /// Polls initHeroFlag and builds the exercise/train list once per SetInitHeroFlag(true), since
    /// the flag is cleared after the build.
    /// </summary>
    void FixedUpdate()
    {
        if (initHeroFlag == true)                                               //判断是否进入该场景采取初始化
        {
            // Type 1 selects the exercise scene and type 2 the train scene; any other value only
            // logs, and currentScene keeps its previous value.
            if (this.gameObject.GetComponent<HeroExercise>().GetExerciseType() == 1)
            {
                currentScene = sceneExercise;
            }
            else if (this.gameObject.GetComponent<HeroExercise>().GetExerciseType() == 2)
            {
                currentScene = sceneTrain;
            }
            else
            {
                Debug.LogError("ExerciseType must equals 1 or 2!");
            }
            offPos = 0;
            // The loop count comes from UserHeroDataArray, so BaseHeroDataArray needs an entry at
            // every index up to that count.
            for (int i = 0; i < UserData.UserHeroDataArray.Count; i++)          //获取基地及英雄信息
            {
                ISFSArray baseHeroArray = UserData.BaseHeroDataArray.GetSFSArray(i);
                ISFSObject userHeroObj = UserData.UserHeroDataArray.GetSFSObject(i);
                // initHeroFlag is still true during this call, so the array overload stores
                // ExerciseInfo's value as TrainCost rather than hireMoney as HireCost, unless
                // stationHeroFlag is set.
                InitHeroInfo(baseHeroArray, userHeroObj, offPos);               //获得英雄基地及数据库中信息
                if (i == 0)
                {
                    // After the first user hero, the last object created is the target; if its
                    // nested array held several entries, this is the last of them. The text shows
                    // name, level, exp/level-up exp, exercise value, info string and time.
                    targetActor = heroList[heroList.Count - 1];                 //最新加入heroList的是目标，显示到文本框中
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().ActorLevel + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().CurrentExp + "/"
                                                + targetActor.GetComponent<BaseCharacter>().LevelUpExp + "\n"
                        + UserData.ExerciseInfo.GetInt("value") + "\n"
                                                + heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HeroInfoString()
                        + UserData.ExerciseInfo.GetUtfString("time"));
                }
                // Advances the field once per user hero; the array overload advances only its own
                // parameter copy.
                offPos += heroInterval;
            }
            initHeroFlag = false;                                               //初始化后将该flag清零
        }
    }

    /// <summary>
    /// Chooses the data source by which component sits on this GameObject; Britetro is checked
    /// first, and if neither is present nothing is built.
    /// </summary>
    public void RefreshHero()
    {
        offPos = 0;
        if (this.gameObject.GetComponent<Britetro>())
        {
            for (int i = 0; i < UserData.BaseOfficerArray.Count; i++)
            {
                // Set inside the loop, so an empty BaseOfficerArray leaves currentScene unchanged.
                currentScene = sceneBritetro;
                ISFSObject baseHeroObj = UserData.BaseOfficerArray.GetSFSObject(i);
                // The single-object overload places the officer at y = 80 and takes HireCost from
                // hireMoney, since this is not the shop scene.
                InitHeroInfo(baseHeroObj, offPos);
                if (i == 0)
                {
                    targetActor = heroList[heroList.Count - 1];
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HeroInfoString());
                }
                offPos += heroInterval;
            }
        }
        else if (this.gameObject.GetComponent<OfficerRecruit>())
        {
            // Set before the loop so InitHeroInfo sees the recruit scene; the single-object
            // overload reads hireMoney here and does not use the hireCost field.
            currentScene = sceneRecruit;
            int recruitHeroArrayLength = recruitHeroArray.Size();
            for (int i = 0; i < recruitHeroArrayLength; i++)
            {
                ISFSObject heroObj = recruitHeroArray.GetSFSObject(i);
                InitHeroInfo(heroObj, offPos);
                if (i == 0)
                {
                    targetActor = heroList[heroList.Count - 1];
                    // Recruit text adds PotentialInfo after the info string, matching the recruit
                    // case in SetTargetActor.
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HeroInfoString()
                        + heroList[heroList.Count - 1].GetComponent<BaseCharacter>().PotentialInfo());
                }
                offPos += heroInterval;
            }
        }
    }

    public void ShowStationHero()
    {
    }

    /// <summary>
    /// Builds one prefab copy per entry under SMSParent and copies its fields into the child
    /// RechargeSMS. These copies also go into heroList, so any earlier entries still in the list
    /// shift which object heroList[0] is.
    /// </summary>
    public void InitSMS(ISFSArray array) {
        foreach (ISFSObject s in array) {
            GameObject obj = (GameObject)Instantiate(baseHeroPrefab, baseHeroPrefab.transform.position,
                                                                     baseHeroPrefab.transform.rotation);
            heroList.Add(obj);
            obj.transform.parent = SMSParent.transform;
            // Assigning transform.parent keeps the world scale, so localScale is reset to 1 to
            // take on the parent's scale.
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            obj.GetComponentInChildren<RechargeSMS>().uId = UserData.UserId;
            obj.GetComponentInChildren<RechargeSMS>().id = s.GetInt("id");
            obj.GetComponentInChildren<RechargeSMS>().code = s.GetUtfString("code");
            obj.GetComponentInChildren<RechargeSMS>().rmb = s.GetInt("RMB");
            obj.GetComponentInChildren<RechargeSMS>().gold = s.GetInt("gold");
            obj.GetComponentInChildren<RechargeSMS>().cex = s.GetInt("currentExperience");
            obj.GetComponentInChildren<RechargeSMS>().name = s.GetUtfString("name");
            obj.GetComponentInChildren<RechargeSMS>().show = s.GetUtfString("show");
            obj.GetComponentInChildren<RechargeSMS>().heroId = s.GetInt("heroId");
            if (s.GetInt("heroId") != 0) {
                // A nonzero heroId picks a head sprite by (heroId - 1) % 20; heroId 23 gives
                // "M_Head2", heroId 1 gives "M_Head0".
                obj.GetComponentInChildren<UISprite>().spriteName = "M_Head" + (s.GetInt("heroId") - 1) % 20;
            }else {
                // With heroId 0 the icon depends on id: 1 gives Xz3, 2 or 3 gives Xz2, 4 or 5
                // gives Xz1; any other id keeps the prefab's sprite.
                switch(s.GetInt("id")) {
                    case 1:
                        obj.GetComponentInChildren<UISprite>().spriteName = "Xz3";
                        break;
                    case 2:
                    case 3:
                        obj.GetComponentInChildren<UISprite>().spriteName = "Xz2";
                        break;
                    case 4:
                    case 5:
                        obj.GetComponentInChildren<UISprite>().spriteName = "Xz1";
                        break;
                }
            }
        }
        // Asks the NGUI grid to lay out its new children on its next update.
        SMSParent.GetComponent<UIGrid>().repositionNow = true;
        if (heroList.Count > 0) {
            // Preselects the entry by passing heroList[0]'s first child to Recharge.OnShowSMS;
            // nothing is selected when the list is empty.
            GetComponent<Recharge>().OnShowSMS(heroList[0].transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Builds three lines: the name, the show text and the rmb value, each preceded by message text
    /// fetched from StaticMessage.
    /// </summary>
    public void ShowMessage(RechargeSMS obj) {
        showMessage.text = GetComponent<StaticMessage>().GetMessage(167) + obj.name + "\n" 
                         + GetComponent<StaticMessage>().GetMessage(168) + GetComponent<StaticMessage>().GetMessage(171) + obj.show + "\n" 
                         + GetComponent<StaticMessage>().GetMessage(169) + obj.rmb;
    }

    public void ShowShopHero()
    {
        // Set before building so InitHeroInfo takes HireCost from the "value" key instead of
        // "hireMoney".
        currentScene = sceneShop;
        offPos = 0;
        for (int i = 0; i < UserData.ShopDataArray.Size(); i++)
        {
            ISFSObject baseHeroObj = UserData.ShopDataArray.GetSFSObject(i);
            InitHeroInfo(baseHeroObj, offPos);
            if (i == 0)
            {
                targetActor = heroList[heroList.Count - 1];
                // The last line uses integer division, so a value of 250 shows 2 before text.
                variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                            + heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HeroInfoString() + "\n"
                                            + baseHeroObj.GetInt("value") + "\n" + (baseHeroObj.GetInt("value")/100) + text);
            }
            offPos += heroInterval;
        }
    }

    /// <summary>
    /// Builds gift bags directly from the prefab, without InitHeroInfo, at y = 150; their data goes
    /// into GoldGiftBag, and no BaseCharacter fields are set.
    /// </summary>
    public void ShowGiftBag(ISFSArray spree){
        currentScene = sceneRecharge;
        offPos = 0;
        for (int i = 0; i < spree.Count; i++) {
            heroList.Add(Instantiate(baseHeroPrefab, baseHeroPrefab.transform.position, baseHeroPrefab.transform.rotation) as GameObject);
            heroList[heroList.Count - 1].transform.position = new Vector3(offPos, 150, -8);
            // Each copy starts with the prefab's animation index, so the i-th bag plays that index
            // plus i.
            heroList[heroList.Count - 1].GetComponent<PlayAnimation>().ChangeAct(heroList[heroList.Count - 1].GetComponent<PlayAnimation>().GetAct() + i);
            heroList[heroList.Count - 1].transform.parent = this.gameObject.transform;
            // Bag ids are 1-based: the first spree entry gets id 1.
            heroList[heroList.Count - 1].GetComponent<GoldGiftBag>().SetId(i + 1);
            heroList[heroList.Count - 1].GetComponent<GoldGiftBag>().SetGold(spree.GetSFSObject(i).GetInt("gold"));
            heroList[heroList.Count - 1].GetComponent<GoldGiftBag>().SetPoint(spree.GetSFSObject(i).GetInt("RMB"));
            // Rmb is copied from the point just set from "RMB", so both hold the same number.
            heroList[heroList.Count - 1].GetComponent<GoldGiftBag>().SetRmb(heroList[heroList.Count - 1].GetComponent<GoldGiftBag>().GetPoint());
            if (i == 0)
            {
                targetActor = heroList[heroList.Count - 1];
                variableTextScript.DrawText(targetActor.GetComponent<GoldGiftBag>().GetGold() + "\n"
                                            + targetActor.GetComponent<GoldGiftBag>().GetPoint() + "\n"
                                            + targetActor.GetComponent<GoldGiftBag>().GetRmb() + text);
            }
            offPos += heroInterval;
        }
    }
    #region function to initial officer/hero information
    //不带用户信息 初始化
    void InitHeroInfo(ISFSObject heroObj, int offPos)
    {
        baseHeroPrefab.GetComponent<PlayAnimation>().
                    SetAniFileName(heroObj.GetUtfString("heroAnimation"));
                 heroList.Add(Instantiate(baseHeroPrefab,
               baseHeroPrefab.transform.position,
               baseHeroPrefab.transform.rotation) as GameObject);
             heroList[heroList.Count - 1].transform.position = new Vector3
               (offPos, 80, -8);
        // Each copy is 0.4 smaller than the prefab on x and y; a prefab scale of 1 gives 0.6,
        // while z is unchanged.
        heroList[heroList.Count - 1].transform.localScale = new Vector3(baseHeroPrefab.transform.localScale.x - 0.4f,
                                                                        baseHeroPrefab.transform.localScale.y - 0.4f,
                                                                        baseHeroPrefab.transform.localScale.z);
        heroList[heroList.Count - 1].transform.parent = this.gameObject.transform;
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().ActorId = heroObj.GetInt("id");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().ActorName = heroObj.GetUtfString("heroName");
        // Shop items store their price from "value"; every other scene reads "hireMoney".
        if (currentScene == sceneShop) {
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HireCost = heroObj.GetInt("value");
        }else {
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HireCost = heroObj.GetInt("hireMoney");
        }
        // Server values arrive as doubles and are narrowed to float.
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Strength = (float)heroObj.GetDouble("strength");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Intellect = (float)heroObj.GetDouble("intellect");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Agility = (float)heroObj.GetDouble("agility");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().StrengthPotential = (float)heroObj.GetDouble("strengthPotential");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().IntellectPotential = (float)heroObj.GetDouble("intellectPotential");
        heroList[heroList.Count - 1].GetComponent<BaseCharacter>().AgilityPotential = (float)heroObj.GetDouble("agilityPotential");
    }

    //带信息 初始化
    void InitHeroInfo(ISFSArray heroArray, ISFSObject userHero, int offPos)
    {
        // Creates one object per entry of heroArray; the level and experience fields from the
        // single userHero go onto every one of them.
        for (int i = 0; i < heroArray.Count; i++)
        {
            ISFSObject heroObj = heroArray.GetSFSObject(i);
            baseHeroPrefab.GetComponent<PlayAnimation>().
                    SetAniFileName(heroObj.GetUtfString("heroAnimation"));
            heroList.Add(Instantiate(baseHeroPrefab,
                                            baseHeroPrefab.transform.position,
                                            baseHeroPrefab.transform.rotation) as GameObject);
            // offPos is a parameter copy of the caller's field; it only moves within this loop in
            // the recruit scene, so other scenes stack entries at the same x.
            heroList[heroList.Count - 1].transform.position = new Vector3
                                                                (offPos, 100, -8);
            heroList[heroList.Count - 1].transform.localScale = new Vector3(baseHeroPrefab.transform.localScale.x - 0.4f,
                                                                            baseHeroPrefab.transform.localScale.y - 0.4f,
                                                                            baseHeroPrefab.transform.localScale.z);
            heroList[heroList.Count - 1].transform.parent = this.gameObject.transform;
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().ActorId = heroObj.GetInt("id");
            // Component.name renames the GameObject; ActorName is not assigned in this overload.
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().name = heroObj.GetUtfString("heroName");
            // Recruit takes the shared hireCost and Britetro takes hireMoney; other scenes leave
            // HireCost alone at this point.
            if (currentScene == sceneRecruit)
            {
                heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HireCost = hireCost;
            }
            else if(currentScene == sceneBritetro)
            {
                heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HireCost = heroObj.GetInt("hireMoney");
            }
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Strength = (float)heroObj.GetDouble("strength");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Intellect = (float)heroObj.GetDouble("intellect");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().Agility = (float)heroObj.GetDouble("agility");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().StrengthPotential = (float)heroObj.GetDouble("strengthPotential");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().IntellectPotential = (float)heroObj.GetDouble("intellectPotential");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().AgilityPotential = (float)heroObj.GetDouble("agilityPotential");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().ActorLevel = userHero.GetInt("currentLevel");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().CurrentExp = userHero.GetInt("currentExperience");
            heroList[heroList.Count - 1].GetComponent<BaseCharacter>().LevelUpExp = userHero.GetInt("experience");
            // The station flag wins and changes no cost. Otherwise initHeroFlag stores the
            // exercise value as TrainCost. With neither flag set, HireCost is overwritten from
            // userHero, replacing the value assigned above.
            if (stationHeroFlag == true)
            {
            }
            else if (initHeroFlag == true)
            {
                heroList[heroList.Count - 1].GetComponent<BaseCharacter>().TrainCost = UserData.ExerciseInfo.GetInt("value");
            }
            else {
                heroList[heroList.Count - 1].GetComponent<BaseCharacter>().HireCost = userHero.GetInt("hireMoney");
            }
            if (currentScene == sceneRecruit) {
                offPos += heroInterval;
            }
        }
    }
    #endregion

    #region properity setting functions
    /// <summary>
    /// A 0-based index into heroList; an empty list or a negative index does nothing, and an index
    /// at or beyond Count throws from the list indexer.
    /// </summary>
    public void SetTargetActor(int index)
    {
        if (heroList.Count != 0)
        {
            if (index < 0)
                return;
            targetActor = heroList[index];
            // The layout follows currentScene, so it has to match how the list was built or the
            // wrong component fields are read.
            switch (currentScene)
            {
                case sceneBritetro:
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().HireCost + "\n"
                 + targetActor.GetComponent<BaseCharacter>().HeroInfoString());
                    break;
                case sceneRecruit:
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                 + targetActor.GetComponent<BaseCharacter>().HeroInfoString() 
                     + targetActor.GetComponent<BaseCharacter>().PotentialInfo());
                    break;
                case sceneExercise:
                case sceneTrain:
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().level + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().CurrentExp + "/"
                                                + targetActor.GetComponent<BaseCharacter>().LevelUpExp + "\n"
                        + targetActor.GetComponent<BaseCharacter>().TrainCost + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().HeroInfoString()
                        + UserData.ExerciseInfo.GetUtfString("time"));
                    break;
                // Selecting a station hero changes the target without redrawing anything.
                case sceneStationHero:
                    break;
                case sceneShop:
                    variableTextScript.DrawText(targetActor.GetComponent<BaseCharacter>().ActorName + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().HeroInfoString() + "\n"
                                                + targetActor.GetComponent<BaseCharacter>().HireCost + "\n"
                                                + (targetActor.GetComponent<BaseCharacter>().HireCost/100) + text);
                    break;
                case sceneRecharge:
                    variableTextScript.DrawText(targetActor.GetComponent<GoldGiftBag>().GetGold() + "\n"
                                                + targetActor.GetComponent<GoldGiftBag>().GetPoint() + "\n"
                                                + targetActor.GetComponent<GoldGiftBag>().GetRmb() + text);
                    break;
            }
        }
    }

    /// <summary>
    /// Linear search by ActorId that returns the 1-based position of the first match, or 0 if none
    /// matches. Duplicate ids resolve to the first entry, and every entry and targetActor need a
    /// BaseCharacter component.
    /// </summary>
    public int GetTargetIndex()                                                 //获得英雄序号
    {
        for(int i = 0; i < heroList.Count; i++)
        {
            if(heroList[i].GetComponent<BaseCharacter>().ActorId == targetActor.GetComponent<BaseCharacter>().ActorId)
            {
                return i + 1;                                                  //序号从1开始
            }
        }
        return 0;
    }
    /// <summary>
    /// Resets selection as well, so GetTargetActor returns null until a list is rebuilt or
    /// SetTargetActor is called.
    /// </summary>
    public void ClearHeroList()
    {
        heroList.Clear();
        targetActor = null;
    }
    public GameObject GetTargetActor()
    {
        return targetActor;
    }
    /// <summary>
    /// Setting true schedules the exercise/train build in the next FixedUpdate and, during that
    /// build, switches the array overload to storing TrainCost.
    /// </summary>
    public void SetInitHeroFlag(bool flag)
    {
        initHeroFlag = flag;
    }
    public void SetCurrentScene(int scene)
    {
        currentScene = scene;
    }
    /// <summary>
    /// While true, the array overload makes no cost assignment from user data or exercise info.
    /// </summary>
    public void SetStationHeroFlag(bool flag)
    {
        stationHeroFlag = flag;
    }
    public int GetHeroInterval()
    {
        return heroInterval;
    }
    public void SetRecruitHeroArray(ISFSArray array)
    {
        recruitHeroArray = array;
    }
    /// <summary>
    /// Throws if SetRecruitHeroArray has not supplied an array.
    /// </summary>
    public int GetRecruitHeroArraySize()
    {
        return recruitHeroArray.Size();
    }
    public void SetHireCost(int cost)
    {
        hireCost = cost;
    }
    public int GetHireCost()
    {
        return hireCost;
    }
    #endregion
    #region others

    /// <summary>
    /// Delegates to ShowTime, which Start must have found through the "ShowTime" tag.
    /// </summary>
    public void ExerciseHero()
    {
        showTimeScript.SetExercisePlan();
    }
    #endregion
}
