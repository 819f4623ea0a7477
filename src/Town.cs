using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The town's layout on the NetWork object: for each city id (its position in Citys) the sites
/// that ShowCity places, each site's id being a position in SitePrefabs.
/// </summary>
public class Town : MonoBehaviour
{
	public List<City> Citys = new List<City>();
	public List<GameObject> SitePrefabs = new List<GameObject>();
}
