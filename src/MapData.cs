using System.Xml.Serialization;

/// <summary>
/// One map of Map.xml: its title, try-out gun, unlock price and battle rewards.
/// </summary>
public class MapData
{
    [XmlAttribute] public int MapID;
    [XmlAttribute] public string MapName;
    /// <summary>The gun recommended for a try-out on this map.</summary>
    [XmlAttribute] public int TuiJianID;
    [XmlAttribute] public int UnlockPrice;
    /// <summary>0 gold, 1 diamonds.</summary>
    [XmlAttribute] public int UnlockPayType;
    [XmlAttribute] public int GainMoney;
    [XmlAttribute] public int GainExp;
    /// <summary>Seconds goal; on Survival and Defend maps the kill goal.</summary>
    [XmlAttribute] public int MaxTime;
}
