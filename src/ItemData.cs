using System.Xml.Serialization;

/// <summary>
/// One item of Item.xml (ids 2001 to 2099); ItemPackData extends it for packs.
/// </summary>
public class ItemData
{
    [XmlAttribute] public int ItemID;
    [XmlAttribute] public string ItemName;
    [XmlAttribute] public int Price;
    /// <summary>0 gold, 1 diamonds.</summary>
    [XmlAttribute] public int BuyType;
    /// <summary>1 lets level select offer it.</summary>
    [XmlAttribute] public int onSale;
}
