/*
 * Places this object at target's position plus relativePosition, with target defaulting to the
 * object tagged "MainCamera". With always it repositions every frame; with onlyOne it is
 * positioned once in Start and the component removes itself on its first Update.
 */
using UnityEngine;

public class FollowTargetEffect : MonoBehaviour {
	public enum followEnum {
		always, onlyOne
	}
	public followEnum followType;
	public GameObject target;
	public Vector3 relativePosition;
	
	private void Start () {
		if (target == null) {
			target = GameObject.FindWithTag ("MainCamera");
		}
		
		ResetPos ();
	}
	
	private void Update () {
		if (followType == followEnum.always) {
			ResetPos ();
		} else {
			GameObject.Destroy(this);
		}
	}
	
	private void ResetPos () {
		gameObject.transform.position = target.transform.position + relativePosition;
	}
}
