/*
 * Keeps a countdown in seconds for each hero and shows the selected hero's countdown as HH:MM:SS.
 * InitTimeList loads the times. Once InitFlag is set, FixedUpdate refreshes the label for
 * HeroIndex and, about once a second, takes one second off every nonzero countdown.
 * ResetCurrentTime replaces the selected hero's value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowTime : MonoBehaviour
{
	public ShowTime()
	{
		
	}
    private string time;
    private float currentTime;
    private List<int> timeList = new List<int>();
    private int heroIndex;
    private bool initFlag=false;
    private bool initedFlag = false;
    private bool plan=false;

    private GameObject target;
    
    /// <summary>
    /// Time of the last one-second tick; InitTimeList sets it, so it must run before InitFlag is
    /// set.
    /// </summary>
    private float initTime;

    private int tmpIndex = -1;
	
	void FixedUpdate()
    {
        if (initFlag)
        {
            ShowExerciseTime();
            if (Time.timeSinceLevelLoad - 1 >= initTime)
            {
                SubtractTime();
                initTime = Time.timeSinceLevelLoad;
            }
        }
	}

    public void InitTimeList()
    {
        int heroCount = UserData.BaseHeroDataArray.Count;
        // The last element of BaseHeroDataArray is an array of hero objects, read in order, so
        // timeList index i belongs to hero i there.
        Sfs2X.Entities.Data.ISFSArray heroArray = UserData.BaseHeroDataArray.GetSFSArray(heroCount - 1);
        for (int i = 0; i < heroArray.Count; i++)
        {
            Sfs2X.Entities.Data.ISFSObject heroObj = heroArray.GetSFSObject(i);
            timeList.Add(DataTimeToSecond(heroObj.GetUtfString("datetime")));
        }
        initTime = Time.timeSinceLevelLoad;
    }
    public void ShowExerciseTime()
    {
        // A HeroIndex beyond the list leaves the label unchanged, as it leaves the value unchanged
        // in ResetCurrentTime.
        if (timeList.Count > heroIndex)
        {
            GetComponent<UILabel>().text = SecondToDataTime(timeList[heroIndex]);
        }
    }
    public void ResetCurrentTime(string time)
    {
        if (timeList.Count > heroIndex)
        {
            timeList[heroIndex] = DataTimeToSecond(time);
        }
    }

    private int DataTimeToSecond(string timeStr)
    {
        // Reads fixed positions of an HH:MM:SS string, where "0" means no time. Example:
        // "01:02:03" gives 3 + 3600 + 2 * 60 = 3723.
        if (timeStr.Equals("0"))
            return 0;
        int hour, minute, second;
        string hourStr = timeStr.Substring(0, 2);
        string minuteStr = timeStr.Substring(3, 2);
        string secondStr = timeStr.Substring(6, 2);
        if (int.Parse(hourStr.Substring(0)) == 0)
        {
            hour = int.Parse(hourStr.Substring(1));
        }
        else
            hour = int.Parse(hourStr);
        if (int.Parse(minuteStr.Substring(0)) == 0)
        {
            minute = int.Parse(minuteStr.Substring(1));
        }
        else
            minute = int.Parse(minuteStr);
        if (int.Parse(secondStr.Substring(0)) == 0)
        {
            second = int.Parse(secondStr.Substring(1));
        }
        else
            second = int.Parse(secondStr);
        second = second + hour * 3600 + minute * 60;
        return second;
    }
    
    private string SecondToDataTime(int second)
    {
        string hourStr, minuteStr, secondStr;
        int hourInt, minuteInt, secondInt;
        // Example: 3723 gives 1 hour, 2 minutes and 3 seconds, shown as "01:02:03"; parts under 10
        // get a leading zero.
        hourInt = second / 3600;
        minuteInt = (second % 3600) / 60;
        secondInt = (second % 3600) % 60;
        hourStr = hourInt < 10 ? "0" + hourInt : hourInt.ToString();
        minuteStr = minuteInt < 10 ? "0" + minuteInt : minuteInt.ToString();
        secondStr = secondInt < 10 ? "0" + secondInt : secondInt.ToString();
        return (hourStr + ":" + minuteStr + ":" + secondStr);
    }

    private void SubtractTime()
    {
        for (int i = 0; i < timeList.Count; i++)
        {
            // Finished countdowns stay at 0 instead of going negative.
            if(timeList[i]==0)
                continue;
            timeList[i]--;
        }

    }
    public bool InitFlag
    {
        get { return this.initFlag; }
        set { initFlag = value; }
    }

    public int HeroIndex
    {
        get { return this.heroIndex; }
        set { this.heroIndex = value; }
    }

    public void SetExercisePlan()
    {
        this.plan = true;
    }

    public void SetTarget(GameObject target)
    {
        this.target = target;
    }
}
