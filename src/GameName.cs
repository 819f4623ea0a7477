/*
 * Runs a character-naming screen. The first FixedUpdate asks the server for a random name and puts
 * it in the mex input, and ButtonRandom repeats that request. ButtonLoadScene sends the typed name
 * as a harmonious check. A reply with neither isHarmonious nor isRepeat set sends namerole, with
 * the checked name and the camp and heroId of the selected hero's SelectPlayerData, and then asks
 * to join the room named by the pressed button. A reply with either flag set shows a messageBox
 * text instead. ButtonSelectPlayer chooses the hero and switches role1's preview animation.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Util;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

[RequireComponent(typeof(ButtonNetWork))]
public class GameName : MonoBehaviour
{
    public GameObject messageBox;
    public GameObject buildMessageBox;
    private ISFSObject obj = null;
    private string cmd;
    private SmartFox smartFox;
    private GameObject buttonObj;
    private Button.ButtonActions buttonAction;
    private bool running = false;
    //剧情过后播放的动画
    public GameObject mex;
    public GameObject introduce;
    public GameObject role1;
    public GameObject role2;
    public GameObject role3;
    public GameObject role4;
    public GameObject role5;
    public GameObject role6;

    private string checkedName = string.Empty;

    private bool isHarmonious = false;//是否和谐
    private string randomStr = string.Empty;
    private GameObject temp = null;
    private bool starts = false;
    private string role = string.Empty;
    private string rol;
    private GameObject[] roles = new GameObject[3];


    void Awake()
    {
        Application.runInBackground = true;
        if (SmartFoxConnection.IsInitialized)
        {
            this.smartFox = SmartFoxConnection.Connection;
        }
        else
        {
            Application.LoadLevel("System_Login");
            return;
        }

        // These are the same listeners GameFriends registers, minus private messages. OnJoin
        // removes them all before handing off the button action.
        this.smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        this.smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
        this.smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnJoin);
        this.smartFox.AddEventListener(SFSEvent.ROOM_JOIN_ERROR, OnJoinError);
        running = true;

    }

    void Start()
    {

    }

    void FixedUpdate()
    {
        if (starts)
        {
            starts = false;
        }

        if (this.running)
        {
            // The flag is cleared first, so only one random-name request is sent automatically.
            this.running = false;
            smartFox.Send(new ExtensionRequest("random", new SFSObject(), smartFox.LastJoinedRoom));
        }
        // Every handler in this class runs from this call.
        smartFox.ProcessEvents();
    }

    private void OnJoin(BaseEvent evt)
    {
        if (buttonObj)
        {
            this.UnregisterSFSSceneCallbacks();
            buttonObj.GetComponent<ButtonNetWorkFunction>().OnButtonAction(this.buttonAction);
            buttonObj = null;
        }
    }

    private void OnJoinError(BaseEvent evt)
    {
        Debug.Log("Join room Error");
    }

    private void OnExtensionResponse(BaseEvent evt)
    {
        // Only random and harmonious replies are handled; the reply to namerole is not read here.
        cmd = (string)evt.Params["cmd"];
        obj = (ISFSObject)evt.Params["params"];
        if (cmd == "random")
        {
            RequestRandom(obj);
        }
        else if (cmd == "harmonious")
        {
            RequestHarmonious(obj);
        }
    }

    private void RequestHarmonious(ISFSObject obj)
    {
        checkedName = obj.GetUtfString("harmoniousResultData");
        isHarmonious = obj.GetBool("isHarmonious");
        bool repeat = obj.GetBool("isRepeat");
        // With isHarmonious false and isRepeat false, the name is submitted and the room join
        // follows. When isRepeat is true, text 154 is shown whatever isHarmonious is. When only
        // isHarmonious is true, text 155 is shown.
        if ((!isHarmonious)&&(!repeat))
        {
            // namerole is sent before the join request. The join reads its RoomEnum from
            // buttonObj, which is still the ButtonLoadScene button that started the check.
            OnRequestNameRole();
            JoinRoomRequest();
        }
        else
        {
            messageBox.SetActiveRecursively(true);
            if (repeat)
            {
                messageBox.GetComponent<Info_MessageBox>().ShowText(messageBox.GetComponent<StaticMessage>().GetMessage(154));
            }
            else
            {
                messageBox.GetComponent<Info_MessageBox>().ShowText(messageBox.GetComponent<StaticMessage>().GetMessage(155));
            }
        }
    }

    private void OnRequestNameRole()
    {
        ISFSObject sfsObject = new SFSObject();
        // The name the filter check answered for is sent, not the input box's current text.
        sfsObject.PutUtfString("randomStr", checkedName);
        sfsObject.PutInt("camp", introduce.GetComponent<SelectPlayerData>().camp);
        sfsObject.PutInt("heroId", introduce.GetComponent<SelectPlayerData>().heroId);
        // buildMessageBox is shown here and hidden only when a random reply arrives.
        buildMessageBox.SetActiveRecursively(true);
        smartFox.Send(new ExtensionRequest("namerole", sfsObject, smartFox.LastJoinedRoom));
    }

    private void RequestRandom(ISFSObject obj)
    {
        // Each random reply overwrites whatever the user has typed in the input.
        randomStr = obj.GetUtfString("randomResultData");
        mex.GetComponent<UIInput>().text = randomStr;
        buildMessageBox.SetActiveRecursively(false);
    }

    private void OnButtonPress(GameObject obj)
    {
        buttonObj = obj;
        buttonAction = buttonObj.GetComponent<Button>().buttonAction;
        switch (buttonAction)
        {
            case Button.ButtonActions.ButtonLoadScene:
                harmonious(mex.GetComponent<UIInput>().text);
                break;
            case Button.ButtonActions.ButtonRandom:
                smartFox.Send(new ExtensionRequest("random", new SFSObject(), smartFox.LastJoinedRoom));
                break;
            case Button.ButtonActions.ButtonSelectPlayer:
                // The pressed object becomes introduce, so a later namerole request takes its camp
                // and heroId.
                introduce = obj;

                // The animation index is one less than heroId; for example, heroId 3 loads
                // "A_Hero2.xani".
                role1.GetComponent<PlayAnimation>().SetAniFileName("A_Hero" + (introduce.GetComponent<SelectPlayerData>().heroId - 1) + ".xani");
                role1.GetComponent<PlayAnimation>().ChangeAni(1);
                break;
        }
    }

    private void JoinRoomRequest()
    {
        RoomEnum.Room newRoom = buttonObj.GetComponent<RoomEnum>().room;
        if (smartFox.LastJoinedRoom.Name == newRoom.ToString())
        {
            Debug.Log("You are already in this room!");
        }
        else
        {
            smartFox.Send(new JoinRoomRequest(newRoom.ToString(), null, this.smartFox.LastJoinedRoom.Id));
        }
    }

    private void UnregisterSFSSceneCallbacks()
    {
        this.smartFox.RemoveAllEventListeners();
    }

    private void OnLogout(BaseEvent evt)
    {
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
    }

    private void OnConnectionLost(BaseEvent evt)
    {
        // Listeners are removed first, so the shared client stops calling into this component once
        // the login scene replaces it.
        this.UnregisterSFSSceneCallbacks();
        Application.LoadLevel("System_Login");
        UserData.ConnectionLostFlag = true;
    }

    public void harmonious(string text)
    {
        ISFSObject sfsObject = new SFSObject();
        // The request reads the mex input directly and sends it under the "message" key.
        sfsObject.PutUtfString("message", mex.GetComponent<UIInput>().text);
        smartFox.Send(new ExtensionRequest("harmonious", sfsObject, smartFox.LastJoinedRoom));
    }

    /// <summary>
    /// Resets the animation and shader of every entry in roles except the selected one; empty slots
    /// are skipped.
    /// </summary>
    public void isSelected(GameObject selected)
    {
        Debug.Log(selected + " 4444");
        role = selected.name;
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i] != null && selected != roles[i])
            {
                roles[i].transform.GetComponent<PlayAnimation>().ChangeAni(0);
                roles[i].transform.GetChild(0).renderer.material.shader = Shader.Find("Transparent/Diffuse");
            }
        }
    }

}
