/*
 * Draws one IMGUI window over most of the screen, sized once in Start from the screen dimensions.
 */
using UnityEngine;

public class DrawInformation : MonoBehaviour
{
    public static int guiDepth=0;
    public float topHeight;
    private Vector2 size;
    private Rect windowRect;
    public float heightZoomOut = 1.5f;

    private bool tmpFlag = true;

    private void Start() 
    {
        size.x = Screen.width / 10 * 2;
        size.y = Screen.height / 12 * 2;
        // Integer division runs first. Example: an 800x480 screen with topHeight 0 gives x 80, y
        // 60, width 640 and height 330.
        windowRect = new Rect(Screen.width/10,Screen.height/8+topHeight,Screen.width-Screen.width/10*2,Screen.height-Screen.width/8*heightZoomOut);
    }
    private void Update()
    {
    }
    private void OnGUI()
    {
        windowRect = GUI.Window(0, windowRect, DoMyWindow, "SHIT");
    }

    private void DoMyWindow(int windowID)
    {
    }



}
