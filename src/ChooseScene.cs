/*
 * Turns a tap or left click on a scene object into a scene change once the player's character
 * walks into that object. Update casts a ray from UICamera.mainCamera through the pointer. RayCast
 * maps the hit collider's parent name to a target scene, and records that name, the clicked
 * transform and whether the move goes through the network, a room move or a plain level load.
 * OnTriggerStay then compares each object touching this trigger with that choice and dispatches
 * once. Triggers named "Stop" instead freeze the parent Personer briefly and hold it where it
 * first made contact.
 */
using UnityEngine;

public class ChooseScene : MonoBehaviour {
	
	public enum PlayerType		//人物种类：玩家 敌人 怪物
	{
		player,
		enemy,
		monster
	}
	public PlayerType camp;
	public int enemyId;	

	private string sceneName = "";
	private Ray ray;
	private RaycastHit hit;
	private bool isLoad = false;
	
	//判断当前场景是否为带有网络的场景
	public bool isNetWork = false;
	public bool isRoom = false;
	public RoomEnum.Room roomName = RoomEnum.Room.AccountR ;
	public bool isStart = false;

	public string names = "";
	private Transform clicked;	// the object clicked: of several of one name, only it is the destination
	
	void Start()
	{

	}

	void Update()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				// Cleared before each cast so that a miss, or a name the switch does not list,
				// leaves no destination and OnTriggerStay loads nothing.
				sceneName = string.Empty; 
				ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				RayCast();
			}
			break;
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsWebPlayer:
			if(Input.GetMouseButtonDown(0))
			{
				sceneName = string.Empty;
				ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RayCast();
			}
			break;
		}
		
	}
	
	//射线检测
	void RayCast()
	{
		if(Physics.Raycast(ray ,out hit))
		{
			// Each hit resets the routing flags so that a room or network choice from an earlier
			// click cannot carry over; isStart is set even when the name below matches no case.
			isNetWork = false;
			isRoom = false;
			roomName = RoomEnum.Room.AccountR ;
			isStart = true;
			names = hit.collider.transform.parent.name;
			clicked = hit.collider.transform.parent;

			switch(hit.collider.transform.parent.name)
			{
			case "City":
				sceneName = "Base_Array_City";
				break;
			case "Ranking":
				sceneName = "Base_Fight_Ranking";
				break;
			case "Fight":
				sceneName = "Base_Array_Fight";
				break;
				//工坊
			case "Rob":
				sceneName = "Base_Array_Rob";
				break;
			case "Escort":
				sceneName = "Base_Array_Escort";
				break;
			case "Setout":
				sceneName = "Base_Array_Setout";
				break;
			case "Bazaar":
				sceneName = "Base_Array_Bazaar";
				break;
			case "Sacrifice":
				sceneName = "Base_Mall_Sacrifice";
				isRoom = true;
				roomName = RoomEnum.Room.SacrificeR;
				break;
			case "Storage":
				sceneName = "Base_Array_Storage";
				break;
			case "Force":								//繁聚
				sceneName = "Base_Affairs_Force";
				isRoom = true;
				roomName = RoomEnum.Room.AffairsFR;
				break;
			case "Normal":								//常态
				isRoom = true;
				sceneName = "Base_Affairs_Normal";
				roomName = RoomEnum.Room.AffairsNR;
				break;
				//城镇
			case "Town0":
			case "Town1":
			case "Town2":
			case "Town3":
				// "Town2" gives CityId 2; every town shares one scene name, so the id is what
				// tells the chosen town apart.
				UserData.CityId = int.Parse(hit.collider.transform.parent.name.Replace("Town",string.Empty));
				sceneName = "Base_Array_Town";
				isNetWork = true;
				break;
			case "Station":
				sceneName = "Base_Array_Town_Station";
				break;
			case "Recruit":
				sceneName = "Base_Officer_Recruit";
				isRoom = true;
				roomName = RoomEnum.Room.RecruitR;
				break;
			case "Britetro":
				sceneName = "Base_Officer_Britetro";
				isRoom = true;
				roomName = RoomEnum.Room.BritetroR;
				break;
			case "Exercise":
				sceneName = "Base_Officer_Exercise";
				isRoom = true;
				roomName = RoomEnum.Room.ExerciseR;
				break;
			case "Train":
				sceneName = "Base_Officer_Train";
				isRoom = true;
				roomName = RoomEnum.Room.ExerciseR;
				break;
				//我的关卡
			case "Fight0":
			case "Fight1":
			case "Fight2":
			case "Fight3":
			case "Fight4":
			case "Fight5":
			case "Fight6":
			case "Fight7":
			case "Fight8":
			case "Fight9":
				// "Fight3" gives FightId 3 and the scene "Base_Array_Fight3".
				UserData.FightId = int.Parse(hit.collider.transform.parent.name.Replace("Fight",string.Empty));
				isNetWork = true;
				sceneName = "Base_Array_Fight"+UserData.FightId;
				break;
				//世界地图
			case "WorldMap":
				sceneName = "Level_WorldMap";
				isNetWork = true;
				break;

			case "enemys0":
			case "enemys1":
			case "enemys2":
			case "enemys3":
			case "enemys4":
			case "enemys5":
			case "enemys6":
			case "enemys7":
			case "enemys8":
			case "enemys9":
				Common.EnemyId = string.Empty;
				// "enemys5" gives CurrentLevel 5. OnTriggerStay matches the target against "enemys" +
				// CurrentLevel. Level, the saved campaign progress, is left alone.
				UserData.CurrentLevel = int.Parse(hit.collider.transform.parent.name.Replace("enemys",string.Empty));
				isRoom = true;
				roomName = RoomEnum.Room.FightR;
				sceneName = "Scene_Fight";
			
				break;


			case "OnlineUser(Clone)":
				// Only a user whose camp differs from the camp read from the first entry of
				// UserDataArray becomes a target; for the same camp sceneName stays empty and
				// nothing loads.
				if(hit.collider.transform.parent.GetComponent<OnlineUserMove>().camp != UserData.UserDataArray.GetSFSObject(0).GetInt("camp"))
				{
					Common.EnemyId = string.Empty;
					isRoom = true;
					roomName = RoomEnum.Room.FightR;
					sceneName = "Scene_Mission";

				}
				break;

			default:
				break;
			}
		}
	}

	/// <summary>
	/// Run by Invoke 0.1 seconds after a stop, so the character can take input again right after
	/// being halted.
	/// </summary>
	void IsClicked()
	{
		transform.parent.GetComponent<Personer>().isStop = false;
	}


	private Vector3 StopPos;
	private float contactDistance;
	/// <summary>
	/// On first contact with a "Stop" trigger it records the character's position and its distance
	/// to the obstacle's parent; OnTriggerStay uses both to keep it from getting any closer.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if(collider.name == "Stop")
		{		
			transform.parent.GetComponent<Personer>().isStop = true;
			Invoke("IsClicked",0.1f);
			StopPos = transform.parent.position;

			contactDistance = Vector3.Distance(StopPos,collider.transform.parent.position);
		}

	}

	void OnTriggerStay(Collider collider)
	{
		if(collider.name == "Stop")
		{
			// Moving nearer than at first contact snaps the character back to StopPos and restarts
			// the short stop.
			if(Vector3.Distance(transform.parent.position,collider.transform.parent.position)<contactDistance/*原来碰撞的距离*/)
			{
				transform.parent.position = StopPos;
				transform.parent.GetComponent<Personer>().isStop = true;
				Invoke("IsClicked",0.1f);
			}
		}
		else
		{
			if (isStart)
			{
				if (!string.IsNullOrEmpty(sceneName))
				{
					// Only an object whose parent name equals the clicked name can finish the
					// trip, so walking through other triggers on the way does nothing.
					if (names == collider.transform.parent.name)
					{
						// The last '_' part of the scene name is the object it was chosen from:
						// "Base_Array_City" gives "City", which matches a target named "City" in
						// any letter case.
						string[] sceneParts = sceneName.Split('_');
						

						//主键则判定
						string targetName = collider.transform.parent.name;
						
						if (sceneParts[sceneParts.Length - 1].ToLower() == targetName.ToLower())
						{
							Debug.Log(sceneParts[sceneParts.Length - 1]+"!11111111111");
							isLoad = true;
						}


						if (targetName.Contains(sceneParts[sceneParts.Length - 1]))
						{							
							// For towns the name part is just "Town", so the digits after it are
							// checked: target "Town2" gives "2", which must equal CityId.
							if (sceneParts[sceneParts.Length - 1] == "Town")
							{
								
								if (targetName.Substring(sceneParts[sceneParts.Length - 1].Length) == UserData.CityId.ToString())
								{
									isLoad = true;
								}
							}
							else if (sceneParts[sceneParts.Length - 1] == "Fight" + UserData.FightId)
							{
								if (targetName.Substring(sceneParts[sceneParts.Length - 1].Length) == UserData.FightId.ToString())
								{
									isLoad = true;
								}
							}
						}
						Debug.Log(isLoad + "isLoad");

						//敌人
						if (targetName == "enemys" + UserData.CurrentLevel)
						{
								isLoad = true; 
						}
						Debug.Log(isLoad + "isLoad");
						
						//其他玩家
						if (targetName == "OnlineUser(Clone)" && collider.transform.parent == clicked && collider.transform.parent.GetComponent<OnlineUserMove>().uId!=0)
						{
								isLoad = true;
								UserData.AttackId = collider.transform.parent.GetComponent<OnlineUserMove>().uId;
						}


						// Network choices win over room moves, and both win over a plain load;
						// each branch clears isStart so the dispatch runs once per click.
						if (isLoad && isNetWork)
						{
							isStart = false;
							// Common.SceneName keeps the scene being left; Personer.InitPos reads
							// it in the next scene to place the character at the matching object.
							Common.SceneName = Application.loadedLevelName;

							GameObject.FindWithTag("NetWork").gameObject.SendMessage("OnChooseScene", sceneName);			                          				
						}
						else if(isLoad && isRoom)
						{							
							isStart = false;
							Common.SceneName = Application.loadedLevelName;
							ButtonNetWorkFunction.LoadedSceneName = Application.loadedLevelName;	
							GameObject.FindWithTag("NetWork").GetComponent<GameScene>().OnMoveRoom(sceneName, roomName);
						}
						else if(isLoad)
						{
							isStart = false;

							Common.SceneName = Application.loadedLevelName;
							ButtonNetWorkFunction.LoadedSceneName = Application.loadedLevelName;

							Application.LoadLevel(sceneName);
						}


					}
				}
			}

		}
		
	}
}
