using UnityEngine;

public class Sound : MonoBehaviour {
	public string[] texts;
	private int index;
	private bool labelPending=true; //フラグ

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(this.transform.childCount>1 && labelPending && texts.Length > 0){
			transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = 
				texts[AudioListener.volume == 1f ? 0 : 1];
			labelPending=false;
		}
	}

	//Soundボタンを押したら
	void OnSoundCutover(){
		mute();
		// Runs after mute so the sprite matches the new volume.
		CutoverAct();
	}
	//BGMボタンの表示やエフェクトの動きを制御
	void CutoverAct(){
		//インスペクターでのアタッチしていない のでリターン
		if(texts.Length == 0){
			return;
		}
		//アタッチした画像を変更するための関数
		transform.FindChild("Background").gameObject.GetComponent<UISprite>().spriteName = 
			texts[AudioListener.volume == 1f ? 0 : 1];
	}
	//ミュート
	void mute(){
		// Only exactly 0 unmutes to 1; any other volume, like 0.5, mutes.
		AudioListener.volume = (AudioListener.volume == 0f ? 1 : 0);
	}
}
