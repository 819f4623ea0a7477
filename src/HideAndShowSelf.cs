/*
 * Once the player's building data has loaded, decides whether this building-menu button stays, is
 * hidden or is destroyed, based on the function value of the selected building.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
public class HideAndShowSelf : MonoBehaviour {

	public InConstructionButton buttonType;
	private bool decided = false;
	
	void Start () {
		
	}
	/// <summary>
	/// Runs until the building list is loaded, then decides once; decided stops any later pass.
	/// </summary>
	void FixedUpdate()
	{
		if(UserData.InitConsFlag)//判断建筑物是否已经被载入
		{
			if(decided)
			{
				return;
			}
		    for(int i = 0; i< UserData.PlayerConstruction.Count;i++)
		    {
		    	// Matches player buildings by buildingId against the selected one, and reads the
		    	// function value from BaseConstruction at the same index i.
		    	if(UserData.SelectedConstruction == UserData.PlayerConstruction.GetSFSObject(i).GetInt("buildingId"))
		    	{
					//改变建筑
		    		if(UserData.BaseConstruction.GetSFSObject(i).GetInt("function") == 2)
		    		{
						if(buttonType == InConstructionButton.UPGRADE)
						{
						    this.gameObject.SetActiveRecursively(true);	 
						}
						if(buttonType == InConstructionButton.CHALLENGE)
						{
							Destroy(this.gameObject);
						}
						if(buttonType == InConstructionButton.UPDATE)
						{
							this.gameObject.SetActiveRecursively(false);
						}
		    		}
		    		else if(UserData.BaseConstruction.GetSFSObject(i).GetInt("function") == 3)
		    		{
						if(buttonType == InConstructionButton.UPGRADE)
						{
						    Destroy(this.gameObject);
						}
						if(buttonType == InConstructionButton.CHALLENGE)
						{
							this.gameObject.SetActiveRecursively(true);
						}
						if(buttonType == InConstructionButton.UPDATE)
						{
							Destroy(this.gameObject);
						}
		    		}
					else if(UserData.BaseConstruction.GetSFSObject(i).GetInt("function") == 1)
					{
						Destroy(this.gameObject);
					}
					else if(UserData.BaseConstruction.GetSFSObject(i).GetInt("function") == 0)
					{
						Destroy(this.gameObject);
					}
		    	}
		    }
			// Set even when no building matched, so a later change of selection is not picked up.
			decided = true;
		}
	}
}
