/*
 * Pools flag objects for the map. Start counts the objects tagged Folders and Levels, and
 * CreateCityFlag makes one hidden city flag per counted object plus one hidden battle flag, kept
 * last. GetCityFlag hands flags out from the front.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitCitys : MonoBehaviour
{
	public GameObject cityFlagPrefab;
	public GameObject battleFlagPrefab;
	
	private int folders;
	private int levels;
	
	List<GameObject> flagList = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{	
		folders = GameObject.FindGameObjectsWithTag("Folders").Length;		
		levels = GameObject.FindGameObjectsWithTag("Levels").Length;
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	private void CreateCityFlag()
	{			
		for(int index = 0; index < folders + levels; index++)
		{
			flagList.Add(Instantiate(cityFlagPrefab, cityFlagPrefab.transform.position, cityFlagPrefab.transform.rotation) as GameObject);
			flagList[flagList.Count - 1].transform.parent = gameObject.transform;
			flagList[flagList.Count - 1].SetActiveRecursively(false);
		}
		
		flagList.Add(Instantiate(battleFlagPrefab, battleFlagPrefab.transform.position, battleFlagPrefab.transform.rotation) as GameObject);
		flagList[flagList.Count - 1].SetActiveRecursively(false);
	}
	
	public GameObject GetCityFlag()
	{
		GameObject flag = null;
		flag = flagList[0];
		
		// With one item left, it returns null and keeps that item, so the battle flag is never
		// handed out: 3 folders and 10 levels give 14 items, and the 14th call returns null.
		if(1 == flagList.Count)
		{
			return null;
		}

		flagList.RemoveAt(0);
		
		return flag;
	}
	
	public GameObject GetBattleFlag()
	{
		return flagList[flagList.Count - 1];
	}
}
