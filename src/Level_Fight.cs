// level fight, control fight.cs
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one fight show: when UserData signals that skill data is complete, it builds the hero
/// actors, the audience and a pool of face sprites. One second later the show starts. After
/// showSecond seconds every audience member gets a state and a face based on UserData.TotalHurt as
/// a share of UserData.TotalHp. currentHp then steps toward TotalHurt, the heroes turn HAPPY or
/// LOSE, and the result panel opens one second later.
/// </summary>
public class Level_Fight : MonoBehaviour
{
	/*references to main components of game.*/
	public GameObject messageBox; // show message.
	/// <summary>
	/// Activated by ShowResult, which also sets its Result.ShowResult flag and starts its
	/// RotatActor animation.
	/// </summary>
	public GameObject result;// fight result.
	/// <summary>
	/// Only exposed through the PlayerInfo property; enemyInfo is likewise only exposed through
	/// EnemyInfo.
	/// </summary>
	public GameObject playerInfo; // player panel.
	public GameObject enemyInfo; // enemy panel.
	/// <summary>
	/// Centre slot of the hero row; CreatePlayer moves heroes actorInteval units left or right of
	/// this point.
	/// </summary>
	public Vector2 firstActorPos;
	public int actorInteval;
	/// <summary>
	/// Slot of audience index 0; audLineInteval is the horizontal step between seats and
	/// audRowInteval is how far the second row drops below the first.
	/// </summary>
	public Vector2 firstAudPos;
	public int audLineInteval;
	public int audRowInteval;
	public GameObject facePrefab;
	/// <summary>
	/// Index at which CreateEnemys starts the second audience row; every index from here on goes
	/// into that row, and there is no third row.
	/// </summary>
	public int lineMaxAudNumber = 10;
	/// <summary>
	/// Percent bounds of TotalHp for the random wave: with TotalHp 1000, minWave 5 and maxWave 15,
	/// the wave falls between 50 and 150, so heartbeatNum lands between 850 and 950.
	/// </summary>
	public int minWave = 5;
	public int maxWave = 15;
	/// <summary>
	/// Fraction of TotalHp that currentHp starts from, e.g. 200 when TotalHp is 1000.
	/// </summary>
	public float initHpPercent = 0.2f;
	/// <summary>
	/// Seconds from Action until FixedUpdate gives the audience verdict; it is read on every step,
	/// so changing it mid-show moves the end.
	/// </summary>
	public int showSecond  = 90;
	/// <summary>
	/// Thresholds that the integer hurt percent is checked against, in ascending order from
	/// lowLPercent to highHPercent.
	/// </summary>
	public AudienceActPercent audActPercent;
	
	/*panels.*/
	private GameObject Actors; // Actors
	
	private GameObject  player;
	private GameObject  enemy;
	
	private GameObject normalSkill;
	
	/*scripts*/
	private Player playerScript;
	/// <summary>
	/// Found by the "NetWork" tag in InitFightInfo and used for the hero and audience prefabs, so
	/// it must be set before CreatePlayer and CreateEnemys run.
	/// </summary>
	private Level_Levels levels; // level attributes.
	
	private int currentActor;
	private float playerTime; // cd time
	private float enemyTime; // cd time
	
	private float mapWidth;
	
	private float tmpTime;
	/// <summary>
	/// Can only ever become true, because the InitedFlag setter ignores the value it is given.
	/// </summary>
	private bool initedFlag; // init target.
	
	/*flags*/
	private bool attackFlag; // attack.
	private bool showResult; // show result.
	
	/*lists*/
	private List<GameObject> playerList = new List<GameObject>();
	/// <summary>
	/// Audience objects in creation order; CreateEnemys reads the positions of earlier entries (i-2
	/// and lineMaxAudNumber), so entries must be placed in index order.
	/// </summary>
	private List<GameObject> enemyList = new List<GameObject>();
	/// <summary>
	/// Pool of face sprites, one per audience member; inactive faces are free, and GetFace hands
	/// out the first of them.
	/// </summary>
	private List<GameObject> faceList = new List<GameObject>();
	
	/// <summary>
	/// Walked by HideActors, which skips null entries.
	/// </summary>
	private List<GameObject> skills = new List<GameObject>();
	
	private int total; // total number of skill.
	private GameObject tmpSkill;
	

	
	/*最小SP技能的耗费*/
	private int playerSkillMinSp;
	
	private int enemySkillMinSp;
	
	private int textCount;
	
	/// <summary>
	/// Starts at TotalHp * initHpPercent; in the reward phase it moves 10 per fixed step toward
	/// TotalHurt. Writes through CurrentHp change where that stepping continues from.
	/// </summary>
	private int currentHp;
	/// <summary>
	/// TotalHp minus the truncated random wave, e.g. 1000 - 123 = 877 for a wave of 123.7.
	/// </summary>
	private int heartbeatNum;
	
	/// <summary>
	/// 1 minus the audience count over UserData.MaxAudNum, e.g. 12 audience members of 20 give 0.4.
	/// </summary>
	private float incDecNum;
	
	/// <summary>
	/// Time.timeSinceLevelLoad at the start of the show; the verdict fires once the time reaches
	/// this plus showSecond.
	/// </summary>
	private float showStartTime;
	/// <summary>
	/// True from Action until the verdict; clearing it makes the verdict block run only once per
	/// show.
	/// </summary>
	private bool isShowing = false;
	
	private int audState = 0;
	/// <summary>
	/// Set by the verdict (or CountReward); while true, FixedUpdate steps currentHp, and it is
	/// cleared when currentHp reaches TotalHurt.
	/// </summary>
	private bool wait4Reward = false;
	
	/*start the game.*/
	void Start()
	{
		// Deactivates the named UI root and all its children; if no object has that name, Find
		// returns null and this line throws.
		GameObject.Find("UI Root (2D)").gameObject.SetActiveRecursively(false);
		UserData.FolderInfoInitFlag = false;
	}
	

	/// <summary>
	/// Each fixed step runs up to three phases in order: one-time setup, the one-time audience
	/// verdict, and the reward stepping that begins right after it.
	/// </summary>
	void FixedUpdate()
	{
		// SkillDataComplete works as a one-shot signal; clearing it right after setup keeps
		// InitFightInfo from running again and duplicating every actor.
		if(UserData.SkillDataComplete == true)
		{
			InitFightInfo();
			UserData.SkillDataComplete = false;
		}
		if(isShowing && Time.timeSinceLevelLoad >= showStartTime + showSecond)
		{
			foreach(GameObject obj in playerList)
			{
				obj.GetComponent<BaseActor>().ChangeState(ActorState.BOW);
			}
			 // Integer percent, truncated: TotalHurt 640 of TotalHp 1000 gives 64.
			 int percent = (int)(((float)UserData.TotalHurt / UserData.TotalHp) * 100);
			// Every audience member is marked IsShowed, given a state by band and, if a free face
			// remains, given a face sprite above it.
			foreach(GameObject audience in enemyList)
			{
				audience.GetComponent<BaseAudience>().IsShowed = true;
				GameObject face;
					
				// Bands from low to high: below lowL is LOSE with Face3, then WAIT with Face3,
				// then LOSE with Face2, then TALK with Face2, then TALK with Face1, then HAPPY
				// with Face1, then WAIT with Face0, and at or above highHPercent HAPPY with Face0;
				// if the thresholds are not ascending, earlier branches win.
				if(percent < audActPercent.lowLPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.LOSE);
					
					// Activating the returned face removes it from the free pool, so each audience
					// member gets a different face; once none is free this returns null and the
					// member shows no face.
					face = GetFace();
					if(face)
					{
						// Places the face at the audience member's local position plus its
						// faceOffPos; z is copied unchanged.
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						// String concatenation gives the sprite name "Face3".
						face.GetComponent<UISprite>().spriteName = "Face" + 3;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.lowLPercent && percent < audActPercent.lowMPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.WAIT);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 3;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.lowMPercent && percent < audActPercent.lowHPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.LOSE);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 2;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.lowHPercent && percent < audActPercent.middlePercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.TALK);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition =  pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 2;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.middlePercent && percent < audActPercent.highLPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.TALK);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 1;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.highLPercent && percent < audActPercent.highMPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.HAPPY);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 1;
						face.SetActiveRecursively(true);
					}
				}
				else if(percent >= audActPercent.highMPercent && percent < audActPercent.highHPercent)
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.WAIT);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 0;
						face.SetActiveRecursively(true);
					}
				}
				else
				{
					audience.GetComponent<BaseAudience>().ChangeState(AudienceState.HAPPY);
					
					face = GetFace();
					if(face)
					{
						Vector3 pos = audience.transform.localPosition;
						pos.x = audience.transform.localPosition.x + audience.GetComponent<BaseAudience>().faceOffPos.x;
						pos.y = audience.transform.localPosition.y + audience.GetComponent<BaseAudience>().faceOffPos.y;
						face.transform.localPosition = pos;
						face.GetComponent<UISprite>().spriteName = "Face" + 0;
						face.SetActiveRecursively(true);
					}
					
				}
				// Holds the face sprite on its current state; face was assigned in whichever band
				// branch ran.
				if(face)
				{
					face.GetComponent<LittleAnimation>().KeepState = true;
				}
			}
			// Ends the show and starts the reward phase on the next step.
			isShowing = false;
			wait4Reward = true;
		}
		// Moves currentHp toward TotalHurt by 10 each step and clamps on arrival, e.g. from 200 to
		// 640 takes 44 steps, and a target of 645 is clamped when 650 is reached.
		if(wait4Reward)
		{
			// If currentHp already equals TotalHurt, the second branch adds 10, clamps back and
			// finishes in that same step.
			if(currentHp > UserData.TotalHurt)
			{
				currentHp -= 10;
				if(currentHp <= UserData.TotalHurt)
				{
					currentHp = UserData.TotalHurt;
					wait4Reward = false;
					foreach(GameObject obj in playerList)
					{
						// Compares the unscaled fraction (0.64, not 64) with OpenNextLevel; only a
						// strictly greater value makes the heroes HAPPY, and equal counts as LOSE.
						if(((float)UserData.TotalHurt / UserData.TotalHp) > UserData.OpenNextLevel)
						{
							obj.GetComponent<BaseActor>().ChangeState(ActorState.HAPPY);
						}
						else
						{
							obj.GetComponent<BaseActor>().ChangeState(ActorState.LOSE);
						}
					}
					// Invoke finds ShowResult by its name, so renaming that method stops the
					// result panel without any compile error.
					Invoke("ShowResult",1.0f);
				}
			}
			else if (currentHp <= UserData.TotalHurt)
			{
				// Same finish as the branch above, approached from below.
				currentHp += 10;
				if(currentHp >= UserData.TotalHurt)
				{
					currentHp = UserData.TotalHurt;
					wait4Reward = false;
					foreach(GameObject obj in playerList)
					{
						if(((float)UserData.TotalHurt / UserData.TotalHp) > UserData.OpenNextLevel)
						{
							obj.GetComponent<BaseActor>().ChangeState(ActorState.HAPPY);
						}
						else
						{
							obj.GetComponent<BaseActor>().ChangeState(ActorState.LOSE);
						}
					}
					Invoke("ShowResult",1.0f);
				}
				
				
			}
		}
	}
	/*
	*function:Initialize the fight informating.
	*/
	void InitFightInfo()
	{
		// Float range between minWave and maxWave percent of TotalHp; see the worked numbers on
		// minWave.
		float wave = UnityEngine.Random.Range((UserData.TotalHp * (minWave / 100.0f)),(UserData.TotalHp * (maxWave / 100.0f)));

		heartbeatNum = UserData.TotalHp - (int)wave;
		currentHp = (int)(UserData.TotalHp * initHpPercent);
		
		// Throws if no object carries the "NetWork" tag or if it has no Level_Levels component.
		levels = GameObject.FindWithTag("NetWork").GetComponent<Level_Levels>();
		
		// Container for the Player, Enemys and Faces groups, parented beside this object at the
		// origin with unit scale.
		Actors = new GameObject("Actors");
		Actors.AddComponent<UIPanel>();
		Actors.transform.parent = transform.parent.transform;
		Actors.transform.localScale = Vector3.one;
		Actors.transform.localPosition = Vector3.zero;
		
		/*create prefabs.*/
		CreatePlayer();
		// Order matters: CreateFaces sizes its pool from enemyList, so it must run after
		// CreateEnemys.
		CreateEnemys();
		CreateFaces();
		
		// Count is cast to float, so this is real division rather than integer division.
		incDecNum = 1.0f - ((float)enemyList.Count /UserData.MaxAudNum);
		
		// Action runs one second later through the Wait coroutine.
		Wait4InitTarget();
	}
	
	/// <summary>
	/// Creates one hero per entry in BaseHeroDataArray under a "Player" group; each hero is scaled
	/// to 80% in x and y, with z kept.
	/// </summary>
	void CreatePlayer()
	{
		GameObject group = new GameObject("Player");
		group.AddComponent<UIPanel>();
		group.transform.parent = Actors.transform;
		group.transform.localPosition = Vector3.zero;
		group.transform.localScale = Vector3.one;
		
		for(int i = 0; i < UserData.BaseHeroDataArray.Count; i++)
		{
			// The shared prefab is given this entry's heroAnimation right before it is cloned.
			levels.PlayerPrefab.GetComponent<PlayAnimation>().SetAniFileName(UserData.BaseHeroDataArray.GetSFSObject(i).GetUtfString("heroAnimation"));
			playerList.Add(Instantiate(levels.PlayerPrefab,levels.PlayerPrefab.transform.position, levels.PlayerPrefab.transform.rotation) as GameObject);
			playerList[i].transform.parent = group.transform;
			playerList[i].transform.localScale = new Vector3(levels.PlayerPrefab.transform.localScale.x * 0.8f,levels.PlayerPrefab.transform.localScale.y * 0.8f,levels.PlayerPrefab.transform.localScale.z);
			// Odd hero count: index 0 sits at the centre, odd indices sit at centre - actorInteval
			// and other even indices at centre + actorInteval, so with five heroes indices 1 and 3
			// share the left slot.
			if((UserData.BaseHeroDataArray.Count & 1) == 1)
			{
				Vector3 position = playerList[i].transform.localPosition;
				if(i == 0)
				{
					position.x = firstActorPos.x;
					position.y = firstActorPos.y;
				}
				else if((i & 1) == 1)
				{
					position.x = firstActorPos.x - actorInteval;
					position.y = firstActorPos.y;
				}
				else
				{
					position.x = firstActorPos.x + actorInteval;
					position.y = firstActorPos.y;
				}
				playerList[i].transform.localPosition = position;
			}
			else
			{
				// Even hero count: index 0 goes left and odd indices go right; even indices from 2
				// keep their instantiated local position.
				Vector3 position = playerList[i].transform.localPosition;
				if(i == 0)
				{
					position.x = firstActorPos.x - actorInteval;
					position.y = firstActorPos.y;
				}
				else if((i & 1) == 1)
				{
					position.x = firstActorPos.x + actorInteval;
					position.y = firstActorPos.y;
				}
				playerList[i].transform.localPosition = position;
			}
		}
		

		
		
	}
	
	/// <summary>
	/// Seats one audience member per entry in BaseEnemyDataArray in two rows under an "Enemys"
	/// group placed at local (1,1,1). Odd indices fan out to the right and even ones to the left,
	/// each seat one audLineInteval beyond the seat two indices back.
	/// </summary>
	void CreateEnemys()
	{
		GameObject group = new GameObject("Enemys");
		group.AddComponent<UIPanel>();
		group.transform.parent = Actors.transform;
		group.transform.localPosition = Vector3.one;
		group.transform.localScale = Vector3.one;
		for(int i = 0; i < UserData.BaseEnemyDataArray.Count; i++)
		{
			levels.EnemyPrefab.GetComponent<PlayAnimation>().SetAniFileName(UserData.BaseEnemyDataArray.GetSFSObject(i).GetUtfString("animation"));
			enemyList.Add(Instantiate(levels.EnemyPrefab,levels.EnemyPrefab.transform.position, levels.EnemyPrefab.transform.rotation) as GameObject);
			enemyList[i].transform.parent = group.transform;
			Vector3 pos = enemyList[i].transform.localPosition;
			// With firstAudPos.x 0, audLineInteval 50 and lineMaxAudNumber 10, the x values are 0,
			// 50, -50, 100, -100 and so on up to 250 for index 9 and -200 for index 8.
			if(i == 0)
			{
				pos.x = firstAudPos.x;
				pos.y = firstAudPos.y;
				pos.z = levels.EnemyPrefab.transform.position.z;
				
			}
			else if(i == lineMaxAudNumber)
			{
				// Second-row anchor: integer half step left (50 gives 25, 51 also gives 25), one
				// row lower and one unit lower in z than the first row.
				pos.x = firstAudPos.x - audLineInteval / 2;
				pos.y = firstAudPos.y - audRowInteval;
				pos.z = levels.EnemyPrefab.transform.position.z - 1.0f;
				
			}
			else if((i & 1) == 1)
			{
				// An odd index below the row limit takes the first-row slot to the right; only
				// index 1 has no earlier odd seat, so it starts from firstAudPos.
				if(i < lineMaxAudNumber)
				{
					if((i - 2) < 0)
					{
						pos.x = firstAudPos.x + audLineInteval;
				
						pos.y = firstAudPos.y;
					}
					else
					{
						pos.x = enemyList[i-2].transform.localPosition.x + audLineInteval;
						pos.y = firstAudPos.y;
					}
					pos.z = levels.EnemyPrefab.transform.position.z;
					
				}
				else
				{
					// In the second row, the first odd seat takes its x from the anchor at
					// lineMaxAudNumber; later odd seats step from index i-2.
					if((i - 2) < lineMaxAudNumber)
					{
						pos.x = enemyList[lineMaxAudNumber].transform.localPosition.x + audLineInteval;
						pos.y = firstAudPos.y - audRowInteval;
					}
					else
					{
						pos.x = enemyList[i-2].transform.localPosition.x + audLineInteval;
						pos.y = firstAudPos.y - audRowInteval;
					}
					pos.z = levels.EnemyPrefab.transform.position.z - 1.0f;
					
				}
			}
			else
			{
				// For an even index, (i-2) <= 0 catches index 2, which starts one step left of
				// firstAudPos.
				if(i < lineMaxAudNumber)
				{
					if((i - 2) <= 0)
					{
						pos.x = firstAudPos.x - audLineInteval;
						pos.y = firstAudPos.y;
					}
					else
					{
						pos.x = enemyList[i-2].transform.localPosition.x - audLineInteval;
						pos.y = firstAudPos.y;
					}
					pos.z = levels.EnemyPrefab.transform.position.z;
				}
				else
				{
					if((i - 2) < lineMaxAudNumber)
					{
						pos.x = enemyList[lineMaxAudNumber].transform.localPosition.x - audLineInteval;
						pos.y = firstAudPos.y - audRowInteval;
					}
					else
					{
						pos.x = enemyList[i-2].transform.localPosition.x - audLineInteval;
						pos.y = firstAudPos.y - audRowInteval;
					}
					pos.z = levels.EnemyPrefab.transform.position.z - 1.0f;
					
				}
			}
			enemyList[i].transform.localPosition = pos;
			// Reuses pos to set the scale's z to 1 while keeping x and y.
			pos =  enemyList[i].transform.localScale;
			pos.z = 1.0f;
			enemyList[i].transform.localScale = pos;

		}
	}
	
	/// <summary>
	/// Fills the face pool with one inactive face per audience member under a "Faces" group sitting
	/// at z -3.
	/// </summary>
	void CreateFaces()
	{
		GameObject group = new GameObject("Faces");
		group.AddComponent<UIPanel>();
		group.transform.parent = Actors.transform;
		group.transform.localPosition = new Vector3(0,0,-3.0f);
		group.transform.localScale = Vector3.one;
		for(int i = 0; i < enemyList.Count; i++)
		{
			faceList.Add(Instantiate(facePrefab,facePrefab.transform.position, facePrefab.transform.rotation) as GameObject);
			faceList[i].transform.parent = group.transform;
			// The prefab's world position becomes a temporary local position with z set to 0; the
			// verdict moves the face before showing it.
			Vector3 vec = facePrefab.transform.position; 
			vec.z = 0.0f;
			faceList[i].transform.localPosition = vec;
			faceList[i].transform.localScale = facePrefab.transform.localScale;
			faceList[i].SetActiveRecursively(false);
		}
	}
	
	/*function:Create skill effect.*/
	void CreateSkillEffect()
	{
		
	}
	
	/*function: when player an monsters show, then init target.*/
	void InitTarget()
	{

	}
	
	/// <summary>
	/// Returns the given object's world position, or the player prefab's when the argument is null.
	/// </summary>
	Vector3 GetActorOffPosition(GameObject enemyPrefab)
	{
		Vector3 pos = Vector3.zero;
		
		if(enemyPrefab == null)
		{
			pos.x = levels.PlayerPrefab.transform.position.x;
			pos.y = levels.PlayerPrefab.transform.position.y;
			pos.z = levels.PlayerPrefab.transform.position.z;
			return pos;
		}
		pos.x = enemyPrefab.transform.position.x;
		pos.y = enemyPrefab.transform.position.y;
		pos.z = enemyPrefab.transform.position.z;
		return pos;
	}
	
	Vector2 GetActorAttackInterval()
	{
		return Vector2.zero;
	}
	
	/*function:to hide all objects show on the view.*/
	void HideActors()
	{
		normalSkill.SetActiveRecursively(false);
		foreach(GameObject go in skills)
		{
			// Null entries, including destroyed objects, which Unity compares equal to null, are
			// skipped.
			if(go == null)
			{
				continue;
			}
			go.SetActiveRecursively(false);
		}
	}
	
	/*to get one skill*/
	public GameObject GetSkill(int id,GameObject owner)
	{
		return null;
	}
	
	/*function:get all skill of current actor*/
	public List<GameObject> GetActorSkill(GameObject owner)
	{
		return new List<GameObject>();
	}
	
	/*function: get normal skill*/
	public GameObject GetNormalSkill()
	{
		return normalSkill;
	}
	
	/// <summary>
	/// Runs by name through Invoke from the reward phase.
	/// </summary>
	void ShowResult()
	{
		result.SetActiveRecursively(true);
		result.GetComponent<Result>().ShowResult = true;
		result.GetComponent<RotatActor>().StartAni(true);
	}
	
	/// <summary>
	/// Starts the reward stepping directly, without the audience verdict.
	/// </summary>
	void CountReward()
	{
		
		wait4Reward = true;
	}
	
	void Wait4InitTarget()
	{
		// Starts the coroutine by name with a 1-second argument, which calls Wait(1.0f).
		StartCoroutine("Wait",1.0f);
	}
	/// <summary>
	/// Records the start time the verdict timer measures from and sets every hero walking.
	/// </summary>
	void Action()
	{
		showStartTime = Time.timeSinceLevelLoad;
		isShowing = true;
		
		for(int i = 0; i < playerList.Count; i++)
		{
			playerList[i].GetComponent<BaseActor>().ChangeState(ActorState.WALK);
		}
	}
	/// <summary>
	/// Waits the given seconds of scaled game time and then starts the show.
	/// </summary>
	IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
		Action();
	}
	
	/*properties*/
	public GameObject GetFace()
	{
		// Linear scan of the pool using each face's own active flag; returns null when every face
		// is in use.
		for(int i = 0; i< faceList.Count; i++)
		{
			if(faceList[i].active == false)
			{
				return faceList[i];
			}
		}
		return null;
	}
	public int Total
	{
		get
		{
			return total;
		}
		set
		{
			total = value;
		}
	}
	
	public bool InitedFlag
	{
		get
		{
			return initedFlag;
		}
		set
		{
			// Writes true whatever value is assigned, so the flag cannot be reset through this
			// property.
			initedFlag = true;
		}
	}
	
	public Level_Levels Levels
	{
		get
		{
			return levels;
		}
	}
	
	public GameObject PlayerInfo
	{
		get
		{
			return playerInfo;
		}
	}
	
	public GameObject EnemyInfo
	{
		get
		{
			return enemyInfo;
		}
	}
	
	/// <summary>
	/// Writes here take effect in FixedUpdate's reward stepping, which moves from whatever value is
	/// stored.
	/// </summary>
	public int CurrentHp
	{
		get
		{
			return currentHp;
		}
		set
		{
			currentHp = value;
		}
	}
	
	public int HeartbeatNum
	{
		get
		{
			return heartbeatNum;
		}
	}
	public float IncDecNum
	{
		get
		{
			return incDecNum;
		}
	}
	
	public int ShowSecond
	{
		get
		{
			return showSecond;
		}
		set
		{
			showSecond = value;
		}
	}
} 

/// <summary>
/// Serializable so a skill id, proficiency and use probability can be edited in the inspector;
/// useProbability starts at 0 because it has no initializer.
/// </summary>
[System.Serializable]
public class ActorSkills
{
	/*skill id*/
	public int skillId = 0;
	
	/*skill proficiency*/
	public int skillProficiency = 0;
	
	public int useProbability;
} // all skills of actor.
