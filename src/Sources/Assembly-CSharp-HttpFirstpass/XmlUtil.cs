using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the game's XML tables: each node of a name is a record, its attributes and child elements
/// its fields; records are kept by the value of their key field.
/// </summary>
public class XmlUtil
{
    static XmlUtil instance;

    public static XmlUtil Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new XmlUtil();
            }
            return instance;
        }
    }

    public Dictionary<string, T> AnalysisXmlString<T>(string xml, string nodeName, string keyName, Func<Dictionary<string, string>, T> analysisNode)
    {
        Dictionary<string, T> result = new Dictionary<string, T>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml.TrimStart('\uFEFF'));
        foreach (XmlNode node in doc.GetElementsByTagName(nodeName))
        {
            Dictionary<string, string> body = new Dictionary<string, string>();
            foreach (XmlAttribute attribute in node.Attributes)
            {
                body[attribute.Name] = attribute.Value;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    body[child.Name] = child.InnerText.Trim();
                }
            }
            if (body.ContainsKey(keyName))
            {
                result[body[keyName]] = analysisNode(body);
            }
        }
        return result;
    }
}
