/*
 * Counts Second down by one per second of frame time until it reaches 0. Setting Second starts the
 * count, and a value of 0 or below keeps it idle.
 */
using UnityEngine;

public class UpdateSecond : MonoBehaviour {
	private float elapsedTime;
	private int second;
	
	private void Start () {
	}
	
	private void Update () {
		if (second <= 0)
			return;
		
		if (elapsedTime >= 1f) {
			second--;
			elapsedTime = 0;
		}
		
		elapsedTime += Time.deltaTime;
	}
	
	public int Second {
		get {
			return second;
		} set {
			second = value;
		}
	}
}
