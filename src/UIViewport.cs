using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a standard viewport
/// drag operation on UI elements, contents of which will be clipped by an
/// UIPanel. Only for use with Ortho camera.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right point gives the rect's bottom. With tl
			// (100,500) and br (300,200) on 800x600, rect is (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Scaling by rect height keeps world units per pixel equal to a full-screen camera of
			// fullSize.
			float size = fullSize * rect.height;

			if (rect != mCam.rect)
				mCam.rect = rect;

			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
