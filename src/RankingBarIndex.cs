using UnityEngine;

public class RankingBarIndex : MonoBehaviour {
	/// <summary>
	/// Read by RankingBar.GetPositionX, which treats it as 1-based.
	/// </summary>
	public int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetIndex(int index) {
		this.index = index;
	}

	public int GetIndex() {
		return index;
	}
}
