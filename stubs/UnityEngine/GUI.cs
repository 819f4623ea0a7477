// Stand-in for the Unity engine's API: immediate-mode GUI (OnGUI) that records what is drawn and returns host input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIRecord
    {
        public string Kind, Text, Key;
        public Rect Rect;
    }

    // Records are those of the latest Frame(). Key = "<OwnerComponentTypeName>#<n>", n = 0, 1, ... counting the
    // TextField / PasswordField / Toggle / Button calls of that component's OnGUI in the frame (labels, windows: null).
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static readonly List<GUIRecord> Records = new List<GUIRecord>();
        static readonly Dictionary<string, string> inputs = new Dictionary<string, string>();
        static string owner;
        static int count;

        // The next call with that key returns this text (Toggle: "true"/"false"; Button: any text = clicked once).
        public static void SetInput(string key, string text) { inputs[key] = text; }

        internal static void Begin(MonoBehaviour b) { owner = b == null ? null : b.GetType().Name; count = 0; }
        internal static void Clear() { Records.Clear(); inputs.Clear(); owner = null; count = 0; }

        static string Record(string kind, Rect r, string text, bool keyed)
        {
            string key = keyed ? (owner ?? "") + "#" + count++ : null;
            Records.Add(new GUIRecord { Kind = kind, Rect = r, Text = text, Key = key });
            return key;
        }

        static string Take(string key)
        {
            string v;
            if (key == null || !inputs.TryGetValue(key, out v)) return null;
            inputs.Remove(key);
            return v;
        }

        public static void Label(Rect position, string text) { Record("Label", position, text, false); }

        public static string TextField(Rect position, string text, int maxLength)
        {
            var rec = Records.Count;
            text = Typed(Record("TextField", position, text, true), text, maxLength);
            Records[rec].Text = text;
            return text;
        }

        public static string PasswordField(Rect position, string password, char maskChar, int maxLength)
        {
            var rec = Records.Count;
            password = Typed(Record("PasswordField", position, null, true), password, maxLength);
            Records[rec].Text = new string(maskChar, (password ?? "").Length);
            return password;
        }

        static string Typed(string key, string text, int maxLength)
        {
            var v = Take(key);
            if (v == null) return text;
            return maxLength > 0 && v.Length > maxLength ? v.Substring(0, maxLength) : v;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            string key = Record("Toggle", position, text, true);
            string v = Take(key);
            bool on = v == null ? value : v.Trim().ToLowerInvariant() == "true";
            Records[Records.Count - 1].Text = on ? "on" : "off";
            return on;
        }

        /// <summary>
        /// Returns true only after SetInput was given this button's key, and then only once,
        /// because Take removes the entry; in Unity, Button returns true when the user clicks it.
        /// </summary>
        public static bool Button(Rect position, string text) { return Take(Record("Button", position, text, true)) != null; }

        /// <summary>
        /// Calls func at once and returns clientRect unchanged, whereas Unity returns the window's
        /// current rect, which can change when the user drags the window.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", clientRect, text, false);
            if (func != null) func(id);
            return clientRect;
        }
    }
}
