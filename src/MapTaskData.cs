using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The tasks of one map in Task.xml (at most 3).
/// </summary>
public class MapTaskData
{
    [XmlAttribute] public int MapID;
    [XmlAttribute] public string MissionDescribe = string.Empty;
    [XmlElement("MissionData")] public List<MissionData> Missions = new List<MissionData>();
}
