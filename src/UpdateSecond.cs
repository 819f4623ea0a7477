using UnityEngine;

/// <summary>
/// One-second countdown that stops at 0; it is started by setting Second.
/// </summary>
public class UpdateSecond : MonoBehaviour {
	private float tmpTime;
	private int second;
	
	private void Start () {
	}
	
	private void Update () {
		if (second <= 0)
			return;
		
		if (tmpTime >= 1f) {
			second--;
			tmpTime = 0;
		}
		
		tmpTime += Time.deltaTime;
	}
	
	public int Second {
		get {
			return second;
		} set {
			second = value;
		}
	}
}
