using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class PlayerInfo : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {
		// Refreshes only when the flag is raised and then clears it, so the labels update once per
		// data arrival.
		if (UserData.PlayInfoDataComplete) {
			ISFSObject obj = UserData.UserDataArray.GetSFSObject(0);
			UserData.CurrentGold = obj.GetInt("gold");
			UserData.CurrentSilver = obj.GetInt("silver");
			UserData.PlayerLevel = UserData.MainHero.GetInt("currentLevel");
			List<string> labelTexts = new List<string>();
			labelTexts.Add(UserData.PlayerLevel+string.Empty);
			labelTexts.Add(UserData.CurrentGold+string.Empty);
			labelTexts.Add(UserData.CurrentSilver+string.Empty);
			// The first three children must be labels in the order level, gold, silver; any
			// further children are left as they are.
			if (labelTexts.Count <= transform.childCount) {
				for (int i = 0; i < labelTexts.Count; i++) {
					transform.GetChild(i).gameObject.GetComponent<UILabel>().text = labelTexts[i];
				}
			}
			UserData.PlayInfoDataComplete = false;
		}
	}
}
