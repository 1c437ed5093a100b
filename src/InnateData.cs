using System.Xml.Serialization;

/// <summary>
/// One level of an innate in Innate.xml. Level 0 is the not-yet-learned row.
/// </summary>
public class InnateData
{
    [XmlAttribute] public int InnateID;
    [XmlAttribute] public int InnateLV;
    [XmlAttribute] public string InnateName;
    [XmlAttribute] public string InnateDes;
    /// <summary>The hero level needed to learn this level.</summary>
    [XmlAttribute] public int NeedCharLV;
    /// <summary>The price of reaching this level.</summary>
    [XmlAttribute] public int Gold;
    /// <summary>1 diamonds, anything else gold.</summary>
    [XmlAttribute] public int PayType;
    /// <summary>Diamonds to learn it before NeedCharLV.</summary>
    [XmlAttribute] public int BuyIgnoreLv;
    /// <summary>Seconds of learning cooldown after this level.</summary>
    [XmlAttribute] public int InnateCDTime;
    [XmlAttribute] public CharAttr AttrType;
    [XmlAttribute] public int AttrValue;
}
