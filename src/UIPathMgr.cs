/*
 * Loads an id-to-name table from the FormId XML resource at startup and keeps a stack of open UI
 * path values, so GetCurPath returns the table entry for the most recently opened one.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class UIPathMgr : MonoBehaviour
{

    public static UIPathMgr Instance;

    public List<UIPathEnum> uiPath = new List<UIPathEnum>();

    public Dictionary<int, PathData> pathDataList = new Dictionary<int, PathData>();

    private void Awake()
    {
        Instance = this;
        pathDataList.Clear();
        XmlDocument xmlDoc = new XmlDocument();     //实例化一个xml文档对象  
        // A null XmlResolver stops the parser from fetching external resources that the document
        // references.
        xmlDoc.XmlResolver = null;
        TextAsset ta = Resources.Load("AllDatas/FormId") as TextAsset;
        xmlDoc.LoadXml(ta.text);
        XmlNode root = xmlDoc.SelectSingleNode("ArrayOfItem");           //xml根节点  
        foreach (XmlElement file in root.ChildNodes)     //所有子节点列表  
        {
            PathData pathData = new PathData();
            XmlNode fileName = file.SelectSingleNode("name");
            pathData.itemName = fileName.InnerText;
            XmlNode ID = file.SelectSingleNode("itemId");
            pathData.itemId = int.Parse(ID.InnerText);
            // Dictionary.Add throws on a repeated itemId and int.Parse throws on a non-numeric
            // one, so one bad item aborts loading.
            pathDataList.Add(pathData.itemId, pathData);
        }
    }

    public void ChangeUIPath(UIPathEnum pathEnum, bool open)
    {
        if (open)
        {
            uiPath.Add(pathEnum);
        }
        else
        {
            // Closing with an empty stack is ignored.
            if (uiPath.Count > 0)
            {
                uiPath.RemoveAt(uiPath.Count - 1);
            }
        }
    }

    public PathData GetCurPath()
    {
        // Throws when no path is open, because the stack is then empty.
        return GetPath(uiPath[uiPath.Count - 1]);
    }

    public PathData GetPath(UIPathEnum pathEnum)
    {
        return pathDataList[(int)pathEnum];
    }

    public PathData GetPath(int path)
    {
        if (pathDataList.ContainsKey(path))
        {
            return pathDataList[path];
        }
        // Unknown ids fall back to the entry with id 1.
        return pathDataList[1];
    }
}

public class PathData
{
    public int itemId;
    public string itemName;
}
