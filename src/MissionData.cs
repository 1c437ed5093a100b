using System.Xml.Serialization;

/// <summary>
/// One task of a map in Task.xml.
/// </summary>
public class MissionData
{
    [XmlAttribute] public int ID;
    [XmlAttribute] public string Des;
    /// <summary>Names the icon Texture/Task/bg_mission_&lt;Image&gt;.</summary>
    [XmlAttribute] public int Image;
    /// <summary>The target value.</summary>
    [XmlAttribute] public int ObjValue2;
    [XmlAttribute] public int GainGold;
}
