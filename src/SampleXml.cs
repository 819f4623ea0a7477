/*
 * Loads the story XML from Resources at "XML/TestStory" in Awake. It keeps the first child of the
 * root "story" element whose playerLevel attribute equals 15. The getters read one child entry of
 * that kept node as a list of strings. Callers such as ClerkStoryBox depend on the key node having
 * been found, since it stays null otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Xml;
using System.IO;

public class SampleXml : MonoBehaviour
{
    XmlNode keyNode = null;
    XmlDocument xmlDoc = new XmlDocument();

    void Awake()
    {
        TextAsset text = Resources.Load("XML/TestStory") as TextAsset;

        if (text != null)
        {
            // Clearing XmlResolver stops the parser from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(new MemoryStream(text.bytes));
            // FirstChild must be the story element itself; a leading XML declaration or comment
            // would make the name test fail and leave keyNode null.
            XmlNode node = xmlDoc.FirstChild;
            if (node.Name == "story")
            {
                int len = node.ChildNodes.Count;
                for (int i = 0; i < len; i++)
                {
                    bool found = false;
                    for (int j = 0; j < node.ChildNodes[i].Attributes.Count; j++)
                    {
                        XmlAttribute attri = node.ChildNodes[i].Attributes[j];
                        if (attri.Name == "playerLevel" && int.Parse(attri.Value) == 15)
                        {
                            keyNode = node.ChildNodes[i];
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
        }
    }


    public List<string> GetOneDialog(int index)
    {
        List<string> detail = new List<string>();
        for (int i = 0; i < keyNode.ChildNodes[index].Attributes.Count; i++)
        {
            XmlAttribute attri = keyNode.ChildNodes[index].Attributes[i];
            detail.Add(attri.Value);
        }
        detail.Add(keyNode.ChildNodes[index].InnerText);
        return detail;
    }

    public List<string> GetOneMessage(int index)
    {
        List<string> detail = new List<string>();
        for (int i = 0; i < keyNode.ChildNodes[index].Attributes.Count; i++)
        {
            XmlAttribute attri = keyNode.ChildNodes[index].Attributes[i];
            // A showHelp entry returns at once as [type, text] and drops any later attributes.
            // Otherwise all attribute values are listed in order and the text is appended, so a
            // build entry with the attributes type, number and flag yields ["build", number, flag,
            // text].
            if (attri.Name == "type" && attri.Value == "showHelp")
            {
                detail.Add(attri.Value);
                detail.Add(keyNode.ChildNodes[index].InnerText);
                return detail;
            }
            else if (attri.Name == "type" && attri.Value == "build")
            {
                detail.Add(attri.Value);
            }
            else
            {
                detail.Add(attri.Value);
            }
        }

        detail.Add(keyNode.ChildNodes[index].InnerText);
        return detail;
    }

    public XmlNode KeyNode
    {
        get { return this.keyNode; }
    }
}
