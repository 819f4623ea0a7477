/*
 * Holds the stats, skill slots and animation state of a fighting character; Player subclasses it
 * and fills the fields from server data. ChangeState picks the player or enemy action index,
 * depending on whether the object is tagged "Player", and sends it to PlayAnimation.
 * CheckBuffState applies one tick of the debuff and, for the player, every entry of UserData.Buff,
 * writing HP and SP gains to labels under levelFight.PlayerInfo. RandomSkill chooses a slot by
 * weighted probability from usingSkills. Most other members are property wrappers over the fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseCharacter : MonoBehaviour 
{
	
	/// <summary>
	/// Player action indices; enemies use the separate indices 3 and 4 below.
	/// </summary>
	protected const int act_wait = 0;			//待機
	protected const int act_attack = 1;		//攻撃
	protected const int attackActionNum = 1;		//攻撃アクション番号
	
	// Enemy
	protected const int enemy_act_wait = 3;			//待機
	protected const int enemy_act_attack = 4;		//攻撃
	
	public CharacterType enemyType;
	public int level;
	public float hp;
	public float hpIncrease;
	public float sp;
	public float spIncrease;
	public float phyDef;
	public float magicDef;
	public float strength;
	public float intellect;
	public float agility;
	public float strengthPotential;
	public float intellectPotential;
	public float agilityPotential;
	
	protected CharacterState state;
	/// <summary>
	/// Last action index sent to PlayAnimation.
	/// </summary>
	protected int act;
	public string name;
	protected int actorId;
	protected int maxSkills;
	/// <summary>
	/// One entry per skill slot, empty slots included (skillId 0), so list positions match slot
	/// numbers.
	/// </summary>
	protected List<ActorSkills> usingSkills = new List<ActorSkills>();
	protected int currentExp;
	protected int levelUpExp;
	protected int trainCost;
	protected int hireCost;
	protected float attackPower;
	protected float magicPower;
	protected float attackInterval;
	protected float lastAttackTime;
	protected float initHp;
	protected float initSp;
	protected float initAttackPower;
	protected float initMagicPower;
	
	/// <summary>
	/// x counts the remaining ticks and y is the HP lost per tick, as CheckBuffState uses them.
	/// </summary>
	protected Vector2 debuff = Vector2.zero;
	
	protected GameObject target;
	protected GameObject currentSkill;
	protected bool isFighting;
	protected Level levelScript;
	protected Level_Fight levelFight;
	protected PlayAnimation playAni;
	
	private bool exercised;
	private BaseCharacter targetScript;
	private bool deadFlag = true;
	
	/// <summary>
	/// Caches PlayAnimation. ChangeState looks it up again if it is still null.
	/// </summary>
	private void Awake () {
		if (playAni == null) {
			playAni = gameObject.GetComponent<PlayAnimation>();
		}
	}
	
	protected virtual void Ai () {
		
		switch (state) {
		
		case CharacterState.WAIT:
			break;
		
		case CharacterState.ATTACK:
			
			break;
			
		}
	}
	
	public virtual void ChangeState (CharacterState state) {
		// Requesting the current state is ignored, so the running animation is not restarted.
		if (this.state == state) {
			return;
		}

		this.state = state;
		
		switch (state) {
		case CharacterState.WAIT:
			if (this.gameObject.tag == "Player")
				act = act_wait;
			else
				act = enemy_act_wait;
			
			if (playAni == null) {
				playAni = GetComponent<PlayAnimation>();
			}
			playAni.ChangeAct(act);
			break;
		
		case CharacterState.ATTACK:
			if (this.gameObject.tag == "Player")
				act = act_attack;
			else
				act = enemy_act_attack;
			
			if (playAni == null) {
				playAni = GetComponent<PlayAnimation>();
			}
			playAni.ChangeAct(act);
			break;
			
		}
	}
	
	public void CheckBuffState () {
		// Each call removes debuff.y HP and uses up one tick until x reaches 0.
		if (debuff.x != 0f) {
			hp -= debuff.y;
			debuff.x--;
		}
		
		if (this.gameObject.tag == "Player") {
			for (int i = 0; i < UserData.Buff.Count; i++) {
				// Buff entries: x selects the kind (1 HP, 2 SP, 3 attack power, 4 magic power) and
				// y is a percentage of the initial value.
				switch ((int)UserData.Buff [i].x) {
				case 1:
					// The gain is capped at initHp. With initHp 500 and a 10% buff it is 50, but
					// at hp 480 it is cut to 20. The label shows the capped gain, "+0" when
					// already full.
					int hpGain = (int)(initHp * (UserData.Buff [i].y / 100));
					if (hp + hpGain > initHp) {
						hpGain = (int)(initHp - hp);
					}
					if (hpGain != 0)
						hp += hpGain;
					levelFight.PlayerInfo.transform.FindChild("PlusHp").gameObject.GetComponent<UILabel>().text = "[99ff00]+" + hpGain;
					break;
					
				case 2:
					// Same capping as HP, against initSp.
					int spGain = (int)(initSp * (UserData.Buff [i].y / 100));
					if (sp + spGain > initSp) {
						spGain = (int)(initSp - sp);
					}
					if (spGain != 0)
						sp += spGain;
					levelFight.PlayerInfo.transform.FindChild("PlusSp").gameObject.GetComponent<UILabel>().text = "[0099ff]+" + spGain;
					break;
					
				case 3:
					// Attack and magic buffs apply only while the power still equals its initial
					// value, so repeated calls do not stack. initAttackPower 200 with 15% adds 30
					// once.
					if (attackPower == initAttackPower) {
						attackPower += (int)(initAttackPower * (UserData.Buff [i].y / 100));
					}
					break;
					
				case 4:
					if (magicPower == initMagicPower) {
						magicPower += (int)(initMagicPower * (UserData.Buff [i].y / 100));
					}
					break;
				}
			}
		}
	}
	
	public void Attack () {
	}
	
	private void Hurt () {
		
	}
	
	private void InitSkill () {
		
	}
	
	/// <summary>
	/// Returns (skillId, slot) packed in a Vector2. It walks the slots, subtracting each
	/// useProbability from p until p falls inside one and skipping empty slots. Probabilities 30
	/// and 50 with p 45: slot 0 fails and p drops to 15, then slot 1 is chosen. If no slot matches,
	/// slot 0 is returned.
	/// </summary>
	private Vector2 RandomSkill () {
		int max = 100;
		int p = (int)(UnityEngine.Random.value * max);
		int skillSlot = 0;
		// Random.value can be exactly 1, giving 100; this keeps p in 0..99.
		if (p == max) {
			p--;
		}
		
		for (int i = 0; i < usingSkills.Count; i++) {
			if (usingSkills[i].skillId == 0)
				continue;
			if (p < usingSkills[i].useProbability) {
				skillSlot = i;
				break;
			} else
				p -= usingSkills[i].useProbability;
		}
		
		return new Vector2(usingSkills[skillSlot].skillId, skillSlot);
	}
	
	public string HeroInfoString () {
		// Each stat is truncated to an integer and followed by a newline.
		return ((int)strength).ToString () + "\n" 
				+ ((int)intellect).ToString () + "\n" 
				+ ((int)agility).ToString () + "\n";
	}
	
	public string PotentialInfo () {
		// Potentials are stored as fractions and shown as percentages, e.g. 0.05 gives "5%".
		return (strengthPotential * 100f).ToString () + "%\n" 
				+ (intellectPotential * 100f).ToString () + "%\n" 
				+ (agilityPotential * 100f).ToString () + "%";
	}
	
	public int ActorLevel {
		get {
			return level;
		} set {
			level = value;
		}
	}
	
	public int ActorId {
		get {
			return actorId;
		} set {
			actorId = value;
		}
	}
	
	public int CurrentExp {
		get {
			return currentExp;
		} set {
			currentExp = value;
		}
	}
	
	public int LevelUpExp {
		get {
			return levelUpExp;
		} set {
			levelUpExp = value;
		}
	}
	
	public int TrainCost {
		get {
			return trainCost;
		} set {
			trainCost = value;
		}
	}
	
	public int HireCost {
		get {
			return hireCost;
		} set {
			hireCost = value;
		}
	}
	
	public bool Exercised {
		get {
			return exercised;
		} set {
			exercised = value;
		}
	}
	
	public float HP {
		get {
			return hp;
		} set {
			hp = value;
		}
	}
	
	public float SP {
		get {
			return sp;
		} set {
			sp = value;
		}
	}
	
	/// <summary>
	/// Read-only; Player.InitPlayerPower sets it, and CheckBuffState caps HP gains with it.
	/// </summary>
	public float InitHp {
		get {
			return initHp;
		}
	}
	
	public float InitSp {
		get {
			return initSp;
		}
	}
	
	public float PhyDef {
		get {
			return phyDef;
		} set {
			phyDef = value;
		}
	}
	
	public float MagicDef {
		get {
			return magicDef;
		} set {
			magicDef = value;
		}
	}
	
	public float Strength {
		get {
			return strength;
		} set {
			strength = value;
		}
	}

	public float Intellect {
		get {
			return intellect;
		} set {
			intellect = value;
		}
	}
	
	public float Agility {
		get {
			return agility;
		} set {
			agility = value;
		}
	}

	public float StrengthPotential {
		get {
			return strengthPotential;
		} set {
			strengthPotential = value;
		}
	}
	
	public float IntellectPotential {
		get {
			return intellectPotential;
		} set {
			intellectPotential = value;
		}
	}
	
	public float AgilityPotential {
		get {
			return agilityPotential;
		} set {
			agilityPotential = value;
		}
	}
	
	public float AttackInterval {
		get {
			return attackInterval;
		} set {
			attackInterval = value;
		}
	}
	
	public string ActorName {
		get {
			return name;
		} set {
			name = value;
		}
	}

	public GameObject Target {
		get {
			return target;
		} set {
			target = value;
			// Also caches the target's BaseCharacter, so the assigned object must be non-null.
			targetScript = this.target.GetComponent<BaseCharacter>();
		}
	}
	
	public GameObject CurrentSkill {
		get {
			return currentSkill;
		} set {
			currentSkill = value;
		}
	}
	
	public Vector2 Debuff {
		get {
			return debuff;
		} set {
			debuff = value;
		}
	}
	
	public List<ActorSkills> UsingSkills {
		get {
			return usingSkills;
		}
	}
	
	public PlayAnimation PlayAni {
		get {
			return playAni;
		}
	}
	
	public bool IsFighting {
		get {
			return isFighting;
		} set {
			isFighting = value;
		}
	}
}
