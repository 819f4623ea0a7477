/*
 * Steps through the guide entries read by the SampleXml on the same object, one step per click on
 * a "Sign" collider. Start clears UserData.SelectedConstruction, counts the entries and shows the
 * first one. Each later step either puts help text on the dialog label or, for a "build" entry,
 * stores a construction number and flag in UserData and hides the children. Hiding calls
 * SetActiveRecursively(false) and then re-activates the root, so this script keeps running while
 * its children vanish. ShowNext brings the children back and moves one step on.
 */
using System.Collections.Generic;
using UnityEngine;

//新手向导 故事对话
public class ClerkStoryBox : MonoBehaviour
{
    public GameObject face;
    public GameObject name;
    public GameObject dialog;

    Ray ray;
    RaycastHit hit;

    int dialogLength = 0;
    int currentDialog = 0;

    #region 初始化
    void Start()
    {
        UserData.SelectedConstruction = -1;

        dialogLength = this.GetComponent<SampleXml>().KeyNode.ChildNodes.Count;

        currentDialog = 0;
        ShowHelp(currentDialog);
    }
    #endregion
    #region 更新
    // Update is called once per frame
    void Update()
    {
        // Clicks are read only in the Windows player, web player and editor; on other platforms
        // this method never advances the dialog.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsWebPlayer:
            case RuntimePlatform.WindowsEditor:
                if (Input.GetMouseButtonUp(0))
                {
                    ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                    RayCast(ray);
                }
                break;
        }
    }
    #endregion
    #region 射线检测
    void RayCast(Ray ray)
    {
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "Sign")
            {
                // With 5 entries, clicks move through indices 1 to 4, and the click made while
                // index 4 is showing hides the children instead of reading past the end.
                if (currentDialog < dialogLength - 1)
                {
                    currentDialog++;
                    ShowHelp(currentDialog);
                }
                else
                {
                    this.gameObject.SetActiveRecursively(false);
                    this.gameObject.active = true;
                }
            }
        }
    }
    #endregion
    #region 对话点击事件
    public void ShowNext()
    {
        this.gameObject.SetActiveRecursively(true);
        currentDialog++;
        ShowHelp(currentDialog);
    }
    #endregion
    #region 显示操作
    void ShowHelp(int index)
    {
        List<string> detail = (GetComponent("SampleXml") as SampleXml).GetOneMessage(index);
        if (detail.Count > 0)
        {      
            if (detail[0] == "showHelp")
            {
                dialog.GetComponent<UILabel>().text = detail[1];
            }
            else if (detail[0] == "build")
            {
                // The entry's second and third values must parse as an int and a bool, so in a
                // "build" entry the type attribute has to come first, followed by the number and
                // the flag.
                UserData.SelectedConstruction = int.Parse(detail[1]);
                UserData.InitConsFlag = bool.Parse(detail[2]);
                this.gameObject.SetActiveRecursively(false);
                this.gameObject.active = true;
            }
        }
    }
    void ShowDialog(int index)
    {
        List<string> detail = (GetComponent("SampleXml") as SampleXml).GetOneDialog(index);
        if (detail.Count > 0)
        {
            face.GetComponent<UISprite>().spriteName = detail[0];
            name.GetComponent<UILabel>().text = detail[1];
            dialog.GetComponent<UILabel>().text = detail[2];
        }
    }
    #endregion
}
