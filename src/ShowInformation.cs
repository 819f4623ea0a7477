/*
 * Fills the UILabel children of panels with values from UserData for several screens, and for hero
 * screens builds one model per server array entry so that heroList index i matches array index i.
 * heroIndex picks the hero on show. ChangeHero steps it and toggles the up and down buttons, then
 * a text helper shows only the model at heroIndex and rewrites the labels. A HeroExercise
 * component on this object decides whether the exercise or the recruit data and layout is used.
 * The exercise path also passes the index to the ShowTime component on the time object.
 */
using UnityEngine;

public class ShowInformation : MonoBehaviour {
	/// <summary>
	/// Action passed to ChangeAct on every model cloned in CreateHeros.
	/// </summary>
	const int act_show = 1;
	public GameObject infos;
	public GameObject infosA;
	public GameObject heroPrefab;
	public GameObject buttonHeroUp;
	public GameObject buttonHeroDown;
	public GameObject time;
    /// <summary>
    /// Local position given to each cloned model under this transform.
    /// </summary>
    public Vector3 heroOffPos;

	/// <summary>
	/// A value of -1 means no hero: ChangeHero and ChangeCurrentHero return at once, and the text
	/// helpers write "--" into every label.
	/// </summary>
	private int heroIndex = -1;
	/// <summary>
	/// Holds the models made by CreateHeros, one entry per array index, empty objects included.
	/// </summary>
	private System.Collections.Generic.List<GameObject> heroList = new System.Collections.Generic.List<GameObject>();
	
	/// <summary>
	/// Strings go to child labels 0, 1 and 2 of infos, in the order they are added.
	/// </summary>
	public void ShowAffairsForceInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(UserData.SpendMoney + string.Empty);
		list.Add(UserData.Times + string.Empty);
		list.Add(UserData.GetMoney + string.Empty);
		RefreshText(list, infos);
	}
	
	public void ShowAffairsNormalInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(UserData.Times + string.Empty);
		list.Add(UserData.GetMoney + string.Empty);
		RefreshText(list, infos);
	}
	
    public void ShowSacificeInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(UserData.SpendMoney + string.Empty);
		RefreshText(list, infos);
	}
	
	public void ShowExerciseInfo()
	{
		// In exercise mode CreateHeros stops before the last array entry, so heroList gets Count -
		// 1 entries.
		CreateHeros(UserData.BaseHeroDataArray);
		// Only the down button is shown here; the up button's state is not changed.
		if(UserData.BaseHeroDataArray.Count >= 1)
		{
			heroIndex = 0;
			buttonHeroDown.SetActiveRecursively(true);
		}
		else
		{
			heroIndex = -1;
		}
		AddExerciseInfoText();
		// The time list is set up before InitFlag is raised; HeroIndex is set to 0 even when
		// heroIndex is -1.
		time.GetComponent<ShowTime>().InitTimeList();
		time.GetComponent<ShowTime>().InitFlag = true;
		time.GetComponent<ShowTime>().HeroIndex = 0;
	}
	
	public void ShowBritetroInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(UserData.SpendMoney + string.Empty);
		// Free slots: with MaxHeroCount 10 and HeroCount 7 the label shows "3".
		list.Add((UserData.MaxHeroCount - UserData.HeroCount) + string.Empty);
		RefreshText(list, infos);
	}
	
	public void ShowBritetroBackInfo()
	{
		// Models from the last visit are destroyed and the list cleared, so that new entries start
		// at index 0 and match the array.
		for(int i = 0; i < heroList.Count; i++)
		{
			Destroy(heroList[i]);
		}
		heroList.Clear();
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();		
		// The branch depends on the field count of the first officer object, not on the length of
		// the array.
		if(UserData.BaseOfficerArray.GetSFSObject(0).Size() > 0)
		{
		    Debug.Log("111111111111111111111111111111111");
			CreateHeros(UserData.BaseOfficerArray);
			AddRecruitInfoText();
		}
		else
		{
			Debug.Log("2222222222222222222222222222222");
   			heroIndex = -1;
			AddRecruitInfoText();
			// The list is empty here, so this call writes nothing; the "--" text comes from
			// AddRecruitInfoText.
			RefreshText(list, infosA);
			GetComponent<Britetro>().messageBox.SetActiveRecursively(true);
			GetComponent<Britetro>().messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(3));
		}
		Debug.Log("aaaaaaaaaaaaaaaaaaaaaa");
	}
	
	public void ShowRecruitInfo()
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		list.Add(UserData.SpendMoney + string.Empty);
		list.Add((UserData.MaxHeroCount - UserData.HeroCount) + string.Empty);
		RefreshText(list, infos);
	}
	
	public void ShowRecruitBackInfo()
	{
		for(int i = 0; i < heroList.Count; i++)
		{
			Destroy(heroList[i]);
		}
		heroList.Clear();
		// The selection restarts at the first hero, so the up button is hidden and the down button
		// is shown.
		buttonHeroUp.SetActiveRecursively(false);
		buttonHeroDown.SetActiveRecursively(true);
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();		
		if(UserData.BaseOfficerArray.Count > 0)
		{		
			CreateHeros(UserData.BaseOfficerArray);
			AddRecruitInfoText();
		}
		else
		{
			heroIndex = -1;
			AddRecruitInfoText();
			GetComponent<OfficerRecruit>().messageBox.SetActiveRecursively(true);
			GetComponent<OfficerRecruit>().messageBox.GetComponent<Info_MessageBox>().ShowText(GetComponent<StaticMessage>().GetMessage(3));
		    GetComponent<OfficerRecruit>().messageBox.GetComponent<RotatActor>().StartAni(true);
	    }
	}
	
	public void ShowBuildingUpdateInfo(int costGold, int costSilver, int constructionLv)
	{
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		// Constructions 1 to 4 map to building messages 0 to 3. Any other value adds no name, so
		// the level and cost strings land in labels 0 and 1.
		switch(UserData.SelectedConstruction)
		{
		case 1:
			list.Add(GetComponent<BuildingInfo>().GetMessage(0));
			break;
		case 2:
			list.Add(GetComponent<BuildingInfo>().GetMessage(1));
			break;
		case 3:
			list.Add(GetComponent<BuildingInfo>().GetMessage(2));
			break;
		case 4:
			list.Add(GetComponent<BuildingInfo>().GetMessage(3));
			break;
		}
		list.Add("Lv." + constructionLv);
		// Costs of 100 gold and 50 silver give "100" + message 100 + two spaces + "50" + message
		// 101.
		list.Add(costGold + GetComponent<StaticMessage>().GetMessage(100) + "  " + costSilver + GetComponent<StaticMessage>().GetMessage(101));
		RefreshText(list, infos);
	}
	
	public void ShowRandomDataInfo()
	{
		// Entries are written only when the panel has at least as many children as there are
		// entries. Each child is found by the name "Player" + i, and its name is read from
		// RandomNameData at the same index.
		if(UserData.RandomData.Size() <= infos.transform.childCount)
		{
			for(int i = 0; i < UserData.RandomData.Size(); i++)
			{
				GameObject obj = infos.transform.FindChild("Player" + i).gameObject;
				obj.transform.FindChild("Button").gameObject.GetComponent<ActorIndex>().Index = i;
				obj.transform.FindChild("Label1").gameObject.GetComponent<UILabel>().text = UserData.RandomNameData.GetSFSObject(i).GetUtfString("uName");
				obj.transform.FindChild("Label2").gameObject.GetComponent<UILabel>().text = "Lv." + UserData.RandomData.GetSFSObject(i).GetInt("uLevel");
			}
		}
	}

	/// <summary>
	/// Only the sign of val counts, and the index moves by one. For example, with 3 heroes at index
	/// 1, val = 5 moves to index 2, which is the last, so the down button is hidden and the up
	/// button is shown.
	/// </summary>
	public void ChangeHero(int val)
	{
		if(heroIndex == -1)
		{
			return;
		}
		if(val > 0)
		{
			if(heroIndex + 1 < heroList.Count)
			{
				if(heroIndex + 1 == heroList.Count - 1)
				{
					buttonHeroDown.SetActiveRecursively(false);
				}
				heroIndex++;
				buttonHeroUp.SetActiveRecursively(true);
				if(GetComponent<HeroExercise>())
				{
					AddExerciseInfoText();
				}
				else
				{
					AddRecruitInfoText();
				}
			}
		}
		else if(val < 0)
		{
			if(heroIndex - 1 >= 0)
			{
				if(heroIndex - 1 == 0)
				{
					buttonHeroUp.SetActiveRecursively(false);
				}
				heroIndex--;
				buttonHeroDown.SetActiveRecursively(true);
				if(GetComponent<HeroExercise>())
				{
					AddExerciseInfoText();
				}
				else
				{
					AddRecruitInfoText();
				}
			}
		}
		// In exercise mode ShowTime gets the index even when no step was taken.
		if(GetComponent<HeroExercise>())
		{
			time.GetComponent<ShowTime>().InitFlag = true;
			time.GetComponent<ShowTime>().HeroIndex = heroIndex;
		}
			
	}

	/// <summary>
	/// Child i gets list[i] in sibling order. If there are fewer children than strings, nothing is
	/// written; extra children keep their old text.
	/// </summary>
	private void RefreshText(System.Collections.Generic.List<string> list, GameObject objParent)
	{
		Debug.Log("eeeeeeeeeeeeeeeeeeeeee");
		if(objParent.transform.childCount >= list.Count)
		{
			for(int i = 0; i < list.Count; i++)
			{
				objParent.transform.GetChild(i).gameObject.GetComponent<UILabel>().text = list[i];
			}
		}
	}

	/// <summary>
	/// In exercise mode each entry is an array whose first object holds the data; otherwise each
	/// entry is the object itself.
	/// </summary>
	private void CreateHeros(Sfs2X.Entities.Data.ISFSArray array)
	{
		for(int i= 0; i < array.Count; i++)
		{
			string aniFileName = null;
			if(GetComponent<HeroExercise>())
			{
      			if(i  == array.Count - 1)
			    {
				    break;
			    }
				aniFileName = array.GetSFSArray(i).GetSFSObject(0).GetUtfString("heroAnimation");
			}
			else
			{
				aniFileName = array.GetSFSObject(i).GetUtfString("heroAnimation");
			}
			if(aniFileName == null || aniFileName == string.Empty)
			{
				// An entry without a model keeps its place with an empty object, as heroIndex
				// reads heroList and the array at the same index.
				heroList.Add(new GameObject());
			    continue;
			}
			Debug.Log("2222222222222222222222222:*****" + aniFileName);
			// The file name is set on the prefab itself before cloning, so each clone is made from
			// the prefab holding this entry's name.
			heroPrefab.GetComponent<PlayAnimation>().SetAniFileName(aniFileName);
			Debug.Log("33333333333333");
			heroList.Add(Instantiate(heroPrefab, heroPrefab.transform.position, heroPrefab.transform.rotation) as GameObject);
			// heroList[i] assumes one list entry per array index, which holds while the list was
			// empty on entry.
			heroList[i].GetComponent<PlayAnimation>().ChangeAct(act_show);
			Debug.Log("4444444444444444444");
			heroList[i].transform.parent = transform;
			heroList[i].transform.localPosition = heroOffPos;
			heroList[i].transform.localScale = heroPrefab.transform.localScale;
			// Any created model resets the selection to 0. Only entry 0 is left active, and the
			// later models are hidden.
			heroIndex = 0;
			if(i != 0)
			{
				heroList[i].SetActiveRecursively(false);
			}
		}
	}

	private void AddRecruitInfoText()
	{
		Debug.Log("bbbbbbbbbbbbbbbbbb");
		// Only the selected model is shown before the labels are rewritten.
		ChangeCurrentHero();
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		if(heroIndex < 0)
		{
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			Debug.Log("ccccccccccccccccccccc");
		}
		else
		{
			// The increase is multiplied by zero, so hp is the base value, truncated by the cast:
			// 152.7 becomes "152".
			double hp = UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("hp") + 0d * UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("hpIncrease");
			list.Add(((int)hp) + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("power") + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("phyDef") + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("hit") + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("dodge") + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetDouble("crit") + string.Empty);
			list.Add(UserData.BaseOfficerArray.GetSFSObject(heroIndex).GetInt("ammunition") + string.Empty);
			// The eighth label shows the spend amount, not an officer field.
			list.Add(UserData.SpendMoney + string.Empty);
		    Debug.Log("dddddddddddddddddddddddd");
			
		}
		RefreshText(list, infosA);
	}

	private void AddExerciseInfoText()
	{
		ChangeCurrentHero();
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		if(heroIndex < 0)
		{
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
			list.Add("--");
		}
		else
		{

			// The level comes from UserHeroDataArray and the base stats from BaseHeroDataArray,
			// both at heroIndex, so the two arrays must share their order.
			int lv = UserData.UserHeroDataArray.GetSFSObject(heroIndex).GetInt("currentLevel");
			float strength = (float)UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetDouble("strength");
			float intellect = (float)UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetDouble("intellect");
			float strengthPotential = (float)UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetDouble("strengthPotential");
			float intellectPotential = (float)UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetDouble("intellectPotential");
			list.Add(UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetUtfString("heroName"));
			list.Add(GetComponent<RaceText>().GetText(UserData.BaseHeroDataArray.GetSFSArray(heroIndex).GetSFSObject(0).GetInt("race")));
			list.Add("Lv." + lv);
			list.Add(GetLevelAttribute(lv, strength, strengthPotential, true) + string.Empty);
			list.Add(GetLevelAttribute(lv, intellect, intellectPotential, true) + string.Empty);
			// These three values come from ExerciseInfo and are the same whichever hero is
			// selected.
			list.Add(UserData.ExerciseInfo.GetInt("experience") + string.Empty);
			list.Add(UserData.ExerciseInfo.GetInt("value") + string.Empty);
			list.Add(UserData.ExerciseInfo.GetUtfString("time"));
		}
		RefreshText(list, infos);
	}

	private void ChangeCurrentHero()
	{
		// With no selection the models keep their current active state.
		if(heroIndex >= 0)
		{
			for(int i = 0; i < heroList.Count; i++)
			{
				if(i == heroIndex)
				{
					heroList[i].SetActiveRecursively(true);
				}
				else
				{
					heroList[i].SetActiveRecursively(false);
				}
			}
		}
	}

	/// <summary>
	/// With isNormalAtt, the result is base * (1 + inc * (level - 1)): base 20, inc 0.1, level 5
	/// gives 28. Otherwise it is base + (level - 1) * inc: 20 + 4 * 3 gives 32. The cast truncates
	/// toward zero.
	/// </summary>
	private int GetLevelAttribute(int level, float baseAtt, float incAtt, bool isNormalAtt)
	{
		if(isNormalAtt)
		{
			return (int)(baseAtt + baseAtt * incAtt * (level - 1));
		}
		else
		{
			return (int)(baseAtt + (level - 1) * incAtt);
		}
	}

    /// <summary>
    /// Setting this changes neither the shown model, the buttons nor the labels.
    /// </summary>
    public int HeroIndex
	{
		get {return heroIndex;}
		set {heroIndex = value;}
	}
	
	public GameObject ExerciseTime
	{
		get {return time;}
		set {time = value;}
	}
}
