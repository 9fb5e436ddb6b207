using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public static class XMLReader
{
    #region Variables

    // Data/texts.xml: <texts><text key="...">...</text></texts>, read once
    static Dictionary<string, string> texts;

    #endregion

    #region Methods

    // the text of that key; a key with no text comes back as it is
    public static string GetContentText(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            XmlDocument document = new XmlDocument();
            document.LoadXml(((TextAsset)Resources.Load("Data/texts")).text);
            foreach (XmlNode node in document.SelectNodes("/texts/text"))
            {
                texts[node.Attributes["key"].Value] = node.InnerText;
            }
        }
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }

    #endregion
}
