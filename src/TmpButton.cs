/*
 * On a Windows mouse release, casts a ray from the UI camera. When it hits this collider, it hides
 * the parent, shows the building and advances the story box.
 */
using UnityEngine;

public class TmpButton : MonoBehaviour{
	public GameObject building;
	public int index;
	
	private Ray ray;
	private RaycastHit hit;
	
	void Update(){
		switch(Application.platform){
		case RuntimePlatform.WindowsPlayer:case RuntimePlatform.WindowsWebPlayer:case RuntimePlatform.WindowsEditor:
		    if(Input.GetMouseButtonUp(0)){
				ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
				RayCast(ray);
		    }
			break;
		}
	}
	
	void RayCast(Ray ray){
		if(Physics.Raycast(ray,out hit)){
	    	if(hit.collider == this.collider){
				// While InitConsFlag is set, only the button whose index equals
				// SelectedConstruction reacts; afterwards the selection is cleared to -1.
				if(UserData.SelectedConstruction != index && UserData.InitConsFlag)
					return;
	    		this.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
				building.SetActiveRecursively(true);
				UserData.SelectedConstruction = -1;
				GameObject.FindWithTag("Finish").gameObject.GetComponent<ClerkStoryBox>().ShowNext();
	    	}
		}
	}
}
