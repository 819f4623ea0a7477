using UnityEngine;

public class DefaultText : MonoBehaviour {
	public string text;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Supplies a fallback string set in the Inspector.
	/// </summary>
	public string GetText() {
		return text;
	}
}
