/*
 * Names the shared string keys and integer codes the game uses for commands, message parameters,
 * data columns, error replies, rooms, building kinds, colours and fight data. Every member is a
 * compile-time const, so its value is copied into each place that uses it and a change reaches
 * only code that is rebuilt. Many names share one value, for example "id", "name", "result" or
 * "fight", so two such keys in one message or row refer to the same entry. Strings match exactly,
 * so "HIRE" and "hire" or "teamIndex" and "teamindex" are different keys.
 */
using UnityEngine;

/// <summary>
/// Has no instance members; callers reach each value through the type name, e.g.
/// GameConstant.NETWORK.
/// </summary>
public class GameConstant {
	
	//¨ª¨°2|??service |ˉ ¨°?¨ª¨° ¡é¨¨??¨ª¨° ¡à?¡è ¨°¡ã?¨ª¨° ?¡§?¨°¨ª¨° ?¡§2|?a?¨ª¨° ¨¦2??¡§¨ª¨° c?e?¨ª¨° sqlsttmap seesion¨°1?¨®c?a ?¡êa?¡¤| ¨°¡ã¨ª¨° hero|| ?D¡¤| 
	
	// ¨°¨²?¨®? 
	
	
	/**
     * MyWorld ?D¡Â¡Á¡¤3?
     */
	public const string NETWORK  ="NetWork";
	/**
	 * smartFox¨¢3??¨°??¨°?¨ª¨°¨°¡ã??Da¡Á¡¤3?
	 */
	public const string GAMEZONE = "WildCowboy";
	/**
	 * ?¡§???¡ê¨®????Da¡Á¡¤3?
	 */
	public const string CMD = "cmd";
	/**
	 * ·¢?????-¨°??Da¡Á¡¤3?
	 */
	public const string PARAMS = "params";
	/**
     * ?a3¨¢?¡Â¨°¡ã3?-¨°???¡Â¨®|?
     */
	public const string REGISTER = "register";		
	/**
     * ?a3¨¢?¡Â¨°¡ã3?-¨°??¡À¨º1??|?
     */
	public const string REGISTER_RESULT = "result";	
	/**
     * ?a3¨¢?¡Â¨°¡ã3?-              ?§ã?¨°?¨°?|?
     */
    public const string USERNAME = "username";	
    /**
     * ?a3¨¢?¡Â¨°¡ã3?-¨°¡ã?¡À?
     */
	public const string PASSWORD = "password";	
	/**
     * ?a3¨¢?¡Â¨°¡ã3?-?D????¡ì
     */
	public const string EMAIL = "email";			
	/**
     * ?a3¨¢?¡Â¨°¡ã3?-?¨º???¨¨¡ã? 
     */
	public const string REQUEST_USER_NICK = "nick";	
	/**
     * ¨°¡ã¡Æ???¨°?-?ê?¡Â¡¤?¡Â?Êü¡á?
     */
	public const string REQUEST_WILDCOWBOY_FIGHTDATA = "fightData";	
	/**
     * ?ê?¡Â¡¤?¡Â?Êü¡á?¨°?£¤?
     */
	public const string FIGHT_ARRAYDATA = "arrayData";	
	/**
     * ¨°¡ã¡Æ???¨°?-?¨°¡ã¨ª¨°?D¡Â¡Â?
     */
	public const string ONLINE_USERNAME = "name";	
	/**
     * ¨°¡ã¡Æ???¨°?-?¨°¡ã¨ª¨° o
     */
	public const string ONLINE_USERID = "id";
	/**
     * ¨°¡ã¡Æ???¨°?-¨°¡ã¨ª¨°?¡ê¨®?
     */
	public const string ATTACKERID = "attackerId";	
	/**
     * ¨°¡ã¡Æ???¨°?-¨°¡ã¨ª¨°o
     */
	public const string BEACTORID = "beActorId";	
	/**
     * ¨°¡ã¡Æ???¨°?-?a¡Â?
     */
	public const string BAOJI = "baoji";		
	/**
     * ¨°¡ã¡Æ???¨°?-¨°¡ã¨ª¨°??¨ª¡â¡Á
     */
	public const string HURT = "hurt";	
	/**
	 * ¨°?¨ª??Da¡Á¡¤3?-id
	 */
	public const string CMD_T_ID = "id";
	/**
	 * ¨°?¨ª??Da¡Á¡¤3?-type
	 */
	public const string CMD_T_TYPE = "type";
	/**
	 * ¨°?¨ª??Da¡Á¡¤3?-name
	 */
	public const string CMD_T_NAMR = "name";
	
	/**
	 * 4?¨ª?¨°?? ¨¤
	 */
	public const int MAX_BUILDINGS = 8;
	/**
	 * ???3????¡ã?
	 */
	public const int MONEY_GOLD=0;	//3¡ã?
	/**
	 * ??¨°???¡ã?
	 */
	public const int MONEY_SILVER = 1;	//?¨´?
	/**
	 * ???3???¨´¨º¨¤
	 */
	public const string MONEY_TYPE = "moneyType";
	/**
	 * ?¨ªc¡ä??¨°???¨´¨º¨¤
	 */
	public const string CONSTRUCTION_TYPE = "constructionType";
	/**
	 * ?¨¹¡ê?¨°¡ã3?¨¤?
	 */
	public const string CMD_USER_NAME =		"username";
	/**
	 * ?¨¹¡ê?¨°¡ã3?¨°¡ã¨ª¨°?¨¤¡Â¨²
	 */
	public const string CMD_USER_USERNAME =  "name";
	/**
	 * ?¨¹¡ê?¨°¡ã3?¨°¡ã?¡À?
	 */
	public const string CMD_USER_PASSWORD =  "pword";
	/**
	 * ?¨¹¡ê?¨°¡ã3?¨°¡ã¨ª?ID
	 */
	public const string CMD_USER_ID = 		"uId";
	/**
	 * ?¨¹¡ê?¨°¡ã3?¨°¡ã¨ªin ?¡ã¡ì¨´¡ì?¨¬?¡§
	 */
	public const string CMD_HERO_ID = 		"heroId";
	/**
	 * !!! ?¨¹¡ê?¨°¡ã3?¨°¡ã¨ª¨°?¡ä¨¬¡¥¨©??¡§
	 */
	public const string CMD_USER_FOLDER = 	"folder";
	/**
	 * !!! ?¨¹¡ê?¨°¡ã3?¨°¡ã¨ª¨°?¡ä¨¬¡¥¨©? ?¨¹¡ê?
	 */
	public const string CMD_USER_LEVEL = 	"level";

	/**
	 * ?¨¹¡ê?ID12¨®D?Dy4D
	 */
	public const string CMD_USER_HERO_DATA = "user_hero_data";
	 
	/******************************** service?D¡Â¡¤3? ***************************************/
	
	/**
     * ¨°¡ã¨ª¨°???Da¡Á¡¤3?
     */
	public const string CMD_USER_DATA = "user_data";
	/**
	 * ¨°1?¨®c?¨ª?e¡ä?Da¡Á¡¤3?
	 */
	public const string CMD_HERO_DATA = "hero_data";	
	
	/**
	 * ¨°¡ã¡Æ?üeD¡Â¡ê?¨°¡ã¨ª?¨°¡À?|
	 */
	public const string CMD_BASE_HERO_DATA = "base_hero_data"; 
	
	/**
	 * ¨°¡ã¡Æ?üeD¡Â¡ê?¨°1?¡ä?¡ã¨ªo¨°?¡À?|
	 */
	public const string CMD_USER_SKILL_DATA = "user_skill_data"; 

	/**
     * ??¡ä¡¤?a?¨°¡ã3?-¨°¡ã¨ª¨°?1?¨°?
     */
	public const string CMD_EXPERIENCE = "experience";	
	
	/**
	 * ¨°¡ã¨ª?3|¨¨¡Â¨®?¨²?¨¤ 
	 */
	public const string CMD_LEVEL_EXPERIENCE = "level_experience";
	/**
     * ??¡ä¡¤?a?¨°¡ã3?-?¨²?¡â¨¤¨´?1?¨°?
     */
	public const string CMD_EXERCISE_INFO = "exercise";	
	/**
     * ??¡ä¡¤?a?¨°¡ã3?-?¨²?¡â¨¤¨´?¨°¡ã?
     */
	public const string CMD_EXERCISE_TYPE = "exerciseType";	
	/**
     * ??¡ä¡¤?a?¨°¡ã3?-?¨²?¡â¨¤¨´?¡¤¨º?¨°?
     */
	public const string CMD_EXPERISE_TIME = "exerciseTime";	
	/**
     * ´ú?¨°?.?¨´¨º¨¤??
     */
	public const string CMD_MONEY_TYPE = "moneyType";	
	
	/**
     * ´ú?¨°?.?¨´¨º¨¤???|
     */
	public const string CMD_RESULT = "result";	
	/**
     * ´ú?¨°?.?¨´¨º¨¤??|?
     */
	public const string CMD_HIRE_HERO = "hire";
	/** 
     * ¨°1?¡ä?o¡¤??|
     */
	public const string CMD_HERO_LIMIT = "heroLimit";				
	/** 
     * ¨°¡ã¡Æ?ü|??|
     */
	public const string CMD_TIMES = "times";						
	/** 
     * ??¡ä¡¤?a?¨°¡ã3?-?¨´¨º??
     */
	public const string CMD_MONEY = "money";						
	/** 
     * ?¨´??a?¨°¡ã3?-¡ä¨º?¨¦¨º???
     */
	public const string CMD_SPEND_MONEY = "spendMoney";				
	/** 
     * ???|?¨°¡ã3?-¨¦ì??¨°??a¨°¡ã¨ª
     */
	public const string CMD_ENEMY_ID = "enemyId";					
	/** 
     * ???|?¨°¡ã3?-¨¦¨¨?¦Ì?¨°
     */
	public const string CMD_PAGE = "page";							
	/**
     * DY?¨²3|dY¡¤¡¥1|2¨²
     */
	public const string CMD_FIGHT_DATA = "data";					
	/**
     * ?¨°¡ã¡Æ??¨°?-¨¨¨°¨®?¨°?
     */
	public const string CMD_FIGTH_RESULT = "fightResult";			
	
	/**
     * ¡Á?¨®?¨°?-?¡§¡Á?e??¡é?1?
     */
	public const string CMD_ENEMY_COMBAT = "enemyCombat";			
	/**
     * ¡Á?¨®?¨°?-¨¦ì??¡§¡Á?e??¡é?1?
     */
	public const string CMD_PLAYER_COMBAT = "playerCombat";			
	/**
     * ID
     */
	public const string CMD_ID = "id";								
	/**
     * ¨¤??¨¹D¡Â¡Â?
     */
	public const string CMD_SKILL = "skill";			
	/**
     * ?¡§¡Á?e??¡é¡¤¨º?¨º?¨°?¨°?|
     */
	public const string CMD_ENEMY_DATA = "enemyData";				
	/** 
     * ¨°¡ã¡Æ?ü|¨º?¨¦¨º??¨°??ê?2? 
     */
	public const string CMD_NEW_PLAYER = "newPlayer";				
	/** 
     *  ¨¦ì??¨°¡ã¨ª¨°¨º¨®?D?¨¢3¡ä£¤?¨®?
     */
	public const string CMD_PLAYER_CONSTRUCTON = "playerConstruction";	
	
	/** 
     *  ?¨ªc¡ä??¨°¡ã¨ª¨°1|a¨º¡§?¨°?
     */
	public const string CMD_CONSTRUCTION_DATA = "constructionData";	
	
	/** 
     *  ?a3¨¦¨®?¨°?
     */
	public const string CMD_TRANSFER_DATA = "transferData";
	
	/** 
     *  ¨°?¡©?a¨®?¨°?
     */
	public const string CMD_BAMBOO_PRODUCT = "bambooProduct";	
	/** 
     *  ¨°??¨¤a¨®?¨°?
     */													
	public const string CMD_WOOD_PRODUCT = "woodProduct";			
	/** 
     *  ?¨ª?a¨®?¨°?
     */
	public const string CMD_JADE_PRODUCT = "jadeProduct";			
	/** 
     *  ¨¨??¨°?|©"
     */
	public const string CMD_PRODUCTS = "products";					
	/** 
     *  ¨°?-¨¨?? ¨´D¡À¡é¨¨?a¨®?¨°?
     */
	public const string CMD_PRODUCTS_ALL = "productsAll";			
	/** 
     *  12¨®D?t??¨°???¡ì?e?¨¢
     */
	public const string CMD_REPLACE_SKILLS_DATA = "replaceSkillsData";			
	
	/** 
     *  ?ê???¨°¡ã3?¨°?
     */
	public const string CMD_BASE_CONSTRUCTION = "baseConstruction";
	
	/** 
     *  ¨°¡ã¡Æ?ü¨¤¡¤?¨°?
     */
	public const string CMD_ACTOR_ANI_ARRAY = "actorAniArray";
	
	/** 
     *  ?ê?¡Â?¨¦?¡¤?¨°?
     */
	public const string CMD_AUDIENCE_ANI_ARRAY = "audienceAniArray";
	
	/** 
     *  ½±??
     */
	public const string CMD_REWARD = "reward";
	
	/** 
     *  ¨²?¡ã¨®D¡ÀÆa¡í?
     */
	public const string CMD_TOTAL_HP = "totalHp";			
	/** 
     *  ¨²?¡ã¡Á?¨®??¨¹D1
     */
	public const string CMD_TOTAL_HURT = "totalHurt";				
	/** 
     *  1?¨¹D¨º?¨®a¡¤?
     */
	public const string CMD_LEVEL_GRADE = "levelGrade";				
	/** 
     *  1?¨°??¨¤D¨¢?ü?¡À¡À?
     */
	public const string CMD_HERO_COUNT = "heroCount";				
	/** 
     *  ¦Ì?¨°1?¡ä?o¡¤??
     */
	public const string CMD_MAX_HERO = "maxHero";					
	
	/** 
     *  ?1?¨°?¡Â¨µ¨º?¨º?¨°?
     */
	public const string CMD_CURRENT_HERO_TEAM_DATA = "heroTeamData";
	/** 
     *  1?¨°?¨º¨¤???
     */
	public const string CMD_TEAM_INDEX = "teamIndex";
	/** 
     *  ¡Á?¨®?¨°¡ã¡ä?¨®?
     */
	public const string CMD_PLAYER_ANI_ARRAY = "playerAniArray";
	/** 
     *  ?1?¨°?¡Â¨µ¨°¡ã¡ä?¨®?
     */
	public const string CMD_ENEMY_ANI_ARRAY = "enemyAniArray";
	
	/** 
     *  ?¨°¡ã¨²¡Á?¨®??¨¹D1
     */
	public const string CMD_PLAYER_TOTAL_HURT = "playerTotalHurt";	
	/** 
     *  ¨°¡ã¡Æ?¨¹¡ã¡Á?¨®??¨¹D1
     */
	public const string CMD_ENEMY_TOTAL_HURT = "enemyTotalHurt";	
	
	/**
     *  ?1¨²?¡¥¨¨?¡ä?¨¹3¨¦o¨¨¡¤a￠?ü|a￠?¨º?¨º?
     */
	public const string CMD_GOLD_EXPERIENCE = "goldExperience";
	
	/** 
     *  ¡Á?¨®?¨°¡ã¨ª¨°Õ?o?
     */
	public const string CMD_FIGHT_UNAME = "fightUname";
	
	/** 
     *  ?ê?¡Â¨°?3a¨¢a¨¨¡Á?¨®??¨´2¨²
     */
	public const string CMD_VIEW_INFORMATION = "viewInformation";
	
	/** 
     *  ?¨¨?¨®?¡Â¨µ¨º?¨º?¨°?
     */
	public const string CMD_RANDOM_RESULT_DATA = "randomResultData";
	/** 
     *  ??¨ª??¡Â¨µ¨º?¨º?¨°?
     */
	public const string CMD_HARMONIOUS_RESULT_DATA = "harmoniousResultData";
	
	/* -------------------------?2¨¨?a¨®Dd¨¨¨°?? ------------------------- */
	
	/** 
     *  ¨¨??
     */
	public const string REQUEST_RANDOM = "random";
	/** 
     *  ??ª??
     */
	public const string REQUEST_HARMONIOUS = "harmonious";
	/** 
     *  ?¨°?¨²ºo¨´¨²
     */
	public const string REQUEST_NAMEROLE = "namerole";
	
	/** 
     *  ¨²?¨°?¨°?
     */
	public const string REQUEST_EQYIPMENT_DATA = "eqyipmentData";
	/** 
     *  12¨®D??¨°?
     */
	public const string REQUEST_WEAR_EQYIPMENT = "eqyipmentWearData";
	/** 
     *  ???¨°?
     */
	public const string REQUEST_EQYIPMENT_LEVEL = "eqyipmentlevelData";
	
	
	/// <summary>
	/// Shares the value "time" with COLUMN_TIME, so both name the same entry when used in one
	/// object.
	/// </summary>
	public const string CMD_ONLINE_TIME = "time";							//?¨°?¨ª?¡ä¨²¡è??¨°?? ??¨°¡ã?¨²¨¦¡Á??D¡Â3?¨²¨º?¡¤¨®?¦Ì?
	
	/// <summary>
	/// Same value as REQUEST_SHOP, so a command and a request built from either are the same
	/// string.
	/// </summary>
	public const string CMD_SHOP = "shop";									//?¨°¡ä??¨°?
	/// <summary>
	/// Same value as REQUEST_RECHARGE.
	/// </summary>
	public const string CMD_RECHARGE = "recharge";						//3¡ä?¨¨¨°?
	/// <summary>
	/// The two billing reply keys, "hRet" and "code", are used by no other constant here.
	/// </summary>
	public const string CMD_BILLING_HRET = "hRet";							//¡ê¨¨¨´?¨¬¡é?¨²¨°?-?Da¡Á¡¤3?-¡ä¨°¡ê¨®¨®a¡ä??
	public const string CMD_BILLING_CODE = "code";							//¡ê¨¨¨´?¨¬¡é?¨²¨°?-?Da¡Á¡¤3?-3¡ä?¨¨?¡ì¡Á?
	
	
	/* -------------------------??bd ------------------------- */
	
	public const int CAMP_ONE = 1;			//??a¨¬?ü¨ª¡¤¨®1 
	/// <summary>
	/// The two sides are numbered 1 and 2, so 0 is not a side value.
	/// </summary>
	public const int CAMP_TWO = 2;			//?2-a¨¬?ü¨ª¡¤¨®1 
	/// <summary>
	/// Equal to CAMP_ONE as a number; the int groups in this class overlap, so which group a value
	/// belongs to must come from where it is used.
	/// </summary>
	public const int HERO_MAIN = 1;			//¡ä¨°??¨¨??a¨¬?ü¨ª?¡§
	
	/// <summary>
	/// Column key "show"; no other constant here uses this value.
	/// </summary>
	public const string COLUMN_SHOW = "show";					//??¨® ¨°?¨¢1¡¤
	/// <summary>
	/// The column for the main hero is "mainHero", while HERO_MAIN is the int 1.
	/// </summary>
	public const string COLUMN_HERO_MAIN = "mainHero";			//¡ä¨°??¨¨??a¨¬?ü¨ª?¡§
	
	/// <summary>
	/// Same value as CMD_FIGHTINFO_CAMP.
	/// </summary>
	public const string COLUMN_CAMP = "camp";						//???D
	/// <summary>
	/// The user's name has three separate keys: this column "uName", CMD_USER_NAME "username" and
	/// CMD_USER_USERNAME "name".
	/// </summary>
	public const string COLUMN_USER_NAME = "uName";					//¨°¡ã¡Æ??¨¹¡ê?¨°¡ã3?
	/// <summary>
	/// Same as PASSWORD, but CMD_USER_PASSWORD is "pword", so the column and that command key
	/// differ.
	/// </summary>
	public const string COLUMN_USER_PASSWORD= "password";			//¨°¡ã¡Æ??¨°¡ã?¡À?
	/// <summary>
	/// Same value as CMD_USER_ID, "uId".
	/// </summary>
	public const string COLUMN_USER_ID = "uId";						//¨°¡ã¡Æ??id
	/// <summary>
	/// Same value as CMD_HERO_ID, "heroId".
	/// </summary>
	public const string COLUMN_HERO_ID = "heroId";					//¨°¡ã¡Æ??¨°1?¡ä?o¨°¡ã¨ªin ?¡ã¡ì¨¬?¡§
	/// <summary>
	/// "folder" and "level" match CMD_USER_FOLDER and CMD_USER_LEVEL, so column and command keys
	/// are the same strings.
	/// </summary>
	public const string COLUMN_FOLDER = "folder";					//¡ä¨¬¡¥¨©??¡§
	public const string COLUMN_LEVEL = "level";						//¡ä¨¬¡¥¨©? ?¨¹¡ê?
	/// <summary>
	/// "uLevel" is distinct from COLUMN_LEVEL "level" and from COLUMN_HERO_LEVEL "currentLevel".
	/// </summary>
	public const string COLUMN_CURRENT_LEVEL = "uLevel";			//?¨´2?¡ä¨¬¡¥¨©?
	/// <summary>
	/// The value is upper case, "RMB", and matches only that spelling.
	/// </summary>
	public const string COLUMN_RMB = "RMB";							//3¡ä?¨¨
	/// <summary>
	/// MONEY_GOLD 0 and MONEY_SILVER 1 are the codes for these two currencies, while these are
	/// their column names.
	/// </summary>
	public const string COLUMN_GOLD = "gold";						//3¡ä??¨°¡ã3?
	public const string COLUMN_SILVER = "silver";					//?¨´??¨°¡ã3?
	/// <summary>
	/// COLUMN_HERO_HIRE_MONEY has the same "hireMoney" value as this column.
	/// </summary>
	public const string COLUMN_HIRE_MONEY_TYPE = "hireMoneyType";	//?¡§|?¨°1?¡ä?o?¨´¨º¨¤
	public const string COLUMN_HIRE_MONEY = "hireMoney";			//?¡§|?¨°1?¡ä?o?¨´¡À¡é
	/// <summary>
	/// Same value as COLUMN_VALUE, "value".
	/// </summary>
	public const string COLUMN_OFFICER_VALUE = "value";				//¨°1?¡ì¡ä3?o¡¤??
	/// <summary>
	/// Six reward columns follow one pattern: victory or failure, combined with Gold, Silver or
	/// Experience, e.g. "failureSilver".
	/// </summary>
	public const string COLUMN_VICTORY_GOLD = "victoryGold";		//???¨¨¨°¨®¨°??¨¢¡À¨°¡ã¡Á¡¥¨¦
	public const string COLUMN_VICTORY_SILVER = "victorySilver";	//???¨¨¨°¨®¨³3¡ä2?¨°??¨¢¡À¨°¡ã¡Á¡¥¨¦
	public const string COLUMN_FAILURE_GOLD = "failureGold";		//????¨°¨®¨°??¨¢¡À¨°¡ã¡Á¡¥¨¦
	public const string COLUMN_FAILURE_SILVER = "failureSilver";	//????¨°¨®¨³3¡ä2?¨°??¨¢¡À¨°¡ã¡Á¡¥¨¦
	public const string COLUMN_VICTORY_EXPERIENCE ="victoryExperience";//???¨¨¨°¨®¨°???1?¡Á
	public const string COLUMN_FAILURE_EXPERIENCE = "failureExperience";//????¨°¨®¨°???1?¡Á
	
	/// <summary>
	/// Name and animation columns for a hero.
	/// </summary>
	public const string COLUMN_HERO_NAME = "heroName";				//¡ä¨°??¨¨??1?¨°?¡Â¨²
	public const string COLUMN_HERO_ANIMATION = "heroAnimation";	//¡ä¨°??¨¨¨¤¡¤?
	
	/// <summary>
	/// Four base attributes; each has a matching potential column below, formed by adding
	/// "Potential", e.g. "agilityPotential".
	/// </summary>
	public const string COLUMN_HERO_STRENGTH = "strength";				//¡ä¨°??¨¨?¨²¡À¡é¨º?
	public const string COLUMN_HERO_INTELLECT = "intellect";			//¡ä¨°??¨¨??ü?¡è
	public const string COLUMN_HERO_AGILITY = "agility";				//¡ä¨°??¨¨???¨¤?¡Â
	public const string COLUMN_HERO_VISION = "vision";					//¡ä¨°??¨¨2?¨ª¡ê
	
	/// <summary>
	/// The potential keys pair one to one with the four attribute keys above.
	/// </summary>
	public const string COLUMN_HERO_STRENGTH_POTENTIAL = "strengthPotential";	//¡ä¨°??¨¨?¨²¡À¡é¨º?¨¢¨°?
	public const string COLUMN_HERO_INTELLECT_POTENTIAL = "intellectPotential";	//¡ä¨°??¨¨??ü?¡è¨¢¨°?
	public const string COLUMN_HERO_AGILITY_POTENTIAL = "agilityPotential";		//¡ä¨°??¨¨???¨¤?¡Â¨¢¨°?
	public const string COLUMN_HERO_VISION_POTENTIAL = "visionPotential";		//¡ä¨°??¨¨2?¨ª¡ê¨¢¨°?
	
	/// <summary>
	/// hp, sp and power each have a companion column formed by adding "Increase", e.g.
	/// "spIncrease".
	/// </summary>
	public const string COLUMN_HERO_HP = "hp";						//¡ä¨°??¨¨a¡í?
	public const string COLUMN_HERO_HP_INCREASE = "hpIncrease";		//¡ä¨°??¨¨a¡í?¨¢¨°?
	public const string COLUMN_HERO_SP = "sp";						//.¡ä¨°??¨¨?¡é¨®|
	public const string COLUMN_HERO_SP_INCREASE = "spIncrease";		//.¡ä¨°??¨¨?¡é¨®|¨¢¨°?
	public const string COLUMN_HERO_POWER = "power";				//¡ä¨°??¨¨?¨²¡À¡é
	public const string COLUMN_HERO_POWER_INCREASE = "powerIncrease";//¡ä¨°??¨¨?¨²¡À¡é¨¢¨°?
	/// <summary>
	/// Two defence columns, "phyDef" and "magicDef".
	/// </summary>
	public const string COLUMN_HERO_PHY_DEF = "phyDef";				//.¡ä¨°??¨¨?¨²¡À¡é/?¡è?¡¤
	public const string COLUMN_HERO_MAGIC_DEF = "magicDef";			//¡ä¨°??¨¨??e?¨¹/?¡è?¡¤
	/// <summary>
	/// Five attack columns: range, velocity, type and a position given as separate X and Y keys.
	/// </summary>
	public const string COLUMN_HERO_ATTACK_RANGE = "attackRange";	//¡ã¦??¡¤¦Ì?
	public const string COLUMN_HERO_ATTACK_VELOCITY = "attackVelocity";	//¨a¨º?¨°?¨¨
	public const string COLUMN_HERO_ATTACK_TYPE = "attackType";		//¡ä??¨ª¿??¨°?
	/// <summary>
	/// The attack position is split into "attackPosX" and "attackPosY".
	/// </summary>
	public const string COLUMN_HERO_ATTACK_POS_X = "attackPosX";	//?¡ì¨¤???¨°?x
	public const string COLUMN_HERO_ATTACK_POS_Y = "attackPosY";	//?¡ì¨¤???¨°?y

	/// <summary>
	/// Shares "hireMoney" with COLUMN_HIRE_MONEY, so both name the same field.
	/// </summary>
	public const string COLUMN_HERO_HIRE_MONEY= "hireMoney"; 		//¡À?¦Ì?¡ä¨°??¨¨?¨¤¹?¡ê?¨¦?
	/// <summary>
	/// The hero's level and experience use "currentLevel" and "currentExperience", not "level" and
	/// "experience".
	/// </summary>
	public const string COLUMN_HERO_LEVEL = "currentLevel";			//1?¡Á¨°¡ã¨ª¨°1?¡ä?o¡¤?
	public const string COLUMN_HERO_EXPERIENCE = "currentExperience";	//1?¨°¡ã¨ª¨°¨¢¨°?

	/// <summary>
	/// Same value as COLUMN_OFFICER_VALUE.
	/// </summary>
	public const string COLUMN_VALUE = "value";
	
	/// <summary>
	/// "id" is also the value of CMD_ID, ONLINE_USERID and CMD_T_ID.
	/// </summary>
	public const string COLUMN_ID = "id";							//id
	
	/// <summary>
	/// Skill ranges come in min/max pairs for power, sp and dynameter, e.g. "minSp" and "maxSp".
	/// </summary>
	public const string COLUMN_SKILL_MIN_POWER = "minPower";		//12¨®D?®²a¡í1?¨¨¡¥?¨£?
	public const string COLUMN_SKILL_MAX_POWER = "maxPower";		//12¨®D?D¡ä1?¨¨¡¥?¨£?
	/// <summary>
	/// "type" is also the value of CMD_T_TYPE.
	/// </summary>
	public const string COLUMN_SKILL_TYPE = "type";					//12¨®D?¨°?
	public const string COLUMN_SKILL_MIN_SP = "minSp";				//12¨®D?®²?¡é¨®|1?¨¨¡¥?¨£?
	public const string COLUMN_SKILL_MAX_SP = "maxSp";				//12¨®D?D¡ä?¡é¨®|1?¨¨¡¥?¨£?
	/// <summary>
	/// Proficiency has only a maximum key; there is no matching min constant.
	/// </summary>
	public const string COLUMN_SKILL_MAX_PROFICIENCY = "maxProficiency";	//12¨®D?|¨ª¨ºo¨²¡ã¦Ì?
	/// <summary>
	/// Round time is a single value, not a pair.
	/// </summary>
	public const string COLUMN_SKILL_ROUND_TIME = "roundTime";		//12¨®D?????¡Â?
	public const string COLUMN_SKILL_MIN_DYNAMETER = "minDynameter";//12¨®D?®????¡è¡Á????
	public const string COLUMN_SKILL_MAX_DYNAMETER = "maxDynameter";//12¨®D?D?????¡è¡Á????
	
	/// <summary>
	/// Name and animation keys for a skill, "skillName" and "skillAnimation".
	/// </summary>
	public const string COLUMN_SKILL_NAME = "skillName";			//12¨®D?¡Â¡Â?
	public const string COLUMN_SKILL_ANIMATION = "skillAnimation";	//12¨®D?¡¤?

	/// <summary>
	/// The three resource columns; the ints BAMBOO 1, WOOD 2 and JADE 3 code the same three
	/// resources.
	/// </summary>
	public const string COLUMN_BAMBOO = "bamboo";					//?¡©?¨°3?
	public const string COLUMN_WOOD = "wood";						//?¨¤¨°3?
	public const string COLUMN_JADE = "jade";						//?¨ª¨°3?
	/// <summary>
	/// The build time key is "buildTime", without "ing".
	/// </summary>
	public const string COLUMN_BUILDING_TIME = "buildTime";			//?ê1¡¤?¨¨
	
	/// <summary>
	/// Five cost columns: the three resources plus gold and silver, each formed by adding "cost" in
	/// front, e.g. "costJade".
	/// </summary>
	public const string COLUMN_COST_BAMBOO = "costBamboo";			//?¡©?¨¢a?1¡¤¨®?
	public const string COLUMN_COST_WOOD = "costWood";				//?¨¤¨¢a?1¡¤¨®?
	public const string COLUMN_COST_JADE = "costJade";				//?¨ª¨¢a?1¡¤¨®?
	public const string COLUMN_COST_GOLD = "costGold";				//3¡ä??¨°¡ã3?¨¢a?1¡¤¨®?
	public const string COLUMN_COST_SILVER = "costSilver";
	/// <summary>
	/// Building id column, "buildingId".
	/// </summary>
	public const string COLUMN_BUILDING_ID = "buildingId";			//?ê?¨°?
	/// <summary>
	/// The key for the building function is the bare word "function".
	/// </summary>
	public const string COLUMN_BUILDING_FUNCTION = "function";		//?ê¨¢a¡ì¨°¡ã?
	/// <summary>
	/// Storage limits per resource, one "max" key for each of bamboo, wood and jade.
	/// </summary>
	public const string COLUMN_MAX_BAMBOO = "maxBamboo";			//?¡©?1?¨®D¨®D?¨¨2?2?¡ì??
	public const string COLUMN_MAX_WOOD = "maxWood";				//?¨¤¨°??¨®D¨®D?¨¨2?2?¡ì??
	public const string COLUMN_MAX_JADE = "maxJade";				//?¨ª¨°??¨®D¨®D?¨¨2?2?¡ì??
	
	/// <summary>
	/// Name and description keys for a building.
	/// </summary>
	public const string COLUMN_BUILDING_NAME = "buildingName";		//?ê?¡Â¡Â?
	public const string COLUMN_DESCRIBE = "describe";				//?ê?¨°?¨´2?1?
	/// <summary>
	/// "productionType" and "production" differ only by the suffix.
	/// </summary>
	public const string COLUMN_PRODUCTION_TYPE = "productionType";	//?ê?¨°??o3?¨°3?¨°?.¡ã¦Ì1|
	public const string COLUMN_PRODUCTION = "production";			//?ê?¨°?.¡ã¦Ì1¡Â?¡ä3?o
	/// <summary>
	/// Buff settings come as a type and a value key.
	/// </summary>
	public const string COLUMN_BUFF_TYPE = "buffType";				//?ê?¨°?.¡ã¦ÌBuf?¨°?
	public const string COLUMN_BUFF_VALUE = "buffValue";			//?ê?¨°?.¡ã¦ÌBuf?¨°?-?¡§?
	/// <summary>
	/// Shares "skill" with CMD_SKILL.
	/// </summary>
	public const string COLUMN_SKILL_NUMBER = "skill";				//12¨®D?¨°???¡Â?
	/// <summary>
	/// Matched letter for letter, so "probabillity" must be written as given here.
	/// </summary>
	public const string COLUMN_PROBABILLITY_NUMBER = "probabillity";//12¨®D?¡ä¨²??¨²
	/// <summary>
	/// The building level key is "buildingLv".
	/// </summary>
	public const string COLUMN_BUILDING_LEVEL = "buildingLv";		//?ê?¨²¡¤?
	
	/// <summary>
	/// Building state key, "buildingState".
	/// </summary>
	public const string COLUMN_BUILDING_STATE = "buildingState";	//?ê?¨¤¡¤?
	
	/// <summary>
	/// Generic "animation" key, separate from the hero and skill animation keys.
	/// </summary>
	public const string COLUMN_ANIMATION = "animation";				//¨°?p
	/// <summary>
	/// The race column is the plain word "race".
	/// </summary>
	public const string COLUMN_HERO_RACE = "race";					//¨¦¨´?¡Â¨°?
	
	/// <summary>
	/// Starts with a capital letter, "Hero", unlike the other column keys.
	/// </summary>
	public const string COLUMN_HERO = "Hero";						//¡ä¨°??¨¨
	
	/// <summary>
	/// Same value as CMD_EXPERIENCE.
	/// </summary>
	public const string COLUMN_EXPERIENCE = "experience";			//1?¨°¡ã
	
	/// <summary>
	/// "time" is shared with CMD_ONLINE_TIME; "datetime" is its own key.
	/// </summary>
	public const string COLUMN_TIME = "time";						//?¨´?¡ä¨°?¨¨
	public const string COLUMN_DATETIME = "datetime";				//?¨®¡À?¨´?¡ä¨°?¨¨		
	
	/// <summary>
	/// Flag column key, "isName".
	/// </summary>
	public const string COLUMN_ISNAME = "isName";					//¨²¡é¨º?¨®μ?¨¤D?¨¬?
	
	/// <summary>
	/// Item and equipment keys; "aniName" is the equipment animation key.
	/// </summary>
	public const string COLUMN_ITEM_ID = "itemId";					//¨°¨º?¡À¨°?
	public const string COLUMN_EQUIPMENT_ANI = "aniName";			//¨²¡é¨º?¨°?p
	/// <summary>
	/// These two values use underscores, "system_equipment" and "system_wear_equipment", unlike
	/// most camel-case keys here.
	/// </summary>
	public const string COLUMN_SYSTEM_EQIPMENT = "system_equipment";//¨²¡é¨º?¨¹¨¤?¡¤¦Ì
	public const string COLUMN_SYSTEM_WEAR = "system_wear_equipment";//¨²¡é¨º?????¨°?
	/// <summary>
	/// Equipment data key, "equipmentData".
	/// </summary>
	public const string COLUMN_EQIPMENT_DATA = "equipmentData";		//¨²¡é¨º?¡Á¦Ì?Y
	
	/// <summary>
	/// All lower case, "cityid".
	/// </summary>
	public const string COLUMN_CITYID = "cityid";					//3?¨¨¡§ID
	
	/* -------------------------¡¤?¨®?¨°?? ----------------------------------*/
	public const string ERROR_BAD_USER_NAME = "error_bad_user_name"; 							//¨°¡ã¡Æ??¨¹¡ê?3¡ä3|¡é?¡§¡§?a?¡ì¡Á?D¡é¡Â?¨¢??¡ì¡Á?
	/// <summary>
	/// Error replies are plain strings, mostly starting with "error_"; a reply matches one only if
	/// every character agrees.
	/// </summary>
	public const string ERROR_SQL_FAILED = "error_sql_failed";	 								//?¨¢4?1|?¨¹?¨´¨º¨¤¡ã¡Á??¡ì¡Á?
	/// <summary>
	/// Separate error strings for gold and for silver.
	/// </summary>
	public const string ERROR_GOLD_INADEQUATE = "error_gold_inadequate";						//3¡ä??¨°¡ã3??¡§¡§
	public const string ERROR_SILVER_INADEQUATE = "error_silver_inadequate";					//?¨´????¡§¡§
	
	/// <summary>
	/// Same string as EXCEPTION_RESOURCE_INADEQUATE, so a reply with this value cannot tell the two
	/// constants apart.
	/// </summary>
	public const string ERROR_RESOURCE_INADEQUATE = "error_resource_inadequate";
	
	/// <summary>
	/// Matched as written, "error_already_hava".
	/// </summary>
	public const string ERROR_ALREADY_HAVA ="error_already_hava";
	
	/// <summary>
	/// Error string for a product that cannot be found.
	/// </summary>
	public const string ERROR_PRODUCT_NOT_FOUND = "error_product_not_found";					//¨°?-¨¨???¡§¡§
	
	/// <summary>
	/// Unlike the other error strings, this value has no "error_" prefix.
	/// </summary>
	public const string ERROR_TIMES_OVER = "time_over";											// |¡ä3?
	
	/*--------------------- Exception ?3¨¢1?a¨®Dd¨¨¨°?? -----------------------*/
	public const string EXCEPTION_RESOURCE_INADEQUATE = "error_resource_inadequate";			//?¨°?1¡¤?3¡ä3?
	/// <summary>
	/// The exception strings share the "error_" prefix with the error replies above.
	/// </summary>
	public const string EXCEPTION_BUILLDING_ALREADY_UPDATE = "error_building_already_update";	//a?¡ì?¡ä¨°?3?
	/// <summary>
	/// These three values describe a hero transfer, an actor count out of range and an actor count
	/// of zero.
	/// </summary>
	public const string EXCEPTION_ALREADY_TRANSFER = "error_hero_already_transfer";
	public const string EXCETPION_ACTORS_OUTOF_BOUNDS = "error_actors_outof_bounds";
	public const string EXCEPTION_ACTORS_EQUALS_ZERO = "error_actors_equals_zero";
	/// <summary>
	/// The last exception string covers a level that is too low.
	/// </summary>
	public const string EXCEPTION_LEVEL_INADEQUATE ="error_level_inadequate";
	
	/*
     * smartFox12¨®D?t?¨¨2?¨¨?¦Ì¡¤?¨¦
     */
	
	/** 
     * c¡¥?¨¹1|??¡Â¨®|¨¦?
     */
	public const string REQUEST_DEMO = "demo";										//demo?¨¹1|??¡Â¨®|¨¦?														
	/** 
	 * ¨°¡ã1?3?¨°¡ã?
	 */
	public const string REQUEST_SHOP = "shop";										//¨°¡ã1?3?¨°¡ã?
	/** 
	 * ??1¨°¨°¡ã?
	 */
	public const string REQUEST_BUY = "buy";										//??1??
	/** 
	 * ¡è3|¨²¨²¨°¡ã?
	 */
	public const string REQUEST_SACRIFICE = "sacrifice";								//¡è3|¨²¨²¨°¡ã?
	/// <summary>
	/// Each such request has a data key formed by adding "Data" to its name, here "sacrifice" and
	/// "sacrificeData".
	/// </summary>
	public const string REQUEST_SACRIFICE_DATA = "sacrificeData";						//¡è3|¨²¨²data
	/** 
	 * ??3|¨¨¨°¡ã?
	 */
	public const string REQUEST_RECHARGE = "recharge";								//??3|¨¨
	/// <summary>
	/// The same naming pair: "recharge" and "rechargeData".
	/// </summary>
	public const string REQUEST_RECHARGE_DATA = "rechargeData";						//??3|¨¨data
	
	
	/** 
	 * ¨°?¨ª??-?¨°1¡Â¨°¡ã?
	 */
	public const string REQUEST_AFFAIRS_NORMAL = "normal";							//¨°?¨ª??-?¨°1¡Â¨°¡ã?
	/// <summary>
	/// The same naming pair: "normal" and "normalData".
	/// </summary>
	public const string REQUEST_AFFAIRS_NORMAL_DATA = "normalData";					//¨°?¨ª??-?¨°1¡Â¨°¡ã?data		
	
	/** 
	 * ¨°?¨ª??-¨ª¡¤2?¨°¡ã?
	 */
	public const string REQUEST_AFFAIRS_FORCE = "force";							//¨°?¨ª??-¨ª¡¤2?¨°¡ã?
	/// <summary>
	/// The same naming pair: "force" and "forceData".
	/// </summary>
	public const string REQUEST_AFFAIRS_FORCE_DATA = "forceData";					//¨°?¨ª??-¨ª¡¤2?¨°¡ã?data
	
	/** 
	 * ¨°?¨ª??-¨¤??¨°¡ã?
	 */
	public const string REQUEST_BRITETRO = "britetro";								//¨°?¨ª??-¨¤??¨°¡ã?
	/// <summary>
	/// The same naming pair: "britetro" and "britetroData".
	/// </summary>
	public const string REQUEST_BRITETRO_DATA = "britetroData";						//¨°?¨ª??-¨¤??¨°¡ã?data	
	
	/** 
	 * ?D¨®?¨°¡ã?
	 */
	public const string REQUEST_RECRUIT = "recruit";								//?D¨®?¨°¡ã?
	/// <summary>
	/// The same naming pair: "recruit" and "recruitData".
	/// </summary>
	public const string REQUEST_RECRUIT_DATA = "recruitData";						//?D¨®?¨°¡ã?data	
	
						//?¡§1?¡é?
	public const string REQUEST_GAME_OVER = "gameOver";
	/** 
     * ?¨º?¡¤¨®|?
     */
	public const string REQUEST_UPGRADE = "upgrade";								//?¨º?¡¤¨®|?

	
	/** 
     * ???1?¨°?¡Â?
     */
	public const string REQUEST_USER_DATA_REQUEST = "user_data_request";			//¨°¡ã¡Æ???¨°??a?1?¨°?¡Â?
	
	/** 
     * 1?¨°??a?¡é¡¤¨º?¨º?¨°?
     */
	public const string REQUEST_ENEMY_DATA = "enemyData";							//1?¨°??a?¡é¡¤¨º?¨º?¨°?
	
	/** 
     * ??¦Ì?¨º?¨¦¨º
     */
	public const string REQUEST_ADDFRIEND = "addfriend";							//??¦Ì?¨º?¨¦¨º
	/** 
     * ?¨º3y
     */
	public const string REQUEST_DELFRIEND = "delfriend";							//?¨º3y
	/** 
     * ?¨¹?¨¨1|
     */
	public const string REQUEST_SAVEMESSAGE = "saveMessage";						//?¨¹?¨¨1|
	/** 
     *  ?¨¨??1|??3|a¨®
     */
	public const string REQUEST_MESSAGELIST = "messageList";						//?¨¨??1|??3|a¨®
	/** 
     * ?¡ä3y1
     */
	public const string REQUEST_DELETEMESSAGE = "deleteMessage";					//?¡ä3y1
	/** 
     * ´ïu?¡¥D¡¤¦Ì
     */
	public const string REQUEST_HIRE = "HIRE";										//´ïu?¡¥D¡¤¦Ì
	/** 
     * ¨°¡ã?¨¨1|
     */
	public const string REQUEST_SAVESYSTEMMES = "saveSystemMes";					//¨°¡ã?¨¨1|
	/** 
     * 3|a¨®¨°¡ã?¨¨
     */
	public const string REQUEST_SYSTEMMESLIST = "systemMesList";					//3|a¨®¨°¡ã?¨¨
		
	/** 
     * 3|a¨®¦Ì?¨¦¨º
     */
	public const string REQUEST_FRIENDSLIST = "friendsList";						//3|a¨®¦Ì?¨¦¨º
	/** 
     * ?μ?-?¡Â¨®¨°¡ã¡Æ?ü
     */
	public const string REQUEST_RANDOMPLAYER = "randomPlayer";						//?μ?-?¡Â¨®¨°¡ã¡Æ?ü	
	/** 
     * ???¡§1?¡ã?
     */
	public const string REQUEST_HIRE_HERO = "hire";		
		
	/** 
     * ?ý??¡Ì¨°¡ã3?
     */
	public const string REQUEST_USER_FL = "uFL";									//?ý??¡Ì¨°¡ã3?
	
	/** 
     *  ?¡§¡Á?e??¡éDy?¨°¡ã?
     */
	public const string REQUEST_OFFICER_EXERCISE = "exercise";						//?¡§¡Á?e??¡éDy?¨°¡ã?
	/** 
     *  ?¡§¡Á?e??¡éDy?¨°¡ã?   ??¨²¡¤?¨°?¨²1?¨°?¡Â?
     */
	public const string REQUEST_OFFICER_EXERCISE_DATA = "exerciseData";				//?¡§¡Á?e??¡éDy?¨°¡ã?
	
	/** 
     *  3?¨¨¡§¨°¡ã?
     */
	public const string REQUEST_CITY = "city";										//3?¨¨¡§data¨°¡ã?
	/** 
     *  3?¨¨¡§¨°¡ã?      ??¨²¡¤?¨°?¨²1?¨°?¡Â?
     */
	public const string REQUEST_CITY_DATA = "cityData";								//3?¨¨¡§¨°¡ã?
	
	/** 
     *  ?¡§¡Á?e??¡é¨°¡ã?   ??¨²¡¤?¨°?¨²1?¨°?¡Â?
     */
	public const string REQUEST_FIGHT_DATA = "fightData";							//?¡§¡Á?e??¡é¨°¡ã?
	/** 
     *  o?3?????¨°¡ã¡Æ?¨°¡ã?
     */
	public const string REQUEST_FIGHT = "fight";									//?¡§¡Á?e??¡é¨°¡ã?
	/** 
     *  ???¨°¡ã?
     */
	public const string REQUEST_ONLINE_FIGHT = "fight";								//?¡§¡Á?e??¡é¨°¡ã?
	/** 
     *  ¨°¡ã¡Æ???¨°¡ã?
     */
	public const string REQUEST_ACCOUNT_DATA = "accountData";						//REQUEST_USER_DATA_REQUEST ¨°¡ã¡Æ???¨°??a?1?¨°?¡Â? ¨¢|?¨µ ????¨°¡ã¡Æ???¨°¡ã?1?¨°?¡Â?
	/** 
     *  ?¨¹¡ê?-¨°¡ã¨ª¨°???¨°¡ã?   ??¨²¡¤?¨°?¨²1?¨°?¡Â?
     */
	public const string REQUEST_ACCOUNT = "account";								//?¨¹¡ê?-¨°¡ã¨ª¨°???¨°¡ã?   ??¨²¡¤?¨°?¨²1?¨°?¡Â?
	
	/** 
     *  ????¨º?¡ä¨²¡è¨°¡ã?
     */
	public const string REQUEST_ONLINE_DATA = "onlineData";							//¨°¡ã¡Æ???¨°??a?1?¨°?¡Â? ¨¢|?¨µ ????¨°¡ã¡Æ???¨°¡ã?1?¨°?¡Â?
	/** 
     *  ????¨º?¡ä¨²¡è????¨°¡ã?
     */
	public const string REQUEST_ONLINE = "online";
	
	
	/** 
     *  ?ê?¨°?¨°¡ã?
     */
	public const string REQUEST_BUILD_CONSTRUCTION = "buildConstruction";			//?ê?¨°?¨°¡ã?
	
	/** 
     * (¨²¨¼?¨¨)´ú?ú?¨°¡ã¨ª¨°1|a¨º¡§?¨°?
     */
	public const string REQUEST_BUILD_CONSTRUCTION_INFO = "buildConstructionInfo";	//(¨²¨¼?¨¨)´ú?ú?¨°¡ã¨ª¨°1|a¨º¡§?¨°?
	
	/** 
     * (¨²¨¼?¨¨)´ú?ú?¨°¡ã¨ª¨°1|a¨º¡§?¨°?
     */
	public const string REQUEST_CONSTRUCTION_DATA = "constructionData";				//´ú?ú?¨°¡ã¨ª¨°1|a¨º¡§?¨°?
		
	/** 
     * ???¨º1|a¨º¡§?¨°¡ã?
     */
	public const string REQUEST_CONSTRUCTION_UPDATE = "constructionUpdate";			//???¨º1|a¨º¡§?¨°¡ã?
	
	/** 
     * a?1?¨°1|a¨º¡§?¨°¡ã?
     */
	public const string REQUEST_CONSTRUCTION_TRANSFER = "transfer";					//a?1?¨°1|a¨º¡§?¨°¡ã?
	
	/** 
     * 12¨®D?3?¨®?¨°¡ã?
     */
	public const string REQUEST_HARVEST_RESOURCE = "harvestResource";				//12¨®D?3?¨®?¨°¡ã?
	/** 
     * ?¡ä3y¨°1?¡ä?o¡ä¨°??¨¨¨°¡ã?
     */
	public const string REQUEST_DELETE_HERO_REQUEST = "deleteHeroRequest";
	/** 
     * ?¡ä3y¡ä¨°??¨¨¦Ì?Y
     */
	public const string COLUMN_DELETE_HERO = "deleteHero";
	/** 
     * 12¨®D???? 
     */
	public const string REQUEST_REPLACE_SKILLS = "replaceSkills";				//¡ã¡¤?¡ê?¨º1??¨¨¡¥?¨£?¡ê?1?¨°?¨²¡ä?¨°¡ã¡Æ?ü?¨®??
	
	/**
	 * 12¨®D?t??¨°¡ã?-?¡§
	 */
	public const string REQUEST_REPLACE_SKILLS_DATA =	"replaceSkillsData";	//¡ã¡¤?¡ê?¨º1??¨¨¡¥?¨£?¡ê?1?¨°?¨²¡ä?¨°¡ã¡Æ?ü?¨®??
	
	/** 
     * ?1?¨°?¡Â¨µ¨°¡ã?
     */
	public const string REQUEST_HERO_TEAM_DATA = "heroTeamData";					//?1?¨°?¡Â¨µ¨°¡ã?
	
	/** 
	 * ?¨¹?¨¢¨°¡ã?- ?¨¹?¨¢¡ä¨°???¨µ
	 */
	public const string REQUEST_HERO_TEAM = "heroTeam";								//?¨¹?¨¢¨°¡ã?- ?¨¹?¨¢¡ä¨°???¨µ
	
	/** 
     * 1?¨°?D?D?ü¨°?
     */
	public const string REQUEST_HERO_DROP_OUT = "heroDropOut";						//1?¨°?D?D?ü¨°?
	
	/** 
     * ¨°¡ã?úê???
     */
	public const string REQUEST_ONLINE_USER = "onlineUser";							//?¨º?¨¦1|?¨¦¡Á?
	
	/** 
     * ¨°¡Á1¡Á?3?¡Â¨®?
     */
	public const string REQUEST_BILLING_BUY_SPREE = "reqBuyS";						//¨°¡Á1¡Á?3?¡Â¨®?-?¨°¡ä??¨º?¡ä¨º¡Á?
	/** 
     * ¨°?¨ªo?3?¡Â¨®?
     */
	public const string REQUEST_BILLING_BUY_HERO = "reqBuyH";						//¨°¡Á1¡Á?3?¡Â¨®?-¨°?¨ªo?
	/** 
     * ¡ê¨¨¨´?==¨°???¡ê¡À¡ê?3¡ä3|¡é
     */
	public const string REQUEST_BILLING = "reqB";									//¡ê¨¨¨´?
	
	
	/* -------------------------¨¤??¡¤¡ò?D¡Â¡Â?? ----------------------------------*/
	
	/** 
	 * ¨°¡ã¡Æ???¡ã¨°??D¡Â¨¬??
	 */
	public const string ROOM_NAME = "NameR";				//¨°¡ã¡Æ???¡ã¨°??D¡Â¨¬??
	/** 
	 * ?ü??¨°?¨°¡ã3?¨¬??
	 */
	public const string ROOM_REGISTER = "RegisterR";		//?ü??¨°?¨°¡ã3?¨¬??
	/** 
	 * ?G¨¦¡Â?D¡Â¡Â??
	 */
	public const string ROOM_SCENE = "SceneR";				//?G¨¦¡Â?D¡Â¡Â??
	/** 
	 * ¨¤??¨¤?3¡é12¨®D?¨¤??
	 */
	public const string ROOM_BRITETRO = "BritetroR";			//¨¤??¨¤?3¡é12¨®D?¨¤??
	/** 
	 * ?¨²?¡â¨¤¨´12¨®D?¨¤??
	 */
	public const string ROOM_EXERCISER = "ExerciseR";	//?¨²?¡â¨¤¨´12¨®D?¨¤??

	/// <summary>
	/// Held as a string, so it is compared and passed as text, not as a number.
	/// </summary>
	public const string BILLING_NUMBER = "100000000"; //3?¨¨¡§¨°¨¬¨ª¨°?¨¬
	
		
	/* -------------------------¨°?¨ª?-¨°¡ã#¨°?é± ------------------------- */
	
	public const int BUILDING_NORMAL = 0;					//?a??3¡§?¨°1¡Â?ü
	/// <summary>
	/// Two state codes, 0 for BUILDING_NORMAL and 1 for BUILDING_BUILD.
	/// </summary>
	public const int BUILDING_BUILD = 1;					//¡ä¨°?a??3¡§?¨°1¡Â?ü
	
	//?¨°?¨°???¨´¨º¨¤
	public const int BAMBOO = 1;							//?¡©?
	/// <summary>
	/// Resource codes start at 1, unlike MONEY_GOLD and MONEY_SILVER, which start at 0.
	/// </summary>
	public const int WOOD = 2;								//?¨¤¨°?
	public const int JADE = 3;								//?¨ª¨°?
	
	//3¨¢1?¨°?¨°???¨´¨º¨¤
	public const int RECOVER_HP = 1;						//?¨°?¨¹¡ã¡Á¨³¡è3??
	/// <summary>
	/// Effect codes run 1 to 4: HP, SP, attack power and magic power.
	/// </summary>
	public const int RECOVER_SP = 2;						//?¡é?¨°a¡ì???¨°¨¬¨º?
	public const int ATTACK_POWER_INCREASE = 3;				//3¡¤D12¨®D?¡è3??e???¨²¡À¡é
	public const int MAGIC_POWER_INCREASE = 4;				//3¡¤D12¨®D?¡è3???a?e???¨°e?¨¹
	
	//?ê??¨®D¨°¡ã?
	public const int WATEHOUSE = 1;							//¨¨¡¥oa?¨´?¨¤?
	/// <summary>
	/// Building ids run 1 to 8 with no gaps; MAX_BUILDINGS is also 8.
	/// </summary>
	public const int BAMBOO_FOREST = 2;						//?¡©???a?p¨´?¨¤?
	public const int WOODS = 3;								//?¨¤¨°???a?p¨´?¨¤?
	public const int HOSPITAL = 4;							//?®D?
	/// <summary>
	/// Ids 5 to 8 continue the same sequence.
	/// </summary>
	public const int HERO_STATUE = 5;						//¨¨¨°?-
	public const int CHALLENGE = 6;							//¨¤¡À¨®?¡Á?
	public const int TEMPLE = 7;							//?¡§¦Ì?¨¤
	public const int MARTIAL_CLUB = 8;						//??¨²¨®?¨°?
	
	//?ê?¡Â???¨°?¨º¨¤
	public const int BUILDING_TYPE_WATEHOUSE = 0;			//¨¨¡¥oa?¨´?¨¤?
	/// <summary>
	/// Building type codes start at 0, while building ids start at 1. E.g. WATEHOUSE is 1 but
	/// BUILDING_TYPE_WATEHOUSE is 0, so the two groups cannot stand in for each other.
	/// </summary>
	public const int BUILDING_TYPE_PRODUCTION = 1;			//?a?p¨´?¨¤?
	public const int BUILDING_TYPE_TRANSFER = 2;			//?®D?
	public const int BUILDING_TYPE_CHALLENGE = 3;			//¨¤¡§??¡Á?
	
	//?ê?¡§?¡Â¡Â?
	
	public const string SPRITE_WATEHOUSE = "Warehouse";			//¨¨¡¥oa?¨´?¨¤?
	/// <summary>
	/// There is one sprite name for each building id name, eight in all; the warehouse sprite is
	/// spelled "Warehouse", unlike the constant names.
	/// </summary>
	public const string SPRITE_BAMBOO_FOREST = "BambooForest";	//?¡©???a?p¨´?¨¤?
	public const string SPRITE_WOODS = "Woods";					//?¨¤¨°???a?p¨´?¨¤?
	public const string SPRITE_HOSPITAL = "Hospital";			//?®D?
	public const string SPRITE_HERO_STATUE = "HeroStatue";		//¨¨¨°?-
	public const string SPRITE_CHALLENGE = "Challenge";			//¨¤¡À¨®?¡Á?
	public const string SPRITE_TEMPLE = "Temple";				//?¡§¦Ì?¨¤
	public const string SPRITE_MARTIAL_CLUB = "MartialClub";	//??¨²¨®?¨°?
	
	/// <summary>
	/// Each colour is a six-digit hex RGB value in square brackets, two digits per channel. E.g.
	/// "[ff0000]" has red at its maximum and green and blue at zero.
	/// </summary>
	public const string FONT_COLOR_RED = "[ff0000]";
	public const string FONT_COLOR_GREEN = "[99ff00]";
	public const string FONT_COLOR_BLUE = "[0099ff]";
	public const string FONT_COLOR_WHITE = "[ffffff]";
	
	/// <summary>
	/// "Face" is a base name, and the four face codes that follow run from 0 to 3.
	/// </summary>
	public const string AUDIENCE_FACE = "Face";
	public const int AUDIENCE_FACE_GREATE = 0;
	public const int AUDIENCE_FACE_GOOD = 1;
	public const int AUDIENCE_FACE_SWEAT =2;
	public const int AUDIENCE_FACE_LOSE = 3;
	
	//¨°??¨´?
	public const int BUILDING_HOTEL = 1;					//oa?¨´?¨¤?
	/// <summary>
	/// These codes 1 to 4 match the numbers of the building ids WATEHOUSE to HOSPITAL, so only
	/// context tells the two groups apart.
	/// </summary>
	public const int BUILDING_TRAIN_ROOM = 2;				//12¨®D?¨¤?
	public const int BUILDING_OFFICE = 3;					//?D¨º?¨¤?
	public const int BUILDING_THEATRE = 4;					//?¡Â¡ì¨¤?
	
	//fightInfo
	
	public const string CMD_FIGHTINFO_CAMP = "camp";
	/// <summary>
	/// Lower-case "teamindex", which differs from CMD_TEAM_INDEX "teamIndex".
	/// </summary>
	public const string CMD_FIGHTINFO_TEAMINDEX="teamindex";	
	/// <summary>
	/// Same value as COLUMN_HERO_HP.
	/// </summary>
	public const string CMD_FIGHTINFO_HP = "hp";
	/// <summary>
	/// "clip" and "clips" differ by one letter and are separate keys.
	/// </summary>
	public const string CMD_FIGHTINFO_CLIP = "clip";
	public const string CMD_FIGHTINFO_CLIPS = "clips";
}
