/*
 * Drags the camera across a map with the left mouse button on Windows players and the editor, or
 * with one finger on Android and iPhone. Update records the world point under the pointer when the
 * press begins. On every frame the press is held or moved, it passes the offset from that start
 * point to the current point into Move. Move keeps the offset inside the map's extent less the
 * view size, easing to the limit with SmoothDamp when the offset overshoots and translating freely
 * otherwise.
 */
using UnityEngine;

/// <summary>
/// MoveCamera.
/// 地图拖动
/// </summary>
public class MoveCamera : MonoBehaviour {
	public GameObject map;
	
	public float camWidth = 1280f;
	public float camHeight = 720f;
	
	public float borderWidth = 50f;
	public float borderHeight = 50f;
	
	public float smoothTime = 0.06f;
	Vector3 startPos;
	Vector3 endPos;
	
	float mapWidth,mapHeight;
	
	// Use this for initialization
	void Start () {
		// Map size comes from the map object's local scale, shrunk by the border; for example, a
		// scale x of 2330 with borderWidth 50 gives mapWidth 2280.
		mapWidth=map.transform.localScale.x-borderWidth;
		mapHeight=map.transform.localScale.y-borderHeight;
	}
	
	void Update () {
		switch(Application.platform)
		{
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsWebPlayer:
				if(Input.GetMouseButtonDown(0))
				{
					if(UICamera.mainCamera!=null)
						startPos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

				}
				if (Input.GetMouseButton(0))
				{
						if(UICamera.mainCamera!=null)
							endPos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
						// startPos keeps its value from the press, so the offset grows as the
						// pointer travels further from where the drag began.
						Move(startPos-endPos);
				}
				break;
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				if (Input.touchCount == 1)  
				{  
					if (Input.GetTouch(0).phase == TouchPhase.Began )  
					{   
						if(UICamera.mainCamera!=null)
							startPos = UICamera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position); 
					}
					if (Input.GetTouch(0).phase == TouchPhase.Moved)  
					{    
						if(UICamera.mainCamera!=null)
							endPos = UICamera.mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position); 
						Move(startPos-endPos);
					} 
				}
				break;
			default:
				break;
		}
	}

	void Move(Vector3 v){
		Vector3 velocity = Vector3.zero;
		bool clamped = false;
		v.z=0f;
		
		
		// Each limit is half of the map that lies beyond the view: with mapWidth 2280 and camWidth
		// 1280, x is held within -500..500, so an x of 620 becomes 500.
		if(v.y>(mapHeight-camHeight)/2f)
		{
			v.y=(mapHeight-camHeight)/2f;
			if(v.x<-(mapWidth-camWidth)/2f)
			{
				v.x=-(mapWidth-camWidth)/2f;
			}else if(v.x>(mapWidth-camWidth)/2f)
			{
				v.x=(mapWidth-camWidth)/2f;
			}		
			this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition,v,ref velocity, smoothTime);  
			clamped=true;
		}else if(v.y<-(mapHeight-camHeight)/2f)
		{
			v.y=-(mapHeight-camHeight)/2f;
			if(v.x<-(mapWidth-camWidth)/2f)
			{
				v.x=-(mapWidth-camWidth)/2f;
			}else if(v.x>(mapWidth-camWidth)/2f)
			{
				v.x=(mapWidth-camWidth)/2f;
			}
			this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition,v,ref velocity, smoothTime);  
			clamped=true;
		}
		
		if(v.x<-(mapWidth-camWidth)/2f)
		{
			v.x=-(mapWidth-camWidth)/2f;
			if(v.y>(mapHeight-camHeight)/2f)
			{
				v.y=(mapHeight-camHeight)/2f;
			}else if(v.y<-(mapHeight-camHeight)/2f)
			{
				v.y=-(mapHeight-camHeight)/2f;
			}
			this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition,v,ref velocity, smoothTime);  
			clamped=true;
		}else if(v.x>(mapWidth-camWidth)/2f)
		{
			v.x=(mapWidth-camWidth)/2f;
			if(v.y>(mapHeight-camHeight)/2f)
			{
				v.y=(mapHeight-camHeight)/2f;
			}else if(v.y<-(mapHeight-camHeight)/2f)
			{
				v.y=-(mapHeight-camHeight)/2f;
			}
			this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition,v,ref velocity, smoothTime);  
			clamped=true;
		}
		// Only an offset inside all four limits moves the camera through Translate, scaled by
		// frame time, so pan speed grows with drag distance.
		if(!clamped)
			this.transform.Translate(v*Time.deltaTime);
}
}
