using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The texts of one scene in GameScripts.xml, looked up by key.
/// </summary>
public class TextScript
{
    [XmlAttribute] public string scene;
    [XmlElement("Text")] public List<ScriptText> texts = new List<ScriptText>();

    private Dictionary<string, string> textMap;

    /// <summary>
    /// The text of that key, or string.Empty for an unknown key.
    /// </summary>
    public string GetScript(string key)
    {
        if (textMap == null)
        {
            textMap = new Dictionary<string, string>();
            foreach (ScriptText text in texts)
            {
                textMap[text.key] = text.value;
            }
        }
        string value;
        return textMap.TryGetValue(key, out value) ? value : string.Empty;
    }

    /// <summary>
    /// The text under the numeric key index.
    /// </summary>
    public string GetScript(int index)
    {
        return GetScript(index.ToString());
    }
}

/// <summary>
/// One keyed text of a scene.
/// </summary>
public class ScriptText
{
    [XmlAttribute] public string key;
    [XmlText] public string value;
}
