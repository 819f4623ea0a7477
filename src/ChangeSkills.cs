/*
 * Drives the skill screen, which has a fixed set of slot rows and one bag panel. Each slot row
 * shows name, SP cost, proficiency and chance, and the bag panel browses the player's skills one
 * at a time. Start caches each row's labels, fills them from UserData.ReplaceSkillsInfo and shows
 * the current bag skill. Wearing, switching, cancelling and chance changes edit
 * UserData.UsingSkills, Skilled and SkillP in place and refresh labels as they go. Leaving sends
 * the slots and chances to the server, then waits for a room join before handing control to the
 * button's network action.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using System.Collections.Generic;

public class ChangeSkills : MonoBehaviour
{
    /// <summary>
    /// Label objects per slot, filled by CreateActors in slot order, so index i in each list
    /// belongs to slot i.
    /// </summary>
    private List<GameObject> usingSkills = new List<GameObject>();
    private List<GameObject> consumeSp = new List<GameObject>();
    private List<GameObject> proficiency = new List<GameObject>();
    private List<GameObject> probability = new List<GameObject>();
    /// <summary>
    /// Row roots set in the editor; CreateActors reads the first UserData.MaxSkills of them, so at
    /// least that many are needed.
    /// </summary>
    public List<GameObject> skillParent = new List<GameObject>();
    
    private GameObject skillBag;
    private SmartFox smartFox;
    private GameObject buttonObj;
    public GameObject messageBox;
    
    /// <summary>
    /// Proficiency of the skill last found by GetSkill, a side result that InitActors reads right
    /// after the call.
    /// </summary>
    private int tmpProficiency; 
    /// <summary>
    /// Bag position on show, from 0 to UserSkillDataArray.Count - 2; the last array element holds
    /// proficiencies, not a skill.
    /// </summary>
    private int currentSkillIndex;
    /// <summary>
    /// Most characters SplitStr lets through on one line before forcing a break.
    /// </summary>
    private const int wordNumber = 12;
    private void Start()
    {
        smartFox = SmartFoxConnection.Connection;
        smartFox.AddEventListener(SFSEvent.ROOM_JOIN, new EventListenerDelegate(OnJoin));
        // skillBag stays null when no object carries the SkillBag tag.
        if(GameObject.FindWithTag("SkillBag"))
            skillBag = GameObject.FindWithTag("SkillBag").gameObject;
		CreateActors();
		// The player's skills, loaded with the user data (GameScene), fill the slots and the bag.
		InitActors();
		InitSkillBag(currentSkillIndex);
    }

    private void FixedUpdate()
    {
        // Queued SmartFox events, including ROOM_JOIN for OnJoin, are dispatched here on Unity's
        // thread, so handlers can touch scene objects.
        smartFox.ProcessEvents();
    }

    /// <summary>
    /// ButtonLeave saves the slots and their chances ("replaceSkills") when CanGoToCity allows it, then joins
    /// the button's room; OnJoin goes back.
    /// </summary>
    private void OnButtonPress(GameObject button)
    {
        // Only a leave button acts, and only once CanGoToCity passes; when it fails it has already
        // put its message in the bag label.
        if (button.GetComponent<Button>().buttonAction != Button.ButtonActions.ButtonLeave || !CanGoToCity())
            return;
        ISFSObject skills = new SFSObject();
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            // Keys are numbered from 1, matching the keys InitActors reads back from
            // ReplaceSkillsInfo; an empty slot sends id 0.
            skills.PutInt("skill" + (i + 1), UserData.UsingSkills[i]);
            skills.PutInt("probabillity" + (i + 1), UserData.SkillP[i]);
        }
        smartFox.Send(new ExtensionRequest("replaceSkills", skills, smartFox.LastJoinedRoom));
        // Stored so OnJoin can tell this leave apart from other room joins, which it ignores.
        buttonObj = button;
        RoomEnum.Room room = button.GetComponent<RoomEnum>().room;
        // Opened on top of a screen in the same room (the village's bag menu), it goes back at once.
        if (smartFox.LastJoinedRoom.Name == room.ToString())
            OnJoin(null);
        else
            smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
    }

    private void OnJoin(BaseEvent evt)
    {
        // A join with no pending leave button does nothing. Listeners are removed before the
        // button action, so this screen gets no further events after handing off.
        if (buttonObj)
        {
            smartFox.RemoveAllEventListeners();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(Button.ButtonActions.ButtonLeave);
            buttonObj = null;
        }
    }

    private void CreateActors()
    {
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            // Each row must have children named SkillName, ConsumeSp, Proficiency and Probability;
            // FindChild returns null for a missing name and .gameObject then throws.
            usingSkills.Add(skillParent[i].transform.FindChild("SkillName").gameObject);
            consumeSp.Add(skillParent[i].transform.FindChild("ConsumeSp").gameObject);
            proficiency.Add(skillParent[i].transform.FindChild("Proficiency").gameObject);
            probability.Add(skillParent[i].transform.FindChild("Probability").gameObject);
        }
    }

    public void InitActors()
    {
        int skillId = 0;
        ISFSObject skillObj=new SFSObject();
        for (int i = 0; i < UserData.MaxSkills; i++ )
        {
            skillId = UserData.ReplaceSkillsInfo.GetInt("skill" + (i + 1));
            // An id of 0 marks an empty slot, whose labels keep what the scene laid out.
            if (skillId!=0)
            {
                // GetSkill also sets tmpProficiency, which the next lines read, so it must run first.
                skillObj = GetSkill(skillId);
                usingSkills[i].GetComponent<UILabel>().text = skillObj.GetUtfString("skillName");
                consumeSp[i].GetComponent<UILabel>().text = GetSp(skillObj, tmpProficiency) + "";
                proficiency[i].GetComponent<UILabel>().text = tmpProficiency + "";
                probability[i].GetComponent<UILabel>().text = UserData.ReplaceSkillsInfo.GetInt("probabillity" + (i + 1)) + "%";
            }
        }
    }
    public void InitSkillBag(int index)
    {
        ISFSObject skillObj=new SFSObject();
        // Only skill entries, below Count - 1, are shown; any other index leaves the bag text
        // unchanged. Messages 63 and 64 label the SP and proficiency values, and GetProficiency
        // gets index + 1 because its keys start at skill1.
        if (index < UserData.UserSkillDataArray.Count - 1)
        {
            skillObj = UserData.UserSkillDataArray.GetSFSArray(index).GetSFSObject(0);
            string str = skillObj.GetUtfString("skillName") + "\n" +skillObj.GetUtfString("describe") + "\n" +
                base.GetComponent<StaticMessage>().GetMessage(63) + GetSp(skillObj, GetProficiency(index+1)) + "\n" + 
                base.GetComponent<StaticMessage>().GetMessage(64) + GetProficiency(index+1);
            skillBag.GetComponent<UILabel>().text = SplitStr(str);
        }
    }
    private ISFSObject GetSkill(int id)
    {
        ISFSArray skillArray = new SFSArray();
        // Linear search over the skill entries for a matching id; a hit also stores its
        // proficiency in tmpProficiency, and no match returns null.
        for (int i = 0; i < UserData.UserSkillDataArray.Count - 1; i++)
        {
            skillArray = UserData.UserSkillDataArray.GetSFSArray(i);
            if (id == skillArray.GetSFSObject(0).GetInt("id"))
            {
                tmpProficiency = GetProficiency(i+1);
                return skillArray.GetSFSObject(0);
            }            
        }
        return null;
    }
    private int GetProficiency(int index)
    {
        // The last array element is one object keyed skill1, skill2 and so on, holding each bag
        // skill's proficiency by 1-based bag position. Example: with Count 4, entries 0 to 2 are
        // skills and GetProficiency(3) reads skill3 from element 3.
        return UserData.UserSkillDataArray.GetSFSObject(UserData.UserSkillDataArray.Count - 1).GetInt("skill"+(index));
    }
    private int GetSp(ISFSObject obj, int skillProficiency)
    {
        // Integer division happens before the multiply. For example, minSp 10, maxSp 20,
        // maxProficiency 3 and proficiency 2 give 10 + 3*2 = 16. A maxProficiency of 0 throws
        // DivideByZeroException.
        return obj.GetInt("minSp")
            + (obj.GetInt("maxSp") - obj.GetInt("minSp"))
            / obj.GetInt("maxProficiency") * skillProficiency;
    }
    private void RefreshSkillInfo(ISFSObject obj, int index)
    {
        // Skilled keeps the bag position rather than the id, since proficiency lookups go by
        // position.
        UserData.UsingSkills[index] = obj.GetInt("id");
        UserData.Skilled[index] = currentSkillIndex;
        usingSkills[index].GetComponent<UILabel>().text = obj.GetUtfString("skillName");
        consumeSp[index].GetComponent<UILabel>().text = GetSp(obj, GetProficiency(currentSkillIndex + 1)) + "";
        proficiency[index].GetComponent<UILabel>().text = GetProficiency(currentSkillIndex + 1) + "";
        // After the last skill is equipped, browsing wraps to 0 and skips skills already equipped,
        // up to the last skill when all are. Otherwise it simply moves to the next skill.
        if (currentSkillIndex == UserData.UserSkillDataArray.Count - 2)
        {
            currentSkillIndex = 0;
            while (currentSkillIndex < UserData.UserSkillDataArray.Count - 2 && IsCurrentSkillWorn())
            {
                currentSkillIndex++;
            }
        }
        else
        {
            currentSkillIndex++;
        }
        InitSkillBag(currentSkillIndex);
    }

    private bool IsCurrentSkillWorn()
    {
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            // Compares each slot's id with the id of the bag skill at currentSkillIndex.
            if (UserData.UsingSkills[i] == UserData.UserSkillDataArray.GetSFSArray(currentSkillIndex).GetSFSObject(0).GetInt("id"))
                return true;
        }
        return false;
    }

    private string SplitStr(string tmpStr)
    {
        string newStr = string.Empty;
        // Cuts text into lines of at most wordNumber characters. A newline within the next 12
        // characters ends the line just after it; otherwise a newline is inserted after 12.
        // Example: 16 letters with no newline become 12 letters, a newline, then the last 4. Text
        // of 12 characters or fewer is returned as is.
        while (tmpStr.Length > wordNumber)
        {
            bool isMatchStr = false;
            for(int i=0;i<tmpStr.Substring(0,wordNumber).Length;i++)
                if (tmpStr.Substring(0, wordNumber)[i] == '\n')
                {
                    newStr += tmpStr.Substring(0, i+1);
                    tmpStr = tmpStr.Substring(i + 1);
                    isMatchStr = true;
                    break;
                }

            if (!isMatchStr)
            {
                newStr += tmpStr.Substring(0, wordNumber);
                newStr += "\n";
                tmpStr = tmpStr.Substring(wordNumber);
            }
        }
        newStr += tmpStr;
        return newStr;
    }

    public void CancelSkill(int index)
    {
        // Marks the slot unequipped in Skilled and shows "--" in its name, SP and proficiency
        // labels.
        UserData.Skilled[index] = -1;
        usingSkills[index].GetComponent<UILabel>().text = "--";
        consumeSp[index].GetComponent<UILabel>().text = "--";
        proficiency[index].GetComponent<UILabel>().text = "--";
    }

    public void WearSkill()
    {
        bool hasFreeSlot = false;
        int index = 0;
        // Picks the first slot whose id is 0. Message 66 is shown when every slot is filled, and
        // message 67 when the bag skill is already in a slot.
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            if (UserData.UsingSkills[i] == 0)
            {
                hasFreeSlot = true;
                index = i;
                break;
            }
        }
        if (!hasFreeSlot)
        {
            string str = base.GetComponent<StaticMessage>().GetMessage(66);
            skillBag.GetComponent<UILabel>().text = SplitStr(str);
            return;
        }

        if (IsCurrentSkillWorn())
        {
            string str = base.GetComponent<StaticMessage>().GetMessage(67);
            skillBag.GetComponent<UILabel>().text = SplitStr(str);
            return;
        }
        RefreshSkillInfo(UserData.UserSkillDataArray.GetSFSArray(currentSkillIndex).GetSFSObject(0),index);
    }

    public void SwitchSkill(int turn)
    {
        // A negative turn moves back and a positive one forward, wrapping between 0 and Count - 2;
        // a turn of 0 does nothing. Example: with three skills, going forward from 2 shows 0.
        if (turn < 0)
        {
            if (currentSkillIndex != 0)
            {
                currentSkillIndex--;
                InitSkillBag(currentSkillIndex);
            }
            else
            {
                currentSkillIndex = UserData.UserSkillDataArray.Count - 2;
                InitSkillBag(currentSkillIndex);
            }
        }
        else if (turn > 0)
        {
            if (currentSkillIndex != UserData.UserSkillDataArray.Count - 2)
            {
                currentSkillIndex++;
                InitSkillBag(currentSkillIndex);
            }
            else
            {
                currentSkillIndex = 0;
                InitSkillBag(currentSkillIndex);
            }
        }
    }

    public void ChangeProbability(int direction,int index)
    {
        int totalP = 0;
        int currentP = UserData.SkillP[index];
        // Sums every slot's chance so the step can be checked against the total.
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            totalP += UserData.SkillP[i];
        }
        if (direction > 0)
        {
            // A raise is refused, with message 68, only when the total is exactly 100. Example:
            // 50, 30 and 20 refuse any raise, while 50, 30 and 15 allow one step to 100.
            if (totalP == 100)
            {
                string str = base.GetComponent<StaticMessage>().GetMessage(68);
                skillBag.GetComponent<UILabel>().text = SplitStr(str);
                return;
            }
            currentP += 5;
        }
        if (direction < 0)
        {
            // A lowering is refused, with message 69, when this slot or the whole total is already
            // 0, so a slot never drops below 0.
            if (totalP == 0 || UserData.SkillP[index] == 0)
            {
                string str = base.GetComponent<StaticMessage>().GetMessage(69);
                skillBag.GetComponent<UILabel>().text = SplitStr(str);
                return;
            }
            currentP -= 5;
        }
        probability[index].GetComponent<UILabel>().text = currentP + "%";
        UserData.SkillP[index] = currentP;
    }

    public bool CanGoToCity()
    {
        // Two checks in slot order. An empty slot (id 0) holding a nonzero chance fails at once
        // with message 71; then a total below 100 fails with message 70, for example 50 + 30 + 15
        // = 95. Totals of 100 or more pass.
        int allProbability=0;
        for (int i = 0; i < UserData.MaxSkills; i++)
        {
            if(UserData.UsingSkills[i]==0&&UserData.SkillP[i]!=0)
            {
                string str = base.GetComponent<StaticMessage>().GetMessage(71);
                skillBag.GetComponent<UILabel>().text = SplitStr(str);
                return false;
            }
            allProbability+=UserData.SkillP[i];
        }
        if (allProbability < 100)
        {
            string str = base.GetComponent<StaticMessage>().GetMessage(70);
            skillBag.GetComponent<UILabel>().text = SplitStr(str);
            return false;
        }
        return true;
    }
}
