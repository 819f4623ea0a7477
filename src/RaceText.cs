/*
 * Maps indices 0 to 4 to race names filled in Start; GetText throws for any other index, since the
 * missing entry is null.
 */
using UnityEngine;
using System.Collections;

public class RaceText : MonoBehaviour {
	
	private Hashtable staticText = new Hashtable();

	// Use this for initialization
	void Start () {
		staticText.Add(0,"功夫大师");
		staticText.Add(1,"童星");
		staticText.Add(2,"舞蹈演员");
		staticText.Add(3,"魔术师");
		staticText.Add(4,"体操明星");
	}
	
	public string GetText(int index){
		return staticText[index].ToString();
	}
}
