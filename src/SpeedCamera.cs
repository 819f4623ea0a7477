/*
 * Pans the camera by drag in city and world-map scenes. In mission scenes it instead moves the
 * camera between a player object and that player's parent. Start sets offValue, in world units per
 * screen pixel, and enables Update. Update stores the pointer in temp and sends press and move to
 * ButtonDown and ButtonMoved.
 */
using UnityEngine;

public class SpeedCamera : MonoBehaviour{
	public enum CameraType{
		city,
		worldMap,
		mission
	};
	
	public CameraType scene = CameraType.city;
	public Vector3 Left;
	public Vector3 Right;
	public GameObject boundary;
	private Vector3 startValue;
	private Vector3 AddValue;
	public Vector3 offValue;
	bool isStop = false;
	Vector3 temp;
	GameObject player;
	private bool isUse = false;
	
	void Start(){
		// Example: Left.x -10, Right.x 10 and a width of 800 give 0.025, so a 40-pixel drag pans 1
		// unit.
		offValue.x = (Right.x - Left.x) / Screen.width;
		offValue.y = (Right.y - Left.y) / Screen.height;
		isUse = true;
	}
	
	void Update(){
		if(isUse){
			switch(scene){
			case CameraType.mission:
				ButtonMoved();
				break;
			default:
				switch(Application.platform){
				case RuntimePlatform.Android:
				case RuntimePlatform.IPhonePlayer:
					if(Input.touchCount > 0){
						temp.x = Input.GetTouch(0).position.x;
						temp.y = Input.GetTouch(0).position.y;
						
					    if (Input.GetTouch(0).phase == TouchPhase.Began){
							ButtonDown();
					    }else if (Input.GetTouch(0).phase == TouchPhase.Moved){
					        ButtonMoved();
					    }else if (Input.GetTouch(0).phase == TouchPhase.Ended){
					        ButtonUp();
					    }
					}
					break;
				case RuntimePlatform.OSXEditor:case RuntimePlatform.WindowsPlayer:case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:case RuntimePlatform.WindowsEditor:
					temp.x = Input.mousePosition.x;
					temp.y = Input.mousePosition.y;
					
				    if(Input.GetMouseButtonDown(0)){
						ButtonDown();
				    }else if(Input.GetMouseButton(0)){
				        ButtonMoved();
				    }else if(Input.GetMouseButtonUp(0)){
						ButtonUp();
					}
					break;
				}
				break;
			}
		}
	}
	
	public void ButtonDown(){
        startValue.x = temp.x;
		startValue.y = temp.y;
	}
	
	public void ButtonMoved(){
		switch(scene){
		case CameraType.city:
	        AddValue.x = -1 * ((temp.x- startValue.x) * offValue.x);
	        // temp is reused here. startValue takes the pointer position, then temp becomes the
	        // camera position for the bounds check, and Update refills it next frame.
	        startValue = temp;
	        temp = this.gameObject.transform.position;
	        // The move applies only if the new x stays strictly between Left.x and Right.x;
	        // otherwise that frame's drag is dropped.
	        if(temp.x + AddValue.x > Left.x && temp.x + AddValue.x < Right.x){
	            temp.x += AddValue.x;
	            this.gameObject.transform.position = temp;
	        }
			break;
		case CameraType.worldMap:
			AddValue.x = (temp.x - startValue.x) * offValue.x;
	        AddValue.y = -1 * ((temp.y - startValue.y) * offValue.y);
	        startValue = temp;
	        temp = this.gameObject.transform.position;
			if(temp.x + AddValue.x > Left.x && temp.x + AddValue.x < Right.x
				&& temp.y + AddValue.y < Left.y && temp.y + AddValue.y > Right.y){
	            temp.x += AddValue.x;
				temp.y += AddValue.y;
	            this.gameObject.transform.position = temp;
	        }
			break;
		case CameraType.mission:
			// Leaving the range moves the camera to the player's parent, so it stops following.
			// Coming back strictly inside reattaches it to the player.
			if(player.transform.position.x < Left.x || (player.transform.position.x > Right.x && !isStop)){
				this.gameObject.transform.parent = player.transform.parent;
				isStop = true;
			}
			if(isStop){
	            if(player.transform.position.x > Left.x){
					if(player.transform.position.x < Right.x){
						this.gameObject.transform.parent = player.transform;
						isStop = false;
					}
				}
			}
			break;
		}
	}
	
	public void ButtonUp(){

	}
	
	public bool IsUse{
		get{return this.isUse;}
		set{this.isUse = value;}
	}
}
