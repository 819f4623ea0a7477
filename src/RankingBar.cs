/*
 * Shows a paged list of records from UserData.FightArray, recordCount per page, in the label rows
 * under playerLabel. The constants ID to UWINNING choose which record field a column displays.
 * Start collects the rows. DrawPage computes totalPage and writes "page/total", and DrawRanking
 * fills each row's Label0, Label1 … for currentPage. SetCurrentPage rewrites that label using the
 * totalPage from the last DrawPage.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class RankingBar : MonoBehaviour {
	public const int ID = 0;
	public const int UNAME = 1;
	public const int HERO_NAME = 2;
	public const int LEVEL = 3;
	public const int HWINNING = 4;
	public const int MONEY = 5;
	public const int HERO_NUM = 6;
	public const int ULEVEL = 7;
	public const int UWINNING = 8;

	public GameObject rankingBarPrefab;

	public GameObject textFontPrefab;

	public GameObject textRow;

	public GameObject pageNum;

	public int recordCount = 3;

	public int firstBarHeight = 150;

	public int barInterval = 80;

	public int textInterval = 4;

	public GameObject playerLabel;

	public GameObject playerRank;

	private int currentPage;

	private int totalPage;

	private int targetId;

	private List<GameObject> rankingBar = new List<GameObject>();

	private List<GameObject> textFont = new List<GameObject>();

	// Use this for initialization
	void Start () {
		CreateRankingBar();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void CreateRankingBar() {
		for (int i = 0; i < playerLabel.transform.childCount; i++) {
			textFont.Add(playerLabel.transform.GetChild(i).gameObject);
		}
	}
	
	public void DrawPage() {
		int recordSize = UserData.FightArray.Count;
		// Ceiling division with a minimum of one page: 7 records at 3 per page gives 3 pages, and
		// 0 records gives 1.
		totalPage = (recordSize > recordCount ? ((recordSize % recordCount) == 0 ? (recordSize / recordCount) : (recordSize / recordCount + 1)) : 1);
		pageNum.GetComponent<UILabel>().text = (currentPage + 1) + "/" + totalPage;
	}
	
	/// <summary>
	/// Row k shows record currentPage * recordCount + k, and column i shows field infoId[i]. On
	/// page 1 with 3 per page, the rows show records 3, 4 and 5. Rows past the end of FightArray
	/// have every column cleared. The number of rows comes from playerLabel's children, not from
	/// recordCount.
	/// </summary>
	public void DrawRanking(List<int> infoId) {
		int count = 0;
		foreach (GameObject obj in textFont) {
			for (int i = 0; i < infoId.Count; i++) {
				if (currentPage * recordCount + count >= UserData.FightArray.Count) {
					for (int j = 0; j < infoId.Count; j++) {
						obj.transform.FindChild("Label"+j).GetComponent<UILabel>().text = string.Empty;
					}
				}else {
					obj.transform.FindChild("Label"+i)
						.gameObject.GetComponent<UILabel>().text = TextInfo(currentPage * recordCount + count, infoId[i]);
				}
			}
			count++;
		}
	}

	/// <summary>
	/// Matches children by their RankingBarIndex value minus one, so those indices count from 1.
	/// Returns 0 when no child matches, and every child needs that component.
	/// </summary>
	public float GetPositionX(int index) {
		for (int i = 0; i < playerLabel.transform.childCount; i++) {
			if (playerLabel.transform.GetChild(i).gameObject.
				GetComponent<RankingBarIndex>().GetIndex() - 1== index) {
				return playerLabel.transform.GetChild(i).gameObject.transform.position.x;
			}
		}
		return 0;
	}

	/// <summary>
	/// A rank of 0 shows the DefaultText string instead of a number.
	/// </summary>
	public void SetPlayerRankText(int rank) {
		string text = string.Empty;
		if (rank == 0) {
			text = playerRank.GetComponent<DefaultText>().GetText();
		}else {
			text = rank + string.Empty;
		}
		playerRank.GetComponent<UILabel>().text = text;
	}
	
	private string TextInfo(int index, int infoId) {
		// When the record belongs to the current user and rankingBar has an entry for this slot on
		// the page, that bar's animation is switched to act 25.
		if (UserData.FightArray.GetSFSObject(index).GetInt("uId") == UserData.UserId
		    && index % recordCount < rankingBar.Count) {
			rankingBar[index%recordCount].GetComponent<PlayAnimation>().ChangeAct(25);
		}

		switch (infoId) {
		case ID:
			return UserData.FightArray.GetSFSObject(index).GetInt("id") + string.Empty;
		case UNAME:
			return UserData.FightArray.GetSFSObject(index).GetUtfString("uName");
		case HERO_NAME:
			return UserData.FightArray.GetSFSObject(index).GetUtfString("heroName");
		case LEVEL:
			return UserData.FightArray.GetSFSObject(index).GetInt("level") + string.Empty;
		case HWINNING:
			// The fraction is shown as a percentage with default double formatting, so 0.5 becomes
			// "50%" and 1/3 shows many decimal places.
			return UserData.FightArray.GetSFSObject(index).GetDouble("hWinning") * 100 + "%";
		case MONEY:
			return UserData.FightArray.GetSFSObject(index).GetInt("money") + string.Empty;
		case HERO_NUM:
			return UserData.FightArray.GetSFSObject(index).GetInt("heroNum") + string.Empty;
		case ULEVEL:
			return "Lv." + UserData.FightArray.GetSFSObject(index).GetInt("uLevel");
		case UWINNING:
			return UserData.FightArray.GetSFSObject(index).GetDouble("uWinning") * 100 + "%";
		default:
			return string.Empty;
		}
	}

	public void SetCurrentPage(int page) {
		currentPage = page;
		// Uses the totalPage from the last DrawPage call; it is not recomputed here.
		pageNum.GetComponent<UILabel>().text = (currentPage + 1) + "/" + totalPage;
	}

	public int GetCurrentPage() {
		return currentPage;
	}

	public int GetTotalPage() {
		return totalPage;
	}

	public void SetTargetId(int id) {
		targetId = id;
	}

	public int GetTargetId() {
		return targetId;
	}

	public void SetRecordCount(int count) {
		recordCount = count;
	}

	public int GetRecordCount() {
		return recordCount;
	}
}
