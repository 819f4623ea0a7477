using UnityEngine;

/// <summary>
/// Shows the battle result with reward figures and triggers one win or lose sound.
/// </summary>
public class Result : MonoBehaviour {
	
	public GameObject result;
	private GameObject levelScript;
	private int winnerExp;
	private int loserExp;
	private int winnerGold;
	private int winnerSilver;
	private int loserGold;
	private int loserSilver;
	private bool showResult;
	private bool removeBattle;
	private bool resultSound;
	private GameObject resultText;

	private StaticMessage messageScript;
	
	private bool initFlag = true;

	// Use this for initialization
	void Start () {

		resultText = this.transform.FindChild("Label").gameObject;

		// Needs a GameObject tagged "MainObject" that carries StaticMessage, or the call throws.
		messageScript = GameObject.FindWithTag("MainObject").GetComponent<StaticMessage>();
	}
	
	void FixedUpdate () {
	
		if(showResult){
			// Removing the battle music comes before the result sound so the two never play
			// together.
			RemoveBattleSound();
			CountReward();
			showResult = false;
		}
	}
	
	
	void CountReward(){
        // Win rule: total damage must be strictly greater than TotalHp times OpenNextLevel,
        // truncated to int. For example, with TotalHp 1000 and a factor of 0.6 the threshold is
        // 600, so 601 wins and 600 loses. The outcome is kept for GameCity's ButtonResult, and
        // picks the victory or the failure reward.
        UserData.Result = UserData.TotalHurt > (int)(UserData.TotalHp * UserData.OpenNextLevel);
        string expText = UserData.Reward.GetInt(UserData.Result ? GameConstant.COLUMN_VICTORY_EXPERIENCE : GameConstant.COLUMN_FAILURE_EXPERIENCE) + "\n";
        string goldText = UserData.Reward.GetInt(UserData.Result ? GameConstant.COLUMN_VICTORY_GOLD : GameConstant.COLUMN_FAILURE_GOLD) + "\n";
		string silverText = UserData.Reward.GetInt(UserData.Result ? GameConstant.COLUMN_VICTORY_SILVER : GameConstant.COLUMN_FAILURE_SILVER) + "\n";
        string str = string.Empty;
        if (UserData.Result)
        {
            str = messageScript.GetMessage(105);
            PlayResultSound(true);
        }
        else
        {
            str = messageScript.GetMessage(106);
            PlayResultSound(false);
        }
		// Labels 61 and 62 are paired with the gold and silver fields, in the order experience,
		// then goldText, then silverText.
		resultText.GetComponent<UILabel>().text = str + messageScript.GetMessage(60) + expText + messageScript.GetMessage(61) +  goldText + messageScript.GetMessage(62) + silverText;
	}
	
	
	void CountReward(int addExp, int addGold, int addSilver){
		resultText.GetComponent<UILabel>().text = messageScript.GetMessage(60) + addExp;
	}
	
    void RemoveBattleSound() {
        if (removeBattle) return;

        Camera main = UICamera.mainCamera;
        // Destroys the AudioSource component on the UI camera. The flag stops a second destroy
        // attempt.
        Destroy(main.audio);
        removeBattle = true;
    }
    void PlayResultSound(bool win) {
        if (resultSound) return;
        // DontRequireReceiver lets this pass silently when no component handles OnConditionValue.
        // The flag limits the sound to once per Result instance.
        base.gameObject.SendMessage("OnConditionValue", win, SendMessageOptions.DontRequireReceiver);
        resultSound = true;
    }

	public bool ShowResult {
		get { return showResult; }
		set { showResult = value; }
	}

	public GameObject ResultText
    {
        get { return this.resultText; }
	}
	

}
