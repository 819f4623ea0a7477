/*
 * The InitExplosion overloads stamp a start time and switch the effect live, optionally with
 * power, an attack type and a four-value buff. FixedUpdate then hides the whole object 0.5 seconds
 * after that start time and clears its timing state.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
	public  ExplosionType   explType;
	private float			stateTime;
	private bool			actionFlag;
	private float			power;
	private int				attackType;
	private Vector4			buffInfo;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{	
		if(actionFlag == true)
		{
			// The check uses Time.timeSinceLevelLoad, so callers must pass stateTime on that same
			// clock.
			if(Time.timeSinceLevelLoad - stateTime >= 0.5f)
			{
				gameObject.SetActiveRecursively(false);
				this.stateTime = 0f; 
				this.actionFlag = false;
			}
		}	
	}

	void OnTriggerEnter(Collider collider)
	{
		if(true == gameObject.active)
		{
			float	absorbProb =  0;
			if(0 == attackType)			// ЮяРэЙЅЛї
			{
			}
			else if(1 == attackType)	// ФЇЗЈЙЅЛї
			{
			}
		}
	}

	/// <summary>
	/// This shortest overload leaves power, attack type and buff as the previous setup left them.
	/// </summary>
	public void InitExplosion(float stateTime, bool actionFlag)
	{
		this.stateTime = stateTime;
		this.actionFlag = actionFlag;
	}

	public void InitExplosion(float power, int attackType, float stateTime, bool actionFlag)
	{
		this.power = power;
		this.attackType = attackType;
		this.stateTime = stateTime;
		this.actionFlag = actionFlag;
	}

	public void InitExplosion(float power, int attackType, float stateTime, bool actionFlag, Vector4 buffInfo)
	{
		this.power = power;
		this.attackType = attackType;
		this.stateTime = stateTime;
		this.actionFlag = actionFlag;
		this.buffInfo = buffInfo;
	}
}
