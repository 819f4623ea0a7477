/*
 * Defers label updates: ShowText or ShowSMSText store the text and raise a flag, and the next
 * FixedUpdate copies it into the UILabel of the child named "Text".
 */
using UnityEngine;

public class Info_MessageBox : MonoBehaviour {

	private string textStr;
	
	public GameObject staticText;
	public GameObject variableText;
	
	private bool lostServerFlag;
	private bool showTextFlag;
	
	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {
		// If several texts are set between two fixed steps, only the last is shown, and clearing
		// the flag means the label is written once rather than every step.
		if(showTextFlag){
			this.transform.FindChild("Text").gameObject.GetComponent<UILabel>().text = textStr;
			showTextFlag = false;
		}
	}
	
	public void ShowText(string text)
    {
        textStr = text;
        showTextFlag = true;
    }
	
	public void ShowSMSText(string text){
		textStr = text;
		showTextFlag = true;
	}
	
	public GameObject GetStaticText(){
		return staticText;
	}
	public GameObject GetVariableText(){
		return variableText;
	}
	
	public void SetLostServerFlag(bool flag){
		lostServerFlag = flag;
	}
	
	public bool GetLostServerFlag(){
		return lostServerFlag;
	}
}
