/*
 * Once UserData.InitExp is set, stretches this bar along x to show experience progress while
 * keeping its left edge where it started, then clears both initFlag and UserData.InitExp so it
 * runs only once.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class PlayerExpBar : MonoBehaviour {
	private int currentExp;

	private int nextLevelExp;

	private Vector3 expBarInitPos;

	private float expBarInitWidth;

	private bool initFlag = true;

	private ISFSObject obj;

	// Use this for initialization
	void Start () {
		expBarInitPos = gameObject.transform.position;
		// Full width is read from the collider, so the object needs one.
		expBarInitWidth = gameObject.collider.bounds.size.x;
		currentExp = 0;
		gameObject.transform.localScale = new Vector3(
			currentExp, 
			gameObject.transform.localScale.y, 
			gameObject.transform.localScale.z);
	}
	
	void FixedUpdate () {
		if (UserData.InitExp && initFlag) {
			obj = UserData.UserDataArray.GetSFSObject(0);
			currentExp = obj.GetInt("currentExperience");
			nextLevelExp = UserData.LevelExperience.GetInt("experience");
			float shownExp = 0;
			// When experience exceeds the level threshold only the excess is shown; 150 against
			// 100 gives a scale of 0.5.
			if (currentExp - nextLevelExp > 0) {
				shownExp = currentExp - nextLevelExp;
			}else {
				shownExp = currentExp;
			}
			gameObject.transform.localScale = new Vector3(
				shownExp/nextLevelExp, 
				gameObject.transform.localScale.y, 
				gameObject.transform.localScale.z);
			// Moves the bar left by half of the width it lost, which keeps its left edge fixed.
			gameObject.transform.position = new Vector3(expBarInitPos.x - (expBarInitWidth - gameObject.collider.bounds.size.x)/2,
			                                            expBarInitPos.y, expBarInitPos.z);
			initFlag = false;
			UserData.InitExp = false;
		}
	}
}
