/*
 * Turns a button press into a scene change or into a step in the player's progress stored in
 * UserData. A caller passes the action to OnButtonAction, which takes the Button on the same
 * object and hands off to ButtonsHand, whose switch picks the case. The cases cover loading the
 * scene named by the button (replacing or additive), going to fixed system scenes, moving on from
 * a result screen, and starting a level the player has unlocked. Start finds the StaticText and
 * ShowTime components by tag. Pause stops time and hides the Buttons-tagged groups, and
 * DestroyActors removes this object's root, restores time for a Pause or Property root and reshows
 * one group.
 */
using UnityEngine;

public class ButtonNetWorkFunction : MonoBehaviour {	
	
	/// <summary>
	/// Set by OnButtonAction on every call and read only by ButtonsHand, so it always holds the
	/// action of the latest press.
	/// </summary>
	private Button.ButtonActions buttonActions;	
	private Button button;
	private Level level;
	private bool showButton;
	
	//järíÅ¾
	private StaticText staticTextScript;		//StaticText¡Á¡Å¡¬¨²¨¦??¨°¡ã|¨¢?
	private ShowTime showTimeScript;			//ShowTime¡Á¡Å¡¬¨²¨¦??¨°¡ã|¨¢?
	
	// The scene the back buttons return to is one for all of them: ButtonLeave here, ButtonFunction's
	// ButtonBackGame and GoBack; each scene change that remembers a scene sets it.
	public static string LoadedSceneName { get { return ButtonFunction.LoadedSceneName; } set { ButtonFunction.LoadedSceneName = value; } }
	
	
	// Use this for initialization
	void Start () {	
		
		if(GameObject.FindWithTag("StaticText"))
			staticTextScript = GameObject.FindWithTag("StaticText").GetComponent<StaticText>();
		
		
		if(GameObject.FindWithTag("ShowTime"))
			showTimeScript = GameObject.FindWithTag("ShowTime").GetComponent<ShowTime>();
	}
	
	
	/**
     * ¨é??¨°?button¡¥??¨²Actions
     */
	public void OnButtonAction(Button.ButtonActions buttonActions){
		
		// Both fields are stored before ButtonsHand runs because it and LoadScene read them
		// instead of taking arguments; the Button is looked up again on each call.
		this.buttonActions = buttonActions;
		
		button = gameObject.GetComponent<Button>();
		
		ButtonsHand();
	}
	
	
	private void ButtonsHand(){
		
		switch(buttonActions){
			
		case Button.ButtonActions.ButtonLoadScene :
			
			// While UserData.Pause is set, only a button flagged isSpecial may load a scene; any
			// other press does nothing.
			if(UserData.Pause && !button.isSpecial){
				return;
			}
			
			// A sibling ActorIndex records which construction was picked before the scene changes,
			// so the next scene can read UserData.SelectedConstruction.
			if(GetComponent<ActorIndex>()){
				UserData.SelectedConstruction = GetComponent<ActorIndex>().Index;					//1¡ã¨¨¨® ¨°¡ã¡Æ¡§??? ?¨°?¨¨? 
			}
			
			LoadScene();
			
			break;
		
		case Button.ButtonActions.ButtonLogin :
			Application.LoadLevel("System_Loading");
			break;
		
		case Button.ButtonActions.ButtonDemo :
			Application.LoadLevel("System_Loading");
			break;	
			
		case Button.ButtonActions.ButtonRegister :
			Application.LoadLevel("System_Login");
			break;
		
		case Button.ButtonActions.ButtonResult:
			
			// Levels run 0 to 9 in a folder. On a win the next spot is CurrentLevel + 1, or level
			// 0 of the next folder after 9, and the unlocked Folder/Level moves with it only if
			// the player was on that spot. E.g. unlocked 2/9, current 2/9, MaxFolder 5: both
			// become 3/0. On level 9 of MaxFolder nothing loads.
			if(UserData.Result){
				if(UserData.CurrentFolder == UserData.Folder && UserData.CurrentLevel == UserData.Level){
					if(UserData.CurrentLevel < 9){
						UserData.CurrentLevel++;
						UserData.Level = UserData.CurrentLevel;
					}else if(UserData.CurrentFolder < UserData.MaxFolder){
						UserData.CurrentFolder++;
						UserData.CurrentLevel=0;
						UserData.Folder = UserData.CurrentFolder;
						UserData.Level = UserData.CurrentLevel;
					}else{
						return;
					}
				}else{
					if(UserData.CurrentLevel < 9){
						UserData.CurrentLevel++;
					}else if(UserData.CurrentFolder < UserData.MaxFolder){
						UserData.CurrentFolder++;
						UserData.CurrentLevel=0;
					}else{
						return;
					}
				}
				
				Application.LoadLevel("Folder_"+UserData.CurrentFolder);
			}else{
				// On a loss the progress is unchanged and the current folder's scene is loaded
				// again.
				Application.LoadLevel("Folder_"+UserData.CurrentFolder);
			}
		
			break;
			
			case Button.ButtonActions.ButtonRefresh :
		
			if(showButton){
				return;
			}
		
			break;	
			
		case Button.ButtonActions.ButtonHireHero: 
		
			break;
			
		case Button.ButtonActions.ButtonExercise :
		
			break;
		
		case Button.ButtonActions.ButtonLeave :
			
			
			// Remembers the scene being left, then goes back to the scene saved in LoadedSceneName
			// by the last scene change that remembered one.
			Common.SceneName = Application.loadedLevelName ;
			Application.LoadLevelAsync(LoadedSceneName);
		
		
			break;
			
		case Button.ButtonActions.ButtonLoadLevel :
			
			int currentFolderIndex = GameObject.FindWithTag("NetWork").GetComponent<ChooseFolder>().GetFolderIndex();
			
			int currentLevelIndex = gameObject.GetComponent<City_Levels>().GetLevelIndex();
		
			// A level is playable only up to the unlocked pair. Any earlier folder allows every
			// level, the unlocked folder allows levels up to Level, and later folders allow none.
			// E.g. unlocked 2/4: 1/9 loads, 2/5 and 3/0 return.
			if(currentFolderIndex > UserData.Folder){
				return;
			}else if(currentFolderIndex == UserData.Folder && currentLevelIndex > UserData.Level){
				return;
			}
		
			UserData.CurrentFolder = currentFolderIndex;
			UserData.CurrentLevel = currentLevelIndex;
			// Scene names take the form Level_<folder>_<level>, e.g. Level_2_4.
			Application.LoadLevel("Level_"+currentFolderIndex+"_"+currentLevelIndex);
			break;
		case Button.ButtonActions.ButtonRandomFight:
			break;
			
		}
	}
	
	
	/// <summary>
    /// ??¨¦1?¡é??¨®??âê¨º??¨°¡ã?
    /// </summary>
	void LoadScene(){
		
		if(button){
			// A replacing load first saves the current scene name for the back buttons. An
			// additive load keeps the scene, so nothing is saved; instead this button's children
			// and the DrawText object are hidden.
			if(! button.isAdditive){
				
				LoadedSceneName = Application.loadedLevelName;
				
				Application.LoadLevel(button.text);
				
			}else{
				
				ShowAndHideButton(false);									//?¨¹¨º?¨¢?¨°?¨¢?¨°¡ã??¡ä
				
				if(GameObject.FindWithTag("DrawText")){
					GameObject.FindWithTag("DrawText").gameObject.SetActiveRecursively(false);			//??¨¦1?¡é?¨¢¡À?¨°¡ã??3?
				}
				
				Application.LoadLevelAdditive(button.text);
			
			}
		}
	}
	
	void Pause(){
		
		// With timeScale 0, time-scaled updates stop until DestroyActors or TimeRestoration sets
		// it back.
		Time.timeScale = 0;
		
		HideButtons();
		
	}
	
	
	void DestroyActors(){
		
		// Time resumes only when the destroyed root is a Pause or Property panel.
		if(gameObject.transform.root.gameObject.CompareTag("Pause") ||
			gameObject.transform.root.gameObject.CompareTag("Property")){
				Time.timeScale = 1;
		}

		// Destroy takes effect at the end of the frame, so ShowButtons below can still read this
		// root's tag.
		Destroy(gameObject.transform.root.gameObject);
		
		ShowButtons();
	}
	
	void Upgrade(){}			//?D¡ì?????
	
	/**
     * ?????¡è¡À?¦Ì??¨²buttons
     */
	void HideButtons(){
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Buttons");
		// Each group and all its children are turned off, then the group itself is turned back on,
		// leaving it active with hidden children.
		if(buttons.Length >= 1){
			for(int i=0;i<buttons.Length;i++){
				buttons[i].SetActiveRecursively(false);
				buttons[i].active = true;
			}
		}
	}
	
	/**
     * ??¨¦1?¡é??a?¡ã¨¢|¨²buttons  
     */
	void ShowButtons(){
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Buttons");
		// Coming from a Pause root, the first group outside a Pause root is reshown; otherwise the
		// first group under a Pause root is. The break limits this to one group, and fewer than
		// two groups means none.
		if(buttons.Length > 1){
			for(int i=0;i<buttons.Length;i++){
				if(gameObject.transform.root.gameObject.CompareTag("Pause")){
					if(! buttons[i].transform.root.gameObject.CompareTag("Pause")){
						buttons[i].SetActiveRecursively(true);
						break;
					}
				}else if(buttons[i].transform.root.gameObject.CompareTag("Pause")){
					buttons[i].SetActiveRecursively(true);
					
					break;
				}
					
			}
		}
	}
	
	
	/**
     * ??¨¦1?¡é?¨¢¡À?¨°¡ã??¡ã¨¢|¨²?
     */
	void ShowAndHideButton(bool show){
		// Only the children change, so this object and its Button stay active.
		for(int i=0;i<transform.childCount;i++){
			transform.GetChild(i).gameObject.SetActiveRecursively(show);
		}
	}
	
	void TouchDisappeared(){
		
		gameObject.SetActiveRecursively(false);
	}
	
	void TimeRestoration(){
		// Resumes only from a full stop: 0 becomes 1, while any other scale, e.g. 0.5, is kept.
		Time.timeScale = Time.timeScale == 0?1:Time.timeScale;	
		
	}
	
}
