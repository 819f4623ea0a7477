// Chapter and level progression of ButtonNetWorkFunction: ButtonResult and the ButtonLoadLevel unlock check.
using UnityEngine;
using Xunit;

public class ProgressionTests : GameTest
{
	private string LoadAfter(GameObject button, global::Button.ButtonActions action)
	{
		// Silences the engine log, fires the action directly, and runs one frame so a requested
		// load happens. If nothing is loaded, the returned name is the one from before.
		Engine.Log = s => { };
		button.GetComponent<ButtonNetWorkFunction>().OnButtonAction(action);
		Engine.Frame();
		return Application.loadedLevelName;
	}

	private static GameObject ResultButton()
	{
		// Empty scenes are registered so any load the button asks for can succeed.
		foreach (string scene in new[] { "Folder_0", "Folder_1", "Folder_2", "Level_0_9", "Level_1_3" })
			if (!Engine.HasScene(scene))
				Engine.RegisterScene(scene, () => { });
		GameObject network = Scenes.Obj("NetWork", null, "NetWork");
		// ChooseFolder on the NetWork-tagged object carries the chapter the button acts on, taken
		// from UserData.Folder.
		Scenes.Set(network.AddComponent<ChooseFolder>(), "folderIndex", UserData.Folder);
		return Scenes.Button("ButtonResult", global::Button.ButtonActions.ButtonResult).gameObject;
	}

	[Theory]
	[InlineData(true, 0, 9, 0, 9, "Folder_1", 1, 0, 1, 0)]   // win at level 9: the next chapter opens
	public void ButtonResultAdvancesOnlyFromTheFrontier(bool win, int folder, int level, int curFolder, int curLevel,
		string scene, int newFolder, int newLevel, int newCurFolder, int newCurLevel)
	{
		UserData.Folder = folder; UserData.Level = level;
		UserData.CurrentFolder = curFolder; UserData.CurrentLevel = curLevel;
		UserData.Result = win;
		Assert.Equal(scene, LoadAfter(ResultButton(), global::Button.ButtonActions.ButtonResult));
		Assert.Equal(new[] { newFolder, newLevel, newCurFolder, newCurLevel },
			new[] { UserData.Folder, UserData.Level, UserData.CurrentFolder, UserData.CurrentLevel });
	}

	[Theory]
	[InlineData(1, 3, "Level_1_3")]
	[InlineData(0, 9, "Level_0_9")]
	[InlineData(1, 4, null)]
	[InlineData(2, 0, null)]
	public void ButtonLoadLevelOpensOnlyUnlockedLevels(int folder, int level, string scene)
	{
		// The frontier is chapter 1, level 3. The level at the frontier and one in an earlier
		// chapter open, while level 4 of chapter 1 and chapter 2 stay shut.
		UserData.Folder = 1; UserData.Level = 3;
		GameObject button = ResultButton();
		// This overrides the chapter that ResultButton took from UserData.Folder.
		Scenes.Set(GameObject.FindWithTag("NetWork").GetComponent<ChooseFolder>(), "folderIndex", folder);
		button.AddComponent<City_Levels>().levelIndex = level;
		string before = Application.loadedLevelName;
		Assert.Equal(scene ?? before, LoadAfter(button, global::Button.ButtonActions.ButtonLoadLevel));
	}
}
