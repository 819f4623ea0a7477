/*
 * Sets this object's UISprite once, from the first RandomMap call after Start. Later calls, and
 * calls before Start, do nothing.
 */
using UnityEngine;

public class ExchangeMap : MonoBehaviour {

    public GameObject map1, map2, map3;
    bool isStart;
	// Use this for initialization
	void Start () {
        isStart = true;
	}
    public void RandomMap(int i)
    {
        if (isStart)
        {
            // Cleared before the switch, so a value outside 0 to 4 changes nothing yet still uses
            // up the one call.
            isStart = false;
            switch (i)
            {
                case 0:
                case 1:
                    GetComponent<UISprite>().atlas = map1.GetComponent<UIAtlas>();
                    // 0 and 1 pick map1's first and second sprite, and 2 and 3 do the same in
                    // map2. 4 gives 4 % 2 = 0, so it picks map3's first sprite.
                    GetComponent<UISprite>().sprite = map1.GetComponent<UIAtlas>().spriteList[i % 2];
                    break;
                case 2:
                case 3:
                    GetComponent<UISprite>().atlas = map2.GetComponent<UIAtlas>();
                    GetComponent<UISprite>().sprite = map2.GetComponent<UIAtlas>().spriteList[i % 2];
                    break;
                case 4:
                    GetComponent<UISprite>().atlas = map3.GetComponent<UIAtlas>();
                    GetComponent<UISprite>().sprite = map3.GetComponent<UIAtlas>().spriteList[i % 2];
                    break;
            }
        }
    }
	
}
