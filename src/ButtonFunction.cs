/*
 * Makes a scene object act as a button whose action is chosen by buttonType. Each Update casts a
 * ray from the first touch or left click through the NGUI camera, or through Camera.main when
 * there is none. A hit on this object's own collider sends OnClick and arms the press, and
 * Function then runs the action eight frames later. Actions load scenes, open and close menus, or
 * forward to skill, ranking, building and team scripts found by tag. Static LoadedSceneName and
 * isClicked are shared by every instance. The challenge type also runs a timed sequence that
 * Update undoes 0.7 seconds later.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

//按钮功能
public class ButtonFunction : MonoBehaviour 
{
	public GameObject messageBox; //信息框
	public GameObject challengeBox; //解锁确认框
	public GameObject showMenu;//下一级菜单
	public GameObject childMenu;//子菜单
	public GameObject network;//网络
	public GameObject[] showObjs; //开启的新界面
	public GameObject hideShowButton; //仅显示建筑面板的Hide/Show按钮
	public enum ButtonType 
	{
		ButtonChallenge, //挑战神像/座椅
		ButtonShowChildren, //显示子节点
		ButtonLoadScene, //直接载入场景
		ButtonQuitGame, //退出游戏
		ButtonBackGame, //返回游戏
		ButtonCancelSkill, //取消技能
		ButtonWearSkill, //佩戴技能
		ButtonPageUp, //上翻页
		ButtonPageDown, //下翻页
		ButtonLoadUrl, //打开浏览器
		ButtonResult, //显示战斗结果
		ButtonShowMenu,//显示菜单
		ButtonOK,//建筑操作菜单确认按钮
		ButtonCutvoer, //提供场景音乐切换
		ButtonBackMenu,//返回场景菜单
		ButtonBackRanking, //返回排行榜
		ButtonSkipFight, //跳过随机战斗
		ButtonChooseEnemy, //选择挑战对手
		ButtonOK_SMS, //信息框确认按钮
		ButtonLoadMenu, //载入背包及技能菜单
		ButtonBackMap, //返回战国地图
		ButtonSkillUp, //技能界面点击箭头
		ButtonSkillDown, //技能界面点击箭头
		ButtonKeepPass, //保存密码
		ButtonHelpOK, //点击OK按钮取消显示当前新手信息
		ButtonUpdate, //建筑进化
		ButtonTransfer, //建筑转换
		ButtonShowChallengeBox, //显示解锁确认框
		ButtonLoadLevel,//载入下一关
		ButtonHeroUp, ButtonHeroDown, //调整建筑出站武将的前后顺序
		ButtonCancelTeamHero, //删除武将
	};
	public ButtonType buttonType; 
	public string loadSceneName;
	public int ButtonCancelIndex
	{
		get{return buttonCancelIndex;}
		set{buttonCancelIndex = value;}
	}
	public int buttonCancelIndex;//取消技能按钮
	public bool isAddScene;//是否添加场景
	public bool overlayScene;
	public bool isSkillButton;
	public bool isShowChild;
	private Ray ray;
	private RaycastHit hit;	
	/// <summary>
	/// Shared by every button. The load-scene and load-menu types set it to the scene open at the
	/// click, and ButtonBackGame loads it again.
	/// </summary>
	public static string  LoadedSceneName = null;
	/// <summary>
	/// Public static. It is true from a hit until Function runs, and ButtonOK clears it as soon as
	/// it acts.
	/// </summary>
	public static bool isClicked;
	
	private Level levelScript; //场景脚本
	private ChangeSkills changeSkillScript;//技能变化脚本
	private Vector3 challengeButtonPos = new Vector3(); //解锁按钮原始位置
	private bool touchEndFlag = false; //触训结束标志位
	private bool showButton = false;
	private float stateTime = 0.0f; //状态开始时间
	private int act; //动作标号
	private string userName; //用户名
	private string password;//密码
	
	private PlayAnimation playAni = null;
	private int folder; //当前章节
	private int level; //当前关卡
	private bool pressed = false; //挑战神像标志位
	private bool buttonDownflag = false; //按下标志位
	private int pressFrames = 0; //按住时的计数
	void Awake()
	{
		// Hiding the children in Awake means a ShowChildren button starts collapsed before its
		// first frame.
		if(buttonType == ButtonType.ButtonShowChildren)
		{
			ShowAndHideButton(false); //隐藏子节点
		}
	}
	void Start () 
	{
		// The Level and NetWork objects are optional. levelScript and changeSkillScript stay null
		// when their tags are missing, so the button types that use them need those objects in the
		// scene.
		GameObject obj = GameObject.FindWithTag("Level");
		if(obj)
		{
			levelScript = obj.GetComponent<Level>();
		}
		obj = GameObject.FindWithTag("MainObject");
		if(GameObject.FindWithTag("NetWork"))
		{
		    changeSkillScript = GameObject.FindWithTag("NetWork").gameObject.GetComponent<ChangeSkills>();
		}
		playAni = gameObject.GetComponent<PlayAnimation>();
	}
	
	/// <summary>
	/// A hit only sets pressed; Function runs on the eighth Update after the hit, so the press
	/// animation sent by OnClick can play first, and isClicked stays true for those frames.
	/// </summary>
	void Update () 
	{
		if(pressed)
		{
			pressFrames ++;
			if(pressFrames >=8)
			{
				Function();
				pressed = false;
				pressFrames = 0;
				ButtonFunction.isClicked = false;
			}
		}
		// Platforms not listed do no raycast, so buttons there never fire.
		switch( Application.platform )
		{
		//IOS,ANDROID
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			// Only a single-finger touch in its Began phase counts; multi-touch is ignored.
			if(Input.touchCount == 1)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if(UICamera.mainCamera != null) // NGUI 3.0
					{
						ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
					}
					else
					{
						ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); 
					}
					RayCast(ray);
				}	
			}
		break;
		//PC,MAC
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsWebPlayer:
			if( Input.GetMouseButtonDown(0))
			{
				if(UICamera.mainCamera != null) // NGUI 3.0
				{
					ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				}
				else
				{
					ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				}
				RayCast(ray);
			}
		break;
		}
		
		//解锁按钮触训结束后
		if(touchEndFlag && (Time.timeSinceLevelLoad-stateTime >= 0.7f))
		{
			gameObject.GetComponent<PlayAnimation>().ChangeAct(gameObject.GetComponent<PlayAnimation>().GetAct() - 1);
			gameObject.SetActiveRecursively(false);
			gameObject.transform.position = challengeButtonPos;
			touchEndFlag = false;
		}
	}	

	void RayCast( Ray ray)
	{
		// Physics.Raycast reports only the nearest collider, so only the topmost button under the
		// pointer reacts. Every instance casts its own ray and compares the hit with its own
		// collider.
		if(Physics.Raycast(ray,out hit))
		{
			if(hit.collider == this.collider) 
			{
				// DontRequireReceiver avoids an error on objects that have no OnClick handler.
				gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				pressed = true;
				ButtonFunction.isClicked = true;
			}
		}	
	}

	//函数
	private void Function()
	{
		switch(buttonType)
		{
			case ButtonType.ButtonChallenge:
			GameObject[] tower = GameObject.FindGameObjectsWithTag("Tower"); //判断是否有集训神像
			// With no Tower-tagged object in the scene, the button only shows message 24.
			if(tower.Length == 0)
			{
				messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(24));
				messageBox.SetActiveRecursively(true);
				break;
			}
			// While the timed sequence is running, further clicks do nothing.
			if(touchEndFlag)
			{
				break;
			}
			messageBox.GetComponent<Info_MessageBox>().ShowText(gameObject.GetComponent<StaticMessage>().GetMessage(56));
			messageBox.SetActiveRecursively(true);
			messageBox.transform.GetChild(0).gameObject.SetActiveRecursively(false);
			GameObject.FindWithTag("DrawText").gameObject.SetActiveRecursively(false);
			// The position is saved so that Update can put the button back when the sequence ends.
			challengeButtonPos = gameObject.transform.position;
			// Deactivating the parent also deactivates this button, so the button must be
			// reactivated after this step; doing it the other way round would leave it hidden.
			gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			gameObject.transform.position = new Vector3(0f,0f,challengeButtonPos.z);
			stateTime = Time.timeSinceLevelLoad;
			gameObject.SetActiveRecursively(true);
			gameObject.GetComponent<PlayAnimation>().ChangeAct(gameObject.GetComponent<PlayAnimation>().GetAct()+1);
			touchEndFlag = true;
			// Destroys the AudioClip-tagged object, then tells the Sound/AduioClip object to react
			// through OnCondition.
			RemovePlayerSpecificSoundAlway();
			PlayerBattleSound();
			break;
			
			case ButtonType.ButtonShowChildren:
			if(UserData.Pause)
			{
				break;
			}
			levelScript.SetShowDialog(true);
			levelScript.HideButton();
			ShowAndHideButton(true);
			break;
			case ButtonType.ButtonLoadScene:
			// Skill buttons still work while paused; other load-scene buttons do not.
			if(UserData.Pause &&!isSkillButton)
			{
				break;
			}
			// Remembered so that the back buttons can return to this scene.
			LoadedSceneName = Application.loadedLevelName;
			// There are three modes. Overlay hides the parent panel and replaces the scene.
			// Additive flags GameScene.isAdd, hides "UI Root (2D)" and adds the new scene on top.
			// Otherwise the current scene goes into Common.SceneName and the scene is replaced.
			if(overlayScene)
			{
				gameObject.transform.parent.gameObject.SetActiveRecursively(false);
				Application.LoadLevel(loadSceneName);
			}
			else if(isAddScene)
			{
				GameObject.FindWithTag("NetWork").GetComponent<GameScene>().isAdd = true;
				GameObject.Find("UI Root (2D)").SetActiveRecursively(false);
				Application.LoadLevelAdditive(loadSceneName);
			}
			else
			{
				Common.SceneName = Application.loadedLevelName;
				Application.LoadLevel(loadSceneName);
			}
			break;
			case ButtonType.ButtonQuitGame:
			CmBillingAndroid.Instance.ExitWithUI();
			break;
			case ButtonType.ButtonBackGame:
			if(GameObject.FindWithTag("NetWork"))
			{
				GameObject.FindWithTag("NetWork").GetComponent<GameScene>().OnDestroy();
			}
			// Relies on LoadedSceneName having been set by an earlier load-scene or load-menu
			// click.
			Application.LoadLevel(LoadedSceneName);
			break;
			case ButtonType.ButtonCancelSkill:
			// A zero slot is already empty, so there is nothing to cancel and the skill script is
			// not called.
			if (UserData.UsingSkills[buttonCancelIndex] == 0)
				break;
			UserData.UsingSkills[buttonCancelIndex] = 0;
			changeSkillScript.CancelSkill(buttonCancelIndex);
			break;
			case ButtonType.ButtonWearSkill:
			changeSkillScript.WearSkill();
			break;
			case ButtonType.ButtonPageUp:
			changeSkillScript.SwitchSkill(-1);
			break;
			case ButtonType.ButtonPageDown:
			changeSkillScript.SwitchSkill(1);
			break;
			case ButtonType.ButtonLoadUrl:
			// For this type, loadSceneName holds the address to open instead of a scene name.
			Application.OpenURL(loadSceneName);
			break;
			case ButtonType.ButtonResult:
			// Both branches load Level_0_0. A stored Result of 0 is first reset to 1, and a
			// missing key reads as 1.
			if (PlayerPrefs.GetInt("Result",1) == 0)
			{
				PlayerPrefs.SetInt("Result",1);
				Application.LoadLevel("Level_0_0");
			}
			else
			{
				Application.LoadLevel("Level_0_0");
			}
			break;
			//建筑物和玩家点击显示菜单
			case ButtonType.ButtonShowMenu:
			if(UserData.NewPlayer)
			{
				break;
			}
			// A different button is blocked while an active PauseMenu-tagged object exists; the
			// PauseMenu-tagged button itself gets through.
			if(gameObject.tag != "PauseMenu" && GameObject.FindWithTag("PauseMenu"))
			{
				if(GameObject.FindWithTag("PauseMenu").active)
				{
					break;
				}
			}
			// Every ButtonBoxBack panel is closed before this menu opens.
			GameObject[] back = GameObject.FindGameObjectsWithTag("ButtonBoxBack");
			for(int i =0; i<back.Length;i++)
			{
				back[i].gameObject.SetActiveRecursively(false);
			}
			// A building button fills childMenu first. It hides the whole subtree, reactivates
			// only the root, and then enables the child named "Team" plus the building ID, so ID 3
			// shows "Team3". Nothing happens if showMenu is already open.
			if(gameObject.GetComponent<ConstructionID>())
			{
				if(showMenu.active)
				{
					break;
				}
				childMenu.SetActiveRecursively(false);
				childMenu.active = true;
				childMenu.transform.FindChild("Team"+gameObject.GetComponent<ConstructionID>().ID).gameObject.SetActiveRecursively(true);
				childMenu.GetComponent<RotatActor>().StartAni(true);
			}
			if(showMenu.GetComponent<RotatActor>()) {
				showMenu.GetComponent<RotatActor>().StartAni(true);
			}
			showMenu.SetActiveRecursively(true);
			break;
			//建筑操作菜单确认按钮
			case ButtonType.ButtonOK:
			ButtonFunction.isClicked = false;
			// Application.Quit and LoadLevel do not return early, so the steps below still run in
			// this frame. The random-fight case reloads "Level_" plus folder and level, so folder
			// 2 and level 5 give "Level_2_5".
			if(UserData.ConnBreak)//重置游戏
			{
				UserData.ConnectionLostFlag = false;
				Application.Quit();
			}
			if(UserData.FightRandomFlag)//离开随机战斗
			{
				UserData.FightRandomFlag = false;
				Application.LoadLevel("Level_"+UserData.CurrentFolder+"_"+UserData.CurrentLevel);
			}
			if(levelScript)//如果是建筑菜单，改变建筑物状态
			{
				levelScript.BuildFlag = false;
			}
			if(isShowChild)
			{
				childMenu.SetActiveRecursively(false);
				childMenu.active = true;
			}
			// When the parent has a RotatActor, it is animated closed and the break skips
			// showObjs. Otherwise the parent is hidden and every object in showObjs is activated.
			if(gameObject.transform.parent.gameObject.GetComponent<RotatActor>()) {
				gameObject.transform.parent.gameObject.GetComponent<RotatActor>().StartAni(false);
				break;
			}else {
				gameObject.transform.parent.gameObject.SetActiveRecursively(false);//主菜单
			}
			
			//显示战斗界面
			if(showObjs.Length != 0)
			{
				for(int i = 0; i<showObjs.Length;i++)
				{
					showObjs[i].SetActiveRecursively(true);
				}
			}
			break;
			//匹配音效
			case ButtonType.ButtonCutvoer:
			gameObject.SendMessage("OnSoundCutover");		
			break;
			//返回菜单
			case ButtonType.ButtonBackMenu:
			UserData.CurrentFolder = 0;
			UserData.CurrentLevel = 0;
			UserData.PlayerLevel = 0;	
			UserData.CurrentBamboo = 0;
			UserData.CurrentWood = 0;
			UserData.CurrentJade = 0;
			// Overwrites the network field with the object tagged NetWork before leaving the zone.
			network = GameObject.FindWithTag("NetWork").gameObject;
			network.GetComponent<GameScene>().LeaveZone();
			break;
			//返回排行榜
			case ButtonType.ButtonBackRanking:
			// During a random fight, the ranking button leaves the room through the FightRandom
			// under View and goes to Level_City.
			if(UserData.RandomFightFlag)
			{
				GameObject.FindWithTag("View").gameObject.transform.FindChild("NetWork").gameObject.GetComponent<FightRandom>().LeaveRoom();
				UserData.RandomFightFlag = false;
				Application.LoadLevel("Level_City");
				break;
			}
			GameObject.FindWithTag("View").gameObject.SetActiveRecursively(true);
			GameObject nw = GameObject.FindWithTag("NetWork").gameObject;
			// Every NetWork child is set to act 23 except those already at act 25. Then this
			// button's whole root object is destroyed.
			for(int i = 0; i<nw.transform.childCount;i++)
			{
				if(nw.transform.GetChild(i).gameObject.GetComponent<PlayAnimation>().GetAct() == 25)
				{
					continue;
				}
				nw.transform.GetChild(i).gameObject.GetComponent<PlayAnimation>().ChangeAct(23);
			}
			Destroy(gameObject.transform.root.gameObject);
			break;
			//略过随机战斗
			case ButtonType.ButtonSkipFight:
			GameObject main = GameObject.FindWithTag("MainObject");
			if(main)
			{
				if(main.GetComponent<Level_Fight>())
				{
					main.GetComponent<Level_Fight>().ShowSecond = 0;
				}
				else if(main.GetComponent<CreateFightingHero>())
				{
					main.GetComponent<CreateFightingHero>().ShowSecond = 0;
				}
			}
			break;
			//选择挑战对手
			case ButtonType.ButtonChooseEnemy:
			// Among the siblings not at act 25, this button gets act 24 and the rest get act 23.
			for(int i = 0; i<gameObject.transform.parent.childCount;i++)
			{
				if(gameObject.transform.parent.GetChild(i).gameObject.GetComponent<PlayAnimation>().GetAct() == 25)
				{
					continue;
				}
				if(gameObject.transform.parent.GetChild(i).gameObject == gameObject)
				{
					gameObject.GetComponent<PlayAnimation>().ChangeAct(24);
				}
				else
				{
					gameObject.transform.parent.GetChild(i).gameObject.GetComponent<PlayAnimation>().ChangeAct(23);
				}
			}
			GameObject rankingNetWork = GameObject.FindWithTag("NetWork").gameObject;
			// Global row = page times rows per page plus this row's index; page 2 with 10 rows and
			// row 3 gives 23.
			int index = rankingNetWork.GetComponent<RankingBar>().GetCurrentPage() * rankingNetWork.GetComponent<RankingBar>().GetRecordCount() + gameObject.GetComponent<RankingBarIndex>().GetIndex();
			rankingNetWork.GetComponent<RankingBar>().SetTargetId(index);
			break;
			case ButtonType.ButtonOK_SMS:
			gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			for(int i =0 ; i<showObjs.Length; i++)
			{
				showObjs[i].SetActiveRecursively(true);
			}
			// Here network is whatever is assigned in the inspector, and all of its direct
			// children are reactivated.
			for(int i =0 ; i<network.transform.childCount; i++)
			{
				network.transform.GetChild(i).gameObject.SetActiveRecursively(true);
			}
			break;
			//载入背包跟技能界面
			case ButtonType.ButtonLoadMenu:
			// The current scene is saved before the Level object's root is hidden and the menu
			// scene is added on top.
			LoadedSceneName = Application.loadedLevelName;
			GameObject.FindWithTag("Level").gameObject.transform.root.gameObject.SetActiveRecursively(false);
			Application.LoadLevelAdditive(loadSceneName);
			break;
			//载入战国地图
			case ButtonType.ButtonBackMap:
			GameObject cityNetWork = GameObject.FindWithTag("NetWork").gameObject;
			// The scene callbacks are unregistered on GameCity before the map scene replaces this
			// one.
			cityNetWork.GetComponent<GameCity>().UnregisterSFSSceneCallbacks();
			Application.LoadLevel("Base_Array_City");
			break;
			//技能界面点击箭头
			case ButtonType.ButtonSkillUp:
			// For the arrow buttons, buttonCancelIndex picks the skill whose probability changes;
			// -1 for up and 1 for down.
			changeSkillScript.ChangeProbability(-1, buttonCancelIndex);
			break;
			case ButtonType.ButtonSkillDown:
			changeSkillScript.ChangeProbability(1, buttonCancelIndex);
			break;
			case ButtonType.ButtonKeepPass:
			network.GetComponent<Login>().SetKeepPassword();
			break;
			case ButtonType.ButtonHelpOK:
			// Help ids 2 and 4 close the panel and set HelpBuilding to 1 or 2. Other ids only
			// advance and clear MessageFlag. Once the id passes 8, for example 8 becoming 9,
			// tutorial mode ends and the panel is hidden.
			if(levelScript.HelpMessageId == 2)
			{
			   UserData.HelpBuilding = 1;
			   transform.parent.gameObject.SetActiveRecursively(false);
			   levelScript.HelpMessageId ++;
			}
			else if(levelScript.HelpMessageId == 4)
			{
				UserData.HelpBuilding = 2;
				transform.parent.gameObject.SetActiveRecursively(false);
				levelScript.HelpMessageId ++;
			}
			else
			{
				levelScript.HelpMessageId ++;
				levelScript.MessageFlag = false;
			}
			if(levelScript.HelpMessageId >8)
			{
				UserData.NewPlayer = false;
				transform.parent.gameObject.SetActiveRecursively(false);
			}
			break;
			case ButtonType.ButtonUpdate:
			// The NetWork object is looked up only if nothing has been assigned or cached yet.
			if(network == null)
			{
				network = GameObject.FindWithTag("NetWork").gameObject;
			}
			// Ignored while the network message box is open.
			if(network.GetComponent<Constructions>().NetMessageBox.active)
			{
				break;
			}
			network.GetComponent<ShowConstructionInfo>().ShowUpdateInfo();
			hideShowButton.SetActiveRecursively(true); //显示Hide/Show按钮
			gameObject.SetActiveRecursively(false); //当前按钮需要隐藏 （在组件中)
			break;
			case ButtonType.ButtonTransfer:
			if(network == null)
			{
				network = GameObject.FindWithTag("NetWork").gameObject;
			}
			if(network.GetComponent<Constructions>().NetMessageBox.active)
			{
				break;
			}
			network.GetComponent<ShowConstructionInfo>().ShowTransferInfo();
			hideShowButton.SetActiveRecursively(true); //显示Hide/Show按钮
			gameObject.SetActiveRecursively(false); //当前按钮需要隐藏 （在组件中)
			break;
			case ButtonType.ButtonShowChallengeBox:
		    challengeBox.SetActiveRecursively(true);
			break;
			//载入下一关
			case ButtonType.ButtonLoadLevel:
			if(GameObject.FindWithTag("NetWork"))
			{
				GameObject.FindWithTag("NetWork").gameObject.GetComponent<GameCity>().UnregisterSFSSceneCallbacks();	
			}
			// For example, CurrentFolder 1 loads "Folder_1".
			Application.LoadLevel("Folder_" +UserData.CurrentFolder );			
			break;
			case ButtonType.ButtonHeroUp:
			if(GameObject.FindWithTag("NetWork"))
			{
				// -1 moves the hero up the order and 1 (in HeroDown) moves it down.
				GameObject.FindWithTag("NetWork").gameObject.GetComponent<ShowInformation>().ChangeHero(-1);
			}
			break;
			case ButtonType.ButtonHeroDown:
			if(GameObject.FindWithTag("NetWork"))
			{
				GameObject.FindWithTag("NetWork").gameObject.GetComponent<ShowInformation>().ChangeHero(1);
			}
			break;
			case ButtonType.ButtonCancelTeamHero:
			network = GameObject.FindWithTag("NetWork").gameObject;
			if(network)
			{
				// The hero to remove is identified by this button's ActorIndex.Index.
				network.GetComponent<ShowTeamInfo>().CancelTeamHero(gameObject.GetComponent<ActorIndex>().Index);
			}
			break;
		}
	}
	
	//开启显示子节点的按键
	private void ShowAndHideButton(bool show)
	{
		// Only the direct children are toggled; the button object itself stays as it is.
		for(int i= 0;i<transform.childCount;i++)
		{
			transform.GetChild(i).gameObject.SetActiveRecursively(show);
		}
	}
	
   public void SetShowButton(bool showButton)
   {
       this.showButton = showButton;
   }
   public bool isShowButton()
   {
       return showButton;
   }
   
   //取消AudioClip
   void RemovePlayerSpecificSoundAlway()
   {
       // FindWithTag returns a single object, so each call destroys at most one AudioClip-tagged
       // object.
       GameObject obj = GameObject.FindWithTag("AudioClip");
	   if (obj != null)
	   {
	       Destroy(obj);
	   }
   }
   //播放战斗音乐
   void PlayerBattleSound()
   {
       GameObject obj = GameObject.Find("Sound/AduioClip");
	   if (obj)
	   {
		   obj.SendMessage("OnCondition", SendMessageOptions.DontRequireReceiver);
	   }
   }
}
