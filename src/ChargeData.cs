using System.Xml.Serialization;

/// <summary>
/// One row of Charge.xml: a pay code of a channel and what it buys.
/// </summary>
public class ChargeData
{
    /// <summary>An IAPPlugin name.</summary>
    [XmlAttribute] public string channel;
    /// <summary>Numeric pay code.</summary>
    [XmlAttribute] public string code;
    /// <summary>1 currency, 2 newbie pack, 3 revive, 4 quick level-up, 5 slayer pack, 6 other package.</summary>
    [XmlAttribute] public int type;
    /// <summary>For type 1: '1' diamonds or '0' gold, then the pack index 0 to 4.</summary>
    [XmlAttribute] public string level;
}
