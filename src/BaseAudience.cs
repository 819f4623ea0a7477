/*
 * Drives one audience member that now and then reacts to the fight with a face icon and an
 * animation. Start turns UserData.TotalHurt over TotalHp into happyChance and finds either a
 * Level_Fight or a CreateFightingHero on the object tagged "MainObject". FixedUpdate returns a
 * finished HAPPY, LOSE or TALK animation to WAIT, and calls Evaluate every 100 fixed steps while
 * IsShowed is false. Evaluate rolls a reaction. A favourable one raises Level_Fight.CurrentHp
 * toward HeartbeatNum and an unfavourable one lowers it, and both place a face sprite near this
 * object. PkFlag pins the chance at 50 and leaves CurrentHp alone.
 */
using UnityEngine;

public class BaseAudience : MonoBehaviour {
	/// <summary>
	/// Action indices passed to PlayAnimation's ChangeAct, IsEnd and ResetAction.
	/// </summary>
	const int act_wait = 0;			//待機
	const int act_happy = 1;		//高興
	const int act_lose = 2;			//投降
	const int act_talk = 3;			//交談
	
	public Vector2 faceOffPos;
	private AudienceState audState;
	private int happyChance;
	private Level_Fight levelFightScript;
	private CreateFightingHero pkScript;
	
	private bool isShowed;
	private PlayAnimation playAni;
	private bool pkFlag = false;
	private bool pkEndFlag = false;
	private int fixedSteps;
	
	private void Start () {
		// Integer percentage: TotalHurt 300 and TotalHp 1000 give 30, so about 30% of rolls in
		// Evaluate come out favourable.
		happyChance = (int)(((float)UserData.TotalHurt / UserData.TotalHp) * 100);
		
		// Only one script is kept. Level_Fight wins if both are present, and pkScript is then left
		// null.
		if (GameObject.FindWithTag ("MainObject")) {
			if (GameObject.FindWithTag ("MainObject").GetComponent<Level_Fight>()) {
				levelFightScript = GameObject.FindWithTag ("MainObject").GetComponent<Level_Fight>();
			} else if (GameObject.FindWithTag("MainObject").GetComponent<CreateFightingHero>()) {
				pkScript = GameObject.FindWithTag("MainObject").GetComponent<CreateFightingHero>();
			}
		}
		
		playAni = GetComponent<PlayAnimation>();
	}
	
	void FixedUpdate () {
		switch (audState) {
		case AudienceState.WAIT:
			break;
		case AudienceState.HAPPY:
			// After the PK fight ends, a HAPPY state is held and its animation is not reset to
			// WAIT.
			if (pkEndFlag)
				return;
			
			// Each reaction plays once: when it finishes, the action is rewound and the member
			// goes back to waiting.
			if (playAni.IsEnd(act_happy)) {
				playAni.ResetAction(act_happy);
				//等待
				ChangeState(AudienceState.WAIT);
			}
			break;
		case AudienceState.LOSE:
			if (playAni.IsEnd(act_lose)) {
				playAni.ResetAction(act_lose);
				//等待
				ChangeState(AudienceState.WAIT);
			}
			break;
		case AudienceState.TALK:
			if (playAni.IsEnd(act_talk)) {
				playAni.ResetAction(act_talk);
				//等待
				ChangeState(AudienceState.WAIT);
			}
			break;
		}
		
		// Fixed steps are counted rather than frames or a timer, so the reaction rate follows the
		// fixed-update rate.
		if (!isShowed && ++fixedSteps % 100 == 0)
			Evaluate();
	}
	
	/// <summary>
	/// Besides playing the matching action, this records audState, which FixedUpdate uses to know
	/// which action to watch for its end.
	/// </summary>
	public void ChangeState(AudienceState state) {
		switch (state) {
		case AudienceState.WAIT:
			playAni.ChangeAct(act_wait);
			break;
		case AudienceState.HAPPY:
			playAni.ChangeAct(act_happy);
			break;
		case AudienceState.LOSE:
			playAni.ChangeAct(act_lose);
			break;
		case AudienceState.TALK:
			playAni.ChangeAct(act_talk);
			break;
		}
		
		audState = state;
	}
	
	private void Evaluate() {
		if (pkFlag)
			happyChance = 50;
		
		// The int overload excludes the upper bound, so i is 0 or 1 and half of all evaluations do
		// nothing.
		int i = Random.Range (0, 2);
		
		if (i == 1) {
			int max = 100;
			
			// Random.value is inclusive of 1, so evaluate runs 0..100. A roll of exactly 1 ends
			// the evaluation with no reaction.
			int evaluate = (int)(Random.value * max);
			
			if (evaluate == 1) {
				return;
			}
			
			//評價角色
			if (evaluate < happyChance) {
				if (!pkFlag) {
					// Closes half of IncDecNum's share of the gap to HeartbeatNum. CurrentHp 40,
					// HeartbeatNum 100 and IncDecNum 0.5 add (int)(60*0.5/2) = 15, giving 55. At
					// or above HeartbeatNum it is clamped to HeartbeatNum.
					if (levelFightScript.CurrentHp < levelFightScript.HeartbeatNum)
						levelFightScript.CurrentHp += (int)((levelFightScript.HeartbeatNum - levelFightScript.CurrentHp) * levelFightScript.IncDecNum / 2f);
					else
						levelFightScript.CurrentHp = levelFightScript.HeartbeatNum;
				}
				
				// Favourable faces are Face0 or Face1.
				int f = Random.Range(0, 2);
				GameObject o = null;
				
				// The face comes from whichever fight script Start found; with neither, no face is
				// shown.
				if (levelFightScript)
					o = levelFightScript.GetFace();
				else if (pkScript)
					o = pkScript.GetFace();
				
				if (o) {
					// Only x and y are moved, to this member's local position plus faceOffPos; the
					// face keeps its own z.
					Vector3 p = o.transform.localPosition;
					p.x = transform.localPosition.x + faceOffPos.x;
					p.y = transform.localPosition.y + faceOffPos.y;
					o.transform.localPosition = p;
					o.GetComponent<UISprite>().spriteName = "Face" + f;
					o.SetActiveRecursively(true);
				}
				
				// f is 0..3. Only 1 switches to HAPPY and 3 to TALK, so half of favourable
				// reactions keep the current animation.
				f = Random.Range(0, 4);
				
				switch (f) {
				case 1:
					ChangeState(AudienceState.HAPPY);
					break;
				case 3:
					ChangeState(AudienceState.TALK);
					break;
				}
			} else {
				if (!pkFlag) {
					// On either side of half TotalHp the same amount is subtracted. CurrentHp 40,
					// HeartbeatNum 100 and IncDecNum 0.5 remove 15, leaving 25; above HeartbeatNum
					// the gap is negative and the subtraction raises it. At zero or below,
					// CurrentHp is set to 0.
					if (levelFightScript.CurrentHp > 0) {
						if (levelFightScript.CurrentHp > UserData.TotalHp / 2)
							levelFightScript.CurrentHp -= (int)((levelFightScript.HeartbeatNum - levelFightScript.CurrentHp) * levelFightScript.IncDecNum / 2f);
						else
							levelFightScript.CurrentHp -= (int)((levelFightScript.HeartbeatNum - levelFightScript.CurrentHp) * levelFightScript.IncDecNum / 2f);
					} else
						levelFightScript.CurrentHp = 0;
				}
				
				// Unfavourable faces are Face2 or Face3. 2 plays LOSE and 3 plays TALK, so every
				// unfavourable reaction changes the animation.
				int f = Random.Range(2, 4);
				GameObject o = null;
				
				if (levelFightScript)
					o = levelFightScript.GetFace();
				else if (pkScript)
					o = pkScript.GetFace();
				
				if (o) {
					Vector3 p = o.transform.localPosition;
					p.x = transform.localPosition.x + faceOffPos.x;
					p.y = transform.localPosition.y + faceOffPos.y;
					o.transform.localPosition = p;
					o.GetComponent<UISprite>().spriteName = "Face" + f;
					o.SetActiveRecursively(true);
				}
				
				switch (f) {
				case 2:
					ChangeState(AudienceState.LOSE);
					break;
				case 3:
					ChangeState(AudienceState.TALK);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// While true, FixedUpdate short-circuits before incrementing fixedSteps, so the step count
	/// also pauses.
	/// </summary>
	public bool IsShowed {
		get {
			return isShowed;
		} set {
			isShowed = value;
		}
	}
	
	public bool PkFlag {
		get {
			return pkFlag;
		} set {
			pkFlag = value;
		}
	}
	
	public int HappyChance {
		get {
			return happyChance;
		} set {
			happyChance = value;
		}
	}
	
	/// <summary>
	/// While true, a HAPPY state is not returned to WAIT.
	/// </summary>
	public bool PkEndFlag {
		get {
			return pkEndFlag;
		} set {
			pkEndFlag = value;
		}
	}
}
