using UnityEngine;

/// <summary>
/// Drags moveGameObject by the world-space distance the pointer moved since the previous frame.
/// </summary>
public class SceenMove : MonoBehaviour
{
    public enum BorderType
    {
        NULL,
        TOP,
        BOTTOM,
        RIGHT,
        LEFT
    }

    public GameObject moveGameObject;
    private Vector3 startPosition;
    private Vector3 endPosition;
    private Vector3 origin;
    private BorderType type;

	// Use this for initialization
	void Start ()
    {
        
        origin = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(110, 0, 0));
    }
	
	/// <summary>
	/// Input is read every frame, so a press or a touch that begins between two physics steps is
	/// still seen.
	/// </summary>
	void Update ()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                // Only the first touch starts a drag; a second finger only stops the translation
                // below.
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    startPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
               
                if(Input.touchCount==1&&Input.GetTouch(0).phase==TouchPhase.Moved)
                {
                    endPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                    moveGameObject.transform.Translate(endPosition - startPosition);
                    // Carrying the end point forward makes each step move by the change only, not
                    // by the total from the press.
                    startPosition = endPosition;
                }
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                // The press point is captured first so the hold branch in the same frame adds no
                // movement.
                if (Input.GetMouseButtonDown(0))
                {
                    startPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
                }
                if(Input.GetMouseButton(0))
                {
                    endPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
                    moveGameObject.transform.Translate(endPosition - startPosition);
                    startPosition = endPosition;
                }
                break;
        }
    }
}
