/*
 * Only holds an inspector-set hero id and camp; Start and Update do nothing.
 */
using UnityEngine;

public class SelectPlayerData : MonoBehaviour {
	public int heroId;
	public int camp;
	
	private void Start () {
	
	}
	
	private void Update () {
	
	}
}
