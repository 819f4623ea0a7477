/*
 * Drives one battle unit from server data. initPlayer reads the unit's side, id, hp and grid
 * position, and keeps the remaining entries as a queue of attacks. While IsStart is true, Update
 * fires upAttack about once per interval. Each call takes the next entry, finds the target through
 * Fight.GetEnemy and spawns floating text on that target's Actor through CritFont. When the queue
 * runs out, the unit returns to animation 0 and sets isEnd. SetDieEffect switches Update to a
 * blink that ends by destroying the object.
 */
using UnityEngine;
using Sfs2X.Entities.Data;

public class Actor : MonoBehaviour
{
	private ISFSArray attackData;
	public GameObject blood;
	public GameObject energy;
	public GameObject label;
	public PlayAnimation ani;
	private StaticMessage mes;
	private Fight fight;
	private GameObject enemy;
	private int enemyRow;
	private int enemyCol;
	private Actor enemyAc;
	public bool isPlayer;
	public int id;
	public int beActorId;
	public int hp;
	public int harm;
	public bool mingzhong;
	public bool crit;
	public bool isEnd;
	public int row;
	public int col;
	private float time;
    private float interval;
	private bool isStart;
    private ISFSObject curObj;
    private int curObjPoint;
    private bool dieEffect;
    private int effectPoint;

	//miaoshu
	private int critMessageId = 108;
    private int dodgeMessageId = 107;

	// Use this for initialization
	void Start()
	{
		ani = GetComponentInChildren<PlayAnimation>();
		mes = GetComponent<StaticMessage>();

		time = Time.time;
		interval = 1;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (isStart)
		{
			// Start sets interval to 1, so queued attacks play roughly one second apart.
			if (time + interval < Time.time)
			{
				time = Time.time;
				if (ani.act != 1)
				{
					ani.ChangeAni(1);
				}
				upAttack();
			}
		}
        if (dieEffect)
        {
            if (time + interval < Time.time)
            {
                // With interval 0.5, effectPoint 0 hides, 1 shows, 2 hides, 3 shows and 4 hides.
                // The next tick destroys the object, about three seconds after SetDieEffect.
                if (effectPoint >= 5)
                {
                    Destroy(gameObject);
                }
                else
                {
                    time = Time.time;
                    switch (effectPoint % 2)
                    {
                        case 0:
                            ani.gameObject.SetActiveRecursively(false);
                            break;
                        case 1:
                            ani.gameObject.SetActiveRecursively(true);
                            break;
                    }
                    effectPoint++;
                }
            }
        }
	}

    public void SetDieEffect()
    {
        dieEffect = true;
        interval = 0.5f;
        time = Time.time;
        effectPoint = 0;
    }


    public void SetDie()
    {
        // Once blinking has begun, this call does nothing, so it cannot reset the animation.
        if (!dieEffect)
        {
            isStart = false;
            isEnd = true;
            if (ani.act != 0)
            {
                ani.ChangeAni(0);
            }
        }
    }

	public void upAttack()
	{
        // When every entry has been consumed, the unit stops and reports IsEnd.
        if (curObjPoint >= attackData.Size())
        {
            isStart = false;
            isEnd = true;
            if (ani.act != 0)
            {
                ani.ChangeAni(0);
            }
            return;
        }
        curObj = attackData.GetSFSObject(curObjPoint); ;
        curObjPoint++;

        enemyRow = curObj.GetInt("row");
        enemyCol = curObj.GetInt("col");
        // The target must carry an Actor component, because each branch below calls it.
        enemy = fight.GetEnemy(isPlayer, enemyRow, enemyCol);

        mingzhong = curObj.GetBool("mingzhong");
        if (mingzhong)
        {
            crit = curObj.GetBool("crit");
            // The cast truncates the value, so a harm of 12.7 shows as "-12".
            harm = (int)curObj.GetFloat("harm");
            if (crit)
            {
                // On a crit the target gets two labels: the text for message 108, then the damage.
                enemy.GetComponent<Actor>().CritFont(mes.GetMessage(critMessageId), Color.red);
            }
            enemy.GetComponent<Actor>().CritFont("-" + harm, Color.red);
        }
        else
        {
            enemy.GetComponent<Actor>().CritFont(mes.GetMessage(dodgeMessageId), Color.white);
        }
	}

	public void CritFont(string data, Color color)
	{
		GameObject cf = Instantiate(label, label.transform.position, label.transform.rotation) as GameObject;
		cf.transform.parent = transform;
		cf.transform.localScale = new Vector3(43, 43, 1);
		cf.GetComponent<UILabel>().color = color;
		cf.GetComponent<UILabel>().text = data;
		cf.GetComponent<UpValue>().initUpValue(gameObject.transform.position);
	}

	public void initPlayer(ISFSArray array, Fight fight)
    {
        this.fight = fight;
        isPlayer = array.GetBool(0);    // is In left ?
		id = array.GetInt(1);
		hp = (int)array.GetFloat(2);
		row = array.GetInt(3);
		col = array.GetInt(4);
        attackData = new SFSArray();
		// Indices 0 to 4 are fixed fields. An array of size 5 leaves no attacks, so the first
		// upAttack ends the unit at once.
		for (int i = 5; i < array.Size(); i++)
		{
			attackData.AddSFSObject(array.GetSFSObject(i));
		}
	}




	public bool IsEnd
	{
		get
		{
			return isEnd;
		}
	}

	public bool IsStart
	{
		get
		{
			return isStart;
		}
		set
		{
            isStart = value;
		}
	}
}
