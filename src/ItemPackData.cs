using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One pack of ItemPack.xml (ids above 2100). Buying it grants its elements.
/// </summary>
public class ItemPackData : ItemData
{
    /// <summary>The player level needed to buy it.</summary>
    [XmlAttribute] public int levelLock;
    [XmlAttribute] public string Describe;
    [XmlElement("PackElement")] public List<PackElement> elements = new List<PackElement>();

    /// <summary>
    /// Gives the player its items, with their counts, and its guns, each once (what a pack bought in the shop gives).
    /// </summary>
    public void GiveToPlayer()
    {
        foreach (PackElement element in elements)
        {
            if (element.elemID > 2000)
            {
                PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(element.elemID);
            }
        }
    }
}

/// <summary>
/// One part of a pack: an item (id above 2000) with a count, or a gun.
/// </summary>
public class PackElement
{
    [XmlAttribute] public int elemID;
    [XmlAttribute] public int num;
}
