/*
 * Keeps game state as static fields behind static properties, so one copy is shared by every scene
 * and script for the life of the process. AccountManager and AffairsForce, for instance, write its
 * flags and counters from their server replies. Most properties are plain get/set pass-throughs. A
 * few getters return fixed numbers instead, the list properties hand out shared lists for in-place
 * change, and UserId, Folder, Level and BillingNum are backed by Unity PlayerPrefs so they last
 * between runs. Folder and Level build their keys from the cached userId, so UserId has to be read
 * or written first.
 */
using Sfs2X.Entities.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Nothing in the class resets its fields when a scene loads, so every value stays until some
/// script overwrites it.
/// </summary>
public class UserData
{
    /// <summary>
    /// Flags start false and change only through their properties.
    /// </summary>
    private static bool userDataComplete;
    private static bool result;
    private static bool connBreak;
    private static bool fightRandomFlag;
    private static bool drawInfoFlag;
    private static bool skillDataComplete;
    private static bool pause;
    private static bool randomPk;
    private static bool initExp;
    private static bool playInfoDataComplete;
    private static bool newPlayer;
    private static bool gamePause;
    private static bool randomFightFlag;
    private static bool folderInfoInitFlag;

    /// <summary>
    /// Cache of the saved user id. It is filled only by reading or writing UserId and stays 0 until
    /// then, which changes how Folder and Level behave.
    /// </summary>
    private static int userId;
    private static int folder;
    private static int level;
    private static int maxFolder;
    private static int playerLevel;
    private static int currentExp;
    private static int nextLevelExp;
    private static int enemyUserId;
    private static int cityId;
    private static int siteId;
    private static int fightId;
    /// <summary>
    /// Filled from the "forceData" reply and decremented by AffairsForce after each successful
    /// "force" reply.
    /// </summary>
    private static int times;
    private static int getMoney;
    private static int experience;
    private static int spendMoney;
    private static int heroLimit;

    private static int maxSkills;
    private static int maxAudNum;
    private static int currentGold;
    private static int currentSilver;
    private static int currentFolder;
    private static int currentLevel;
    private static int currentConstructionLevel;

    private static int currentBamboo;
    private static int currentWood;
    private static int currentJade;
    private static int helpBuilding;

    private static int selectedConstruction;
    private static int surplusSecond;
    private static int totalHp;
    private static int totalHurt;
    private static int heroCount, maxHeroCount;
    private static int maxTeamMembers;
    private static int playerTotalHurt, enemyTotalHurt;
    private static int isName;
    private static int attackId;//0未领奖1领奖2再次领取

    /// <summary>
    /// Server payloads are kept as the references that were stored; every getter returns that same
    /// instance, so a change made through one reader is seen by all others. They are null until
    /// some reply stores them.
    /// </summary>
    private static ISFSArray userDataArray;
    private static ISFSArray userHeroDataArray;
    private static ISFSArray baseHeroDataArray;
    private static ISFSArray baseOfficerArray;
    private static ISFSArray userSkillDataArray;
    private static ISFSArray baseEnemyDataArray;

    private static ISFSArray fightArray;
    private static ISFSArray playerHeroCombatArray;
    private static ISFSArray enemyHeroCombatArray;
    private static ISFSArray shopDataArray;
    private static ISFSArray enemySkillArray;

    private static ISFSArray playerConstruction;
    private static ISFSArray baseConstruction;

    private static ISFSArray currentTeam;

    private static ISFSArray randomData;

    private static ISFSArray playerAniArray;
    private static ISFSArray enemyAniArray;
    private static ISFSArray randomNameData;

    private static ISFSArray eqKnapsack;
    private static ISFSArray eqWear;
    private static ISFSArray eqBase;

    private static ISFSArray allEqKnapsack;

    /// <summary>
    /// Single server objects, shared by reference like the arrays above and likewise null until
    /// set.
    /// </summary>
    private static ISFSObject levelExperience;
    private static ISFSObject exerciseInfo;
    private static ISFSObject reward;
    private static ISFSObject fightInfo;
    private static ISFSObject onLineUser;
    private static ISFSObject constructionData;
    private static ISFSObject transferData;
    private static ISFSObject productInfo;
    private static ISFSObject replaceSkillsInfo;
    private static ISFSObject mainHero;

    /// <summary>
    /// Set by the connection-lost handlers in AccountManager and AffairsForce just after they load
    /// System_Login.
    /// </summary>
    private static bool connectionLostFlag;
    private static bool newSceneFlag;
    private static bool initProductInfoFlag;
    private static bool constructionLvFlag;
    private static bool initConsFlag;

    /// <summary>
    /// Written only by the OpenNextLevel getter, which overwrites it on every read.
    /// </summary>
    private static float openNextLevel;

    // One entry per skill slot (MaxSkills) from the start, as Level.Start pads them in the village, so that the
    // other screens that read them (skills, fights) find their slots.
    private static List<int> usingSkills = new List<int> { 0, 0, 0 };
    /// <summary>
    /// Each list has three entries, matching MaxSkills; Skilled starts every slot at -1, while the
    /// other three lists start at 0.
    /// </summary>
    private static List<int> skilled = new List<int> { -1, -1, -1 };
    private static List<int> skillP = new List<int> { 0, 0, 0 };
    private static List<int> skillProficiency = new List<int> { 0, 0, 0 };

    /// <summary>
    /// Starts empty; entries are added through the Buff property, which returns the list itself.
    /// </summary>
    private static List<Vector2> buff = new List<Vector2>();

    private static string messageReturnData;
    /// <summary>
    /// The only public field, so it is read and written directly without going through a property.
    /// </summary>
    public static string nick;
    private static int billingNum;

    private static string phoneId;
    /// <summary>
    /// 获取本机唯一标识
    /// </summary>
    public static string PhoneId
    {
        get
        {
            return phoneId;
        }
        set
        {
            phoneId = value;
        }
    }
    /// <summary>
    /// 服务器返回值
    /// </summary>
    public static string MessageReturnData
    {
        get
        {
            return messageReturnData;
        }
        set
        {
            messageReturnData = value;
        }
    }
    /// <summary>
    /// 装备仓库信息
    /// </summary>
    public static ISFSArray EqipKnapsack
    {
        get
        {
            return eqKnapsack;
        }
        set
        {
            eqKnapsack = value;
        }
    }
    /// <summary>
    /// 所有装备，仓库和武将穿戴的
    /// </summary>
    public static ISFSArray AllEqipKnapsack
    {
        get
        {
            return allEqKnapsack;
        }
        set
        {
            allEqKnapsack = value;
        }
    }
    /// <summary>
    /// 武将穿戴信息
    /// </summary>
    public static ISFSArray EqipWear
    {
        get
        {
            return eqWear;
        }
        set
        {
            eqWear = value;
        }
    }
    /// <summary>
    /// 装备基础信息
    /// </summary>
    public static ISFSArray EqipBase
    {
        get
        {
            return eqBase;
        }
        set
        {
            eqBase = value;
        }
    }
    /// <summary>
    /// 收复领奖状态
    /// </summary>
    public static int AttackId
    {
        get
        {
            return attackId;
        }
        set
        {
            attackId = value;
        }
    }

    public static int IsName
    {
        get
        {
            return isName;
        }
        set
        {
            isName = value;
        }
    }
    /// <summary>
    /// 解锁下一关的百分比
    /// </summary>
    public static float OpenNextLevel
    {
        get
        {
            // Every read sets the field to 0.75 and returns it; with no setter, the value cannot
            // be changed at run time.
            return openNextLevel = 0.75f;
        }
    }

    public static bool FolderInfoInitFlag
    {
        get
        {
            return folderInfoInitFlag;
        }
        set
        {
            folderInfoInitFlag = value;
        }
    }

    public static bool RandomFightFlag
    {
        get
        {
            return randomFightFlag;
        }
        set
        {
            randomFightFlag = value;
        }
    }

    public static bool InitConsFlag { get { return initConsFlag; } set { initConsFlag = value; } }

    public static bool InitProductInfoFlag { get { return initProductInfoFlag; } set { initProductInfoFlag = value; } }

    public static bool ConstructionLvFlag { get { return constructionLvFlag; } set { constructionLvFlag = value; } }

    public static bool NewSceneFlag { get { return newSceneFlag; } set { newSceneFlag = value; } }


    public static bool GamePause { get { return gamePause; } set { gamePause = value; } }

    public static bool NewPlayer { get { return newPlayer; } set { newPlayer = value; } }

    public static bool PlayInfoDataComplete { get { return playInfoDataComplete; } set { playInfoDataComplete = value; } }

    public static bool ConnectionLostFlag { get { return connectionLostFlag; } set { connectionLostFlag = value; } }

    public static bool Pause { get { return pause; } set { pause = value; } }

    public static bool InitExp { get { return initExp; } set { initExp = value; } }

    public static bool DrawInfoFlag { get { return drawInfoFlag; } set { drawInfoFlag = value; } }

    public static bool UserDataComplete { get { return userDataComplete; } set { userDataComplete = value; } }

    public static bool ConnBreak { get { return connBreak; } set { connBreak = value; } }

    public static bool FightRandomFlag { get { return fightRandomFlag; } set { fightRandomFlag = value; } }

    public static bool Result { get { return result; } set { result = value; } }

    public static bool SkillDataComplete { get { return skillDataComplete; } set { skillDataComplete = value; } }

    public static bool RandomPk { get { return randomPk; } set { randomPk = value; } }

    public static ISFSObject ReplaceSkillsInfo
    {
        get { return replaceSkillsInfo; }
        set { replaceSkillsInfo = value; }
    }

    public static ISFSObject ProductInfo
    {
        get { return productInfo; }
        set { productInfo = value; }
    }

    public static ISFSObject LevelExperience
    {
        get { return levelExperience; }
        set { levelExperience = value; }
    }

    public static ISFSObject ExerciseInfo
    {
        get { return exerciseInfo; }
        set { exerciseInfo = value; }
    }

    public static ISFSObject TransferData
    {
        get { return transferData; }
        set { transferData = value; }
    }

    public static ISFSObject MainHero
    {
        get { return mainHero; }
        set { mainHero = value; }
    }

    public static ISFSObject ConstructionData
    {
        get { return constructionData; }
        set { constructionData = value; }
    }

    public static ISFSArray PlayerAniArray
    {
        get { return playerAniArray; }
        set { playerAniArray = value; }
    }

    public static ISFSArray EnemyAniArray
    {
        get { return enemyAniArray; }
        set { enemyAniArray = value; }
    }

    public static ISFSArray CurrentTeam
    {
        get { return currentTeam; }
        set { currentTeam = value; }
    }

    public static ISFSArray BaseHeroDataArray { get { return baseHeroDataArray; } set { baseHeroDataArray = value; } }
    public static ISFSArray BaseEnemyDataArray { get { return baseEnemyDataArray; } set { baseEnemyDataArray = value; } }
    public static ISFSArray UserSkillDataArray { get { return userSkillDataArray; } set { userSkillDataArray = value; } }
    public static ISFSArray BaseOfficerArray { get { return baseOfficerArray; } set { baseOfficerArray = value; } }
    public static ISFSArray UserDataArray { get { return userDataArray; } set { userDataArray = value; } }
    public static ISFSArray UserHeroDataArray { get { return userHeroDataArray; } set { userHeroDataArray = value; } }
    public static ISFSArray FightArray { get { return fightArray; } set { fightArray = value; } }
    public static ISFSArray ShopDataArray { get { return shopDataArray; } set { shopDataArray = value; } }
    public static ISFSArray PlayerHeroCombatArray { get { return playerHeroCombatArray; } set { playerHeroCombatArray = value; } }
    public static ISFSArray RandomData { get { return randomData; } set { randomData = value; } }
    public static ISFSArray RandomNameData { get { return randomNameData; } set { randomNameData = value; } }
    public static ISFSObject FightInfo { get { return fightInfo; } set { fightInfo = value; } }

    public static ISFSObject Reward { get { return reward; } set { reward = value; } }

    public static ISFSArray EnemyHeroCombatArray { get { return enemyHeroCombatArray; } set { enemyHeroCombatArray = value; } }

    public static ISFSArray EnemySkillArray { get { return enemySkillArray; } set { enemySkillArray = value; } }

    public static ISFSArray PlayerConstruction { get { return playerConstruction; } set { playerConstruction = value; } }

    public static ISFSArray BaseConstruction { get { return baseConstruction; } set { baseConstruction = value; } }

    /// <summary>
    /// Every read returns 3; there is no setter.
    /// </summary>
    public static int MaxTeamMembers { get { return maxTeamMembers = 3; } }

    public static int MaxHeroCount { get { return maxHeroCount; } set { maxHeroCount = value; } }

    public static int HeroCount { get { return heroCount; } set { heroCount = value; } }

    public static int TotalHp { get { return totalHp; } set { totalHp = value; } }

    public static int TotalHurt { get { return totalHurt; } set { totalHurt = value; } }

    public static int PlayerTotalHurt { get { return playerTotalHurt; } set { playerTotalHurt = value; } }

    public static int EnemyTotalHurt { get { return enemyTotalHurt; } set { enemyTotalHurt = value; } }

    public static int SurplusSecond { get { return surplusSecond; } set { surplusSecond = value; } }

    public static int HelpBuilding { get { return helpBuilding; } set { helpBuilding = value; } }

    public static int CurrentBamboo { get { return currentBamboo; } set { currentBamboo = value; } }

    public static int CurrentWood { get { return currentWood; } set { currentWood = value; } }

    public static int CurrentJade { get { return currentJade; } set { currentJade = value; } }

    /// <summary>
    /// Every read returns 3, matching the three-entry skill lists above; there is no setter.
    /// </summary>
    public static int MaxSkills { get { return maxSkills = 3; } }

    /// <summary>
    /// Every read returns 20; there is no setter.
    /// </summary>
    public static int MaxAudNum { get { return maxAudNum = 20; } }

    /// <summary>
    /// Re-read from the PlayerPrefs key "userId" on every get, with 2 returned when nothing is
    /// saved. Every set writes the value through. Both paths also refresh the userId field that
    /// Folder and Level use for their keys.
    /// </summary>
    public static int UserId
    {
        get
        {
            userId = PlayerPrefs.GetInt("userId", 2);
            return userId;
        }
        set
        {
            userId = value;
            // Updating the field here switches Folder and Level to the new user's keys at once.
            PlayerPrefs.SetInt("userId", userId);
        }
    }

    /// <summary>
    /// The key is the cached userId followed by "folder", so userId 12 reads and writes "12folder",
    /// and a missing key reads as 0. While userId is still 0, the getter returns the in-memory
    /// field and the setter keeps the value only in memory.
    /// </summary>
    public static int Folder
    {
        get
        {
            // This tests the cached field, not the UserId property, so the check itself never
            // loads the saved id.
            if (userId != 0)
            {
                folder = PlayerPrefs.GetInt(userId + "folder", 0);
            }
            return folder;
        }
        set
        {
            folder = value;
            if (userId != 0)
            {
                PlayerPrefs.SetInt(userId + "folder", folder);
            }
        }
    }

    /// <summary>
    /// Works like Folder with the suffix "level". For example, setting Level to 4 while userId is 0
    /// stores 4 only in memory. Once UserId is read and gives 2, the next read of Level loads
    /// "2level", or 0 if that key is absent, and the 4 is gone.
    /// </summary>
    public static int Level
    {
        get
        {
            if (userId != 0)
            {
                level = PlayerPrefs.GetInt(userId + "level", 0);
            }
            return level;
        }
        set
        {
            level = value;
            if (userId != 0)
            {
                PlayerPrefs.SetInt(userId + "level", level);
            }
        }
    }

    /// <summary>
    /// The getter resets the field to 999 on every read, so a value stored through the setter is
    /// never returned.
    /// </summary>
    public static int MaxFolder { get { return maxFolder = 999; } set { maxFolder = value; } }

    public static int PlayerLevel { get { return playerLevel; } set { playerLevel = value; } }

    public static int CurrentExp { get { return currentExp; } set { currentExp = value; } }

    public static int NextLevelExp { get { return nextLevelExp; } set { nextLevelExp = value; } }

    public static int Times { get { return times; } set { times = value; } }

    public static int GetMoney { get { return getMoney; } set { getMoney = value; } }

    public static int Experience { get { return experience; } set { experience = value; } }

    public static int SpendMoney { get { return spendMoney; } set { spendMoney = value; } }

    public static int HeroLimit { get { return heroLimit; } set { heroLimit = value; } }

    public static int CurrentGold { get { return currentGold; } set { currentGold = value; } }

    public static int CurrentSilver { get { return currentSilver; } set { currentSilver = value; } }

    public static int EnemyUserId { get { return enemyUserId; } set { enemyUserId = value; } }

    public static int CurrentFolder { get { return currentFolder; } set { currentFolder = value; } }

    public static int CurrentLevel { get { return currentLevel; } set { currentLevel = value; } }

    public static int SelectedConstruction { get { return selectedConstruction; } set { selectedConstruction = value; } }

    public static int CurrentConstructionLevel { get { return currentConstructionLevel; } set { currentConstructionLevel = value; } }

    /// <summary>
    /// The list properties have no setters and return the shared lists, so callers change them in
    /// place with Add, index assignment or Clear.
    /// </summary>
    public static List<int> UsingSkills { get { return usingSkills; } }

    public static List<int> Skilled { get { return skilled; } }

    public static List<int> SkillP { get { return skillP; } }

    public static List<int> SkillProficiency { get { return skillProficiency; } }

    public static List<Vector2> Buff { get { return buff; } }

    /// <summary>
    /// Read from and written to the PlayerPrefs key "billingNum" on every access, with 0 as the
    /// default. The key has no userId in it, so every user on the same install shares the value.
    /// </summary>
    public static int BillingNum
    {
        get
        {
            billingNum = PlayerPrefs.GetInt("billingNum", 0);
            return billingNum;
        }
        set
        {
            billingNum = value;
            // PlayerPrefs.SetInt updates Unity's preference store, which Unity writes to disk on
            // quit or when PlayerPrefs.Save is called; the same holds for the other PlayerPrefs
            // setters here.
            PlayerPrefs.SetInt("billingNum", billingNum);
        }
    }

    public static ISFSObject OnLineUser { get { return onLineUser; } set { onLineUser = value; } }

    public static int CityId { get { return cityId; } set { cityId = value; } }

    public static int SiteId { get { return siteId; } set { siteId = value; } }

    public static int FightId { get { return fightId; } set { fightId = value; } }
}
