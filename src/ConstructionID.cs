/*
 * Carries a building's inspector-set id, which ProductConstruction passes on for harvesting, plus
 * a read-only level value.
 */
using UnityEngine;

public class ConstructionID : MonoBehaviour {
	public int id;
	private int level;
	private bool initFlag = false;
	
	public int ID {
		get {
			return id;
		}
	}
	
	public int Level {
		get {
			return level;
		}
	}
}
