using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Get online user and move form some position.
/// </summary>
public class GetOnlineUser : MonoBehaviour
{
    /// <summary>
    /// The user clear type.
    /// </summary>
    public enum UserClearType
    {
        /// <summary>
        /// Clear all.
        /// </summary>
        ALL,
        /// <summary>
        /// Clear choose.
        /// </summary>
        CHOOSE
    }

    /// <summary>
    /// Determine the start online.
    /// </summary>
    public bool startOnline = false;
    /// <summary>
    /// Local scale of the onlineuser.
    /// </summary>
    public Vector3 localScale = new Vector3(2, 2.5f, 1);
    /// <summary>
    /// The online user game object.
    /// </summary>
    public GameObject onlineUser;
    /// <summary>
    /// The user array.
    /// </summary>
    private List<GameObject> userArray = new List<GameObject>();
    /// <summary>
    /// Width of the map.
    /// </summary>
    public int mapWidth = 0;
    /// <summary>
    /// Height of the map.
    /// </summary>
    public int mapHeight = 0;
    /// <summary>
    /// The max position.
    /// </summary>
    public static Vector3 maxPosition;
    /// <summary>
    /// The online user position.
    /// </summary>
    private Vector3 onlineUserPosition;
    /// <summary>
    /// The user keys.
    /// </summary>
    private string[] keys;

    //-----------------------------------

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Set here so the first ShowOnlineUser call places every user, even after OnDestroy has
        // left it true.
        startOnline = true;

        // A zero on either side means no map size was set in the inspector, so twice the screen
        // size less five pixels is used; on 800x480 that is 1590x950.
        if (mapWidth == 0 || mapHeight == 0)
        {
            mapWidth = (Screen.width - 5) * 2;
            mapHeight = (Screen.height - 5) * 2;
        }

        // Random positions fall between minus and plus this point, so the map is centred on the
        // world origin.
        maxPosition = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(mapWidth, mapHeight, 0));
    }

    //-----------------------------------

    /// <summary>
    /// Shows the online user.
    /// </summary>
    public void ShowOnlineUser()
    {
        // Keys are re-read on every call; RefreshUser matches userArray against this same array by
        // index.
        keys = UserData.OnLineUser.GetKeys();
        if (startOnline)
        {
            for (int i = 0; i < keys.Length; i++)
            {
                // RandomPosition must run before InstantiateUser, which places the new object at
                // onlineUserPosition.
                RandomPosition();

                // Only one re-roll is done per clash, and positions must match exactly, so users
                // can still land on or near each other.
                CheckPosition();

                GameObject user = InstantiateUser(UserData.OnLineUser.GetSFSObject(keys[i]));
                userArray.Add(user);
            }

            // Later calls take the RefreshUser path and keep existing objects in place.
            startOnline = false;
        }
        else
        {
            RefreshUser();
        }
    }

    //-----------------------------------

    /// <summary>
    /// Instantiates the user.
    /// </summary>
    /// <returns>The user.</returns>
    /// <param name="obj">Object.</param>
    private GameObject InstantiateUser(Sfs2X.Entities.Data.ISFSObject obj)
    {
        Transform usersParent = GameObject.Find("OnlineUsers").transform;

        var user = Instantiate(onlineUser) as GameObject;
        user.transform.parent = usersParent;
        user.transform.localScale = localScale;
        user.transform.position = onlineUserPosition;
        // All four components are zero here, not Quaternion.identity.
        user.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

        var nameLabel = user.transform.FindChild("Name").gameObject.GetComponent<UILabel>();
        // The nick and level are joined with no space, so "Ann" at level 3 shows as "AnnLv:3".
        nameLabel.text = obj.GetUtfString("nick") + "Lv:" + obj.GetInt("uLevel");
        var idLabel = user.transform.FindChild("ID").gameObject.GetComponent<UILabel>();
        idLabel.text = obj.GetInt("id").ToString();

        // Animation files are numbered from zero while heroId starts at one, so heroId 2 loads
        // A_Hero1.xani.
        user.transform.FindChild("AnimatMove").GetComponent<PlayAnimation>().SetAniFileName("A_Hero" + (obj.GetInt("heroId") - 1) + ".xani");
        user.transform.FindChild("AnimatWait").GetComponent<PlayAnimation>().SetAniFileName("A_Hero" + (obj.GetInt("heroId") - 1) + ".xani");

        user.GetComponent<OnlineUserMove>().camp = obj.GetInt("camp");
        // Players in the local user's camp (first entry of UserDataArray) get green names, all
        // others red.
        if (user.GetComponent<OnlineUserMove>().camp == UserData.UserDataArray.GetSFSObject(0).GetInt("camp"))
        {
            nameLabel.color = Color.green;
        }
        else
        {
            nameLabel.color = Color.red;
        }

        user.GetComponent<OnlineUserMove>().uId = obj.GetInt("id");

        return user;
    }

    //-----------------------------------

    /// <summary>
    /// Refreshs the user.
    /// </summary>
    private void RefreshUser()
    {
        Transform usersParent = GameObject.Find("OnlineUsers").transform;
        // oldLength is not read after this line.
        int oldLength = userArray.Count;

        for (int i = 0; i < keys.Length; i++)
        {
            bool isInUser = false;

            // The search starts at i, treating slots before i as already matched to earlier keys.
            for (int j = i; j < userArray.Count; j++)
            {
                int id = UserData.OnLineUser.GetSFSObject(keys[i]).GetInt("id");
                // The user id is read back from the ID label text, so that label must hold a plain
                // integer.
                int shownId = System.Convert.ToInt32(userArray[j].transform.FindChild("ID").gameObject.GetComponent<UILabel>().text);

                if (id == shownId)
                {

                    // The match is copied to slot i, which shifts it to j + 1, and that later copy
                    // is then removed.
                    userArray.Insert(i, userArray[j]);
                    userArray.RemoveAt(j + 1);
                    isInUser = true;
                }
            }

            if (!isInUser)
            {
                RandomPosition();

                CheckPosition();

                GameObject user = InstantiateUser(UserData.OnLineUser.GetSFSObject(keys[i]));

                // A new user is inserted at slot i, so users left over from the old list end up
                // after the matched ones.
                userArray.Insert(i, user);
            }
        }

        // The users left over from the old list sit after the current ones and are destroyed.
        if (keys.Length < userArray.Count)
        {
            int clearNum = userArray.Count - keys.Length;
            for (int i = 0; i < clearNum; i++)
            {
                RemoveOnlineUser(UserClearType.CHOOSE, userArray[keys.Length]);
                userArray.RemoveAt(keys.Length);
            }
        }
        else if (keys.Length > userArray.Count)
        {
            Debug.Log("OnlineUser count is wrong");
        }
    }


    //------------------------------------

    /// <summary>
    /// Removes the online user.
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="obj">Object.</param>
    private void RemoveOnlineUser(UserClearType type, GameObject obj)
    {
        switch (type)
        {
            case UserClearType.ALL:
                // childCount drops on every Destroy only at frame end, so the loop still walks
                // every child of this object.
                for (int i = 0; i < this.transform.childCount; i++)
                {
                    userArray.Clear();
                    Destroy(transform.GetChild(i).gameObject);
                }
                break;
            case UserClearType.CHOOSE:
                if (obj != null)
                {
                    Destroy(obj);
                }
                break;
            default:
                break;
        }
    }

    //------------------------------------

    /// <summary>
    /// Checks the position.
    /// </summary>
    private void CheckPosition()
    {
        foreach (GameObject user in userArray)
        {
            if (user.transform.position == onlineUserPosition)
            {
                RandomPosition();
            }
        }
    }

    //------------------------------------

    /// <summary>
    /// Randoms the position.
    /// </summary>
    private void RandomPosition()
    {
        // maxPosition must be positive on both axes, or the range is reversed.
        onlineUserPosition.x = Random.Range(-maxPosition.x, maxPosition.x);
        onlineUserPosition.y = Random.Range(-maxPosition.y, maxPosition.y);
        onlineUserPosition.z = 0.0f;
    }

    //------------------------------------

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        userArray.Clear();
        startOnline = true;
    }
}
