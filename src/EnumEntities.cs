/*
 * Declares enumerations for character, site, product, breathing, zoom, motion, explosion and
 * construction-button kinds. Each member's integer value follows its declared order, starting at
 * zero.
 */
using UnityEngine;

public enum CharacterType
{
    /// <summary>
    /// PLAYER is 0 and NONE is 2, so inserting a member earlier shifts the value of every later
    /// member.
    /// </summary>
    PLAYER
    ,ENEMY
    ,NONE
    ,MONSTER0
    ,MONSTER1
    ,MONSTER2
    ,MONSTER3
    ,MONSTER4
    ,MONSTER5

}

public enum CharacterState
{
	WAIT,
	ATTACK
}

public enum SiteType
{
    HOTEL,
    STATION,
    ARMOR,
    ARMORUP,
    ARMS,
    ARMSUP,
    SETOUTSET,
    SETOUTUP,
	WOLDMAP,
	DECORATE
}

public enum ProductType
{
	BAMBOO,
	WOOD,
	JADE
}

public enum BreatheMode
{
		UP_AND_DOWN,
		LEFT_AND_RIGHT,
}
public enum ZoomMode
{
	STAY_THE_SAME,
	ZOOM_OUT,
	ZOOM_IN,
	ZOOM_OUT_X,
	ZOOM_IN_X,
	ZOOM_OUT_Y,
	ZOOM_IN_Y
}
public enum ModeOfMotion
{
	STAY_THE_SAME,
	GO_UP,
	GO_BOTTOM,
	GO_LEFT,
	GO_RIGHT,
	GO_UP_LEFT,
	GO_UP_RIGHT,
	GO_BOTTOM_LEFT,
	GO_BOTTOM_RIGHT
}
public enum ExplosionType
{
	ARROW,
	MAGIC,
	TURRET,
	KNIFE_ATTACK,
	LEVEL_UP
}

public enum InConstructionButton
{
	UPGRADE,
	CHALLENGE,
	UPDATE
}
