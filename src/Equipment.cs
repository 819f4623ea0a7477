/*
 * Drives drag and drop for one equipment slot, with touch on mobile and the left mouse button on
 * desktop mapped to the same press, hold and release steps. While the pointer is held, RayMoved
 * starts a drag from this slot if its isEq is set, spawning a follower image that Speed keeps
 * under the pointer, and showAttriBute pops up the item's stats over this slot. On release,
 * RayEnded either swaps two knapsack slots, passes the pair to GameEquipment.Roloading, cancels,
 * or opens the delete prompt when nothing was hit. Every slot shares drag state on the
 * GameEquipment component of the NetWork-tagged object: curEquipment is the starting slot and
 * curSpr its follower, and RayMoved starts a drag only while curEquipment is null, so at most one
 * is live.
 */
using UnityEngine;

public class Equipment : MonoBehaviour
{
    /// <summary>
    /// Values run in the same order as the I_Equip0 to I_Equip4 backgrounds chosen in EqBack.
    /// </summary>
    public enum EquipmentType { weapon = 0, hat = 1, clothes = 2, trousers = 3, shoes = 4 };
    /// <summary>
    /// RayEnded swaps two slots in place only when both share a position that is not player.
    /// </summary>
    public enum EquipmentPos{player=0,knapsack=1}
     
    public EquipmentPos eqPos; //物品的位置。player：已装备在主角身上，knapsack：在背包
    public EquipmentType eqType;
    public int id; //物品id
    /// <summary>
    /// SwapPos moves heroId with the item, but PutEquip leaves it on each slot.
    /// </summary>
    public int heroId, itemId;  
    /// <summary>
    /// Start overwrites any inspector value with the curEquip prefab from Resources, and RayMoved
    /// clones that prefab as the drag follower.
    /// </summary>
    public GameObject sprite; //创建物品时，跟随鼠标的图片  
    /// <summary>
    /// Gates both the stats popup and the start of a drag, and makes EqBack pick the I_Equip5
    /// background instead of the per-type one.
    /// </summary>
    public bool isEq; //物品是否佩带
    /// <summary>
    /// Source of the popup text through the keys name, describe, ammunition, power, crit, def,
    /// dodge and hit, read whenever isEq is set and this slot is hit.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject eqData;

    Ray ray;
    /// <summary>
    /// Shared by every method here and overwritten by each raycast, so it is only meaningful right
    /// after the Raycast that filled it.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Holds the shared GameEquipment and StaticMessage components and is found by tag in Start, so
    /// an object tagged NetWork must exist before any input arrives.
    /// </summary>
    GameObject netWork;
    Vector3 curPos;
    
	// Use this for initialization
    void Start()
    { 
        sprite = Resources.Load("Prefabs/Equipment/curEquip") as GameObject;
        netWork = GameObject.FindWithTag("NetWork").gameObject;
	}
	
	// Update is called once per frame
    void Update()
    {        
        // Touch platforms walk every active touch, and the listed desktop, editor and web-player
        // platforms use the mouse. Any other platform matches no case, so the slot ignores input
        // there.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // The UI camera comes first so rays hit the colliders the UI draws, and
                    // Camera.main is the fallback.
                    if (UICamera.mainCamera != null)
                    {
                        ray = UICamera.mainCamera.ScreenPointToRay(Input.GetTouch(i).position);
                    }
                    else
                    {
                        ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        RayCast(ray);
                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        // RayMoved runs first so that a follower it creates is moved by Speed in
                        // the same frame it appears.
                        RayMoved(ray);
                        // Falls back to Camera.main without a UI camera, as the ray above does.
                        curPos = (UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.GetTouch(i).position);
                        showAttriBute(Input.GetTouch(i).position, ray);
                        Speed(curPos);
                        // Runs after showAttriBute and closes the popup only when the ray hits no
                        // collider at all, so moving onto another collider leaves the popup as it
                        // is.
                        CloseAttriBute(ray);
                    }
                    else if (Input.GetTouch(i).phase == TouchPhase.Ended)
                    {
                        RayEnded(ray);
                        // A release closes the popup whatever was hit.
                        CloseAttriBute();
                    }
                }
                break;
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsWebPlayer:
                if (UICamera.mainCamera != null)
                {
                    ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                }
                else
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                }
                // The three tests are exclusive branches, so the press frame runs only RayCast and
                // dragging starts a frame later. The down test must come first because
                // GetMouseButton is also true on that frame.
                if (Input.GetMouseButtonDown(0))
                {
                    RayCast(ray);
                }
                else if (Input.GetMouseButton(0))
                {
                    RayMoved(ray);
                    curPos = (UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(Input.mousePosition);
                    showAttriBute(Input.mousePosition, ray);
                    Speed(curPos);
                    CloseAttriBute(ray);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    RayEnded(ray);
                    CloseAttriBute();
                }
                break;

        }
	}

    /// <summary>
    /// Runs only when this slot's own collider is the first hit and isEq is set. It builds the
    /// text, offsets the position, converts it to world space and hands both to
    /// GameEquipment.showEqAttriBute.
    /// </summary>
    public void showAttriBute(Vector3 v, Ray ray)
    {
        if (Physics.Raycast(ray, out hit) && hit.collider == collider && isEq)
        {
            StaticMessage mes = netWork.GetComponent<StaticMessage>();
            // Name and description always appear. Each stat after them is added only when it is
            // non-zero, on its own line after a label text from StaticMessage.
            string attr = eqData.GetUtfString("name") + "\n  " + eqData.GetUtfString("describe") + "\n";
            if (eqData.GetInt("ammunition") != 0)
            {
                attr += mes.GetMessage(116) + eqData.GetInt("ammunition") + "\n";
            }
            if (eqData.GetDouble("power") != 0)
            {
                attr += mes.GetMessage(115) + eqData.GetDouble("power") + "\n";
            }
            if (eqData.GetDouble("crit") != 0)
            {
                attr += mes.GetMessage(119) + eqData.GetDouble("crit") + "\n";
            }
            if (eqData.GetInt("def") != 0)
            {
                attr += mes.GetMessage(114) + eqData.GetInt("def") + "\n";
            }
            if (eqData.GetInt("dodge") != 0)
            {
                attr += mes.GetMessage(118) + eqData.GetInt("dodge") + "\n";
            }
            if (eqData.GetInt("hit") != 0)
            {
                attr += mes.GetMessage(117) + eqData.GetInt("hit") + "\n";
            }
            // Moves the point a fifth of the screen toward the centre in each axis. Example on a
            // 1000x500 screen: (100,100) is in the lower-left quarter, because screen y grows
            // upward, so it becomes (300,200). A point exactly on a centre line matches no branch
            // and stays put.
            float centrex = Screen.width / 2f;
            float centrey = Screen.height / 2f;
            float xr = Screen.width / 5f;
            float yr = Screen.height / 5f;
            if (v.x < centrex && v.y < centrey)
            {
                v.x += xr;
                v.y += yr;
            }
            else if (v.x < centrex && v.y > centrey)
            {
                v.x += xr;
                v.y -= yr;
            }
            else if (v.x > centrex && v.y > centrey)
            {
                v.x -= xr;
                v.y -= yr;
            }
            else if (v.x > centrex && v.y < centrey)
            {
                v.x -= xr;
                v.y += yr;
            }
            // The screen z is zero, so the conversion lands at the camera's own depth. z is then
            // pinned at -30, against -25 for the drag follower in Speed.
            v = (UICamera.mainCamera != null ? UICamera.mainCamera : Camera.main).ScreenToWorldPoint(v);
            v.z = -30;
            netWork.GetComponent<GameEquipment>().showEqAttriBute(attr, v);
        }
    }
    public void CloseAttriBute()
    {
        netWork.GetComponent<GameEquipment>().CloseEqAttriBute();
    }
    /// <summary>
    /// Closes only on a ray that hits nothing.
    /// </summary>
    public void CloseAttriBute(Ray ray)
    {
        if (!Physics.Raycast(ray, out hit))
        {
            netWork.GetComponent<GameEquipment>().CloseEqAttriBute();
        }
    }
    /// <summary>
    /// Only refreshes hit; a press starts no drag by itself, because dragging waits for the first
    /// held frame in RayMoved.
    /// </summary>
    public void RayCast(Ray ray)
    {
        if (Physics.Raycast(ray, out hit))
        { }
    }

    /// <summary>
    /// Starts a drag when the held pointer is over this slot, isEq is set and no drag is live. It
    /// clones the prefab under the Panel-tagged object, copies this slot's item sprite onto it,
    /// records this slot as curEquipment and dims the slot's item to half alpha until DeleteCur
    /// restores it. The null check keeps later frames and other slots from spawning more followers.
    /// </summary>
    public void RayMoved(Ray ray)
    {
        if (Physics.Raycast(ray, out hit) && hit.collider == collider && isEq && netWork.GetComponent<GameEquipment>().curEquipment == null)
        {
            netWork.GetComponent<GameEquipment>().curSpr = Instantiate(sprite, sprite.transform.position, sprite.transform.rotation) as GameObject;
            netWork.GetComponent<GameEquipment>().curEquipment = this.gameObject;
            netWork.GetComponent<GameEquipment>().curSpr.transform.parent = GameObject.FindWithTag("Panel").gameObject.transform;
            // Set after parenting, so this scale is local to Panel.
            netWork.GetComponent<GameEquipment>().curSpr.transform.localScale = new Vector3(1, 2.5f, 1);
            netWork.GetComponent<GameEquipment>().curSpr.GetComponentInChildren<UISprite>().spriteName = this.gameObject.transform.FindChild("equip").GetComponent<UISprite>().spriteName;
            this.gameObject.transform.FindChild("equip").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Only the slot the drag began on moves the follower, so although every slot runs this, one
    /// mover acts. z is pinned at -25.
    /// </summary>
    public void Speed(Vector3 v)
    {
        if (netWork.GetComponent<GameEquipment>().curEquipment == this.gameObject)
        {
            v.z = -25;
            netWork.GetComponent<GameEquipment>().curSpr.transform.position = v;
        }
    }

    /// <summary>
    /// Every slot runs this, so the outcome is decided by the slot the ray hits. That slot checks
    /// the drag source in curEquipment against its own position and type. A release over no
    /// collider opens the delete prompt instead.
    /// </summary>
    public void RayEnded(Ray ray)
    {
        if (Physics.Raycast(ray, out hit))
        {
            // Without a follower nothing was dragged, so a plain click falls through.
            if (netWork.GetComponent<GameEquipment>().curSpr != null)
            {
                // A hit on some other slot is handled by that slot's own RayEnded.
                if (hit.collider == collider)
                {

                    if (netWork.GetComponent<GameEquipment>().curEquipment != this.gameObject)
                    {
                        // Both slots are in the knapsack, so their contents are swapped locally.
                        if (netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>().eqPos == this.eqPos && this.eqPos != EquipmentPos.player)//背包内的物品互换
                        {
                            SwapPos(netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>(), this);
                        }
                        else if (this.eqPos != EquipmentPos.player)
                        {
                            // A drop onto a knapsack slot from a player slot. Roloading gets the
                            // source first and the target second.
                            netWork.GetComponent<GameEquipment>().Roloading(netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>(), this);
                        }
                        else if( netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>().eqType == this.eqType)
                        {
                            // A drop onto a player slot of the same type.
                            netWork.GetComponent<GameEquipment>().Roloading(netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>(), this);
                        }
                        else
                        {
                            // A type mismatch on a player slot cancels.
                            DeleteCur();
                        }
                    }
                    else
                    {
                        // Dropping back onto the starting slot cancels.
                        DeleteCur();
                    }
                }
                else if (netWork.GetComponent<GameEquipment>().curEquipment == this.gameObject && hit.collider.GetComponent<Equipment>() == null)
                {
                    // Over a collider that is no slot (a panel, a button) no slot acts, so the
                    // slot the drag began on cancels it.
                    DeleteCur();
                }
            }
        }
        else
        {
            // Every slot reaches this on an empty release, and the isDelete flag in IsDeleteEq
            // limits it to one prompt.
            IsDeleteEq();
        }
    }

    //两个物品位置交换
    public void SwapPos(Equipment eq1, Equipment eq2)
    {

        //交换首先交换类型
        Equipment.EquipmentType temp = eq1.eqType;
        // Type moves with the item here, unlike in PutEquip. eqPos stays with each slot, so the
        // slots keep their places and only their contents trade.
        eq1.eqType = eq2.eqType;
        eq2.eqType = temp;
        //其他属性交换，id ,heroId,itemId,isEq,eqdata

        int id = eq1.id, heroId = eq1.heroId, itemId = eq1.itemId;
        // Saved first because eq1's fields are overwritten before eq2 receives them.
        bool isEq = eq1.isEq;
        Sfs2X.Entities.Data.ISFSObject eqData = eq1.eqData;

        eq1.id = eq2.id;
        eq1.heroId = eq2.heroId;
        eq1.itemId = eq2.itemId;
        eq1.isEq = eq2.isEq;
        eq1.eqData = eq2.eqData;
        eq2.id = id;
        eq2.heroId = heroId;
        eq2.itemId = itemId;
        eq2.isEq = isEq;
        eq2.eqData = eqData;

        //交换物品的贴图
        string str = eq1.transform.FindChild("equip").GetComponent<UISprite>().spriteName;
        // Only the child named equip changes image, and the Background child is left alone.
        eq1.transform.FindChild("equip").GetComponent<UISprite>().spriteName = eq2.transform.FindChild("equip").GetComponent<UISprite>().spriteName;
        eq2.transform.FindChild("equip").GetComponent<UISprite>().spriteName = str;
        // Ends the drag: clears curEquipment and restores the starting slot's alpha.
        DeleteCur();
    }

    //把装备往人物身上放
    public void PutEquip(Equipment eq1, Equipment eq2)
    {
        //这里不需要交换类型

        //其他属性 id ,itemId,isEq,eqdata
        //交换id
        int id = eq1.id, itemId = eq1.itemId;
        // heroId stays on each slot here, unlike in SwapPos.
        bool isEq = eq1.isEq;
        Sfs2X.Entities.Data.ISFSObject eqData = eq1.eqData;
        eq1.id = eq2.id;
        eq1.itemId = eq2.itemId;
        eq1.isEq = eq2.isEq;
        eq1.eqData = eq2.eqData;
        eq2.id = id;
        eq2.itemId = itemId;
        eq2.isEq = isEq;
        eq2.eqData = eqData;

        //交换物品的贴图
        string str = eq1.transform.FindChild("equip").GetComponent<UISprite>().spriteName;
        eq1.transform.FindChild("equip").GetComponent<UISprite>().spriteName = eq2.transform.FindChild("equip").GetComponent<UISprite>().spriteName;
        eq2.transform.FindChild("equip").GetComponent<UISprite>().spriteName = str;

        // If eq1 is a player slot, eq2 takes eq1's type and eq1's background is redrawn. If eq1 is
        // in the knapsack, eq1 takes eq2's type and eq2's background is redrawn. Either redraw
        // uses the isEq value that was just swapped in.
        switch (eq1.eqPos)
        {
            case EquipmentPos.player:
                //将类型赋给背包物品
                eq2.eqType = eq1.eqType;
                //更改位置背景
                EqBack(eq1, eq2.transform.FindChild("Background").GetComponent<UISprite>().spriteName);
                break;
            case EquipmentPos.knapsack:
                //将类型赋给背人物的装备物品
                eq1.eqType = eq2.eqType;
                //更改位置背景
                EqBack(eq2, eq1.transform.FindChild("Background").GetComponent<UISprite>().spriteName);
                break;
        }
        DeleteCur();
    }
    /// <summary>
    /// Sets the Background child's sprite to I_Equip5 when isEq is set. Otherwise it uses one
    /// sprite per type, from I_Equip0 for weapon to I_Equip4 for shoes.
    /// </summary>
    private void EqBack(Equipment eq, string aniName)
    {
        Debug.Log(aniName);
        if (eq.isEq)
        {
            eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip5";
        }
        else
        {
            switch (eq.eqType)
            {
                case Equipment.EquipmentType.weapon:
                    eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip0";
                    break;
                case Equipment.EquipmentType.hat:
                    eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip1";
                    break;
                case Equipment.EquipmentType.clothes:
                    eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip2";
                    break;
                case Equipment.EquipmentType.trousers:
                    eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip3";
                    break;
                case Equipment.EquipmentType.shoes:
                    eq.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "I_Equip4";
                    break;
            }
        }
    }
    /// <summary>
    /// Acts only while a drag is live and no prompt is pending. It sets isDelete so later calls do
    /// nothing, and records the dragged slot's id as curDeleteId for the prompt's handler. Without
    /// a message box only the flags change.
    /// </summary>
    public void IsDeleteEq()
    {
        // curEquipment is tested as a Unity object, so a destroyed object counts as absent.
        if (netWork.GetComponent<GameEquipment>().curEquipment && !netWork.GetComponent<GameEquipment>().isDelete)
        {
            netWork.GetComponent<GameEquipment>().isDelete = true;
            netWork.GetComponent<GameEquipment>().curDeleteId = netWork.GetComponent<GameEquipment>().curEquipment.GetComponent<Equipment>().id;
            if (netWork.GetComponent<GameEquipment>().delEqMessageBox)
            {
                netWork.GetComponent<GameEquipment>().delEqMessageBox.SetActiveRecursively(true);
                netWork.GetComponent<GameEquipment>().delEqMessageBox.GetComponent<Info_MessageBox>().ShowText(netWork.GetComponent<StaticMessage>().GetMessage(113));
            }
        }
    }

    public void DeleteCur()
    {
        // Destroys the dragged copy and takes the half-alpha tint set in RayMoved off the slot the
        // drag began on, unless a cancel in the delete box already ended the drag.
        Destroy(netWork.GetComponent<GameEquipment>().curSpr);
        if (netWork.GetComponent<GameEquipment>().curEquipment)
            netWork.GetComponent<GameEquipment>().curEquipment.transform.FindChild("equip").GetComponent<UISprite>().color = Color.white;
        // Clearing this is what lets RayMoved start the next drag.
        netWork.GetComponent<GameEquipment>().curEquipment = null;
    }
}
