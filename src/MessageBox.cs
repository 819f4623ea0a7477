/*
 * Draws an immediate-mode GUI message window while showWindowFlag is set; callers set the text
 * with SetMessage and show it with SetShowWindowFlag(true).
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {
	
	private bool showWindowFlag;
	private string message;
    private Vector2 windowPos;
    private Vector2 windowSize;
	private Rect windowRect;

	// Use this for initialization
	void Start () {
		// The window rectangle is fixed from the screen size at Start: on 800x600 the window sits
		// at (200, 150) and measures 400 by 200.
		windowPos.x = Screen.width/4;
		windowPos.y = Screen.height/4;
		windowSize.x = windowPos.x * 2;
		windowSize.y = Screen.height / 3;
		windowRect = new Rect(windowPos.x, windowPos.y, windowSize.x, windowSize.y);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		
		if(showWindowFlag){
			windowRect = GUI.Window(1, windowRect, WindowFunction, "Message");
		}
	}
	
	void WindowFunction(int windowID){
		Vector2 buttonSize = new Vector2(50,25);
		
		GUI.Label(new Rect(0,20,windowSize.x, windowSize.y), message);
		
		// The OK button is centred horizontally, three quarters of the way down; pressing it hides
		// the window and clears the message.
		if(GUI.Button(new Rect(windowSize.x/2-buttonSize.x/2,windowSize.y*3/4,buttonSize.x,buttonSize.y), "OK")){
			showWindowFlag = false;
			message = string.Empty;
		}
	}
	
	public void SetShowWindowFlag(bool flag){
		showWindowFlag = flag;
	}
	
	public bool IsShowWindowFlag(){
		return showWindowFlag;
	}
	
	public void SetMessage(string message){
		this.message = message;
	}
	public string GetMessage(){
		return message;
	}
}
