/*
 * On Start, stores a three-element string array under key 1 of the story dictionary, then logs
 * elements 0 and 1 with marker suffixes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStory : MonoBehaviour {

    private Hashtable staticText = new Hashtable();
    Dictionary<int,string[]> story = new Dictionary<int,string[]>();
	void Start () {

        string[] ling = { "linghucong", "LingHucong", "I must kill them all!" };   
        story.Add(1,ling);
        Debug.Log(story[1][0] + "   ppppppppp");
        Debug.Log(story[1][1] + "   qqqqqqqqq");
	
	}
}
