/*
 * Places a city's site prefabs under this object once, using lists held by the Town component on
 * the object tagged NetWork. City and CitySite hold serializable per-city layout data. Show reads
 * UserData.CityId, picks that city and instantiates one prefab per site at that site's position
 * and scale.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
 
public class City
{
	public int id;
	public string name;
	public List<CitySite> citySites=  new List<CitySite>();
}


[System.Serializable]
public class CitySite
{
	public SiteType type;
	public int id;
	public Vector2 sPosition;
	public Vector3 sScale=new Vector3(1,1,1);
}
public class ShowCity : MonoBehaviour {
	private int cityId;
	private Town townScript;
	private List<GameObject> sitePrefabs;
	private List<City> citys;
	private List<CitySite> citySites;

	private bool isStart;

	// Use this for initialization
	void Start () {
		isStart = true;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public bool IsStart {
		get {
			return isStart;
		}
		set {
			isStart = value;
		}
	}

	/// <summary>
	/// Show this city with site data.
	/// </summary>

	public void Show ()
	{
		// isStart limits Show to one run; setting IsStart back to true lets a later call add the
		// sites again.
		if(isStart)
		{
			isStart = false;

			townScript = GameObject.FindWithTag ("NetWork").GetComponent<Town> ();


			cityId = UserData.CityId;

			citys = townScript.Citys;
			citySites = citys[cityId].citySites;

			sitePrefabs = townScript.SitePrefabs;
			foreach(CitySite cs in citySites)
			{
				var go = Instantiate(sitePrefabs[cs.id]) as GameObject;
				go.transform.parent = this.transform;
				go.name = sitePrefabs[cs.id].name;
				// Z is y times 0.01, so a site at y 200 gets z 2, which keeps depth in step with
				// height.
				go.transform.localPosition = new Vector3(cs.sPosition.x,cs.sPosition.y,cs.sPosition.y*0.01f);
				go.transform.localScale = cs.sScale;
				go.transform.localRotation = Quaternion.identity;
			}
		}
	}
}
