/*
 * Holds a city's hp and physical and magic defence, with plain getters and setters. Hurt subtracts
 * damage from hp. Once hp reaches 0 or below while the object is active, FixedUpdate deactivates
 * it and hides every object tagged "Bullet" or "Explorer". It then stores 1 under "Result" in
 * PlayerPrefs and sets UserData.Result to false. Deactivation stops FixedUpdate, so this runs
 * once.
 */
using UnityEngine;

public class MajorCity : MonoBehaviour 
{
	public float hp;
	public float phyDef;
	public float magicDef;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void FixedUpdate () 
	{
		if(gameObject.active && hp <= 0)
		{
			gameObject.SetActiveRecursively(false);
			HideBullet();
			PlayerPrefs.SetInt("Result",1);
			UserData.Result = false;
		}
	}
	
	public void HideBullet()
	{
		// FindGameObjectsWithTag returns only active objects.
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
		GameObject[] explores = GameObject.FindGameObjectsWithTag("Explorer");
		
		foreach(GameObject g in bullets)
		{
			if(g.active)
			g.SetActiveRecursively(false);
		}
		
		foreach(GameObject g in explores)
		{
			if(g.active)
			g. SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Subtracts the raw damage with no defence applied, e.g. hp 100 and Hurt(30) gives 70; hp can
	/// go below zero.
	/// </summary>
	public void Hurt(float hurt)
	{
		SetHp(hp - hurt);
	}
	
	/*hp*/
	public void SetHp(float hp)
	{
		this.hp = hp;
	}
	
	public float GetHp()
	{
		return hp;
	}
	
	/*phyDef*/
	public void SetPhyDef(float phyDef)
	{
		this.phyDef = phyDef;
	}
	
	public float GetPhyDef()
	{
		return phyDef;
	}
	
	/*magicDef*/
	public void SetMagicDef(float magicDef)
	{
		this.magicDef = magicDef;
	}
	
	public float GetMagicDef()
	{
		return magicDef;
	}
}
