/*
 * On Awake, picks one prefab at random from mapPrefab and clones it as a child of this object, at
 * this object's position moved one unit along z.
 */
using UnityEngine;

public class FightingMap : MonoBehaviour {
	public GameObject [] mapPrefab;
	// Use this for initialization
	
	void Awake() {
		CreateMap();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void CreateMap() {
		// The integer overload excludes the maximum, so every element can be chosen; an empty
		// array makes the index lookup below throw.
		int mapIndex = Random.Range(0, mapPrefab.Length);
		GameObject map = Instantiate(mapPrefab[mapIndex], 
		                             mapPrefab[mapIndex].transform.position, 
		                             mapPrefab[mapIndex].transform.rotation) as GameObject;
		Vector3 pos = transform.position;
		pos.z ++;
		map.transform.parent = gameObject.transform;
		map.transform.position = pos;
		map.transform.localScale = mapPrefab[mapIndex].transform.localScale;
	}
}
