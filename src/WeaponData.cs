using System.Xml.Serialization;

/// <summary>
/// One gun of Weapon.xml.
/// </summary>
public class WeaponData
{
    [XmlAttribute] public int id;
    [XmlAttribute] public string WeaponName;
    [XmlAttribute] public string WeaponDescribe;
    /// <summary>Names the shop texture Texture/Shop/bg_&lt;modelName&gt;.</summary>
    [XmlAttribute] public string modelName;
    /// <summary>Model family: the hero prefab holding this gun is charName + "-" + weaponType.</summary>
    [XmlAttribute] public int weaponType;
    /// <summary>Power per grade 0 to 6.</summary>
    [XmlAttribute] public int[] power;
    [XmlAttribute] public int Price;
    /// <summary>0 gold, anything else diamonds.</summary>
    [XmlAttribute] public int payType;
    /// <summary>Diamonds to buy it before LevelLock is reached.</summary>
    [XmlAttribute] public int ignoreLvPrice;
    [XmlAttribute] public int LevelLock;
    [XmlAttribute] public int starGrade;
    /// <summary>1 shows the exclusive badge.</summary>
    [XmlAttribute] public int zhuanshu;
    /// <summary>1 lets level select recommend it.</summary>
    [XmlAttribute] public int onSale;
    /// <summary>The hero who can use it.</summary>
    [XmlAttribute] public int charID;
    /// <summary>Gold to go from grade i to grade i + 1, for grades 0 to 5.</summary>
    [XmlAttribute] public int[] upgradeGold;

    public int GetUpgradeGold(int grade)
    {
        return upgradeGold[grade];
    }
}
