/*
 * The player's fighter, built from UserData's SFS records. InitPlayer reads the base stats from
 * the first hero record and the level and name from the first user record. InitPlayerPower then
 * scales them by level and fixes the initial values that CheckBuffState uses as caps.
 * InitUsingSkills fills one entry per skill slot. Once fighting with hp at 0 or below, FixedUpdate
 * marks the result as lost and shrinks the object horizontally to nothing.
 */
using UnityEngine;

public class Player : BaseCharacter {
	
	private void Start () {
		if (GameObject.FindWithTag ("MainObject")) {
			levelFight = GameObject.FindWithTag ("MainObject").GetComponent<Level_Fight>();
		}
	}
	
	private void FixedUpdate () {
		// Each fixed step removes 0.2 from x scale, so a scale of 1 vanishes in about five steps;
		// once x is not positive, the whole scale is zeroed.
		if (isFighting && hp <= 0) {
			levelFight.InitedFlag = false;
			UserData.Result = false;
			if (transform.localScale.x <= 0) {
				transform.localScale = Vector3.zero;
			} else {
				transform.localScale -= new Vector3 (0.2f, 0f, 0f);
			}
		}
	}
	
	public void InitPlayer () {
		Sfs2X.Entities.Data.ISFSObject ud = UserData.UserHeroDataArray.GetSFSObject(0);
		Sfs2X.Entities.Data.ISFSObject hero = UserData.BaseHeroDataArray.GetSFSArray(0).GetSFSObject(0);
		Sfs2X.Entities.Data.ISFSObject user = UserData.UserDataArray.GetSFSObject(0);
		
		level = user.GetInt ("uLevel");
		hp = (float) hero.GetDouble("hp");
		hpIncrease = (float) hero.GetDouble("hpIncrease");
		sp = (float) hero.GetDouble("sp");
		spIncrease = (float) hero.GetDouble("spIncrease");
		phyDef = (float) hero.GetDouble("phyDef");
		magicDef = (float) hero.GetDouble("magicDef");
		strength = (float) hero.GetDouble("strength");
		intellect = (float) hero.GetDouble("intellect");
		agility = (float) hero.GetDouble ("agility");
		strengthPotential = (float) hero.GetDouble("strengthPotential");
		intellectPotential = (float) hero.GetDouble ("intellectPotential");
		agilityPotential = (float) hero.GetDouble ("agilityPotential");
		name = user.GetUtfString ("uName");
		
		if (playAni == null) {
			playAni = GetComponent<PlayAnimation>();
		}

		InitPlayerPower ();
		InitUsingSkills ();
	}
	
	private void InitPlayerPower () {
		// Level 1 keeps the base values. hp 100 with hpIncrease 20 at level 5 gives 180.
		hp += (level - 1) * hpIncrease;
		sp += (level - 1) * spIncrease;
		initHp = hp;
		initSp = sp;
		
		// Each stat grows by its potential fraction per level above 1. Strength 20 with potential
		// 0.1 at level 3 becomes 20 + 0.1*2*20 = 24.
		strength = strength + strengthPotential * (level - 1) * strength;
		intellect = intellect + intellectPotential * (level - 1) * intellect;
		agility = agility + agilityPotential * (level - 1) * agility;
		
		// Power is s + (s/10)^2 + s/5, so strength 24 gives 24 + 5.76 + 4.8 = 34.56.
		attackPower = strength + Mathf.Pow (strength / 10, 2) + strength / 5;
		magicPower = intellect + Mathf.Pow (intellect / 10, 2) + intellect / 5;
		initAttackPower = attackPower;
		initMagicPower = magicPower;
	}
	
	private void InitUsingSkills () {
		for (int i = 0; i < UserData.MaxSkills; i++) {
			ActorSkills sk = new ActorSkills();
			
			sk.skillId = UserData.UsingSkills [i];
			// Empty slots get zero probability, which RandomSkill skips.
			if (sk.skillId == 0) {
				sk.skillProficiency = 0;
				sk.useProbability = 0;
				
				usingSkills.Add (sk);
				continue;
			}
			// Proficiency comes from the last UserSkillDataArray record, field "skill" +
			// (Skilled[i] + 1), so Skilled holds zero-based indices.
			sk.skillProficiency = UserData.UserSkillDataArray.GetSFSObject(UserData.UserSkillDataArray.Count - 1).GetInt ("skill" + (UserData.Skilled [i] + 1));
			sk.useProbability = UserData.SkillP [i];
			
			usingSkills.Add (sk);
		}
	}
}
