/*
 * Writes numbers and names from UserData into the GUIText of the first child; each Draw method
 * builds one newline-separated layout and replaces the whole text.
 */
using UnityEngine;

public class VariableText : MonoBehaviour {
	
	/// <summary>
	/// Set through SetAffairsTimes before the affairs Draw calls; it stays 0 until then.
	/// </summary>
	private int affairsTimes;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SetAffairsTimes(int times){
		affairsTimes = times;
	}
	public int GetAffairsTimes(){
		return affairsTimes;
	}
	
	
	public void DrawText(string text){
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<GUIText>().text = text;
	}
	
	public void DrawBritetroText(){
		// Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Count
		// minus 1.
		int heroIndex = Random.Range(0, UserData.BaseOfficerArray.Count);
		Sfs2X.Entities.Data.ISFSObject heroObj = UserData.BaseOfficerArray.GetSFSObject(heroIndex);
		string heroName = heroObj.GetUtfString("heroName");
        DrawText(UserData.SpendMoney + "\n\n" + heroName);
	}
	
	public void DrawRecruitText(){
		DrawText(UserData.SpendMoney + string.Empty);
	}
	
	public void DrawAffairsForceText(){
		// Line order is SpendMoney, a blank line, GetMoney, Experience, then affairsTimes.
		string text = UserData.SpendMoney + "\n\n" + UserData.GetMoney + "\n" + 
	                 UserData.Experience + "\n" + affairsTimes;
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<GUIText>().text = text;
	}
	
	public void DrawAffairsNormalText(){
		string text = UserData.GetMoney + "\n" + affairsTimes;
		this.gameObject.transform.GetChild(0).gameObject.GetComponent<GUIText>().text = text;
	}
}
