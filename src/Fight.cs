/*
 * Runs the client side of one battle from the server data in UserData.FightInfo. Start builds both
 * 3×3 formations from arrayData, flags every Actor as started and switches to the attack state.
 * Update then polls each frame until all placed Actors report IsEnd. It collects the units listed
 * in doomData, plays their death effects one per dieInterval, waits three more seconds and shows
 * the result panel. SetDie is a second path that ends the fight at once. GetEnemy lets an attacker
 * find a unit in the opposing grid, and both grids are indexed [row, col].
 */
using UnityEngine;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public class Fight : MonoBehaviour
{
    public GameObject btnOk;                            //返回按钮
    public GameObject messagebox;                       //战斗结果面板
    /// <summary>
    /// The flow moves start, attack, die, bunko and back to start. The start state does nothing per
    /// frame, so returning to it stops the state machine.
    /// </summary>
    public AttackState state = AttackState.start;       //状态，进入开始状态
    /// <summary>
    /// Static, so this list is shared by every Fight and is not tied to one scene object.
    /// FightHandle searches it by RoleId to find the target of each hit.
    /// </summary>
    public static List<Fight_TeamPerson> teamScript = new List<Fight_TeamPerson>();     //注册队员，判断战斗是否结束
    /// <summary>
    /// A static counter that FightHandle increments when a unit's attack sequence ends.
    /// </summary>
    public static int isOverCount = 0;                  //当前人物存活数量
    public GameObject network;                          //网络模块
    public GameObject charaterPrefab;                   //人物预制
    public Transform ourTeam;
    public Transform enemyTeam;                         //人物克隆出来的位置
    public List<Vector3> teamPosOur = new List<Vector3>();     //人物出现的位置
    public List<Vector3> teamPosEnemy = new List<Vector3>();   //人物出现的位置
    /// <summary>
    /// Indexed [row, col], with rows and columns from 0 to 2. A null cell means no unit was placed
    /// there.
    /// </summary>
    public GameObject[,] player = new GameObject[3, 3];        //玩家物体
    public GameObject[,] enemy = new GameObject[3, 3];         //敌方物体
    /// <summary>
    /// Units whose death effects are played, in doomData order. StartDie fills it and the die state
    /// walks it with diePointer.
    /// </summary>
    public List<GameObject> dies = new List<GameObject>();
    /// <summary>
    /// Seconds between death effects. It is set to 3 on entering bunko, where it becomes the wait
    /// before the result panel.
    /// </summary>
    public float dieInterval = 1.0f;
    private Fight_TeamPerson personScript;
    private Weapon weaponScript;
    private FightHandle fightHandle;
    private int arrayCount;                             //每一方人物数量
    private StaticMessage mes;                          //文字
    private bool isStart = false;
    /// <summary>
    /// A scratch flag for the attack-state scan. It is set when any Actor is still running and
    /// cleared right afterwards, so each frame's scan starts from false.
    /// </summary>
    private bool isEnd = false;
    private bool isDie = false;
    /// <summary>
    /// Time.time of the last step taken in the die or bunko state.
    /// </summary>
    private float dieTime;
    /// <summary>
    /// Index of the next entry in dies. It starts at the default of 0.
    /// </summary>
    private int diePointer;

    public enum AttackState
    {
        start,
        attack,
        die,
        bunko
    }
    
    void Start()
    {
        mes = GetComponent<StaticMessage>();
        // The result panel stays hidden until ShowResoult activates it.
        messagebox.SetActiveRecursively(false);
        // Builds all units and switches the state to attack.
        CreateFightInfo();
    }

    void Update()
    {
        switch (state)
        {
            case AttackState.start:
                break;
            case AttackState.attack:
                // Scans all nine cells of both grids. Any placed Actor whose IsEnd is false keeps
                // the fight in the attack state.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if(player[i,j] != null)
                        {
                            if (!player[i, j].GetComponent<Actor>().IsEnd)
                            {
                                isEnd = true;
                            }
                        }

                        if (enemy[i, j] != null)
                        {
                            if (!enemy[i, j].GetComponent<Actor>().IsEnd)
                            {
                                isEnd = true;
                            }
                        }
                    }
                }
                // Example: with two players and one enemy placed, if only the enemy still has
                // IsEnd false, isEnd becomes true and the state stays attack for another frame.
                if (isEnd)
                {
                    isEnd = false;
                }
                else
                {
                    // Every Actor has finished, so StartDie fills dies once and dieTime starts the
                    // interval before the first effect.
                    state = AttackState.die;
                    StartDie();
                    dieTime = Time.time;
                }
                break;
            case AttackState.die:
                // Takes one step per dieInterval. With dieInterval 1 and three entries in dies,
                // effects play about 1 s, 2 s and 3 s after entering die. The check at about 4 s
                // finds diePointer 3 >= 3 and moves on.
                if (dieTime + dieInterval < Time.time)
                {
                    dieTime = Time.time;
                    // An empty doomData gives an empty dies, so the first step goes straight to
                    // bunko.
                    if (diePointer >= dies.Count)
                    {
                        state = AttackState.bunko;
                        dieTime = Time.time;
                        // From here the wait before the result panel is 3 seconds.
                        dieInterval = 3;
                    }
                    else
                    {
                        DieEffect(dies[diePointer]);
                    }
                    diePointer++;
                }
                break;
            case AttackState.bunko:
                if (dieTime + dieInterval < Time.time)
                {
                    // Shows the panel for the server's kunko result, then returns to start so this
                    // branch runs only once.
                    ShowResoult(UserData.FightInfo.GetInt("kunko"));
                    state = AttackState.start;
                }
                break;
        }
    }
    public void StartDie()
    {
        // Each doomData entry names a unit by a side flag (player) and a grid cell (row, col), and
        // the GameObject in that cell is appended. That cell has to hold a unit, because DieEffect
        // calls GetComponent on every entry.
        ISFSArray doomData = UserData.FightInfo.GetSFSArray("doomData");
        for (int i = 0; i < doomData.Size(); i++)
        {
            ISFSObject o = doomData.GetSFSObject(i);
            dies.Add(o.GetBool("player") ? player[o.GetInt("row"), o.GetInt("col")] : enemy[o.GetInt("row"), o.GetInt("col")]);
        }
    }
    public void DieEffect(GameObject obj)
    {
        // Plays the Actor's death effect and floats one of messages 109, 110 or 111, picked at
        // random. Random.Range with int bounds excludes the upper bound 3.
        obj.GetComponent<Actor>().SetDieEffect();
        obj.GetComponent<Actor>().CritFont(GetComponent<StaticMessage>().GetMessage(109 + Random.Range(0, 3)), Color.white);
    }
    /// <summary>
    /// 初始化阵列数据，用于战斗场景
    /// </summary>
    public void CreateFightInfo()
    {
        // arrayData holds one ISFSArray per unit, and Instanti places each one into its grid cell.
        ISFSArray arrayData = UserData.FightInfo.GetSFSArray("arrayData");            //获取人物数据阵列

        for (int i = 0; i < arrayData.Size(); i++)                                    //实例化人物
        {
            Instanti(arrayData.GetSFSArray(i));
        }
        // Every unit is instantiated before any Actor gets IsStart, so all placed units are
        // flagged in the same call.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (player[i, j] != null)
                {
                    player[i, j].GetComponent<Actor>().IsStart = true;
                }
                if (enemy[i, j] != null)
                {
                    enemy[i, j].GetComponent<Actor>().IsStart = true;
                }
            }
        }
        // Switching to attack lets Update start polling IsEnd on the following frames.
        state = AttackState.attack;
    }

    /// <summary>
    /// 每一个ISFSArray数组都是一个具体的人物，调用克隆
    /// </summary>
    /// <param name="unitData">ISFSArray数组，布尔值（1是队员，0是怪），队员在玩家角色阵列里的ID，怪物怪物阵列中的ID，第几排（0-2行），第几左右位置（0-2列）</param>
    private void Instanti(ISFSArray unitData)
    {
        // Element 0 picks the side. Elements 1, 3 and 4 are the role id, the row and the column
        // used below.
        if (unitData.GetBool(0))
        {
            // Looks up the base role by id; if no role matches, role is null and reading
            // heroAnimation fails.
            ISFSObject role = selectISFSObject(UserData.FightInfo.GetSFSArray("basePlayerRole"), "id", unitData.GetInt(1));
            GameObject cha = Instantiate(charaterPrefab, charaterPrefab.transform.position, charaterPrefab.transform.rotation) as GameObject;
            // The unit is stored in the grid before its Actor is initialised. StartDie, GetEnemy
            // and the Update scans later read this same cell.
            player[unitData.GetInt(3), unitData.GetInt(4)] = cha;
            cha.transform.parent = ourTeam;
            cha.transform.localScale = new Vector3(1, 1, 1);
            // Positions are listed row by row: row 1, column 2 uses teamPosOur[1 * 3 + 2] =
            // teamPosOur[5], so each position list needs nine entries.
            cha.transform.localPosition = teamPosOur[unitData.GetInt(3) * 3 + unitData.GetInt(4)];      //用人物构建的位置数组
            // Negating the x scale of the PlayAnimation child mirrors player units horizontally.
            // Enemy units keep the prefab's orientation.
            cha.GetComponentInChildren<PlayAnimation>().transform.localScale = 
                new Vector3(cha.GetComponentInChildren<PlayAnimation>().transform.localScale.x * -1,
                            cha.GetComponentInChildren<PlayAnimation>().transform.localScale.y,
                            cha.GetComponentInChildren<PlayAnimation>().transform.localScale.z);
            cha.GetComponentInChildren<PlayAnimation>().SetAniFileName(role.GetUtfString("heroAnimation"));
            cha.GetComponent<Actor>().initPlayer(unitData, this);
        }
        else
        {
            // Same as the player branch, except the role comes from baseMonsterRole, the unit is
            // parented under enemyTeam, its position comes from teamPosEnemy and it is not
            // mirrored.
            ISFSObject role = selectISFSObject(UserData.FightInfo.GetSFSArray("baseMonsterRole"), "id", unitData.GetInt(1)); //怪物数据
            GameObject cha = Instantiate(charaterPrefab, charaterPrefab.transform.position, charaterPrefab.transform.rotation) as GameObject;
            enemy[unitData.GetInt(3), unitData.GetInt(4)] = cha;
            cha.transform.parent = enemyTeam;
            cha.transform.localScale = new Vector3(1, 1, 1);
            cha.transform.localPosition = teamPosEnemy[unitData.GetInt(3) * 3 + unitData.GetInt(4)];
            cha.GetComponentInChildren<PlayAnimation>().SetAniFileName(role.GetUtfString("heroAnimation"));
            cha.GetComponent<Actor>().initPlayer(unitData, this);
        }
    }

    /// <summary>
    /// Linear search for the first object whose int field key equals value; returns null when
    /// none matches.
    /// </summary>
    private ISFSObject selectISFSObject(ISFSArray array, string key, int value)
    {
        for(int i = 0; i < array.Size(); i++)
        {
            // The first match wins, so a duplicated id resolves to the earliest entry.
            if(array.GetSFSObject(i).GetInt(key) == value)
            {
                return array.GetSFSObject(i);
            }
        }
        return null;
    }
    //由通讯模块发送的所有人挂掉消息，展示结果面板
    public void SetDie()
    {
        // Returning to start first stops Update from running the attack, die and bunko steps. The
        // staged death sequence is skipped and the panel is shown right away.
        state = AttackState.start;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (player[i, j] != null)
                {
                    // Each placed Actor on both sides gets SetDie.
                    player[i, j].GetComponent<Actor>().SetDie();
                }
                if (enemy[i, j] != null)
                {
                    enemy[i, j].GetComponent<Actor>().SetDie();
                }
            }
        }
        ShowResoult(UserData.FightInfo.GetInt("kunko"));
    }
    /// <summary>
    /// 展示战斗结果
    /// </summary>
    /// <param name="kunko">1：win，2：lose</param>
    public void ShowResoult(int kunko)
    {
		// Records the fight just played before the panel opens.
		UserData.CurrentFolder = UserData.FightId;
        // The panel is activated before its text and sprites are set.
        messagebox.SetActiveRecursively(true);
        // Any kunko other than 1 or 2 leaves the panel active but unchanged.
        switch (kunko)
        {
            case 1:
                // A drop line is added only when the loaded scene is Scene_Fight. In other scenes
                // the text lists only experience, gold and silver.
                if (Application.loadedLevelName == "Scene_Fight")
                {
                    // equipments is tested before equipment, so when both are true the layout with
                    // message 123 and both equipment sprites hidden is used.
                    if (UserData.FightInfo.GetBool("equipments"))
                    {
                        messagebox.GetComponent<Info_MessageBox>().ShowText
                        (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                        + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                        + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                        + mes.GetMessage(123));
                        messagebox.transform.FindChild("Eqip1").gameObject.SetActiveRecursively(false);
                        messagebox.transform.FindChild("Eqip").gameObject.SetActiveRecursively(false);
                    }
                    else if (UserData.FightInfo.GetBool("equipment"))
                    {
                        // A single drop shows message 124 followed by the item's name, and the
                        // Eqip sprite shows the item's aniName.
                        messagebox.GetComponent<Info_MessageBox>().ShowText
                        (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                        + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                        + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                        + mes.GetMessage(124) + "\n"
                        + UserData.FightInfo.GetSFSObject("equipmentData").GetUtfString("name"));
                        messagebox.transform.FindChild("Eqip").GetComponent<UISprite>().spriteName =
                        UserData.FightInfo.GetSFSObject("equipmentData").GetUtfString("aniName");
                    }
                    else
                    {
                        // With no drop, the text ends with message 125 and both equipment sprites
                        // are hidden.
                        messagebox.GetComponent<Info_MessageBox>().ShowText
                        (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                        + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                        + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                        + mes.GetMessage(125));
                        messagebox.transform.FindChild("Eqip1").gameObject.SetActiveRecursively(false);
                        messagebox.transform.FindChild("Eqip").gameObject.SetActiveRecursively(false);
                    }
                    // I_Battle10 is the sprite name used for a win in both scene cases. The loss
                    // branches use I_Battle11.
                    messagebox.transform.FindChild("win").GetComponent<UISprite>().spriteName = "I_Battle10";
                }
                else
                {
                    // Outside Scene_Fight, the Eqip and Eqip1 sprites are left as they are.
                    messagebox.transform.FindChild("win").GetComponent<UISprite>().spriteName = "I_Battle10";
                    messagebox.GetComponent<Info_MessageBox>().ShowText
                        (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                        + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                        + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n");
                }
                break;
            case 2:
                if (Application.loadedLevelName == "Scene_Fight")
                {
                    // On a loss, rewards and drops are only listed when FightId and CurrentLevel are both
                    // 0.
                    if (UserData.FightId == 0 && UserData.CurrentLevel == 0)
                    {
                        // The same three drop layouts as for a win.
                        if (UserData.FightInfo.GetBool("equipments"))
                        {
                            messagebox.GetComponent<Info_MessageBox>().ShowText
                            (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                            + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                            + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                            + mes.GetMessage(123));
                            messagebox.transform.FindChild("Eqip1").gameObject.SetActiveRecursively(false);
                            messagebox.transform.FindChild("Eqip").gameObject.SetActiveRecursively(false);
                        }
                        else if (UserData.FightInfo.GetBool("equipment"))
                        {
                            messagebox.GetComponent<Info_MessageBox>().ShowText
                            (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                            + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                            + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                            + mes.GetMessage(124) + "\n"
                            + UserData.FightInfo.GetSFSObject("equipmentData").GetUtfString("name"));
                            messagebox.transform.FindChild("Eqip").GetComponent<UISprite>().spriteName =
                            UserData.FightInfo.GetSFSObject("equipmentData").GetUtfString("aniName");
                        }
                        else
                        {
                            messagebox.GetComponent<Info_MessageBox>().ShowText
                            (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                            + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                            + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n"
                            + mes.GetMessage(125));
                            messagebox.transform.FindChild("Eqip1").gameObject.SetActiveRecursively(false);
                            messagebox.transform.FindChild("Eqip").gameObject.SetActiveRecursively(false);
                        }
                        messagebox.transform.FindChild("win").GetComponent<UISprite>().spriteName = "I_Battle11";
                    }
                    else
                    {
                        messagebox.transform.FindChild("Eqip").GetComponent<UISprite>().spriteName = "I_Battle11";
                        messagebox.GetComponent<Info_MessageBox>().ShowText
                            (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                            + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                            + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n");
                        // In this case both equipment sprites are hidden and the rewards are
                        // listed without a drop line.
                        messagebox.transform.FindChild("Eqip1").gameObject.SetActiveRecursively(false);
                        messagebox.transform.FindChild("Eqip").gameObject.SetActiveRecursively(false);
                        messagebox.transform.FindChild("win").GetComponent<UISprite>().spriteName = "I_Battle11";
                    }
                }
                else
                {
                    messagebox.transform.FindChild("win").GetComponent<UISprite>().spriteName = "I_Battle11";
                    messagebox.GetComponent<Info_MessageBox>().ShowText
                        (mes.GetMessage(60) + UserData.FightInfo.GetInt("Experience") + "\n"
                        + mes.GetMessage(61) + UserData.FightInfo.GetInt("Gold") + "\n"
                        + mes.GetMessage(62) + UserData.FightInfo.GetInt("Silver") + "\n");
                }
                break;
              
            default:
                break;
        }
        
    }
    //攻击时获得谁位置的东西
    public GameObject GetEnemy(bool isPlayer, int row, int col)
    {
        // The grid is chosen by the attacker's side: a player attacker looks in enemy and any
        // other looks in player. row and col must be 0 to 2, or the array access throws
        // IndexOutOfRangeException.
        if (isPlayer)
        {
            return enemy[row, col];
        }
        else
        {
            return player[row, col];
        }
    }

}
