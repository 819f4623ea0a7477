/*
 * Runs a team-building screen from the hero and team data in UserData. ShowTeamAndHeroInfo lays
 * out one icon per hero and one object per team slot, and these objects and their ActorIndex
 * values are the shared state the other methods read. A drag uses MoveActor, which shows and grows
 * a ghost icon under the pointer, and then ReleaseActor, which puts the dragged hero into the team
 * slot under the ghost. ShowCurrentHeroInfo selects a hero, spawns its animated preview and fills
 * in the stat labels. RefreshHeroInfo renumbers the icons and slots after the hero list changes.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class ShowTeamInfo : MonoBehaviour
{
	/// <summary>
	/// A sprite name is this prefix followed by the race number; race 2 gives "Race2".
	/// </summary>
	private const string heroSpriteName = "Race";
	private const int act_wait = 0;
	/// <summary>
	/// The act number passed to PlayAnimation.ChangeAct for the preview hero.
	/// </summary>
	private const int act_show = 3;
	
	public GameObject heroIcon;
	public GameObject teamHero;
	
	public GameObject heroIconBack;
	public GameObject teamIconBack;
	
	public GameObject heroNatureInfo;
	public GameObject heroInTeamInfo;
	
	public GameObject selectBox;
	public GameObject heroPrefab;
	public Vector3 heroOffsetPos;
	
	private UISprite ui;
	
	/// <summary>
	/// A working reference that ShowHeroInfo reuses from one loop pass to the next.
	/// </summary>
	private GameObject tmpHero;
	/// <summary>
	/// The drag ghost. It is created once in Start, and MoveActor and ReleaseActor show and hide
	/// it.
	/// </summary>
	private GameObject tmpHeroIcon;
	/// <summary>
	/// The preview hero. ShowCurrentHeroInfo destroys the old one before creating a new one, so at
	/// most one exists at a time.
	/// </summary>
	private GameObject currentHero;
	
	/// <summary>
	/// Entry j is team slot j. The ActorIndex of a slot is the position of its hero in
	/// BaseHeroDataArray, or -1 for a placeholder.
	/// </summary>
	private List<GameObject> teamHeroList = new List<GameObject>();
	/// <summary>
	/// Entry i is the icon for hero i of BaseHeroDataArray. The list can end up longer than the
	/// array, and RefreshHeroInfo then hides the extra icons.
	/// </summary>
	private List<GameObject> heroIconList = new List<GameObject>();

	public bool createTmpHeroIcon = true;
	/// <summary>
	/// MoveActor grows the ghost by this much per call while its width is below the target's width
	/// plus maxScal. With a target of width 60 and a ghost starting at 60, the ghost goes 65, 70,
	/// 75, 80, 85 and then stops, because 85 is not below 85. Nothing here shrinks it back.
	/// </summary>
	private float scalSpeed = 5;
	private float maxScal = 25;

    void Start()
    {
		tmpHeroIcon = Instantiate(heroIcon, heroIcon.transform.position, heroIcon.transform.rotation) as GameObject;
        tmpHeroIcon.transform.parent = transform.parent;
        tmpHeroIcon.transform.localScale = heroIcon.transform.localScale;

        // Removing the collider keeps the ghost from being hit by raycasts while it follows the
        // pointer.
        Destroy(tmpHeroIcon.collider);
        tmpHeroIcon.SetActiveRecursively(false);
    }
	
    void Update()
	{

    }

	/// <summary>
	/// Builds the icon and team-slot objects; calling it twice adds a second set of icons to
	/// heroIconList, so it is meant to run once per screen.
	/// </summary>
	public void ShowTeamAndHeroInfo()
	{
		GameObject heroParent = new GameObject("HeroIcons");
		GameObject teamHeroParent = new GameObject("TeamHeroIcons");
		
		heroParent.transform.parent = transform.parent;
		teamHeroParent.transform.parent = transform.parent;
		
		Vector3 pos = Vector3.zero;
		// Both parents sit at local z -2, with no x or y offset.
		pos.z -= 2f;
		heroParent.transform.localPosition = pos;
		heroParent.transform.localScale = Vector3.one;
		teamHeroParent.transform.localPosition = pos;
		teamHeroParent.transform.localScale = Vector3.one;
		
		// Entry j is slot j, as the drop, cancel and save code read the list: the team's heroes
		// fill their slots and hidden placeholders the rest.
		while(teamHeroList.Count < UserData.MaxTeamMembers)
		{
			teamHeroList.Add(null);
		}
		for(int i = 0; i < UserData.BaseHeroDataArray.Count; i++)
		{
			// Each entry of BaseHeroDataArray is an SFSArray whose first object holds that hero's
			// data.
			ISFSObject baseHero = UserData.BaseHeroDataArray.GetSFSArray(i).GetSFSObject(0);
			heroIconList.Add(Instantiate(heroIcon, heroIcon.transform.position, heroIcon.transform.rotation) as GameObject);
            heroIconList[i].transform.parent = heroParent.transform;
			// Icon i sits at child i of heroIconBack, so heroIconBack needs at least one child per
			// hero.
			heroIconList[i].transform.localPosition = heroIconBack.transform.GetChild(i).gameObject.transform.localPosition;		
			heroIconList[i].transform.localScale = heroIcon.transform.localScale;
			heroIconList[i].GetComponent<ActorIndex>().Index = i;
			heroIconList[i].GetComponent<UISprite>().spriteName = heroSpriteName + baseHero.GetInt("race");
			
			for(int j = 0; j < UserData.MaxTeamMembers; j++)
			{
				// The team's first object stores hero ids under the keys "Hero1" to "HeroN", and 0
				// marks an empty slot.
				int id = UserData.CurrentTeam.GetSFSObject(0).GetInt("Hero" + (j + 1));
				if(id == 0)
				{
					continue;
				}
				if(id == baseHero.GetInt("id"))
				{
					teamHeroList[j] = Instantiate(teamHero, teamHero.transform.position, teamHero.transform.rotation) as GameObject;
					teamHeroList[j].transform.parent = teamHeroParent.transform;
					teamHeroList[j].transform.localPosition = teamIconBack.transform.GetChild(j).gameObject.transform.localPosition;		
					// A slot is 5 units narrower and shorter than its background; an 80 by 80
					// background gives 75 by 75.
					Vector3 slotScale = teamIconBack.transform.GetChild(j).gameObject.transform.localScale;
					slotScale.x -= 5;
					slotScale.y -= 5;
					teamHeroList[j].transform.localScale = slotScale;
					// The slot stores the hero's position i in the array, not its server id; the
					// other methods match slots and icons by this number.
					teamHeroList[j].GetComponent<ActorIndex>().Index = i;
					teamHeroList[j].GetComponent<UISprite>().spriteName = heroSpriteName + baseHero.GetInt("race");
					
					// In-team mark j moves onto the hero's icon at local z 0, so the mark's number
					// follows the slot, not the icon.
					Vector3 markPos = heroIconList[i].transform.localPosition;
					markPos.z = 0;
					heroInTeamInfo.transform.GetChild(j).gameObject.transform.localPosition = markPos;
					
					heroIconList[i].GetComponent<DragButton>().InTeamFlag = true;
					heroInTeamInfo.transform.GetChild(j).gameObject.SetActiveRecursively(true);
					// The hero takes only the first slot whose id matches it.
					break;
				}
			}
		}
		// Fills the empty slots with hidden placeholders so ReleaseActor can always index
		// teamHeroList by slot. Placeholders carry Index -1, meaning no hero.
		for(int j = 0; j < UserData.MaxTeamMembers; j++)
		{
			if(teamHeroList[j] != null)
			{
				continue;
			}
			teamHeroList[j] = Instantiate(teamHero, teamHero.transform.position, teamHero.transform.rotation) as GameObject;
			teamHeroList[j].transform.parent = teamHeroParent.transform;
			teamHeroList[j].transform.localPosition = teamIconBack.transform.GetChild(j).gameObject.transform.localPosition;		
			Vector3 slotScale = teamIconBack.transform.GetChild(j).gameObject.transform.localScale;
			slotScale.x -= 5;
			slotScale.y -= 5;
			teamHeroList[j].transform.localScale = slotScale;
			teamHeroList[j].GetComponent<ActorIndex>().Index = -1;
			teamHeroList[j].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Positions hero icons and shows the in-team marks. With createIconFlag set, it creates a new
	/// icon under heroIcon's parent for every hero after the first. Without it, it reuses
	/// heroIconList, so ShowTeamAndHeroInfo must have run first.
	/// </summary>
	public void ShowHeroInfo(bool createIconFlag)
	{
		for(int i = 0; i < UserData.BaseHeroDataArray.Count; i++)
		{
			ISFSObject baseHero = UserData.BaseHeroDataArray.GetSFSArray(i).GetSFSObject(0);

			if(createIconFlag)
			{
				if(i != 0)
				{
					tmpHero = Instantiate(heroIcon, heroIcon.transform.position, heroIcon.transform.rotation) as GameObject;
					tmpHero.transform.parent = heroIcon.transform.parent;
					tmpHero.transform.localScale = heroIcon.transform.localScale;
					tmpHero.GetComponent<ActorIndex>().Index = i;
					ui = tmpHero.GetComponent<UISprite>();
				}				
			}
			else
			{
				tmpHero = heroIconList[i];
				tmpHero.GetComponent<ActorIndex>().Index = i;
				ui = tmpHero.GetComponent<UISprite>();
			}

			// Each icon moves to the world position of the first background child whose ActorIndex
			// matches the icon's. If no child matches, the icon stays where it is.
			for(int j = 0; j < UserData.MaxHeroCount; j++)
			{
				GameObject obj = heroIconBack.transform.GetChild(j).gameObject;
				
				if(obj.GetComponent<ActorIndex>().Index == tmpHero.GetComponent<ActorIndex>().Index)
				{
					tmpHero.transform.position = obj.transform.position;	
					break;
				}
			}       
			
			ui.spriteName = heroSpriteName + baseHero.GetInt("race");
			
			if(!createIconFlag)
			{
				heroIconList[i].SetActiveRecursively(true);
			}
			
			for(int j = 0; j < UserData.MaxTeamMembers; j++)
			{
				if(baseHero.GetInt("id") == UserData.CurrentTeam.GetSFSObject(0).GetInt("Hero" + (j + 1)))
				{
					GameObject inTeamMark = heroInTeamInfo.transform.GetChild(j).gameObject;
					// The mark takes the x and y of background child i but keeps its own z.
					Vector3 markPos = heroIconBack.transform.GetChild(i).gameObject.transform.position;
					markPos.z = inTeamMark.transform.position.z;
					inTeamMark.transform.position = markPos;
					inTeamMark.SetActiveRecursively(true);
					break;
				}
			}
		}
	}

	/// <summary>
	/// If CanDropOutHero allowed the hero at the selected index to be removed, no active slot holds
	/// that index. Active slots above it then shift down by one: with selected index 2, a slot
	/// holding 4 becomes 3. Inactive slots keep their numbers.
	/// </summary>
	public void RefreshHeroInfo()
	{
		for(int i = 0; i < teamHeroList.Count; i++)
		{
			if(teamHeroList[i].active && teamHeroList[i].GetComponent<ActorIndex>().Index >= selectBox.GetComponent<ActorIndex>().Index)
			{
				teamHeroList[i].GetComponent<ActorIndex>().Index--;
			}
		}

		for(int i = 0; i < UserData.BaseHeroDataArray.Count; i++)
		{
			ISFSObject baseHero = UserData.BaseHeroDataArray.GetSFSArray(i).GetSFSObject(0);

			// Every icon gets the sprite and index of the hero now at that array position.
			heroIconList[i].GetComponent<UISprite>().spriteName = heroSpriteName + baseHero.GetInt("race");
			heroIconList[i].GetComponent<ActorIndex>().Index = i;
			heroIconList[i].SetActiveRecursively(true);
			// The icon may now hold another hero: only an active slot below marks it in the team.
			heroIconList[i].GetComponent<DragButton>().InTeamFlag = false;
			
			for(int j = 0; j < teamHeroList.Count; j++)
			{
				if(teamHeroList[j].active && teamHeroList[j].GetComponent<ActorIndex>().Index == i)
				{
					Vector3 markPos = heroIconList[i].transform.localPosition;
					markPos.z = 0;
					heroInTeamInfo.transform.GetChild(j).gameObject.transform.localPosition = markPos;
					
					heroIconList[i].GetComponent<DragButton>().InTeamFlag = true;
					heroInTeamInfo.transform.GetChild(j).gameObject.SetActiveRecursively(true);
					break;
				}
			}
		}
		
		// The selection box and preview are hidden. This assumes ShowCurrentHeroInfo has already
		// created a preview.
		selectBox.SetActiveRecursively(false);
		currentHero.SetActiveRecursively(false);

		for(int i = 0; i < heroNatureInfo.transform.childCount; i++)
		{
			GameObject labelObj = heroNatureInfo.transform.GetChild(i).gameObject;
			// Every stat label is reset to "--" until a hero is selected again.
			labelObj.GetComponent<UILabel>().text = "--";
		}

		// Icons beyond the new hero count are hidden, but their index is still set to their own
		// position.
		for(int i = UserData.BaseHeroDataArray.Count; i < heroIconList.Count; i++)
		{
			heroIconList[i].GetComponent<ActorIndex>().Index = i;
			heroIconList[i].SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Selects the hero at actorIndex in BaseHeroDataArray. The selection box moves to the given x
	/// and y, keeps its z, and stores the index that CanDropOutHero and RefreshHeroInfo later read.
	/// </summary>
	public void ShowCurrentHeroInfo(int actorIndex, Vector2 selectBoxPos)
	{
		selectBox.transform.position = new Vector3(selectBoxPos.x, selectBoxPos.y, selectBox.transform.position.z);
		selectBox.GetComponent<ActorIndex>().Index = actorIndex;
		selectBox.SetActiveRecursively(true);

		ISFSObject heroInfoObj = UserData.BaseHeroDataArray.GetSFSArray(actorIndex).GetSFSObject(0);
		
		if(currentHero!= null)
		{
			Destroy(currentHero);
		}
		
		// The animation file name is set on the prefab before it is cloned.
		heroPrefab.GetComponent<PlayAnimation>().SetAniFileName(heroInfoObj.GetUtfString("heroAnimation"));
		currentHero = Instantiate(heroPrefab, heroPrefab.transform.position, heroPrefab.transform.rotation) as GameObject;		
		currentHero.GetComponent<PlayAnimation>().ChangeAct(act_show);
		
		currentHero.transform.parent = transform;
		
		// The preview's local position is the prefab's world position plus heroOffsetPos, added
		// one component at a time.
		Vector3 heroPos = heroPrefab.transform.position;
		heroPos.x += heroOffsetPos.x;
		heroPos.y += heroOffsetPos.y;
		heroPos.z += heroOffsetPos.z;
		currentHero.transform.localPosition = heroPos;
		currentHero.transform.localScale = heroPrefab.transform.localScale;
		currentHero.SetActiveRecursively(true);

		// The level comes from UserHeroDataArray at the same index, so both arrays must list the
		// heroes in the same order.
		int currentLevel = UserData.UserHeroDataArray.GetSFSObject(actorIndex).GetInt("currentLevel");
		float baseStr = (float)heroInfoObj.GetDouble("strength");
		float baseInte = (float)heroInfoObj.GetDouble("intellect");
		float incStr = (float)heroInfoObj.GetDouble("strengthPotential");
		float incInte = (float)heroInfoObj.GetDouble("intellectPotential");
		
		List<string> heroNatureInfoText = new List<string>();
		heroNatureInfoText.Add(heroInfoObj.GetUtfString("heroName"));
		heroNatureInfoText.Add(GetComponent<RaceText>().GetText(heroInfoObj.GetInt("race")));
		heroNatureInfoText.Add("Lv." + currentLevel);
		// The true flag picks the growth formula in GetLevelAttribute. Strength 10 with potential
		// 0.1 at level 5 gives 10 + 10 × 0.1 × 4 = 14.
		heroNatureInfoText.Add(GetLevelAttribute(currentLevel, baseStr, incStr, true) + "");
		heroNatureInfoText.Add(GetLevelAttribute(currentLevel, baseInte, incInte, true) + "");
		
		for(int i = 0; i < heroNatureInfo.transform.childCount; i++)
		{
			GameObject labelObj = heroNatureInfo.transform.GetChild(i).gameObject;
			// Labels are filled in child order: name, race, level, strength, intellect. Labels
			// beyond these five keep their old text.
			if(heroNatureInfoText.Count > i)
			{
				labelObj.GetComponent<UILabel>().text = heroNatureInfoText[i];
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// Shows the ghost with the dragged icon's sprite at depth 30. The screenPoint argument is used
	/// directly as a world position, with z forced to -2.
	/// </summary>
	public void MoveActor(Vector3 screenPoint, GameObject target)
	{
		tmpHeroIcon.GetComponent<UISprite>().spriteName = target.GetComponent<UISprite>().spriteName;
		if(tmpHeroIcon.transform.localScale.x < target.transform.localScale.x + maxScal)
		{
			tmpHeroIcon.transform.localScale = new Vector3(tmpHeroIcon.transform.localScale.x + scalSpeed, tmpHeroIcon.transform.localScale.y + scalSpeed, tmpHeroIcon.transform.localScale.z);
		}
		Vector3 iconPos = screenPoint;
		iconPos.z = -2;
		tmpHeroIcon.transform.position = iconPos;
		tmpHeroIcon.GetComponent<UISprite>().depth = 30;
		tmpHeroIcon.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Drops the dragged hero into the team slot under the ghost. A slot counts as hit when the
	/// ghost's local x and y lie strictly inside a box around the slot background's local position,
	/// with the background's scale as its width and height. A background at x 100 with scale 80
	/// covers x from 60 to 140, both ends excluded.
	/// </summary>
	public void ReleaseActor(Vector3 screenPoint, GameObject target)
	{
		for(int i = 0; i < teamIconBack.transform.childCount; i++)
		{
			GameObject temp = teamIconBack.transform.GetChild(i).gameObject;
			float width = temp.transform.localScale.x;
			float height = temp.transform.localScale.y;
			if((temp.transform.localPosition.x - width / 2 < tmpHeroIcon.transform.localPosition.x) && (temp.transform.localPosition.x + width / 2 > tmpHeroIcon.transform.localPosition.x))
			{
				if((temp.transform.localPosition.y - height / 2 < tmpHeroIcon.transform.localPosition.y) && (temp.transform.localPosition.y + height / 2 > tmpHeroIcon.transform.localPosition.y))
				{
					// A hero that already fills an active slot cannot be dropped again; the method
					// returns before the ghost is hidden below.
					for(int j = 0; j < teamHeroList.Count; j++)
					{
						if(target.GetComponent<ActorIndex>().Index == teamHeroList[j].GetComponent<ActorIndex>().Index && teamHeroList[j].active)
						{
							return;
						}
					}
					// The hero being replaced has its icon's InTeamFlag cleared, which frees it to
					// be dragged again.
					if(teamHeroList[i].active && teamHeroList[i].GetComponent<ActorIndex>().Index != -1)
					{
						heroIconList[teamHeroList[i].GetComponent<ActorIndex>().Index].GetComponent<DragButton>().InTeamFlag = false;
					}

					// The slot takes the dragged icon's sprite and index, and in-team mark i moves
					// to the icon's world position at the mark's own z.
					temp = teamHeroList[i];
					
					if(temp)
					{
						temp.GetComponent<UISprite>().spriteName = target.GetComponent<UISprite>().spriteName;
						temp.GetComponent<ActorIndex>().Index = target.GetComponent<ActorIndex>().Index;
						
						target.GetComponent<DragButton>().InTeamFlag = true;

						Vector3 pos = target.transform.position;
						pos.z = heroInTeamInfo.transform.GetChild(i).gameObject.transform.position.z;
						heroInTeamInfo.transform.GetChild(i).gameObject.transform.position = pos;
						heroInTeamInfo.transform.GetChild(i).gameObject.SetActiveRecursively(true);
						temp.SetActiveRecursively(true);
					}
				}
			}
		}
		// The ghost is hidden after every drop that was not refused, whether or not it landed on a
		// slot.
		tmpHeroIcon.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Hides the ghost without placing a hero, for a drag that ends with no drop; the check covers
	/// a ghost that was never created or has been destroyed.
	/// </summary>
	public void ReleaseActor()
	{
		if(tmpHeroIcon)
		{
			tmpHeroIcon.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Takes a hero out of the team. Only the first active slot holding actorIndex is hidden, and
	/// its mark and the icon's InTeamFlag are cleared with it.
	/// </summary>
	public void CancelTeamHero(int actorIndex)
	{
		for(int i = 0; i < teamHeroList.Count; i++)
		{
			// A cancelled slot keeps its index while inactive; only the active slot holds the hero.
			if(teamHeroList[i].active && teamHeroList[i].GetComponent<ActorIndex>().Index == actorIndex)
			{
				heroIconList[actorIndex].GetComponent<DragButton>().InTeamFlag = false;
				heroInTeamInfo.transform.GetChild(i).gameObject.SetActiveRecursively(false);
				teamHeroList[i].SetActiveRecursively(false);
				break;
			}
		}	
	}

	/// <summary>
	/// Returns true only when no active slot holds the hero in the selection box, so a hero in the
	/// team is never reported as removable.
	/// </summary>
	public bool CanDropOutHero()
	{
		int actorIndex = selectBox.GetComponent<ActorIndex>().Index;
		
		for(int i = 0; i < teamHeroList.Count; i++)
		{
			if(teamHeroList[i].active && teamHeroList[i].GetComponent<ActorIndex>().Index == actorIndex)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Both formulas return the base value at level 1, and the cast cuts off any fraction. The
	/// growth form multiplies base by potential per level. The linear form adds the increase per
	/// level: base 10 with increase 2 at level 5 gives 10 + 4 × 2 = 18.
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
	/// Returns the list itself, so callers see slot changes and can change the entries.
	/// </summary>
	public List<GameObject> TeamHeroList
	{
		get
		{
			return teamHeroList;
		}
	}

	/// <summary>
	/// Setting this replaces the object that MoveActor and ReleaseActor use as the ghost.
	/// </summary>
	public GameObject TmpHeroIcon
	{
		get
		{
			return tmpHeroIcon;
		}
		set
		{
			tmpHeroIcon = value;
		}
	}
	
	public GameObject SelectBox
	{
		get
		{
			return selectBox;
		}
	}
}
