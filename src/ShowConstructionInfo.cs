/*
 * Shows a building's info panel with two tabs, filled from the shared UserData state. The upgrade
 * tab shows the building's current and next-level values and the upgrade cost. The transfer tab
 * compares the player's current hero with another hero. ShowUpdateInfo and ShowTransferInfo each
 * switch the active tab, call InitInformation to recompute every derived field, then write text
 * with bracketed hex colour tags. Start must run before either of them, because it caches the
 * labels they write to. While showTimeFlag is set, Update counts down an upgrade in progress once
 * per second; at zero it raises the level and rebuilds the upgrade tab.
 */
using UnityEngine;

public class ShowConstructionInfo : MonoBehaviour {
	/// <summary>
	/// Root of the upgrade tab. Start finds four labels under it by child name, and the two Show
	/// methods switch it on and off against transferTab.
	/// </summary>
	public GameObject updateTab;
	public GameObject transferTab;
	/// <summary>
	/// Heading label shared by both tabs. The upgrade tab puts the building name and level here;
	/// the transfer tab puts the other hero's name and description.
	/// </summary>
	public GameObject labelDescribe;
	
	/// <summary>
	/// Read from the "function" key. It selects which InitInformation branch runs and which layout
	/// ShowUpdateInfo writes: 0 reads max amounts, 1 reads a production value, 2 and 3 read a buff.
	/// </summary>
	private int constructionType;	
	/// <summary>
	/// The value at the current level. For type 0 it comes from the max keys, for type 1 from
	/// "production"; InitInformation scales it by level.
	/// </summary>
	private int bamboo;
	private int wood;
	private int jade;	
	
	private int nextBamboo;
	private int nextWood;
	private int nextJade;

	/// <summary>
	/// Base upgrade costs from ConstructionData. InitInformation scales them by level, and the Cost
	/// properties below expose the result.
	/// </summary>
	private int costBamboo;
	private int costWood;
	private int costJade;	
	/// <summary>
	/// Seconds of the upgrade, either the full build time or the remaining server time. Update
	/// decrements it once per second.
	/// </summary>
	private int costSecond;

	/// <summary>
	/// Text form of costSecond, built by FormatTime.
	/// </summary>
	private string costTime;
	
	private int productionType;
	
	private int buffType;
	private int buffValue;
	private int nextBuffValue;
	
	private int currentProfession;
	private int transferProfession;
	/// <summary>
	/// Fields without the current prefix hold the hero from TransferData; current fields hold the
	/// first hero in BaseHeroDataArray. InitInformation scales both to PlayerLevel.
	/// </summary>
	private int hp;
	private int currentHp;
	private float hpIncrease;
	private float currentHpIncrease;
	private int sp;
	private int currentSp;
	private float spIncrease;
	private float currentSpIncrease;
	private int strength;
	private int currentStrength;
	private int intellect;
	private int currentIntellect;
	private int agility;
	private int currentAgility;
	private float strengthPotential;
	private float currentStrengthPotential;
	private float intellectPotential;
	private float currentIntellectPotential;
	private float agilityPotential;
	private float currentAgilityPotential;
	
	private int constructionLevel;
	private string constructionName;
	private string heroName;
	private string currentHeroName;
	private string describe;
	private string heroDescribe;
	/// <summary>
	/// Set for every building type except 2, and nothing here sets it back to false, so it gates
	/// the transfer tab.
	/// </summary>
	private bool noTransferFlag = false;
	/// <summary>
	/// Mark which tab is already built, so repeated clicks on the same tab return without
	/// rebuilding it.
	/// </summary>
	private bool updateTabFlag = false;
	private bool transferTabFlag = false;
	private bool showTimeFlag = false;
	
	private UILabel labelCurrent;
	private UILabel labelNextLevel;	
	private UILabel labelResource;
	private UILabel labelUpdateCost;
	private UILabel labelCurrentHero;
	private UILabel labelInfo;
	private UILabel labelTransfer;
	
	private StaticMessage message;
	
	/// <summary>
	/// Time gathered since the last one-second tick of the countdown.
	/// </summary>
	private float tmpTime;	
	
	/// <summary>
	/// Each child lookup throws if the named child is missing, because .gameObject is read on the
	/// result of FindChild.
	/// </summary>
	void Start () {
		if( updateTab != null ){
			labelCurrent = updateTab.transform.FindChild("LabelCurrent").gameObject.GetComponent<UILabel>();
			labelNextLevel = updateTab.transform.FindChild("LabelNextLevel").gameObject.GetComponent<UILabel>();
			labelResource = updateTab.transform.FindChild("LabelResource").gameObject.GetComponent<UILabel>();
			labelUpdateCost = updateTab.transform.FindChild("LabelUpdateCost").gameObject.GetComponent<UILabel>();
		}
		if( transferTab != null ){
			labelCurrentHero = transferTab.transform.FindChild("LabelCurrentHero").gameObject.GetComponent<UILabel>();
			labelInfo = transferTab.transform.FindChild("LabelInfo").gameObject.GetComponent<UILabel>();
			labelTransfer = transferTab.transform.FindChild("LabelTransfer").gameObject.GetComponent<UILabel>();
		}
		
		// Static message
		message = gameObject.GetComponent<StaticMessage>();
	}
	
	/// <summary>
	/// The zero check runs before the decrement. With costSecond at 2, two ticks take it to 1 and
	/// then 0, and the next frame finishes the upgrade.
	/// </summary>
	void Update () {
		// Show when upgrade
		if(showTimeFlag) {
			// Stop timer & Lvup
			if(costSecond <= 0) {
				costSecond = 0;
				showTimeFlag = false;
				// Clearing SurplusSecond makes the InitInformation call inside ShowUpdateInfo load
				// the full next-level build time and leave showTimeFlag false.
				UserData.SurplusSecond = 0;
				UserData.CurrentConstructionLevel++;
				// ShowUpdateInfo returns at once while updateTabFlag is true, so the flag is cleared
				// for the panel to be filled again at the raised level.
				updateTabFlag = false;
				ShowUpdateInfo(); // Refresh panel
			}
			
			// tmpTime is reset to zero rather than reduced by one, so the part of a frame past the
			// second is dropped.
			if( tmpTime >= 1.0f ){
				costSecond --;
				tmpTime = 0.0f;
				// Each cost is tagged red when it exceeds the amount the player holds and green
				// otherwise; the remaining time is appended in blue.
				costTime = FormatTime(costSecond);
				// refresh panel
				labelUpdateCost.text = message.GetMessage(74) + message.GetMessage(51) 
					+ (costBamboo > UserData.CurrentBamboo ? "[ff0000]" : "[99ff00]") + costBamboo 
					+ "  [ffffff]" + message.GetMessage(52) + (costWood > UserData.CurrentWood ? "[ff0000]" : "[99ff00]") + costWood 
					+ "\n[ffffff]" + message.GetMessage(53)+ (costJade > UserData.CurrentJade ? "[ff0000]" : "[99ff00]") + costJade + "\n[ffffff]" 
					+ message.GetMessage(75) + "[0099ff]" + costTime ;
			}
			tmpTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Splits seconds into hours, minutes and seconds, with message texts as unit labels. For 3725:
	/// sec 5, min 62, hour 1, then min 62 % 60 = 2.
	/// </summary>
	private string FormatTime(int second) {
		int hour = 0;
		int min = 0;
		int sec = 0;
		string tmp = string.Empty;
		
		sec = second % 60;
		min = second / 60;
		hour = min / 60;
		// Minutes are only reduced mod 60 when at least one hour exists. For 125 seconds this
		// gives 0 hours, 2 minutes and 5 seconds.
		min = hour > 0 ? (min % 60) : min;
		
		tmp = hour + message.GetMessage(76) + min + message.GetMessage(77) + sec + message.GetMessage(12);
		
		return tmp;
	}
	
	/// <summary>
	/// Reads the building from UserData.ConstructionData, at the level of the last data or upgrade
	/// reply, and fills the current, next-level and cost fields for its function type. It is called on every tab switch, and each call reloads the
	/// base values before scaling them, so repeated calls do not compound.
	/// </summary>
	private void InitInformation() {
		// The same level feeds both the current and the next-level formulas below.
		constructionLevel = UserData.CurrentConstructionLevel;
		constructionType = UserData.ConstructionData.GetInt("function");
		constructionName = UserData.ConstructionData.GetUtfString("buildingName");
		describe = UserData.ConstructionData.GetUtfString("describe");
		costBamboo = UserData.ConstructionData.GetInt("costBamboo");
		costWood = UserData.ConstructionData.GetInt("costWood");
		costJade = UserData.ConstructionData.GetInt("costJade");
		costSecond = UserData.ConstructionData.GetInt("buildTime");
		switch(constructionType) {
		case 0:
			// Types 0, 1 and 3 set this, which keeps the transfer tab closed for them.
			noTransferFlag = true;
			bamboo = UserData.ConstructionData.GetInt("maxBamboo");
			wood = UserData.ConstructionData.GetInt("maxWood");
			jade = UserData.ConstructionData.GetInt("maxJade");
			costBamboo = UserData.ConstructionData.GetInt("costBamboo");
			costWood = UserData.ConstructionData.GetInt("costWood");
			costJade = UserData.ConstructionData.GetInt("costJade");
			// Unified to manage server timer
			if(UserData.SurplusSecond == 0) {
				costSecond = UserData.ConstructionData.GetInt("buildTime");
			} else {
				costSecond = UserData.SurplusSecond;
				costTime = FormatTime(costSecond);
				showTimeFlag = true;
			}
			// Next level at level 3 with base 100 gives 16*20 + 400 + 100 = 820. The current value
			// gives 9*20 + 300 + 100 = 580.
			nextBamboo = (int)(Mathf.Pow(constructionLevel+1, 2) * 20 + (constructionLevel+1) * 100 + bamboo);
			nextWood = (int)(Mathf.Pow(constructionLevel+1, 2) * 20 + (constructionLevel+1) * 100 + wood);
			nextJade = (constructionLevel+1) * 500 + jade;
			// At level 1 the current value stays the raw base, while the next value already
			// includes the level-2 bonus.
			if(constructionLevel != 1){
				bamboo = (int)(Mathf.Pow(constructionLevel, 2) * 20 + constructionLevel * 100 + bamboo);
				wood = (int)(Mathf.Pow(constructionLevel, 2) * 20 + constructionLevel * 100 + wood);
				jade = constructionLevel * 500 + jade;
			}
			break;
		case 1:
			noTransferFlag = true;
			productionType = UserData.ConstructionData.GetInt("productionType");
			switch(productionType) {
			case 1:
				bamboo = UserData.ConstructionData.GetInt("production");
				costBamboo = UserData.ConstructionData.GetInt("costBamboo");
				costWood = UserData.ConstructionData.GetInt("costWood");
				costJade = UserData.ConstructionData.GetInt("costJade");
				// Unified to manage server timer
				if(UserData.SurplusSecond == 0) {
					costSecond = UserData.ConstructionData.GetInt("buildTime");
				} else {
					costSecond = UserData.SurplusSecond;
					costTime = FormatTime(costSecond);
					showTimeFlag = true;
				}
				// Production grows by level² + 5·level. At level 2 with base 10, next is 9 + 15 +
				// 10 = 34 and current is 4 + 10 + 10 = 24.
				nextBamboo = (int)(Mathf.Pow(constructionLevel+1, 2) + 5 * (constructionLevel+1) + bamboo);
				if(constructionLevel != 1){
					bamboo = (int)(Mathf.Pow(constructionLevel, 2) + 5 * constructionLevel + bamboo);
				}
				
				break;
			case 2:
				wood = UserData.ConstructionData.GetInt("production");
				costBamboo = UserData.ConstructionData.GetInt("costBamboo");
				costWood = UserData.ConstructionData.GetInt("costWood");
				costJade = UserData.ConstructionData.GetInt("costJade");
				// Unified to manage server timer
				if(UserData.SurplusSecond == 0) {
					costSecond = UserData.ConstructionData.GetInt("buildTime");
				} else {
					costSecond = UserData.SurplusSecond;
					costTime = FormatTime(costSecond);
					showTimeFlag = true;
				}
				nextWood = (int)(Mathf.Pow(constructionLevel+1, 2) + 5 * (constructionLevel+1) + wood);
				if(constructionLevel != 1) {
					wood = (int)(Mathf.Pow(constructionLevel, 2) + 5 * constructionLevel + wood);
				}
				
				break;
			case 3:
				jade = UserData.ConstructionData.GetInt("production");
				costBamboo = UserData.ConstructionData.GetInt("costBamboo");
				costWood = UserData.ConstructionData.GetInt("costWood");
				costJade = UserData.ConstructionData.GetInt("costJade");
				// Unified to manage server timer
				if(UserData.SurplusSecond == 0) {
					costSecond = UserData.ConstructionData.GetInt("buildTime");
				} else {
					costSecond = UserData.SurplusSecond;
					costTime = FormatTime(costSecond);
					showTimeFlag = true;
				}
				nextJade = (int)(Mathf.Pow(constructionLevel+1, 2) + 5 * (constructionLevel+1) + jade);
				if(constructionLevel != 1){
					jade = (int)(Mathf.Pow(constructionLevel, 2) + 5 * constructionLevel + jade);
				}
				break;
			}
			break;
		case 2:
			buffType = UserData.ConstructionData.GetInt("buffType");
			buffValue = UserData.ConstructionData.GetInt("buffValue");
			// A buffType outside 1 to 4 leaves buffValue unscaled and nextBuffValue unchanged.
			switch(buffType) {
			case 1:
			case 2:
				// Integer division adds one point per ten levels. At level 9 with base 5, next is
				// 10/10 + 5 = 6 and current is 9/10 + 5 = 5.
				nextBuffValue = (constructionLevel + 1) / 10 + buffValue ;
				if(constructionLevel != 1) {
					buffValue = constructionLevel / 10 + buffValue ;
				}
				break;
			case 3:
			case 4:
				// Types 3 and 4 add the level directly. At level 4 with base 2, next is 7 and
				// current is 6.
				nextBuffValue = (constructionLevel + 1) + buffValue ;
				if(constructionLevel != 1) {
					buffValue = constructionLevel + buffValue ;
				}
				break;
			}
			// Stats of the hero offered by the transfer, scaled below by PlayerLevel − 1 growth
			// steps.
			heroName = UserData.TransferData.GetUtfString("heroName");
			heroDescribe = UserData.TransferData.GetUtfString("describe");
			hp = (int)UserData.TransferData.GetDouble("hp");
			hpIncrease = (float)UserData.TransferData.GetDouble("hpIncrease");
			sp = (int)UserData.TransferData.GetDouble("sp");
			spIncrease = (float)UserData.TransferData.GetDouble("spIncrease");
			strength = (int)UserData.TransferData.GetDouble("strength");
			intellect = (int)UserData.TransferData.GetDouble("intellect");
			agility = (int)UserData.TransferData.GetDouble("agility");
			strengthPotential = (float)UserData.TransferData.GetDouble("strengthPotential");
			intellectPotential = (float)UserData.TransferData.GetDouble("intellectPotential");
			agilityPotential = (float)UserData.TransferData.GetDouble("agilityPotential");
			// Growth is truncated to int. With hp 100, hpIncrease 12.5 and PlayerLevel 3, hp is
			// 100 + (int)25 = 125.
			hp += (int)((UserData.PlayerLevel-1) * hpIncrease);
			sp += (int)((UserData.PlayerLevel-1) * spIncrease);
			strength = (int)(strength + strengthPotential * (UserData.PlayerLevel-1));
			intellect = (int)(intellect + intellectPotential * (UserData.PlayerLevel-1));
			agility = (int)(agility + agilityPotential * (UserData.PlayerLevel-1));
			
			Debug.Log(UserData.BaseHeroDataArray.GetSFSArray(0).GetSFSObject(0));
			// The current hero is taken as object 0 of the first array in BaseHeroDataArray.
			Sfs2X.Entities.Data.ISFSObject base_hero_data = UserData.BaseHeroDataArray.GetSFSArray(0).GetSFSObject(0);

			currentHp = (int)base_hero_data.GetDouble("hp");
			currentHpIncrease = (float)base_hero_data.GetDouble("hpIncrease");
			currentSp = (int)base_hero_data.GetDouble("sp");
			currentSpIncrease = (float)base_hero_data.GetDouble("spIncrease");
			currentStrength = (int)base_hero_data.GetDouble("strength");
			currentIntellect = (int)base_hero_data.GetDouble("intellect");
			currentAgility = (int)base_hero_data.GetDouble("agility");
			currentStrengthPotential = (float)base_hero_data.GetDouble("strengthPotential");
			currentIntellectPotential = (float)base_hero_data.GetDouble("intellectPotential");
			currentAgilityPotential = (float)base_hero_data.GetDouble("agilityPotential");
			
			currentHeroName = base_hero_data.GetUtfString("heroName");
			currentHp += (int)((UserData.PlayerLevel-1) * currentHpIncrease);
			currentSp += (int)((UserData.PlayerLevel-1) * currentSpIncrease);
			currentStrength = (int)(currentStrength + currentStrengthPotential * (UserData.PlayerLevel-1));
			currentIntellect = (int)(currentIntellect + currentIntellectPotential * (UserData.PlayerLevel-1));
			currentAgility = (int)(currentAgility + currentAgilityPotential * (UserData.PlayerLevel-1));
			
			break;
		case 3:
			noTransferFlag = true;
			buffType = UserData.ConstructionData.GetInt("buffType");
			buffValue = UserData.ConstructionData.GetInt("buffValue");
			switch(buffType) {
			case 1:
			case 2:
				nextBuffValue = (constructionLevel + 1) / 10 + buffValue ;
				if(constructionLevel != 1) {
					buffValue = constructionLevel / 10 + buffValue ;
				}
				break;
			case 3:
			case 4:
				nextBuffValue = (constructionLevel + 1) + buffValue ;
				if(constructionLevel != 1) {
					buffValue = constructionLevel + buffValue ;
				}
				break;
			}
			break;
		}
		
		// Contruct cost resource
		costBamboo = (int)((Mathf.Pow(constructionLevel, 3))/5 + 2 * (Mathf.Pow(constructionLevel, 2)) + 10 * constructionLevel + costBamboo);
		costWood = (int)((Mathf.Pow(constructionLevel, 3))/5 + 2 * (Mathf.Pow(constructionLevel, 2)) + 10 * constructionLevel + costWood);
		costJade = (int)(Mathf.Pow(constructionLevel, 2) * 3 + 5 * constructionLevel + costJade);
		// Unified to manage server timer
		if(UserData.SurplusSecond == 0) {
			// At level 2 with build time 60: 24 + 15 + 20 + 60 − 10 = 109. At level 1 the result
			// is always the base plus 3.
			costSecond = (int)(Mathf.Pow(constructionLevel, 3) * 3 + Mathf.Pow(constructionLevel-1, 2) * 15 + (constructionLevel * 10) + costSecond - 10);
			costTime = FormatTime(costSecond);
		} else if(constructionType == 3 || constructionType == 2) {
			costSecond = UserData.SurplusSecond;
			costTime = FormatTime(costSecond);
			showTimeFlag = true;
		}
	}
	
	/// <summary>
	/// Builds the upgrade tab. The flag makes repeated calls no-ops until ShowTransferInfo, or the
	/// end of the upgrade countdown, clears it.
	/// </summary>
	public void ShowUpdateInfo() {
		if(updateTabFlag == true) {
			return;
		}
		updateTabFlag = true;
		transferTabFlag = false;
		// Deactivates the other tab's whole hierarchy before showing this one.
		transferTab.SetActiveRecursively(false);
		updateTab.SetActiveRecursively(true);
		
		// Must run before the labels are written, because every value used below is recomputed
		// there.
		InitInformation();
		labelDescribe.GetComponent<UILabel>().text = constructionName + " Lv." + constructionLevel + "\n" + describe;
		switch(constructionType) {
		case 0:
			labelResource.text = message.GetMessage(51) + message.GetMessage(54) + "\n" + message.GetMessage(52) 
								+ message.GetMessage(54) + "\n" + message.GetMessage(53) + message.GetMessage(54);
			// Current values are tagged red and next-level values green.
			labelCurrent.text = message.GetMessage(72) + "Lv." + constructionLevel + "\n[ff0000]" + bamboo + "\n" + wood + "\n" + jade;
			labelNextLevel.text = message.GetMessage(73) + "Lv." + (constructionLevel+1) + "\n[99ff00]" + nextBamboo + "\n" + nextWood + "\n" + nextJade;
			break;
		case 1:
			switch(productionType) {
			case 1:
				labelResource.text = message.GetMessage(51) + message.GetMessage(55);
				labelCurrent.text = message.GetMessage(72) + "Lv." + constructionLevel + "\n[ff0000]" + bamboo;
				labelNextLevel.text = message.GetMessage(73) + "Lv." + (constructionLevel+1) + "\n[99ff00]" + nextBamboo;
				break;
			case 2:
				labelResource.text = message.GetMessage(52) + message.GetMessage(55);
				labelCurrent.text = message.GetMessage(72) + "Lv." + constructionLevel + "\n[ff0000]" + wood;
				labelNextLevel.text = message.GetMessage(73) + "Lv." + (constructionLevel+1) + "\n[99ff00]" + nextWood;
				break;
			case 3:
				labelResource.text = message.GetMessage(53) + message.GetMessage(55);
				labelCurrent.text = message.GetMessage(72) + "Lv." + constructionLevel + "\n[ff0000]" + jade;
				labelNextLevel.text = message.GetMessage(73) + "Lv." + (constructionLevel+1) + "\n[99ff00]" + nextJade;
				break;
			}
			break;
		case 2:
		case 3:
			// buffType picks the resource caption. Any other value leaves the caption as it was.
			switch(buffType) {
			case 1:
				labelResource.text = message.GetMessage(78);
				break;
			case 2:
				labelResource.text = message.GetMessage(79);
				break;
			case 3:
				labelResource.text = message.GetMessage(80);
				break;
			case 4:
				labelResource.text = message.GetMessage(81);
				break;
			}
			labelCurrent.text = message.GetMessage(72) + "Lv." + constructionLevel + "\n[ff0000]" + buffValue;
			labelNextLevel.text = message.GetMessage(73) + "Lv." + (constructionLevel+1) + "\n[99ff00]" + nextBuffValue;
			break;
		}
		// Unified to manage server timer
		if(UserData.SurplusSecond == 0) {
			labelUpdateCost.text = message.GetMessage(74) + message.GetMessage(51) 
				+ (costBamboo > UserData.CurrentBamboo ? "[ff0000]" : "[99ff00]") + costBamboo 
				+ "  [ffffff]" + message.GetMessage(52) + (costWood > UserData.CurrentWood ? "[ff0000]" : "[99ff00]") + costWood 
				+ "\n[ffffff]" + message.GetMessage(53)+ (costJade > UserData.CurrentJade ? "[ff0000]" : "[99ff00]") + costJade + "\n[ffffff]" 
				+ message.GetMessage(75) + "[0099ff]" + costTime ;
		} else {
			labelUpdateCost.text = message.GetMessage(74) + message.GetMessage(51) 
				+ (costBamboo > UserData.CurrentBamboo ? "[ff0000]" : "[99ff00]") + costBamboo 
				+ "  [ffffff]" + message.GetMessage(52) + (costWood > UserData.CurrentWood ? "[ff0000]" : "[99ff00]") + costWood 
				+ "\n[ffffff]" + message.GetMessage(53)+ (costJade > UserData.CurrentJade ? "[ff0000]" : "[99ff00]") + costJade + "\n[ffffff]" 
				+ message.GetMessage(75) + "[0099ff]" ;
		}
	}
	
	public void ShowTransferInfo() {
		// Only building type 2 leaves noTransferFlag false, so the transfer tab opens only for it.
		// Once set, the flag stays true for the life of this component.
		if(noTransferFlag == true) {
			return;
		}
		if(transferTabFlag == true) {
			return;
		}
		transferTabFlag = true;
		updateTabFlag = false;
		updateTab.SetActiveRecursively(false);
		transferTab.SetActiveRecursively(true);
		
		InitInformation();
		
		// Compares the current hero with the offered one: green when the current stat is higher,
		// red when lower, white when equal.
		string tmpCurrentHpColor = currentHp == hp ? "[ffffff]" : (currentHp > hp ? "[99ff00]" : "[ff0000]");
		string tmpCurrentSpColor = currentSp == sp ? "[ffffff]" : (currentSp > sp ? "[99ff00]" : "[ff0000]");
		string tmpCurrentStrengthColor = currentStrength == strength ? "[ffffff]" : (currentStrength > strength ? "[99ff00]" : "[ff0000]");
		string tmpCurrentIntellectColor = currentIntellect == intellect ? "[ffffff]" : (currentIntellect > intellect ? "[99ff00]" : "[ff0000]");
		string tmpCurrentAgilityColor = currentAgility == agility ? "[ffffff]" : (currentAgility > agility ? "[99ff00]" : "[ff0000]");
		
		labelDescribe.GetComponent<UILabel>().text = heroName + " Lv." + UserData.PlayerLevel + "\n" + heroDescribe;
		labelInfo.GetComponent<UILabel>().text = message.GetMessage(86);
		labelCurrentHero.text = currentHeroName + "\nLv." + UserData.PlayerLevel + "\n" + tmpCurrentHpColor + currentHp + "\n"
									+ tmpCurrentSpColor + currentSp + "\n" + tmpCurrentStrengthColor + currentStrength + "\n"
									+ tmpCurrentIntellectColor + currentIntellect + "\n" + tmpCurrentAgilityColor + currentAgility;

		// Swaps red and green, keeping white, so the offered hero's column shows the opposite
		// verdict. With currentHp 120 and hp 100, the current column is green and the offered
		// column red.
		tmpCurrentHpColor = tmpCurrentHpColor == "[ffffff]" ? tmpCurrentHpColor : (tmpCurrentHpColor == "[ff0000]" ? "[99ff00]" : "[ff0000]");
		tmpCurrentSpColor = tmpCurrentSpColor == "[ffffff]" ? tmpCurrentSpColor : (tmpCurrentSpColor == "[ff0000]" ? "[99ff00]" : "[ff0000]");
		tmpCurrentStrengthColor = tmpCurrentStrengthColor == "[ffffff]" ? tmpCurrentStrengthColor : (tmpCurrentStrengthColor == "[ff0000]" ? "[99ff00]" : "[ff0000]");
		tmpCurrentIntellectColor = tmpCurrentIntellectColor == "[ffffff]" ? tmpCurrentIntellectColor : (tmpCurrentIntellectColor == "[ff0000]" ? "[99ff00]" : "[ff0000]");
		tmpCurrentAgilityColor = tmpCurrentAgilityColor == "[ffffff]" ? tmpCurrentAgilityColor : (tmpCurrentAgilityColor == "[ff0000]" ? "[99ff00]" : "[ff0000]");
		
		labelTransfer.text = heroName + "\nLv." + UserData.PlayerLevel + "\n" + tmpCurrentHpColor + hp + "\n" + tmpCurrentSpColor + sp 
									+ "\n" + tmpCurrentStrengthColor + strength + "\n" + tmpCurrentIntellectColor + intellect + "\n" + tmpCurrentAgilityColor + agility;
	}
	
	/// <summary>
	/// The level-scaled cost from the last InitInformation call, or 0 before either tab has been
	/// shown.
	/// </summary>
	public int CostBamboo {
		get {
			return costBamboo;
		}
	}
	
	public int CostWood {
		get {
			return costWood;
		}
	}
	
	public int CostJade {
		get {
			return costJade;
		}
	}
	
	/// <summary>
	/// Lets other code start or stop the countdown that Update runs.
	/// </summary>
	public bool ShowTimeFlag {
		get {
			return showTimeFlag;
		}
		set {
			showTimeFlag = value;
		}
	}
	/// <summary>
	/// Update decrements from whatever value is set here. A value of 0 or less ends the upgrade on
	/// the next frame while showTimeFlag is true.
	/// </summary>
	public int CostSecond {
		get{
			return costSecond;	
		}
		set{
			
			costSecond = value;
		}
	}
}
