/*
 * Drives one actor's animation as a small state machine: ChangeState starts the matching act on
 * PlayAnimation and records the state, and FixedUpdate advances it each physics step. In WALK the
 * actor moves down and grows until it has gone maxMoveRange below its start height, or until
 * PkFlag is set, and then it bows. Only the first finished bow leads to SHOW; later bows return to
 * WAIT. PkFlag and PkEndFlag are set from outside. ChangeState needs playAni, so it must not be
 * called before Start has run.
 */
using UnityEngine;
public class BaseActor : MonoBehaviour 
{
	const int act_wait = 0; /*待机*/
	const int act_walk = 1; /*行走*/
	const int act_bow = 2;   /*鞠躬*/
	const int act_show = 3;/*阅兵*/
	const int act_happy = 4;/*高兴*/
	const int act_lose = 5;/*失败*/
	
	private PlayAnimation playAni;
	private ActorState actorState;
	private bool isShowed; //是否出场过
	private float scalSpeed = 0.01f;
	private int moveSpeed = 5;
	private int maxMoveRange = 50;
	private int initHeight;
	private bool pkFlag = false; //检测是否进行战斗
	private bool pkEndFlag = false; //输赢后的状态是否结束
	
	void Start () 
	{
		playAni = GetComponent<PlayAnimation>();
		// Truncated to int. The walk ends once y reaches initHeight - maxMoveRange; for example, a
		// start of 100 stops at 50 after ten steps of 5.
		initHeight = (int)transform.localPosition.y;
	}
	
	void FixedUpdate () 
	{	
		switch(actorState)
		{
		 case ActorState.WAIT:

		 break;
		 case ActorState.WALK:
		 Walk();

	     break;
		  case ActorState.BOW:
		  if(playAni.IsEnd(act_bow))
		  {
				 playAni.ResetAction(act_bow);
                 // isShowed makes sure only the first completed bow goes on to SHOW.
                 if(isShowed)
				 {
					ChangeState(ActorState.WAIT);
				 }
				 else
				 {
	                isShowed = true;
			        ChangeState(ActorState.SHOW);
				 }
		  }
		  break;
		  case ActorState.SHOW:

		  Show();
		  break;
		  case ActorState.HAPPY:

		  break;
		  case ActorState.LOSE:
		  // While PkEndFlag is true, LOSE stays on its animation and never returns to WAIT.
		  if(pkEndFlag)
		  {
		     return;
		  }
		  if(playAni.IsEnd(act_lose))
		  {
				playAni.ResetAction(act_lose);
                ChangeState(ActorState.WAIT);
		  }
		  break;
		}	
	}
	
	//状态控制
	public void ChangeState(ActorState state)
	{
		switch(state)
		{
		 case ActorState.WAIT:
		 playAni.ChangeAct(act_wait);
		 break;
		 case ActorState.WALK:
		 playAni.ChangeAct(act_walk);
		 break;
		  case ActorState.BOW:
		  playAni.ChangeAct(act_bow);
	      break;
		  case ActorState.SHOW:
		  playAni.ChangeAct(act_show);
		  break;
		  case ActorState.HAPPY:
		  playAni.ChangeAct(act_happy);
		  break;
		  case ActorState.LOSE:
		  playAni.ChangeAct(act_lose);
		  break;
		}
		actorState = state;
	}
	//待机行走, 当检测到出站时
	private void Walk()
	{
		// A pending fight stops the walk at once and bows from wherever the actor is.
		if(pkFlag)
		{
            ChangeState(ActorState.BOW);
			return;
		}
		if(transform.localPosition.y <= (initHeight - maxMoveRange))
		{
            ChangeState(ActorState.WAIT);
			ChangeState(ActorState.BOW);
		}
		else
		{
				Vector3 tmpScale = transform.localScale;
		        tmpScale.x += scalSpeed;
		        tmpScale.y += scalSpeed;
		        transform.localScale = tmpScale;
		        Vector3 tmpPos = transform.localPosition;
		        tmpPos.y -= moveSpeed;
		        transform.localPosition = tmpPos;
		}
	}

	private void Show()
	{
		
	}
	public bool PkFlag
	{
		get{return pkFlag;}
		set{pkFlag = value;}
	}
	public bool PkEndFlag
	{
		get{return pkEndFlag;}
		set{pkEndFlag = value;}
	}
}
