/*
 * Turns a pointer press into a button click by hit-testing this object's collider. Each frame on
 * touch platforms, and on desktop, editor and web players, a press that starts casts a ray from
 * the UI camera, or from the main camera if there is none. If this object's collider is the
 * nearest hit, the object gets OnClick, takes its pressed scale, and is passed to the object
 * tagged "NetWork" through OnButtonAction. Any release restores the scale saved in Start. Start
 * must run first, because it adds a collider when none exists and looks up the network object.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonNetWorkFunction))]
public class Button : MonoBehaviour
{
	public enum ButtonActions{
        ButtonExercise,
		ButtonFight,
		ButtonHireHero,
		ButtonLoadScene,
		ButtonLogin,
		ButtonPress,
		ButtonRegister,
		ButtonResult,
		ButtonRefresh,
		ButtonLeave,
		ButtonAccount,
		ButtonOnline,
		ButtonDemo,
		ButtonLoadLevel,
		ButtonPageUp,
		ButtonPageDown,
        ButtonPayMessage,
		ButtonRandomFight,
		ButtonBuild,
		ButtonBuildInfo,
		ButtonUpdate,
		ButtonTransfer,
		ButtonDropOut,
		ButtonRandom,
        ButtonSelectPlayer,
        ButtonReloading,
        ButtonAddFriend,
        ButtonYes,
		ButtonMessagesLoad,
		ButtonRefreshPlayer,
		ButtonMessagesReturn,
		ButtonEmailShow,
		ButttonSystemShow,
		ButtonDelMess,
		ButtonEmail,
		ButtonSystem,
		ButtonDelMesNo,
		ButtonDelMesYes,
		ButtonCleanMes,
		ButtonAddFriendSure,
		ButtonDeleteFriend,
		ButtonNo,
		ButtonHire,
		ButtoonPrivateMessage,
		ButtonBack,
        ButtonSend,
        ButtonFor,
        ButtonOk,
	};
	/// <summary>
	/// The action and the payload fields below are not read by this class. They travel with the
	/// GameObject that RayCast forwards to the network object.
	/// </summary>
	public ButtonActions buttonAction;
	public bool isAdditive;
    public bool isSpecial;
    public string text;
    /// <summary>
    /// A zero vector means the button keeps its size while pressed.
    /// </summary>
    public Vector3 buttonScale;
    /// <summary>
    /// Only used when InitCollider has to add a collider; zero gives a unit-size box.
    /// </summary>
    public Vector3 boxColliderSize;
    private Ray ray;
    private RaycastHit hit;
    private GameObject network;
    /// <summary>
    /// Captured once in Start and restored on every release, so a scale set elsewhere after Start
    /// is overwritten on release.
    /// </summary>
    private Vector3 preScale;
    private bool moveFlag = false;

    public string userName;
    public int levelName;
    public int id;
    public string message;
    public int sId;
    public int mId;
	void Start () {
        // Runs before the ray tests can happen, because RayCast compares the hit against this
        // object's own collider.
        InitCollider();
        preScale = transform.localScale;
		// If no object carries the tag, this stays null: clicks still send OnClick and scale the
		// button but are forwarded nowhere.
		network = GameObject.FindWithTag("NetWork");
	}

    void Update()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                // Each touch that begins in this frame is tested on its own, so two new touches on
                // the button fire it twice.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // The UI camera is preferred so the ray matches the camera that draws the
                        // buttons.
                        if (UICamera.mainCamera != null)
                        {
                            ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(i).position);
                        }
                        else
                        {
                            ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                        }
                        RayCast(ray);
                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        // The scale is restored whatever the touch ended over, and every Button
                        // instance does this on any release.
                        transform.localScale = preScale;
                        if (moveFlag)
                        {
                            moveFlag = false;
                        }
                    }
                }
                break;
            // Platforms not listed here, and not in the touch case above, never test input at all.
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                if (Input.GetMouseButtonDown(0))
                {
                    if (UICamera.mainCamera != null)
                    {
                        ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                    }
                    else
                    {
                        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    }
                    RayCast(ray);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    transform.localScale = preScale;
                    if (moveFlag)
                    {
                        moveFlag = false;
                    }
                }
                break;
        }
    }
	
    private void InitCollider()
    {
        // A collider is added only when the object has none, so an existing collider keeps its own
        // shape.
        if (gameObject.collider == null)
        {
            BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
            if (boxColliderSize == Vector3.zero)
            {
                boxCollider.size = Vector3.one;
            }
            else
            {
                boxCollider.size = boxColliderSize;
            }
        }
    }

    private void RayCast(Ray ray)
    {
        // Physics.Raycast reports only the nearest hit, so another collider in front of this
        // button stops it from firing.
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider == collider)
            {
                // DontRequireReceiver keeps Unity from logging an error when nothing on the object
                // handles OnClick.
                gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                if (buttonScale != Vector3.zero)
                {
                    transform.localScale = buttonScale;
                }
                if (network)
                {
                    // While UserData.NewSceneFlag is set, buttons with a ConstructionID still get
                    // OnClick and the pressed scale, but they are not forwarded.
                    if (UserData.NewSceneFlag && GetComponent<ConstructionID>())
                    {
                        return;
                    }
                    network.SendMessage("OnButtonAction", gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Runs the same hit test from the current mouse position, with the same camera fallback,
    /// without checking whether a button went down.
    /// </summary>
    private void OnCheckFolder()
    {
        if (UICamera.mainCamera != null)
        {
            ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }
        RayCast(ray);
    }
}
