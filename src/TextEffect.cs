/*
 * Creates a GUIText child showing text and keeps it at an anchor point of this object's bounds.
 * Start instantiates textPrefab, or Prefabs/Font/Text when none is set, copies alignment, anchor
 * and scale, optionally adds the named component and a TypewriterEffect, and measures half the
 * collider size. Update converts the anchored world point to viewport coordinates. It recomputes
 * the point every frame when isFollow is set, and otherwise only on the first frame, reusing
 * textPos afterwards.
 */
using UnityEngine;

public class TextEffect : MonoBehaviour {
	public bool isFollow;					//是否跟隨
	public bool isChangeText;				//是否改變字體
	public TextAlignment textAlignment;		//對齊方式
	public TextAnchor textAnchor;			//錨點
	public TextAnchor textAnchorPos = TextAnchor.MiddleCenter;		//字體位置
	public enum typeWriter {				//打字機效果
		None,
		Typewriter
	}
	public typeWriter type;
	public string text;						//文字
	public string component;				//改變字體組件
	public Vector3 guiScale;				//縮放大小
	public Vector3 boxColliderSize;			//碰撞盒大小
	public GameObject textPrefab;			//文字資源
	
	public static int guiDepth = 1;
	
	private int count = 0;
	private GameObject obj;
	private Vector3 textPos;
	private Vector3 size;
	
	private void Start () {
		if (textPrefab == null) {
			obj = Instantiate(Resources.Load("Prefabs/Font/Text", typeof(GameObject)),
							Vector3.zero, Quaternion.identity) as GameObject;
		} else {
			obj = Instantiate(textPrefab,
							Vector3.zero, Quaternion.identity) as GameObject;
		}
		
		obj.guiText.text = text;
		obj.guiText.alignment = textAlignment;
		obj.guiText.anchor = textAnchor;
		obj.transform.localScale = guiScale;
		
		if (isChangeText)
			obj.AddComponent (component);
		
		obj.transform.parent = gameObject.transform;
		// size must be measured here, before Update's first call to GetTextPos reads it.
		size = GetMeshSizeHalf ();
		
		switch (type) {
		case typeWriter.Typewriter:
			obj.AddComponent<TypewriterEffect>();
			break;
		}
	}
	
	private void Update () {
		// When not following, the position is computed once and then reused from textPos on later
		// frames.
		if (isFollow || count == 0) {
			// GUIText positions are viewport coordinates in 0..1, hence WorldToViewportPoint.
			obj.transform.position = Camera.mainCamera.WorldToViewportPoint (GetTextPos ());
			count = 1;
		} else {
			obj.transform.position = Camera.mainCamera.WorldToViewportPoint (textPos);
		}
	}
	
	private Vector3 GetMeshSizeHalf () {
		// With no collider, a BoxCollider of boxColliderSize is added, or unit size when that is
		// zero, so bounds exist. A size of (2,1,1) at scale 1 gives half extents (1,0.5,0.5).
		if (gameObject.collider == null) {
			BoxCollider bc = gameObject.AddComponent<BoxCollider>();
			if (boxColliderSize == Vector3.zero)
				bc.size = Vector3.one;
			else
				bc.size = boxColliderSize;
			
			return bc.bounds.size * 0.5f;
		}
		
		// Any existing collider's world bounds.
		return gameObject.collider.bounds.size * 0.5f;
	}
	
	private Vector3 GetTextPos () {
		textPos = gameObject.transform.position;
		// Shifts the centre by the half extents along the anchor's sides; UpperLeft from (0,0)
		// with half size (1,0.5) gives (-1,0.5). z is unchanged.
		switch (textAnchorPos) {
		case TextAnchor.UpperLeft:
			textPos.x -= size.x;
			textPos.y += size.y;
			break;
		case TextAnchor.UpperCenter:
			textPos.y += size.y;			
			break;
		case TextAnchor.UpperRight:
			textPos.x += size.x;
			textPos.y += size.y;
			break;
		case TextAnchor.MiddleLeft:
			textPos.x -= size.x;
			break;
		case TextAnchor.MiddleCenter:
			break;
		case TextAnchor.MiddleRight:
			textPos.x += size.x;
			break;
		case TextAnchor.LowerLeft:
			textPos.x -= size.x;
			textPos.y -= size.y;
			break;
		case TextAnchor.LowerCenter:
			textPos.y -= size.y;
			break;
		case TextAnchor.LowerRight:
			textPos.x += size.x;
			textPos.y -= size.y;
			break;
		}
		return textPos;
	}
	
	public string GetText () {
		return this.text;
	}
}
