// Stand-in for the NGUI 2.x UIInput, UIGrid, UIPanel, UIStretch and TypewriterEffect: plain holders of the values
// the game sets; no input handling, clipping, stretching or typing animation. UIGrid lays its children out in
// cells, row by row, when repositionNow is set.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text = "";
}

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool repositionNow;

    // As NGUI's Update does: the children one cell apart, in rows (or columns) of maxPerLine, keeping their depth.
    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z) : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
        }
    }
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
