using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Caches the StaticMessage on the same GameObject. InitInformation has no effect.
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

	}
}
