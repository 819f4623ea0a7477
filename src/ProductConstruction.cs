/*
 * Counts down the seconds until a resource building can be harvested, then tells GameScene once.
 * It waits for UserData.InitProductInfoFlag, then reads this product type's remaining seconds from
 * UserData.ProductInfo once. Each whole second of frame time decrements second. At zero it calls
 * TimeToHarvest with this object's ConstructionID and sets Flag, which halts Update until Flag is
 * cleared.
 */
using UnityEngine;

public class ProductConstruction : MonoBehaviour {
	public ProductType productType;
	private int second;
	private float tmpTime;
	private GameScene gameSceneScript;
	private bool initFlag = false;
	private bool flag = false;
	
	private void Start () {
		if (GameObject.FindWithTag ("NetWork")) {
			gameSceneScript = GameObject.FindWithTag ("NetWork").gameObject.GetComponent<GameScene>();
		}

		second = 3600;
	}
	
	private void Update () {
		if (flag)
			return;
		
		if (UserData.InitProductInfoFlag) {
			if (!initFlag) {
				switch (productType) {
				case ProductType.BAMBOO:
					second = UserData.ProductInfo.GetInt("bambooProduct");
					break;
				case ProductType.WOOD:
					second = UserData.ProductInfo.GetInt("woodProduct");
					break;
				case ProductType.JADE:
					second = UserData.ProductInfo.GetInt("jadeProduct");
					break;
				}
				
				// A stored 0 is replaced by 3600 seconds instead of triggering an immediate
				// harvest.
				if (second == 0) {
					second = 3600;
				}
				
				initFlag = true;
			}
			
			// The check comes before the decrement, so the harvest fires on the frame after second
			// reaches 0.
			if (second <= 0) {
				tmpTime = 0;
				gameSceneScript.TimeToHarvest(GetComponent<ConstructionID>().ID, gameObject);
				flag = true;
			}
			
			if (tmpTime >= 1f) {
				second--;
				tmpTime = 0;
			}
			
			tmpTime += Time.deltaTime;
		}
	}
	
	public bool Flag {
		get {
			return flag;
		} set {
			flag = value;
		}
	}
	
	public int Second {
		get {
			return second;
		} set {
			second = value;
		}
	}
}
