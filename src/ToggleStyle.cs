/*
 * Draws an IMGUI toggle labelled str beside a child named "Text(Clone)", with its state kept in
 * toggleFlag. Start rescales offset and RectWH from ScreenResolution to the screen. Update tracks
 * the child's viewport position every frame (Always) or for the first three frames (Once). OnGUI
 * draws only once the child has been found.
 */
using UnityEngine;

public class ToggleStyle : MonoBehaviour {
	public enum ToggleStyleEnum {
		Once, Always
	}
	public ToggleStyleEnum tfs;
	public bool toggleFlag;
	public Vector2 ScreenResolution;
	public Vector2 offset;
	public Vector2 RectWH;
	public string str;
	private Vector3 pos;
	private bool posFrozen = false;
	private int count = 0;
	private GameObject Text;
	
	private void Start () {
		offset.x = Screen.width / ScreenResolution.x * offset.x;
		offset.y = Screen.height / ScreenResolution.y * offset.y;
		RectWH.x = Screen.width / ScreenResolution.x * RectWH.x;
		RectWH.y = Screen.height / ScreenResolution.y * RectWH.y;
	}
	
	private void Update () {
		if (Text) {
			if (posFrozen)
				return;
			
			if (tfs == ToggleStyleEnum.Once) {
				pos = Text.transform.position;
				count++;
				if (count >= 3)
					posFrozen = true;
			} else if (tfs == ToggleStyleEnum.Always) {
				pos = Text.transform.position;
			}
		} else {
			Text = transform.FindChild("Text(Clone)").gameObject;
		}
	}
	
	private void OnGUI () {
		if (Text) {
			toggleFlag = GUI.Toggle(new Rect(pos.x * Screen.width + offset.x, pos.y * Screen.height + offset.y, RectWH.x, RectWH.y), toggleFlag, str);
		}
	}
	
	public bool ToggleFlag {
		get {
			return toggleFlag;
		} set {
			toggleFlag = value;
		}
	}
}
