/*
 * Runs a level scene's building setup and help flow. Start pads the skill lists in UserData and
 * gathers this object's children as build workers. Once DataComplete is set, Update shows a new
 * player one help message each time MessageFlag is cleared, and for other players it swaps in
 * built buttons for buildings already owned. BuildConstruction starts the worker for a building
 * id, and BuildComplete swaps that building's unbuilt button for its built one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour
{
	public GameObject messageBox;
	public GameObject helpMessageBox;
	public GameObject BuildWorkerPrefab;
	
	private int helpMessageId;
	private bool messageFlag;
	private bool showDialog = false;
	
	public GameObject buildingButtons;
	public GameObject unBuildButtons;
	
	private bool dataComplete	= false;
	private bool heroComplete	= false;
	private bool buildFlag = false;
	private bool initFlag = false;

	private GameObject workerParent;
	
	private List<GameObject> buildWorker = new List<GameObject>();
	private List<GameObject> buttonsToDestroy = new List<GameObject>();
	private List<GameObject> buttonsToShow = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		// Each skill list that isn't MaxSkills long gets MaxSkills default entries appended: 0 for
		// UsingSkills, SkillP and SkillProficiency, and -1 for Skilled.
		if(UserData.UsingSkills.Count < UserData.MaxSkills)
		{
			for(int index = 0; index < UserData.MaxSkills; index++)
			{
				UserData.UsingSkills.Add(0);
			}
		}
		if(UserData.Skilled.Count != UserData.MaxSkills)
		{
			for(int index = 0; index < UserData.MaxSkills; index++)
			{
				UserData.Skilled.Add(-1);
			}
		}
		if(UserData.SkillP.Count != UserData.MaxSkills)
		{
			for(int index = 0; index < UserData.MaxSkills; index++)
			{
				UserData.SkillP.Add(0);
			}
		}
		if(UserData.SkillProficiency.Count != UserData.MaxSkills)
		{
			for(int index = 0; index < UserData.MaxSkills; index++)
			{
				UserData.SkillProficiency.Add(0);
			}
		}
		// Every child counts as a worker; BuildConstruction later finds them by their BuildWorker
		// ID.
		for(int index = 0; index < transform.childCount; index++)
		{
			buildWorker.Add(transform.GetChild(index).gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(true == dataComplete)
		{
			if(true == UserData.NewPlayer)
			{
				if(true == messageFlag)
				{
					// Returning here also skips the garbage collection and the tap handling below
					// while a help message is up.
					return;
				}
				messageFlag = true;
				UserData.GamePause = true;
				// The text comes from this object's HelpMessage component, chosen by
				// HelpMessageId.
				string help = GetComponent<HelpMessage>().GetMessage(helpMessageId);
				if(null != help)
				{
					if(true == messageBox.active)
					{
						messageBox.SetActiveRecursively(false);
					}
					helpMessageBox.SetActiveRecursively(true);
					//get the right help message.
					helpMessageBox.GetComponent<Info_MessageBox>().ShowText(help);
				}
				else
				{
					// When there is no text for this id the box is hidden, but messageFlag stays
					// set, so nothing more shows until it is cleared.
					helpMessageBox.SetActiveRecursively(false);
				}
			}
			else
			{
				InitConstruction();
			}
		}
		// Forces a garbage collection every 3000 frames, which is about every 50 seconds at 60
		// frames per second.
		if(Time.frameCount % 3000 == 0)
		{
			System.GC.Collect();
		}
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				if(Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)
	{	
		Ray ray = Camera.mainCamera.ScreenPointToRay(Input.touches[0].position);
		if(showDialog)
		{
			// Once SetShowDialog(true) has been called, a tap whose ray hits no collider closes
			// the dialog and hides the building buttons.
			if(!Physics.Raycast(ray))
			{
				showDialog = false;
				HideButton();
			}
		}
	}

		break;
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.WindowsEditor:
		if(Input.GetMouseButtonDown(0))
		{
Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
	if(showDialog)
		{
			if(!Physics.Raycast(ray))
			{
				showDialog = false;
				HideButton();
			}
		}
		}
		break;
		}
	}
	
	private void InitWorkers()
	{
		for(int index = 0; index < 8; index++)
		{
			buildWorker.Add(Instantiate(BuildWorkerPrefab, new Vector3(0, Screen.height, BuildWorkerPrefab.transform.position.z), BuildWorkerPrefab.transform.rotation) as GameObject);
			buildWorker[index].transform.parent = workerParent.transform;
		}
	}
	
	private void HideWorkers()
	{
		foreach(GameObject worker in buildWorker)
		{
			worker.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Once a load, swaps the unbuilt button of each building the player owns for its built twin, as
	/// BuildComplete does.
	/// </summary>
	private void InitConstruction()
	{
		if(initFlag)
		{
			return;
		}
		initFlag = true;
		for(int i = 0; i < UserData.PlayerConstruction.Count; i++)
		{
			for(int index = 0; index < unBuildButtons.transform.childCount; index++)
			{
				GameObject button = unBuildButtons.transform.GetChild(index).gameObject;
				// Matches each owned building's buildingId against the ConstructionID of each
				// unbuilt button and takes only the first match. The built twin is then found by
				// the same name.
				if(button.GetComponent<ConstructionID>().ID == UserData.PlayerConstruction.GetSFSObject(i).GetInt("buildingId"))
				{
					buttonsToDestroy.Add(button);
					buttonsToShow.Add(buildingButtons.transform.FindChild(button.name).gameObject);
					break;
				}
			}
		}
		DestroyAndShowButtons();
	}
	
	private void DestroyAndShowButtons()
	{
		foreach(GameObject button in buttonsToDestroy)
		{
			Destroy(button);
		}
		foreach(GameObject button in buttonsToShow)
		{
			button.SetActiveRecursively(true);
		}
	}
	
	public void BuildConstruction(Vector3 buildingPos, int buildTime, int targetId)
	{		
		// Only the first worker whose ID equals targetId is started; when none matches, nothing
		// happens.
		foreach(GameObject worker in buildWorker)
		{
			if(worker.GetComponent<BuildWorker>().ID == targetId)
			{
				worker.GetComponent<BuildWorker>().BuildTime = buildTime;
				worker.GetComponent<BuildWorker>().TargetId = targetId;
				worker.SetActiveRecursively(true);
				break;
			}
		}
	}
	
	public void CheckBuildingState()
	{
	}
	
	public void BuildComplete(int targetId)
	{
		buildFlag = false;
		string buttonName = null;
		for(int index = 0; index < unBuildButtons.transform.childCount; index++)
		{
			if(unBuildButtons.transform.GetChild(index).gameObject.GetComponent<ConstructionID>().ID == targetId)
			{
				buttonName = unBuildButtons.transform.GetChild(index).gameObject.name;
				Destroy(unBuildButtons.transform.GetChild(index).gameObject);
				break;
			}
		}
		for(int index = 0; index < buildingButtons.transform.childCount; index++)
		{
			// The built button is found by the destroyed button's name, so the two button sets
			// must use matching names.
			if(buildingButtons.transform.GetChild(index).gameObject.name == buttonName)
			{
				buildingButtons.transform.GetChild(index).gameObject.SetActiveRecursively(true);
				break;
			}
		}
		// Buildings 1 and 2 reopen the help flow: clearing messageFlag lets the next Update show
		// the message for HelpMessageId.
		if(targetId == 1 || targetId == 2)
		{
			messageFlag = false;
		}
	}
	
	public void HideButton()
	{
		// Hides every child of each Button2-tagged object, while the tagged objects themselves
		// stay active.
		GameObject[] building = GameObject.FindGameObjectsWithTag("Button2");
		for(int index_1 = 0; index_1 < building.Length; index_1++)
		{
			for(int index_2 = 0; index_2 < building[index_1].transform.childCount; index_2++)
			{
				building[index_1].transform.GetChild(index_2).gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	public void SetShowDialog(bool dialog)
	{
		showDialog = dialog;
	}
	
	public bool DataComplete
	{
		get
		{
			return dataComplete;
		}
		set
		{
			dataComplete = value;
		}
	}
	
	public bool HeroComplete
	{
		get
		{
			return heroComplete;
		}
		set
		{
			heroComplete = value;
		}
	}
	
	public bool MessageFlag
	{
		get
		{
			return messageFlag;
		}
		set
		{
			messageFlag = value;
		}
	}
	
	public int HelpMessageId
	{
		get
		{
			return helpMessageId;
		}
		set
		{
			helpMessageId = value;
		}
	}
	
	public bool BuildFlag
	{
		get
		{
			return buildFlag;
		}
		set
		{
			buildFlag = value;
		}
	}
}
