/*
 * Runs an equipment screen over a shared SmartFox connection. It asks a server extension for the
 * player's equipment and heroes, then builds a 20-slot knapsack grid and five worn slots for the
 * current hero, and sends wear and removal requests. Update pumps queued events each frame, and
 * OnExtensionResponse routes each reply by its command string to a handler that refreshes UserData
 * and the slot objects. The wear and removal handlers act on the slots stored in cur1, cur2 and
 * curEquipment, so those fields must still hold the slots from the matching request. A swipe that
 * starts on the hero animation steps between heroes.
 */
using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Requests;
using Sfs2X.Entities.Data;

/// <summary>
/// Unity adds a ButtonNetWork component whenever this one is attached, so the two always sit on the
/// same object.
/// </summary>
[RequireComponent(typeof(ButtonNetWork))]
public class GameEquipment : MonoBehaviour
{
    public GameObject messageBox;
    /// <summary>
    /// Shown while a wear request is pending and hidden only by its response handler, so it stays
    /// up if no reply arrives.
    /// </summary>
    public GameObject netMessageBox;
    public GameObject delEqMessageBox;
    /// <summary>
    /// InitHero walks every child of this object as a worn slot.
    /// </summary>
    public GameObject equips;
    /// <summary>
    /// InitKnapsack parents its 20 slot clones here and lets the UIGrid lay them out.
    /// </summary>
    public GameObject knapsack;
    public GameObject playerEqBack;
    public GameObject eqAttriBute;
    /// <summary>
    /// Holds the last extension response and is overwritten by each one.
    /// </summary>
    private ISFSObject obj;
    private string cmd;
    /// <summary>
    /// Stays null when Awake finds no initialized connection; Start checks it before sending
    /// anything.
    /// </summary>
    private Sfs2X.SmartFox smartFox;
    /// <summary>
    /// The button whose press started a room join; OnJoin reads it and clears it.
    /// </summary>
    private GameObject buttonObj;
    private Button.ButtonActions buttonActions;
    /// <summary>
    /// Set only after the listeners are registered, so Update never pumps events for a screen that
    /// went back to login.
    /// </summary>
    private bool running;
    /// <summary>
    /// heroId of the hero on screen; every wear request sends it.
    /// </summary>
    private int curHeroId;
    /// <summary>
    /// Prefab loaded in Start and cloned for each knapsack slot.
    /// </summary>
    private GameObject sprite;
    public GameObject curSpr;
    /// <summary>
    /// The slot targeted by removal; pageUp and the removal handler both dereference it, so it must
    /// be set first.
    /// </summary>
    public GameObject curEquipment;
    public bool isDelete;
    /// <summary>
    /// cur1 is the slot whose item id went out as eqId1 and cur2 the one sent as eqId2. Roloading
    /// sets both, and the wear response reads them.
    /// </summary>
    private Equipment cur1;
    private Equipment cur2;
    /// <summary>
    /// Equipment entry id sent by RequestEqyipmentLevel; it is reset to -1 after a successful
    /// removal.
    /// </summary>
    public int curDeleteId;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Swipe endpoints in screen pixels; only their x values are compared.
    /// </summary>
    private Vector3 swipeStart;
    private Vector3 swipeEnd;
    private bool isSwiping;
    /// <summary>
    /// Index into UserHeroDataArray; PlayeAni keeps it between 0 and Size()-1.
    /// </summary>
    private int curHeroIndex;

    void Awake()
    {
        // Keeps the player updating when the window loses focus, so network events are still
        // pumped.
        Application.runInBackground = true;

        // Without an initialized shared connection, no listener is registered and the scene goes
        // to login.
        if (SmartFoxConnection.IsInitialized)
            smartFox = SmartFoxConnection.Connection;
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }

        // These five listeners belong to this screen and are all dropped together by
        // UnregisterSFSSceneCallbacks.
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.LOGOUT, OnLogout);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.CONNECTION_LOST, OnConnectionLost);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.ROOM_JOIN, OnJoin);
        smartFox.AddEventListener(Sfs2X.Core.SFSEvent.ROOM_JOIN_ERROR, OnJoinError);

        running = true;
    }

    void Start()
    {
        // Awake found no connection and goes back to login.
        if (smartFox == null)
            return;
        // The "as" cast yields null if the resource is missing or not a GameObject. InitKnapsack
        // clones this prefab when the data reply arrives.
        sprite = Resources.Load("Prefabs/Equipment/equipBack") as GameObject;
        // Nothing is built here; the knapsack and the hero view are created in the reply handler.
        RequestEqyipmentData();
    }

    void Update()
    {
        // Queued SmartFox events reach their listeners through this call, so every handler runs
        // inside Update on the main thread.
        if (running)
            smartFox.ProcessEvents();

        // Phones use touches and desktop and editor builds use the mouse; any other platform gets
        // no swipe handling.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Rays go through the NGUI UI camera when one is set, else through the main
                    // camera.
                    if (UICamera.mainCamera != null)
                    {
                        ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(i).position);
                    }
                    else
                    {
                        ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    }
                    // A swipe must start with a ray hit on the collider named "playerAni". Touches
                    // that start anywhere else never set isSwiping.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.name == "playerAni")
                            {
                                swipeStart = Input.GetTouch(i).position;
                                isSwiping = true;
                            }
                        }

                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        // Moves are ignored, since only the begin and end positions decide the
                        // direction.
                        continue;
                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Ended && isSwiping)
                    {
                        swipeEnd = Input.GetTouch(i).position;
                        // Example: a touch that begins at x=300 on playerAni and ends at x=120 is
                        // a left swipe and shows the next hero.
                        PlayeAni();
                    }
                }
                break;
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                if (UICamera.mainCamera != null)
                {
                    ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                }
                else
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                }
                if (Input.GetMouseButtonDown(0))
                {
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.name == "playerAni")
                        {
                            swipeStart = Input.mousePosition;
                            isSwiping = true;
                        }
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    // While the button is held nothing happens; only the press and release
                    // positions count.
                    return;
                }
                else if (Input.GetMouseButtonUp(0) && isSwiping)
                {
                    swipeEnd = Input.mousePosition;
                    // The release can happen anywhere; only the press had to hit playerAni.
                    PlayeAni();
                }
                break;
        }
    }

    /// <summary>
    /// 根据滑动方向切换英雄
    /// </summary>
    public void PlayeAni()
    {
        // Cleared first, so the next swipe must again begin on playerAni.
        isSwiping = false;
        // A right swipe goes to the previous hero and a left swipe to the next. Equal x values
        // keep the index but still reload the hero. Example: with 3 heroes at index 0, a right
        // swipe stays at 0 and a left swipe moves to 1.
        if (swipeEnd.x > swipeStart.x)
        {
            if (curHeroIndex > 0)
                curHeroIndex--;
        }
        else if (swipeEnd.x < swipeStart.x)
        {
            if (curHeroIndex < UserData.UserHeroDataArray.Size() - 1)
                curHeroIndex++;
        }
        InitHero(curHeroIndex);
    }

    /// <summary>
    /// 显示装备属性
    /// </summary>
    public void showEqAttriBute(string attribute, Vector3 v)
    {
        // v is applied as a world position, not a local one.
        eqAttriBute.transform.position = v;
        eqAttriBute.SetActiveRecursively(true);
        eqAttriBute.GetComponent<Info_MessageBox>().ShowText(attribute);
    }

    public void CloseEqAttriBute()
    {
        eqAttriBute.SetActiveRecursively(false);
    }

    private void OnButtonPress(GameObject button)
    {
        // Kept in fields because OnJoin reads both when the room join finishes. Other actions are
        // ignored.
        buttonObj = button;
        buttonActions = buttonObj.GetComponent<Button>().buttonAction;
        switch (buttonActions)
        {
            case Button.ButtonActions.ButtonLeave:
                JoinRoomRequest();
                break;
            case Button.ButtonActions.ButtonDemo:
                // Sends removal for whatever curDeleteId holds at that moment.
                RequestEqyipmentLevel();
                break;
            case Button.ButtonActions.ButtonPageUp:
                pageUp();
                break;
        }
    }

    /// <summary>
    /// 取消对装备的操作
    /// </summary>
    public void pageUp()
    {
        // Cancels a pending removal; curDeleteId is left unchanged.
        delEqMessageBox.SetActiveRecursively(false);
        curEquipment.GetComponent<Equipment>().DeleteCur();
        isDelete = false;
    }

    /// <summary>
    /// 初始化背包栏
    /// </summary>
    public void InitKnapsack()
    {
        int index = 0;
        // Always makes 20 slots: the first Size() are filled from EqipKnapsack and the rest are
        // empty. Example: 7 entries give 7 items and 13 empty slots, and entries past the 20th are
        // not shown.
        for (int i = 0; i < 20; i++)
        {
            if (index < UserData.EqipKnapsack.Size())
            {
                ISFSObject obj = UserData.EqipKnapsack.GetSFSObject(index);
                GameObject equip = Instantiate(sprite, sprite.transform.position, sprite.transform.rotation) as GameObject;
                equip.transform.parent = knapsack.transform;
                equip.transform.localScale = sprite.transform.localScale;

                Equipment script = equip.GetComponent<Equipment>();
                script.id = obj.GetInt("id");
                script.heroId = obj.GetInt("heroId");
                script.itemId = obj.GetInt("itemId");
                script.isEq = true;
                // Base data is looked up by itemId. If EqipBase has no such id this returns null
                // and the GetInt on the next line throws.
                script.eqData = selectEqipBase(UserData.EqipBase, "id", script.itemId);
                script.eqPos = Equipment.EquipmentPos.knapsack;
                // The numeric "type" from the base data is cast straight to EquipmentType.
                script.eqType = (Equipment.EquipmentType)script.eqData.GetInt("type");

                equip.transform.FindChild("equip").GetComponent<UISprite>().spriteName = script.eqData.GetUtfString("aniName");
            }
            else
            {
                GameObject equip = Instantiate(sprite, sprite.transform.position, sprite.transform.rotation) as GameObject;
                equip.transform.parent = knapsack.transform;
                equip.transform.localScale = sprite.transform.localScale;

                Equipment script = equip.GetComponent<Equipment>();
                script.id = 0;
                script.heroId = 0;
                script.itemId = 0;
                // Empty knapsack slots are marked by isEq false and ids of 0, and all of them get
                // eqType weapon.
                script.isEq = false;
                script.eqData = null;
                script.eqPos = Equipment.EquipmentPos.knapsack;
                script.eqType = Equipment.EquipmentType.weapon;

                equip.transform.FindChild("equip").GetComponent<UISprite>().spriteName = "EquipNull";
            }
            // The flag is set on each pass, and the UIGrid repositions its children on its own
            // next update.
            knapsack.GetComponent<UIGrid>().repositionNow = true;

            index++;
        }
    }

    public void upAni()
    {
        // Replays the current act on playerAni after InitHero has set a new animation file.
        playerEqBack.transform.FindChild("playerAni").GetComponent<PlayAnimation>().ChangeAni(playerEqBack.transform.FindChild("playerAni").GetComponent<PlayAnimation>().act);
    }


    /// <summary>
    /// heroIndex is an index into UserHeroDataArray, not a heroId. Worn-slot children must be named
    /// "equipBack0", "equipBack1" and so on. Slots 0-4 map to weapon, hat, clothing, trousers and
    /// shoes.
    /// </summary>
    public void InitHero(int heroIndex)
    {
        ISFSObject userHero = UserData.UserHeroDataArray.GetSFSObject(heroIndex);
        curHeroIndex = heroIndex;
        curHeroId = userHero.GetInt("heroId");
        // Both lookups return null when no row matches; a hero without a wear row then fails at
        // the first GetInt below.
        ISFSObject baseHero = selectEqipBase(UserData.BaseHeroDataArray, "id", curHeroId);
        ISFSObject eqipWear = selectEqipBase(UserData.EqipWear, "heroId", curHeroId);

        // The owner name comes from the first UserDataArray entry, whichever hero is shown.
        playerEqBack.transform.FindChild("MainName").GetComponent<UILabel>().text = UserData.UserDataArray.GetSFSObject(0).GetUtfString("uName");
        playerEqBack.transform.FindChild("name").GetComponent<UILabel>().text = baseHero.GetUtfString("heroName");
        playerEqBack.transform.FindChild("level").GetComponent<UILabel>().text = "Lv:" + userHero.GetInt("currentLevel") + "";
        playerEqBack.transform.FindChild("playerAni").GetComponent<PlayAnimation>().SetAniFileName(baseHero.GetUtfString("heroAnimation"));
        // Invoke finds upAni by its string name, so renaming that method silently stops the
        // replay.
        Invoke("upAni", 0.1f);

        int itemID = -1;
        for (int i = 0; i < equips.transform.childCount; i++)
        {
            // FindChild returns null for a missing name, and .gameObject then throws.
            GameObject equip = equips.transform.FindChild("equipBack" + i).gameObject;
            Equipment script = equip.GetComponent<Equipment>();
            switch (i)
            {
                case 0:
                    itemID = eqipWear.GetInt("weapon");
                    break;
                case 1:
                    itemID = eqipWear.GetInt("hat");
                    break;
                case 2:
                    itemID = eqipWear.GetInt("clothing");
                    break;
                case 3:
                    itemID = eqipWear.GetInt("trousers");
                    break;
                case 4:
                    itemID = eqipWear.GetInt("shoes");
                    break;
                default:
                    break;
            }
            // An item id of 0 in the wear row means nothing is worn in that slot.
            if (itemID != 0)
            {
                // Matching both itemId and heroId picks this hero's entry from the full list. Its
                // id is the entry id that later goes out in wear requests.
                ISFSObject wornItem = selectEqipBase(UserData.AllEqipKnapsack, new string[] { "itemId", "heroId" }, new int[] { itemID, curHeroId });
                script.id = wornItem.GetInt("id");
                script.heroId = curHeroId;
                script.itemId = itemID;
                script.isEq = true;
                script.eqData = selectEqipBase(UserData.EqipBase, "id", script.itemId);
                script.eqPos = Equipment.EquipmentPos.player;
                script.eqType = (Equipment.EquipmentType)script.eqData.GetInt("type");

                // A filled worn slot always gets the I_Equip5 background.
                equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip5";
                equip.transform.FindChild("equip").GetComponent<UISprite>().spriteName = script.eqData.GetUtfString("aniName");
            }
            else
            {                
                script.id = 0;
                script.heroId = 0;
                script.itemId = 0;
                script.isEq = false;
                script.eqData = null;
                script.eqPos = Equipment.EquipmentPos.player;
                // The slot index doubles as the EquipmentType value, which picks the empty
                // backgrounds I_Equip0 to I_Equip4.
                script.eqType = (Equipment.EquipmentType)i;
                switch (script.eqType)
                {
                    case Equipment.EquipmentType.weapon:
                        equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip0";
                        break;
                    case Equipment.EquipmentType.hat:
                        equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip1";
                        break;
                    case Equipment.EquipmentType.clothes:
                        equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip2";
                        break;
                    case Equipment.EquipmentType.trousers:
                        equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip3";
                        break;
                    case Equipment.EquipmentType.shoes:
                        equip.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip4";
                        break;
                }
                equip.transform.FindChild("equip").GetComponent<UISprite>().spriteName = "EquipNull";
            }
        }
    }

    /// <summary>
    /// Linear scan that returns the first entry matching both pairs, or null. Only the first two
    /// names and values are read.
    /// </summary>
    private ISFSObject selectEqipBase(ISFSArray array, string[] names, int[] values)
    {
        for (int i = 0; i < array.Size(); i++)
        {
            if (array.GetSFSObject(i).GetInt(names[0]) == values[0] && array.GetSFSObject(i).GetInt(names[1]) == values[1])
            {
                return array.GetSFSObject(i);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first entry whose field equals value, or null when none does.
    /// </summary>
    private ISFSObject selectEqipBase(ISFSArray array, string name, int value)
    {
        for (int i = 0; i < array.Size(); i++)
        {
            if (array.GetSFSObject(i).GetInt(name) == value)
            {
                return array.GetSFSObject(i);
            }
        }
        return null;
    }

    /// <summary>
    /// The request arguments are ordered by eq1's position. Example: eq1 is a worn hat with itemId
    /// 12 and eq2 a knapsack entry with id 40 and itemId 30. The request sends eqId1=12, eqId2=30,
    /// id=40 and the hat type.
    /// </summary>
    public void Roloading(Equipment eq1, Equipment eq2)
    {
        switch (eq1.eqPos)
        {
            case Equipment.EquipmentPos.player:
                RequestWearEqyipment(eq1.itemId, eq2.itemId, eq2.id, (int)eq1.eqType);                
                cur1 = eq1;
                cur2 = eq2;
                break;
            case Equipment.EquipmentPos.knapsack:
                RequestWearEqyipment(eq2.itemId, eq1.itemId, eq1.id, (int)eq2.eqType);
                cur1 = eq2;
                cur2 = eq1;
                break;
        }
    }

    /// <summary>
    /// 装备请求
    /// </summary>
    public void RequestEqyipmentData()
    {
        // The payload is empty and goes to the last joined room; the reply is handled by
        // OnRequestEqyipmentData.
        ISFSObject objOut = new SFSObject();
        smartFox.Send(new ExtensionRequest("eqyipmentData", objOut, smartFox.LastJoinedRoom));
    }
    private void OnRequestEqyipmentData(ISFSObject obj)
    {
        // EqipKnapsack is rebuilt with only the entries whose wear is 0. AllEqipKnapsack keeps
        // every entry, including the worn ones InitHero looks up.
        UserData.EqipKnapsack = new SFSArray();
        UserData.AllEqipKnapsack = obj.GetSFSArray("system_equipment");
        for (int i = 0; i < obj.GetSFSArray("system_equipment").Size(); i++)
        {
            ISFSObject item = obj.GetSFSArray("system_equipment").GetSFSObject(i);
            if (item.GetInt("wear") == 0)
                UserData.EqipKnapsack.AddSFSObject(item);
        }
        UserData.EqipWear = obj.GetSFSArray("system_wear_equipment");
        UserData.EqipBase = obj.GetSFSArray("equipmentData");
        // The heroes come with the equipment, base_hero_data flat as InitHero reads it, whichever screen
        // (the team and exercise screens keep it nested) filled these before.
        UserData.UserHeroDataArray = obj.GetSFSArray("user_hero_data");
        UserData.BaseHeroDataArray = obj.GetSFSArray("base_hero_data");

        // The knapsack is built before the hero. InitHero(0) resets the view to the first hero.
        InitKnapsack();
        InitHero(0);
    }

    /// <summary>
    /// 穿着装备
    /// </summary>
    public void RequestWearEqyipment(int itemId1, int itemId2, int id, int type)
    {
        // The box blocks the screen until the reply hides it.
        netMessageBox.SetActiveRecursively(true);
        ISFSObject objOut = new SFSObject();
        objOut.PutInt("heroId", curHeroId);
        objOut.PutInt("type", type);
        objOut.PutInt("eqId1", itemId1);
        objOut.PutInt("eqId2", itemId2);
        objOut.PutInt("id", id);
        smartFox.Send(new ExtensionRequest("eqyipmentWearData", objOut, smartFox.LastJoinedRoom));
    }
    /// <summary>
    /// Only the worn list and the full list are replaced; EqipKnapsack is not rebuilt here.
    /// </summary>
    private void OnRequestWearEqyipment(ISFSObject obj)
    {
        UserData.EqipWear = obj.GetSFSArray("system_wear_equipment");
        UserData.AllEqipKnapsack = obj.GetSFSArray("system_equipment");
        // cur1's position is read when the reply arrives. PutEquip is called on whichever of cur1
        // or cur2 is taken by this branch, and that same slot is passed as the first argument.
        switch (cur1.eqPos)
        {
            case Equipment.EquipmentPos.player:
                cur1.PutEquip(cur1, cur2);
                break;
            case Equipment.EquipmentPos.knapsack:
                cur2.PutEquip(cur2, cur1);
                break;
        }

        netMessageBox.SetActiveRecursively(false);
    }

    /// <summary>
    /// 删除装备
    /// </summary>
    public void RequestEqyipmentLevel()
    {
        // curDeleteId must be set before this call, since it is -1 after any earlier successful
        // removal.
        ISFSObject objOut = new SFSObject();
        objOut.PutInt("id", curDeleteId);
        smartFox.Send(new ExtensionRequest("eqyipmentlevelData", objOut, smartFox.LastJoinedRoom));
    }
    /// <summary>
    /// The reply's content is not read. curEquipment is cleared in place: a worn slot gets its
    /// type's empty background, while a knapsack slot only gets the empty icon.
    /// </summary>
    private void OnRequestEqyipmentLevel(ISFSObject obj)
    {
        Equipment equip = curEquipment.GetComponent<Equipment>();
        switch (equip.eqPos)
        {
            case Equipment.EquipmentPos.player:
                equip.id = 0;
                equip.heroId = 0;
                equip.itemId = 0;
                equip.isEq = false;
                equip.eqData = null;
                switch (equip.eqType)
                {
                    case Equipment.EquipmentType.weapon:
                        curEquipment.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip0";
                        break;
                    case Equipment.EquipmentType.hat:
                        curEquipment.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip1";
                        break;
                    case Equipment.EquipmentType.clothes:
                        curEquipment.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip2";
                        break;
                    case Equipment.EquipmentType.trousers:
                        curEquipment.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip3";
                        break;
                    case Equipment.EquipmentType.shoes:
                        curEquipment.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip4";
                        break;
                }
                curEquipment.transform.FindChild("equip").GetComponent<UISprite>().spriteName = "EquipNull";
                break;
            case Equipment.EquipmentPos.knapsack:
                equip.id = 0;
                equip.heroId = 0;
                equip.itemId = 0;
                equip.isEq = false;
                equip.eqData = null;
                curEquipment.transform.FindChild("equip").GetComponent<UISprite>().spriteName = "EquipNull";
                break;
        }

        // Resets the removal state the same way pageUp does, and also clears curDeleteId.
        isDelete = false;
        curDeleteId = -1;
        delEqMessageBox.SetActiveRecursively(false);
        equip.DeleteCur();
    }

    /// <summary>
    /// 网络逻辑
    /// </summary>
    private void OnExtensionResponse(BaseEvent evt)
    {
        // "cmd" and "params" are the keys SmartFox uses for an extension reply's command name and
        // payload.
        cmd = (string)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];

        // Other commands are ignored, and these strings must match the ones the requests send.
        if (cmd == "eqyipmentData")
        {
            OnRequestEqyipmentData(obj);
        }
        else if (cmd == "eqyipmentWearData")
        {
            OnRequestWearEqyipment(obj);
        }
        else if (cmd == "eqyipmentlevelData")
        {
            OnRequestEqyipmentLevel(obj);
        }
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        // Removing the listeners first keeps this screen's handlers from running on the shared
        // connection after it is left.
        UnregisterSFSSceneCallbacks();

        Application.LoadLevel("System_Login");
        UserData.ConnectionLostFlag = true;
    }

    private void JoinRoomRequest()
    {
        // The pressed button must carry a RoomEnum, and the enum's name is used as the room name.
        RoomEnum.Room room = buttonObj.GetComponent<RoomEnum>().room;
        // Pressing the button for the current room sends nothing and leaves buttonObj set.
        if (smartFox.LastJoinedRoom.Name == room.ToString())
        {
            Debug.Log("You are already in this room!");
            return;
        }
        // The third argument is the id of the room to leave while joining the new one.
        smartFox.Send(new JoinRoomRequest(room.ToString(), null, smartFox.LastJoinedRoom.Id));
    }

    private void OnJoin(BaseEvent evt)
    {
        // Only a join started from this screen's button hands over control; other join events are
        // ignored.
        if (buttonObj)
        {
            UnregisterSFSSceneCallbacks();
            // The stored action is passed on to the button's ButtonNetWorkFunction after this
            // screen's listeners are gone.
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(buttonActions);
            buttonObj = null;
        }
    }

    private void OnLogout(BaseEvent evt)
    {
        UnregisterSFSSceneCallbacks();

        Application.LoadLevel("System_Login");
    }

    private void OnJoinError(BaseEvent evt)
    {
        // Only logged. buttonObj stays set, so a later join event still runs the stored action.
        Debug.Log("Join room Error");
    }

    private void UnregisterSFSSceneCallbacks()
    {
        // This removes every listener on the shared connection, including any other object's.
        // running stays true, so Update keeps pumping events.
        smartFox.RemoveAllEventListeners();
    }
}
