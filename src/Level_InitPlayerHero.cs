/*
 * Polls each fixed step until UserData reports complete data, then asks the ShowHero component on
 * this object to show the station hero exactly once.
 */
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X.Entities.Variables;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Core;

public class Level_InitPlayerHero : MonoBehaviour {
	
	private bool initFlag = true;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(UserData.UserDataComplete && initFlag){
			
            this.gameObject.GetComponent<ShowHero>().ShowStationHero();
			
			initFlag = false;
		}
	}
}
