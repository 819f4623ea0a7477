/*
 * Lets a hero icon be pressed, held and dragged into a team layout. A press that hits this icon's
 * own collider shows that hero's info through ShowTeamInfo and arms buttonFlag. While the press is
 * held, holdTime grows, and once it reaches buttonActionTime the actor follows the pointer through
 * MoveActor. On release, a long hold places the actor at the pointer, and a short one calls
 * ReleaseActor with no position. Setting InTeamFlag from outside cancels any press in progress.
 */
using UnityEngine;

public class DragButton : MonoBehaviour {
	public enum DragButtonType
	{
		HeroIcon,
	}
	public DragButtonType dragButtonType;
	/// <summary>
	/// Given in seconds of hold before dragging starts.
	/// </summary>
	public float buttonActionTime = 0.5f; //按钮事件的触发时间
	private float holdTime = 0.0f;
	private bool buttonActionFlag = false;
	private bool buttonFlag = false;
	
	private ShowTeamInfo showTeamInfoScript;
	
	private Ray ray;
	private RaycastHit hit;
	private bool inTeamFlag = false;   //防止触碰武将正在布阵tween动画
	
	void Start () {
		if(GameObject.FindWithTag("NetWork"))
		{
		    showTeamInfoScript = GameObject.FindWithTag("NetWork").gameObject.GetComponent<ShowTeamInfo>();
		}
	}
	void Update () {
		switch( Application.platform )
		{
		//IOS,ANDROID
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
		// Only one-finger input counts; multi-touch is ignored.
		if(Input.touchCount == 1)
		{
			// 按下屏幕
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if(UICamera.mainCamera != null) // NGUI 3.0
				{
					ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				}
				else
				{
					ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position); 
				}
				
				if(Physics.Raycast(ray,out hit))
				{
					if(hit.collider == this.collider)
					{
						buttonFlag = true;
						showTeamInfoScript.ShowCurrentHeroInfo(gameObject.GetComponent<ActorIndex>().Index, new Vector2(transform.position.x, transform.position.y));
					}
				}
				
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				// During the layout animation, a move drops the press and returns before holdTime
				// can grow.
				if(inTeamFlag)
				{
					buttonFlag = false;
					return;
				}
				if(buttonFlag)
				{
					// holdTime only grows after a first Moved frame sets buttonActionFlag. From
					// then on it grows every frame the touch lasts, so with the default 0.5 and 60
					// fps, dragging begins about 30 frames later.
					if(holdTime >= buttonActionTime)
					{
						showTeamInfoScript.MoveActor((UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.GetTouch(0).position), gameObject);
					}
					else
					{
						buttonActionFlag = true;
					}
				}
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				// Both release paths reset buttonFlag and holdTime, so the next press starts from
				// zero.
				buttonActionFlag = false;
				if(buttonFlag && holdTime >= buttonActionTime)
				{
					buttonFlag = false;
					holdTime = 0.0f;
					showTeamInfoScript.ReleaseActor((UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.GetTouch(0).position), gameObject);
				}
				else
				{
					buttonFlag = false;
					holdTime = 0.0f;
					showTeamInfoScript.ReleaseActor();
				}
			}
			if(buttonActionFlag)
			{
			    holdTime += Time.deltaTime;
			}
		}
		break;
		//PC,MAC
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.OSXPlayer:
		case RuntimePlatform.WindowsWebPlayer:
		if( Input.GetMouseButtonDown(0))
		{
			if(UICamera.mainCamera != null) // NGUI 3.0
			{
				ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
			}
			else
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
			
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider == this.collider)
				{
					buttonFlag = true;
					showTeamInfoScript.ShowCurrentHeroInfo(gameObject.GetComponent<ActorIndex>().Index, new Vector2(transform.position.x, transform.position.y));
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(inTeamFlag)
			{
				buttonFlag = false;
				return;
			}
			if(buttonFlag)
			{
				if(holdTime >= buttonActionTime)
				{
					// Falls back to Camera.main without a UI camera, as the raycast above does.
					showTeamInfoScript.MoveActor((UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.mousePosition), gameObject);
				}
				else
				{
					buttonActionFlag = true;
				}
			}
			
		}
		else if(Input.GetMouseButtonUp(0))
		{
			buttonActionFlag = false;
			// Only a press that lasted past buttonActionTime hands a world position to
			// ReleaseActor.
			if(buttonFlag && holdTime >= buttonActionTime)
			{
				buttonFlag = false;
				holdTime = 0.0f;
				showTeamInfoScript.ReleaseActor((UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.mousePosition), gameObject);
			}
			else
			{
				buttonFlag = false;
				holdTime = 0.0f;
				showTeamInfoScript.ReleaseActor();
			}
		}
		if(buttonActionFlag)
		{
			holdTime += Time.deltaTime;
		}
		break;
		}
	}
	public bool InTeamFlag
	{
		get{return inTeamFlag;}
		set{inTeamFlag = value;}
	}
}
