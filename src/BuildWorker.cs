/*
 * Times one construction job and reports it to Level. TargetId and BuildTime (in seconds) are set
 * from outside. Update adds frame time until BuildTime is reached, then clears both counters,
 * calls levelScript.BuildComplete(targetId) and deactivates this object. A BuildTime of 0 keeps it
 * idle.
 */
using UnityEngine;

public class BuildWorker : MonoBehaviour {
	public int id;
	private int buildTime;
	private int targetId;
	private float tmpTime;
	private Level levelScript;
	
	private void Start () {
		if (GameObject.FindWithTag ("Level")) {
			levelScript = GameObject.FindWithTag ("Level").gameObject.GetComponent<Level>();
		}
	}
	
	private void Update () {
		if (buildTime != 0) {
			// Counters are cleared before deactivating, so a reused worker starts fresh.
			if (tmpTime >= buildTime) {
				buildTime = 0;
				tmpTime = 0f;
				levelScript.BuildComplete(targetId);
				
				gameObject.SetActiveRecursively(false);
				return;
			}
			
			tmpTime += Time.deltaTime;
		}
	}
	
	public int BuildTime {
		get {
			return buildTime;
		} set {
			buildTime = value;
		}
	}
	
	public int TargetId {
		get {
			return targetId;
		} set {
			targetId = value;
		}
	}
	
	public int ID {
		get {
			return id;
		} set {
			id = value;
		}
	}
}
