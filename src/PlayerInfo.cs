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
			List<string> _data = new List<string>();
			_data.Add(UserData.PlayerLevel+string.Empty);
			_data.Add(UserData.CurrentGold+string.Empty);
			_data.Add(UserData.CurrentSilver+string.Empty);
			// The first three children must be labels in the order level, gold, silver; any
			// further children are left as they are.
			if (_data.Count <= transform.childCount) {
				for (int i = 0; i < _data.Count; i++) {
					transform.GetChild(i).gameObject.GetComponent<UILabel>().text = _data[i];
				}
			}
			UserData.PlayInfoDataComplete = false;
		}
	}
}
