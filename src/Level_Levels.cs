/*
 * Holds the hero prefab, the audience prefab and a list of per-level attributes, all set in the
 * inspector. Level_Fight looks this component up by tag and reads the two prefabs through
 * PlayerPrefab and EnemyPrefab.
 */
using UnityEngine;
using System.Collections.Generic;
public class Level_Levels : MonoBehaviour
{
	/*components references*/
	public GameObject playerPrefab;
	/// <summary>
	/// Despite the plural name, this is a single object, returned by EnemyPrefab.
	/// </summary>
	public GameObject enemyPrefabs;
	
	/*scripts*/
	public List<LevelAttribute> levelAttribute = new List<LevelAttribute>();
	
	
	/*start the game*/
	void Start()
	{
		
	}
	
	void FixedUpdate()
	{
		
	}
	
	/*properties*/
	public GameObject PlayerPrefab
	{
		get
		{
			return playerPrefab;
		}
	}
	public GameObject EnemyPrefab
	{
		get
		{
			return enemyPrefabs;
		}
	}
	
	/*functions*/
	
	public LevelAttribute GetLevelInfo(int levelIndex)
	{
		// No bounds check; an index outside the list throws ArgumentOutOfRangeException.
		return levelAttribute[levelIndex];
	}
}


/// <summary>
/// Serializable entry for levelAttribute holding a level number.
/// </summary>
[System.Serializable]
public class LevelAttribute
{
	public int level = 0;

} // Level attribute.
