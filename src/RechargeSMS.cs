/*
 * Carries public fields and on click passes its own GameObject to Recharge.OnShowSMS on the
 * NetWork-tagged object. Start looks that object up only when none was assigned.
 */
using UnityEngine;

public class RechargeSMS : MonoBehaviour
{
    public GameObject netWork;
    public int id, rmb, cex, gold;
    public string name;
    public string show;
    public string code;
    public int uId=UserData.UserId;
    public int heroId;
    // Use this for initialization
    void Start()
    {
        if (!netWork)
        {
            netWork = GameObject.FindWithTag("NetWork");
        }
    }

    void OnClick()
    {
        netWork.GetComponent<Recharge>().OnShowSMS(gameObject);
    }
}
