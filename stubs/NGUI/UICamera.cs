// Stand-in for the NGUI 2.x UICamera: only the static mainCamera, the Camera of the first enabled UICamera on an active object.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    public static Camera mainCamera
    {
        get
        {
            foreach (var g in Engine.AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                var ui = g.GetComponent<UICamera>();
                if (ui != null && ui.enabled) return g.GetComponent<Camera>();
            }
            return null;
        }
    }
}
