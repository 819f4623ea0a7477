/*
 * Reveals a GUIText's text one character at a time and removes itself when done. The first Update
 * captures the full text; after that, each tick shows one more character, waiting four times
 * longer after '.', newline, '!' or '?'.
 */
using UnityEngine;

public class TypewriterEffect1 : MonoBehaviour {
	public int charsPerSecond = 40;
	
	private string mText;
	private int mOffset = 0;
	private float mNextChar = 0.0f;
	
	private void Update () {
		if (mText == null) {
			mText = guiText.text;
		}
		
		if (mOffset < mText.Length) {
			if (mNextChar <= Time.time) {
				// Clamped to at least 1 so the delay never divides by zero. 40 gives 0.025 s, or
				// 0.1 s after a period.
				charsPerSecond = Mathf.Max(1, charsPerSecond);
				float delay = 1.0f / charsPerSecond;
				// c is the character being revealed now, so the longer pause follows it.
				char c = ((mOffset >= 0 && mOffset < mText.Length) ? mText[mOffset] : '\0');
				if (c == '.' || c == '\n' || c == '!' || c == '?') {
					delay *= 4;
				}
				mNextChar = Time.time + delay;
				guiText.text = mText.Substring(0, ++mOffset);
			}
		} else {
			Destroy (this);
		}
	}
}
