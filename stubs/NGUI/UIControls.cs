// Stand-in for the NGUI 2.x UIInput, UIGrid, UIPanel, UIStretch and TypewriterEffect: plain holders of the values
// the game sets; no input handling, layout, clipping, stretching or typing animation.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text = "";
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
}

public class UIPanel : MonoBehaviour { }

public class UIStretch : MonoBehaviour
{
    public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight }
    public Style style = Style.None;
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
}
