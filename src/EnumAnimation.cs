/*
 * Declares the sets of states for actors and for audience members.
 */
using UnityEngine;

public enum ActorState
{
    WAIT,
    WALK,
    BOW,
    SHOW,
	HAPPY,
	LOSE
}


public enum AudienceState
{
    WAIT,
	HAPPY,
	LOSE,
    TALK
}
