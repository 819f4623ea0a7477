using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Caches the StaticMessage on the same GameObject. InitInformation writes the player's name and level
/// into the "Name" and "Level" labels below it.
/// </summary>
public class PlayerMessageShow : MonoBehaviour {
	
	private StaticMessage mes;

	// Use this for initialization
	void Start () {
        mes = GetComponent<StaticMessage>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitInformation(ISFSObject obj) {   
		transform.FindChild("Name").GetComponent<UILabel>().text = mes.GetMessage(165) + obj.GetUtfString("uName");
		transform.FindChild("Level").GetComponent<UILabel>().text = obj.GetInt("uLevel") + string.Empty;
	}
}
