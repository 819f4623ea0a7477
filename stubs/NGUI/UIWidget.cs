// Stand-in for the NGUI 2.x UIWidget, UILabel, UISprite and UIAtlas: hold their values plainly; no rendering.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
    public UIAtlas.Sprite sprite;
}

// UIAtlas: a list of named sprites; no texture.
public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name = "Unity Bug";
    }

    public List<Sprite> spriteList = new List<Sprite>();
}
