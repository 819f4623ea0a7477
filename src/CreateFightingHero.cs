/*
 * Builds a fight scene under this object and plays it on a timer. Start removes the object tagged
 * "Panel", clones one hero per entry in UserData.PlayerAniArray and UserData.EnemyAniArray, one
 * audience member per UserData.BaseEnemyDataArray entry, and one hidden face per audience member.
 * One second later Action sets the heroes walking and opens a show phase. During that phase
 * FixedUpdate swings currentHp toward random targets. After showSecond seconds everyone bows and
 * currentHp slides to finalHp. CountReward then sets winner and loser states, and one second after
 * that ShowResult fills in the result label.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

/**
 * 挂在对战场景的默认摄像机上，根据从服务器传来的玩家和对手的角色动画名称，动态加载
 * 这些动画，并使他们动起来，同时显示双方造成的伤害的变化状况以及胜利方的代表详情。
 */
public class CreateFightingHero : MonoBehaviour {
	/// <summary>
	/// One prefab serves every hero on both sides. Its own PlayAnimation is given each hero's
	/// animation name just before that hero is cloned from it.
	/// </summary>
	public GameObject fightingHeroPref;

	public GameObject audiencePref;

	public GameObject facePrefab;

	/// <summary>
	/// Local position of the first player hero; enemies use the same values with x negated. For
	/// example, firstActorPos (-200, 0) and heroInterval (-50, 30) put player hero 1 at (-250, 30)
	/// and enemy hero 1 at (250, 30).
	/// </summary>
	public Vector2 firstActorPos;

	public Vector2 heroInterval;

	public Vector2 firstAudPos;

	/// <summary>
	/// Horizontal gap between neighbouring audience members. audRowInteval is the vertical drop to
	/// the second row, and lineMaxAudNumber is the index of the first member placed in that row.
	/// </summary>
	public int audLineInteval;

	public int audRowInteval;

	public int lineMaxAudNumber = 10;
	
	/// <summary>
	/// Length of the random swinging phase in seconds; Action also divides by it to get hpWave.
	/// </summary>
	public int showSecond = 15;

	public GameObject result;

	private List<GameObject> playerActorList = new List<GameObject>();
	
	private List<GameObject> enemyActorList = new List<GameObject>();

	private List<GameObject> audienceList = new List<GameObject>();

	private List<GameObject> faceList = new List<GameObject>();

	/// <summary>
	/// Bar value on the 0..UserData.TotalHp scale; it starts at half of TotalHp.
	/// </summary>
	private int currentHp;

	/// <summary>
	/// Target that currentHp moves toward during the show phase. It is re-picked every 50th frame.
	/// </summary>
	private int randomHp;

	private int hpWave;

	private int finalHp;

	/// <summary>
	/// Level time at which Action started the show phase. FixedUpdate compares it with showSecond
	/// to decide when the phase ends.
	/// </summary>
	private float showStartTime;

	private bool showFlag;

	/// <summary>
	/// Set when the show phase times out and cleared once currentHp has reached finalHp and
	/// CountReward has run, so CountReward runs once.
	/// </summary>
	private bool cutFlag;

	void Start () {
		// An object tagged "Panel" must exist, otherwise the lookup returns null and the rest of
		// Start does not run.
		Destroy (GameObject.FindGameObjectWithTag ("Panel").gameObject);
		currentHp = UserData.TotalHp / 2;
		CreatePlayerHeros ();
		CreateEnemyHeros ();
		CreateAudience ();
		CreateFaces ();
		// Action is invoked by its string name, so renaming the method breaks the call silently.
		Invoke ("Action", 1.0f);
	}
	
	void FixedUpdate () {
		// Closing phase: step half of hpWave per tick toward finalHp and clamp on overshoot. With
		// TotalHp 1000 and showSecond 15, hpWave is 500/15 = 33 and the step is 16. From 500
		// toward 400, the seventh tick gives 388, which is clamped to 400. If a step lands exactly
		// on finalHp, the next tick takes the else branch.
		if (cutFlag) {
			if (currentHp > finalHp) {
				currentHp -= hpWave/2;
				if (currentHp < finalHp) {
					currentHp = finalHp;
					CountReward();
					cutFlag = false;
				}
			} else if (currentHp < finalHp) {
				currentHp += hpWave/2;
				if (currentHp > finalHp) {
					currentHp = finalHp;
					CountReward();
					cutFlag = false;
				}
			} else {
				CountReward();
				cutFlag = false;
			}
				// Returning here keeps the show-phase code from running in the same tick.
				return;
		} 
		if (showFlag) {
			// Timeout: heroes bow, audience members are marked finished and made happy, and
			// control passes to the closing phase on the next tick.
			if (Time.timeSinceLevelLoad >= showStartTime + showSecond) {
				foreach (GameObject obj in playerActorList) {
					obj.GetComponent<BaseActor>().ChangeState(ActorState.BOW);
				}
				foreach (GameObject obj in enemyActorList) {
					obj.GetComponent<BaseActor>().ChangeState(ActorState.BOW);
				}
				foreach (GameObject obj in audienceList) {
					obj.GetComponent<BaseAudience>().PkEndFlag = true;
					obj.GetComponent<BaseAudience>().ChangeState(AudienceState.HAPPY);
				}
				showFlag = false;
				cutFlag = true;
				return;
			}
			// Time.frameCount counts rendered frames, not physics ticks. The re-pick can therefore
			// run zero times or several times during a frame whose number is a multiple of 50.
			if (Time.frameCount % 50 == 0) {
				// The integer overload excludes the upper bound, so targets lie in 1..TotalHp-1.
				randomHp = Random.Range(1, UserData.TotalHp);
			}
			// Same half-hpWave step and clamp as the closing phase, but aimed at the current
			// random target.
			if (currentHp < randomHp) {
				currentHp += hpWave/2;
				if (currentHp > randomHp) {
					currentHp = randomHp;
				}
			} else if (currentHp > randomHp) {
				currentHp -= hpWave/2;
				if (currentHp < randomHp) {
					currentHp = randomHp;
				}
			}
		}

	}

	//根据服务器传来的信息加载资源动画并设置位置
	private void CreatePlayerHeros() {
		// Each element of PlayerAniArray is an SFSObject whose "heroAnimation" string names the
		// clip for one hero.
		for (int i = 0; i < UserData.PlayerAniArray.Count; i++) {
			fightingHeroPref.GetComponent<PlayAnimation>().SetAniFileName(UserData.PlayerAniArray.GetSFSObject(i).GetUtfString("heroAnimation"));
			playerActorList.Add( Instantiate( fightingHeroPref, fightingHeroPref.transform.position, fightingHeroPref.transform.rotation )as GameObject );
			playerActorList[i].transform.parent = gameObject.transform;
			// The clone is parented first, so the prefab's world position becomes its local
			// position under this camera.
			playerActorList[i].transform.localPosition = fightingHeroPref.transform.position;
			playerActorList[i].transform.localScale = fightingHeroPref.transform.localScale;
			playerActorList[i].GetComponent<BaseActor>().PkFlag = true;
			Vector3 vect3 = playerActorList[i].transform.localPosition;
			vect3.x = firstActorPos.x + heroInterval.x * i;
			vect3.y = firstActorPos.y + heroInterval.y * i;
			playerActorList[i].transform.localPosition = vect3;
			// Zeroing the z scale flattens the clone along the depth axis.
			vect3 = playerActorList[i].transform.localScale;
			vect3.z = 0;
			playerActorList[i].transform.localScale = vect3;
		}
	}
	
	/// <summary>
	/// Mirrors CreatePlayerHeros with the x offset negated, which places the enemies on the
	/// opposite side of the origin.
	/// </summary>
	private void CreateEnemyHeros() {
		for (int i = 0; i < UserData.EnemyAniArray.Count; i++) {
			fightingHeroPref.GetComponent<PlayAnimation>().SetAniFileName(UserData.EnemyAniArray.GetSFSObject(i).GetUtfString("heroAnimation"));
			enemyActorList.Add( Instantiate( fightingHeroPref, fightingHeroPref.transform.position, fightingHeroPref.transform.rotation )as GameObject );
			enemyActorList[i].transform.parent = gameObject.transform;
			enemyActorList[i].transform.localPosition = fightingHeroPref.transform.position;
			enemyActorList[i].transform.localScale = fightingHeroPref.transform.localScale;
			enemyActorList[i].GetComponent<BaseActor>().PkFlag = true;
			Vector3 vect3 = enemyActorList[i].transform.localPosition;
			vect3.x = -firstActorPos.x - heroInterval.x * i;
			vect3.y = firstActorPos.y + heroInterval.y * i;
			enemyActorList[i].transform.localPosition = vect3;
			vect3 = enemyActorList[i].transform.localScale;
			vect3.z = 0;
			enemyActorList[i].transform.localScale = vect3;
		}
	}

	/// <summary>
	/// Lays the audience out from firstAudPos. Odd indices go right and even indices go left, each
	/// one audLineInteval beyond index i-2. With lineMaxAudNumber 10, gap 100 and firstAudPos.x 0,
	/// row one has x = 0, 100, -100, 200, -200 … and index 9 at 500. Every index from 10 on is on
	/// row two: -50, 50, -150, 150, -250 …
	/// </summary>
	private void CreateAudience() {
		for (int i = 0; i < UserData.BaseEnemyDataArray.Count; i++) {
			audiencePref.GetComponent<PlayAnimation>().SetAniFileName(UserData.BaseEnemyDataArray.GetSFSObject(i).GetUtfString("animation"));
			audienceList.Add( Instantiate( audiencePref, audiencePref.transform.position, audiencePref.transform.rotation )as GameObject );
			audienceList[i].transform.parent = gameObject.transform;
			audienceList[i].transform.localPosition = audiencePref.transform.position;
			audienceList[i].transform.localScale = audiencePref.transform.localScale;
			audienceList[i].GetComponent<BaseAudience>().PkFlag = true;
			Vector3 vect3 = audienceList[i].transform.localPosition;
			if (i == 0) {
				vect3.x = firstAudPos.x;
				vect3.y = firstAudPos.y;
			} else if (i == lineMaxAudNumber) {
				vect3.x = firstAudPos.x - audLineInteval/2;
				vect3.y = firstAudPos.y - audRowInteval;
				vect3.z -= 1;
			} else {
				if ((i & 1) == 1) {
					if (i < lineMaxAudNumber) {
						if (i - 2 < 0) {
							vect3.x = firstAudPos.x + audLineInteval;
							vect3.y = firstAudPos.y;
						}
						else {
							vect3.x = audienceList[i - 2].transform.localPosition.x + audLineInteval;
							vect3.y = firstAudPos.y;
						}
					} else {
						if (i - 2 < lineMaxAudNumber) {
							// Later members read positions already written for earlier clones, so
							// the loop has to run in increasing index order.
							vect3.x = audienceList[lineMaxAudNumber].transform.localPosition.x + audLineInteval;
							vect3.y = firstAudPos.y - audRowInteval;
						}
						else {
							vect3.x = audienceList[i - 2].transform.localPosition.x + audLineInteval;
							vect3.y = firstAudPos.y - audRowInteval;
						}
						vect3.z -= 1;
					}
				}else {
					if (i < lineMaxAudNumber) {
						if (i - 2 <= 0) {
							vect3.x = firstAudPos.x - audLineInteval;
							vect3.y = firstAudPos.y;
						} else {
							vect3.x = audienceList[i - 2].transform.localPosition.x - audLineInteval;
							vect3.y = firstAudPos.y;
						}
					} else {
						if (i - 2 < lineMaxAudNumber) {
							vect3.x = audienceList[lineMaxAudNumber].transform.localPosition.x - audLineInteval;
							vect3.y = firstAudPos.y - audRowInteval;
						}else {
							vect3.x = audienceList[i - 2].transform.localPosition.x - audLineInteval;
							vect3.y = firstAudPos.y - audRowInteval;
						}
						vect3.z -= 1;
					}
				}
			}
			audienceList[i].transform.localPosition = vect3;
			vect3 = audienceList[i].transform.localScale;
			vect3.z = 0;
			audienceList[i].transform.localScale = vect3;
		}
	}

	/// <summary>
	/// Runs after CreateAudience because it makes exactly one face per audience member.
	/// </summary>
	private void CreateFaces() {
		for (int i = 0; i < audienceList.Count; i++) {
			faceList.Add( Instantiate( facePrefab, facePrefab.transform.position, facePrefab.transform.rotation )as GameObject );
			faceList[i].transform.parent = transform;
			faceList[i].transform.localPosition = facePrefab.transform.position;
			faceList[i].transform.localScale = facePrefab.transform.localScale;
			// Faces start inactive; GetFace looks for inactive ones.
			faceList[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// hpWave is the per-second amount, for example 500/15 = 33, giving a step of 16 per tick; at
	/// least 2, so that a small TotalHp still steps by 1 and the bar reaches finalHp.
	/// </summary>
	private void Action() {
		hpWave = Mathf.Max(2, currentHp / showSecond);
		// finalHp is the player's share of total damage on the TotalHp scale of currentHp and the
		// bar. If both hurts are 0 the division yields NaN, and casting it to int gives an
		// undefined value.
		finalHp = (int)(UserData.TotalHp * UserData.PlayerTotalHurt / (float)(UserData.PlayerTotalHurt + UserData.EnemyTotalHurt));
		// Stamps the start time that FixedUpdate measures showSecond against.
		showStartTime = Time.timeSinceLevelLoad;
		showFlag = true;
		for (int i = 0; i < playerActorList.Count; i++) {
			playerActorList[i].GetComponent<BaseActor>().ChangeState(ActorState.WALK);
		}
		for (int i = 0; i < enemyActorList.Count; i++) {
			enemyActorList[i].GetComponent<BaseActor>().ChangeState(ActorState.WALK);
		}
	}

	/// <summary>
	/// Ends the fight: the side with more total hurt becomes HAPPY and the other becomes LOSE.
	/// </summary>
	private void CountReward() {
		// A tie counts as a player loss, because the comparison is strict.
		if (UserData.PlayerTotalHurt > UserData.EnemyTotalHurt) {
			foreach (GameObject obj in playerActorList) {
				obj.GetComponent<BaseActor>().PkEndFlag = true;
				obj.GetComponent<BaseActor>().ChangeState(ActorState.HAPPY);
			}
			foreach (GameObject obj in enemyActorList) {
				obj.GetComponent<BaseActor>().PkEndFlag = true;
				obj.GetComponent<BaseActor>().ChangeState(ActorState.LOSE);
			}
		}
		else {
			foreach (GameObject obj in playerActorList) {
				obj.GetComponent<BaseActor>().PkEndFlag = true;
				obj.GetComponent<BaseActor>().ChangeState(ActorState.LOSE);
			}
			foreach (GameObject obj in enemyActorList) {
				obj.GetComponent<BaseActor>().PkEndFlag = true;
				obj.GetComponent<BaseActor>().ChangeState(ActorState.HAPPY);
			}
		}
		// The result panel appears one second after the win and lose poses.
		Invoke("ShowResult", 1.0f);
	}

	/// <summary>
	/// Builds the result text from message 103 or 104, chosen by the same comparison as
	/// CountReward. It appends message 27 or 28 only when an object tagged "NetWork" exists,
	/// picking 27 when that object has a FightRank. It then appends the integer "goldExperience"
	/// from UserData.Reward before showing the result object.
	/// </summary>
	private void ShowResult() {
		string reward = string.Empty;
		if (UserData.PlayerTotalHurt > UserData.EnemyTotalHurt) {
			reward = GetComponent<StaticMessage>().GetMessage (103);
		}
		else {
			reward = GetComponent<StaticMessage>().GetMessage (104);
		}
		if (GameObject.FindWithTag("NetWork")!=null) {
			if (GameObject.FindWithTag ("NetWork").GetComponent<FightRank> ()) {
				reward += GetComponent<StaticMessage>().GetMessage (27);
			}
			else {
				reward += GetComponent<StaticMessage>().GetMessage (28);
			}
		}
		result.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = reward + UserData.Reward.GetInt("goldExperience");
		result.SetActiveRecursively(true);
	}

	/// <summary>
	/// Returns the first inactive face, or null when all are active. A returned face stays inactive
	/// here, so repeated calls return the same object until something activates it.
	/// </summary>
	public GameObject GetFace() {
		for (int i = 0; i < faceList.Count; i++) {
			if (!faceList[i].active) {
				return faceList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A value set before Action runs also changes hpWave. A value set later changes where the
	/// stepping in FixedUpdate continues from.
	/// </summary>
	public int CurrentHp {
		get {
			return currentHp;
		}
		set {
			currentHp = value;
		}
	}

	public int ShowSecond {
		get {
			return showSecond;
		}
		set {
			showSecond = value;
		}
	}
}
