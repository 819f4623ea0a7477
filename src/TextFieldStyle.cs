/*
 * Draws an IMGUI text or password field beside a child named "Text(Clone)", converting that
 * child's viewport position to screen pixels. Start rescales offset and RectWH from the design
 * ScreenResolution to the actual screen. Update finds the child, then copies its position every
 * frame (Always) or for the first three frames (Once) before freezing it. OnGUI draws only once
 * the child exists, and writes edits back to str, limited to maxLength.
 */
using UnityEngine;

public class TextFieldStyle : MonoBehaviour {
	public enum TextFieldStyleEnum {
		Once, Always
	}
	public enum TextStyleEnum {
		TextField, PasswordField
	}
	public TextFieldStyleEnum tfs;
	public TextStyleEnum ts;
	public string str;
	public Vector2 ScreenResolution;
	public Vector2 offset;
	public Vector2 RectWH;
	public int maxLength;
	private Vector3 pos;
	private bool posFrozen = false;
	private int count = 0;
	private GameObject Text;
	
	private void Start () {
		// A 960-wide design on a 1920-wide screen doubles the values, so an offset of 10 becomes
		// 20.
		offset.x = Screen.width / ScreenResolution.x * offset.x;
		offset.y = Screen.height / ScreenResolution.y * offset.y;
		RectWH.x = Screen.width / ScreenResolution.x * RectWH.x;
		RectWH.y = Screen.height / ScreenResolution.y * RectWH.y;
	}
	
	private void Update () {
		if (Text) {
			if (posFrozen)
				return;
			
			if (tfs == TextFieldStyleEnum.Once) {
				pos = Text.transform.position;
				// After three sampled frames the position stops updating for good.
				count++;
				if (count >= 3)
					posFrozen = true;
			} else if (tfs == TextFieldStyleEnum.Always) {
				pos = Text.transform.position;
			}
		} else {
			// Looked up again each frame until the child has been created.
			Transform child = transform.FindChild("Text(Clone)");
			if (child)
				Text = child.gameObject;
		}
	}
	
	private void OnGUI () {
		if (Text) {
			if (ts == TextStyleEnum.TextField) {
				// pos is in viewport units, so it is multiplied by the screen size before offset
				// is added.
				str = GUI.TextField(new Rect(pos.x * Screen.width + offset.x, pos.y * Screen.height + offset.y, RectWH.x, RectWH.y), str, maxLength);
			} else if (ts == TextStyleEnum.PasswordField) {
				// "*"[0] is the masking character '*'.
				str = GUI.PasswordField(new Rect(pos.x * Screen.width + offset.x, pos.y * Screen.height + offset.y, RectWH.x, RectWH.y), str, "*"[0], maxLength);
			}
		}
	}
	
	public string Str {
		get {
			return str;
		}
	}
}
