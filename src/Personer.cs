/*
 * Moves a character toward the point the player taps or clicks, and switches its walk and idle
 * animations and its facing to match. Update turns a short press-and-release into a destination
 * and a normalized direction. FixedUpdate then steps the character by speed each physics tick
 * until it is within one step, and snaps it onto the destination. Movement is suppressed while
 * ButtonFunction.isClicked or isStop is set; ChooseScene's stop triggers set isStop. Init resets
 * the character and, through InitPos, places it beside the object belonging to the scene it came
 * from.
 */
using UnityEngine;

public class Personer : MonoBehaviour {

	public enum AniType
	{
		LEFT,
		RIGHT,
	}

	public float speed = 10;
	public Vector3 startPosition;
	public Vector3 endPosition;
	public bool isMove;
	public AniType direType;

	/// <summary>
	/// Filled in Start with every PlayAnimation under this object; playAnimat flips all of them
	/// together.
	/// </summary>
	private PlayAnimation[] aniScript; 
	private Vector3 direction;
	private bool isClick;
	public bool isStop;



	void Start()
	{
		aniScript = transform.GetComponentsInChildren<PlayAnimation>();
	}


	public void Init()
	{

		// Reset first so that, when InitPos finds no matching object, the character stays at the
		// origin.
		transform.position = new Vector3(0f,0f,0f);

		playAnimat(direType);

		ChangeZ();

		InitPos();


	}

	// 上下左右判定 + 3D移动 + 调整角色移动动画
	void Update()
	{
		// While a UI button is being handled, or while stopped, any walk in progress is cancelled
		// and the idle animation is shown.
		if(ButtonFunction.isClicked)
		{
			isClick = false;
			AniIsMove(false);
			return;
		}

		if(isStop)
		{
			isClick = false;
			
			AniIsMove(false);
			return;
		}
			
		
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				startPosition = Input.GetTouch(0).position;
	        }
			
			// A release within 5 pixels of the press counts as a tap and sets a destination; a
			// longer movement is treated as a drag and only raises isMove.
			if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if(Vector3.Distance(startPosition,new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y,0))<5)
				{
					endPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
					
					isClick = true;
					
					CheckState();
					AniIsMove(true);
					
					Direction();
				}
				else
				{
					isMove = true;
				}
			}
			break;

		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.WindowsPlayer:
		case RuntimePlatform.OSXWebPlayer:
		case RuntimePlatform.OSXEditor:
		case RuntimePlatform.WindowsWebPlayer:

			if(Input.GetMouseButtonDown(0))
			{
				startPosition = Input.mousePosition;
				
			}
			if(Input.GetMouseButtonUp(0))
			{
				if(Vector3.Distance(startPosition,Input.mousePosition)<5)
				{
					endPosition = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
					
					isClick = true;
					
					CheckState();
					AniIsMove(true);

					Direction();
				}
				else
				{
					isMove = true;
				}
			}
			
			break;
		}

	}

	void FixedUpdate()
	{
		if(isClick)
		{
			Move();
			ChangeZ();
		}
	}


	/// <summary>
	///	计算移动方向
	/// </summary>
	public void Direction()
	{

		// The current z is dropped so the direction is taken in the x-y plane.
		Vector3 targetVector = new Vector3(transform.position.x,transform.position. y,0);
		
		targetVector = endPosition - targetVector;
		
		targetVector = targetVector.normalized;
		
		direction = targetVector;
		
	}
	
	/// <summary>
	/// 控制移动
	/// </summary>
	public void Move()
	{
		transform.position = transform.position + direction * speed;
		// This equals speed, because direction is normalized. With speed 10 and 7 units left, the
		// character snaps to the end point.
		float stepDistance = Vector3.Distance(transform.position + direction * speed, transform.position);
		float distanceLeft = Vector3.Distance(endPosition,new Vector3(transform.position.x,transform.position.y,0));
		//当前和目的地的距离小于当前和下一帧的距离 证明快要到终点 ，调整到终点，返回移动标记，取消移动动画
		if(distanceLeft<stepDistance)
		{
			// The destination takes the character's current z so the depth set by ChangeZ survives
			// the snap.
			endPosition.z = transform.position.z;
			transform.position = endPosition;
			
			isClick = false;
			AniIsMove(false);
		}
		
	}
	
	/// <summary>
	/// 控制移动动画
	/// </summary>
	/// <param name="move">是否开始动画标记.</param>
	public void AniIsMove(bool move)
	{
		// Walk and idle animations are separate children, and the hidden one is scaled to zero; in
		// Base_Array_Town the visible one is shown at double size.
		if(move)
		{
			if(Application.loadedLevelName=="Base_Array_Town")
			{
				transform.FindChild("AnimatMove").localScale = Vector3.one * 2.0f;
			}
			else
			{
				transform.FindChild("AnimatMove").localScale = Vector3.one ;
			}
			
			transform.FindChild("AnimatWait").localScale = Vector3.zero;
			
			
		}
		else
		{
			if(Application.loadedLevelName=="Base_Array_Town")
			{
				transform.FindChild("AnimatWait").localScale = Vector3.one * 2.0f;
			}
			else
			{
				transform.FindChild("AnimatWait").localScale =  Vector3.one ;
			}
			
			transform.FindChild("AnimatMove").localScale = Vector3.zero;
		}
	}
	
	/// <summary>
	/// 方向判断
	/// </summary>
	public void CheckState()
	{
		// When the target is straight above or below (x difference 0), the previous facing is
		// kept.
		if(endPosition.x - transform.position.x >0)			//右
		{
			direType = AniType.RIGHT;
			
		}
		else if(endPosition.x- transform.position.x <0)		//左
		{
			direType = AniType.LEFT;
		}

		playAnimat(direType);
	}
	
	
	
	/// <summary>
	/// 执行动画
	/// </summary>
	/// <param name="type">根据方向判断</param>
	public void playAnimat(AniType type)
	{
		switch(type)
		{
		case AniType.LEFT:

			foreach(PlayAnimation ani in aniScript)
			{
				// On Level_WorldMap the flip is reversed: there facing left sets FlipX, while in
				// other scenes facing right sets it.
				if(Application.loadedLevelName=="Level_WorldMap")
				{
					ani.FlipX = true;
				}
				else
				{
					ani.FlipX = false;
				}	
			}
			break;
		case AniType.RIGHT:

			foreach(PlayAnimation ani in aniScript)
			{
				if(Application.loadedLevelName=="Level_WorldMap")
				{
					ani.FlipX = false;
				}
				else
				{
					ani.FlipX = true;
				}
			}
			break;

		default:
			break;
		}
	}
	
	/// <summary>
	/// 控制Z轴
	/// </summary>
	void ChangeZ()
	{
		Vector3 position = transform .localPosition ;
		// Depth follows height: a local y of 150 gives z 1.5, so depth order tracks vertical
		// position.
		position.z = position.y * .01f;
		transform.localPosition = position; 
	}
	
	/// <summary>
	/// 场景初始化赋值
	/// </summary>
	void InitPos()
	{
		// With no scene recorded there is no object to start beside, and the position from Init is
		// kept.
		if(string.IsNullOrEmpty(Common.SceneName))
		{
			return;
		}
		if(Application.loadedLevelName == "Level_WorldMap")
		{
			switch(Common.SceneName)
			{
			// Coming back from a town or a fight map, the numbered object "Town"+CityId or
			// "Fight"+FightId marks where to stand; other scenes use the last '_' part, so
			// "Base_Array_Bazaar" gives "Bazaar". Each placement then moves the character by -1
			// along its local z.
			case "Base_Array_Town":
				if(GameObject.Find("Town"+UserData.CityId)!=null)
				{
					transform.position = GameObject.Find("Town"+UserData.CityId).transform.position;
					transform.Translate(0f,0f,-1f);
				}
				break;
			case "Base_Array_Fight":
				if(GameObject.Find("Fight"+UserData.FightId)!=null)
				{
					transform.position = GameObject.Find("Fight"+UserData.FightId).transform.position;
					transform.Translate(0f,0f,-1f);
				}
				break;
			default :
				string[] strs=  Common.SceneName.Split('_');
				if(GameObject.Find(strs[strs.Length-1])!=null)
				{
					transform.position =  GameObject.Find(strs[strs.Length-1]).transform.position;
					transform.Translate(0f,0f,-1f);
				}
				break;
			}	
		}
		if(Application.loadedLevelName == "Base_Array_Town")
		{
			string[] strs=  Common.SceneName.Split('_');
			Debug.Log(Common.SceneName);
			Debug.Log(strs[strs.Length-1]);
			Debug.Log(GameObject.Find(strs[strs.Length-1]));
			// In the town scene the character stands at the "Next" child of the object it came
			// from, and the UI camera is moved onto it.
			if(GameObject.Find(strs[strs.Length-1])!=null 
			   && GameObject.Find(strs[strs.Length-1]).transform.FindChild("Next")!=null)
			{
				transform.position =  GameObject.Find(strs[strs.Length-1]).transform.FindChild("Next").transform.position;
				transform.Translate(0f,0f,-1f);	
				UICamera.mainCamera.gameObject.transform.position = transform.position;
			}
		}
		if(Application.loadedLevelName == "Base_Array_Fight"+UserData.FightId)
		{
			string[] strs=  Common.SceneName.Split('_');
			if(GameObject.Find(strs[strs.Length-1])!=null)
			{
				transform.position =  GameObject.Find(strs[strs.Length-1]).transform.position;
				transform.Translate(0f,0f,-1f);
			}
		}
	}
	

}
