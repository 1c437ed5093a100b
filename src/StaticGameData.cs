using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's fixed tables from Resources/Config/*.xml: guns, skills, items and packs, innates, levels,
/// maps, sign-in rewards and pay codes. Each table is read on first use.
/// </summary>
public static class StaticGameData
{
    private static List<WeaponData> weaponDataList;
    private static List<SkillData> skillList;
    private static Dictionary<int, List<SkillData>> charSkillData;
    private static List<ItemData> itemList;
    private static List<ItemPackData> packList;
    private static Dictionary<int, ItemPackData> itemPackMap;
    private static List<InnateData> innateRows;
    private static List<int> innateList;
    private static List<LevelData> levelRows;
    private static List<MapData> mapRows;
    private static SignRewardS signRewardS;
    private static List<ChargeData> chargeRows;

    /// <summary>
    /// Weapon.xml in file order.
    /// </summary>
    public static List<WeaponData> WeaponDataList
    {
        get
        {
            if (weaponDataList == null)
            {
                weaponDataList = Load<List<WeaponData>>("Weapon", "WeaponTable");
            }
            return weaponDataList;
        }
    }

    public static WeaponData GetWeaponData(int id)
    {
        return WeaponDataList.Find(w => w.id == id);
    }

    /// <summary>
    /// The guns that hero can use, in file order.
    /// </summary>
    public static List<WeaponData> GetCharacterWeaponData(int charID)
    {
        return WeaponDataList.FindAll(w => w.charID == charID);
    }

    /// <summary>
    /// Skill.xml grouped by hero id, in file order.
    /// </summary>
    public static Dictionary<int, List<SkillData>> CharSkillData
    {
        get
        {
            if (charSkillData == null)
            {
                charSkillData = new Dictionary<int, List<SkillData>>();
                foreach (SkillData skill in SkillList)
                {
                    if (!charSkillData.ContainsKey(skill.CharID))
                    {
                        charSkillData[skill.CharID] = new List<SkillData>();
                    }
                    charSkillData[skill.CharID].Add(skill);
                }
            }
            return charSkillData;
        }
    }

    public static SkillData GetSkillData(int skillID)
    {
        return SkillList.Find(s => s.SkillID == skillID);
    }

    /// <summary>
    /// Item.xml rows followed by the ItemPack.xml packs.
    /// </summary>
    public static List<ItemData> ItemList
    {
        get
        {
            if (itemList == null)
            {
                itemList = Load<List<ItemData>>("Item", "ItemTable");
                itemList.AddRange(PackList);
            }
            return itemList;
        }
    }

    /// <summary>
    /// ItemPack.xml keyed by pack id.
    /// </summary>
    public static Dictionary<int, ItemPackData> ItemPackMap
    {
        get
        {
            if (itemPackMap == null)
            {
                itemPackMap = new Dictionary<int, ItemPackData>();
                foreach (ItemPackData pack in PackList)
                {
                    itemPackMap.Add(pack.ItemID, pack);
                }
            }
            return itemPackMap;
        }
    }

    public static ItemData GetItem(int itemID)
    {
        return ItemList.Find(i => i.ItemID == itemID);
    }

    /// <summary>
    /// The innate ids of Innate.xml in file order, each once.
    /// </summary>
    public static List<int> InnateList
    {
        get
        {
            if (innateList == null)
            {
                innateList = new List<int>();
                foreach (InnateData row in InnateRows)
                {
                    if (!innateList.Contains(row.InnateID))
                    {
                        innateList.Add(row.InnateID);
                    }
                }
            }
            return innateList;
        }
    }

    /// <summary>
    /// That level of the innate, or null when there is no such level.
    /// </summary>
    public static InnateData GetInnate(int innateID, int lv)
    {
        return InnateRows.Find(r => r.InnateID == innateID && r.InnateLV == lv);
    }

    /// <summary>
    /// The exp a hero needs at that level.
    /// </summary>
    public static int GetLevelExp(int level)
    {
        return LevelRows.Find(r => r.Level == level).Exp;
    }

    /// <summary>
    /// The diamond price of a fast level-up at that level.
    /// </summary>
    public static int GetLevelDiamond(int level)
    {
        return LevelRows.Find(r => r.Level == level).Diamond;
    }

    /// <summary>
    /// The Map.xml row of that map, or null.
    /// </summary>
    public static MapData GetMapData(int mapID)
    {
        if (mapRows == null)
        {
            mapRows = Load<List<MapData>>("Map", "MapTable");
        }
        return mapRows.Find(m => m.MapID == mapID);
    }

    public static SignRewardS SignRewardS
    {
        get
        {
            if (signRewardS == null)
            {
                signRewardS = Load<SignRewardS>("SignReward", "SignRewardS");
            }
            return signRewardS;
        }
    }

    /// <summary>
    /// The pay code of the channel's row with that level ("1" + index for diamonds, "0" + index for
    /// gold), or string.Empty.
    /// </summary>
    public static string GetChargeID(string channel, string levelID)
    {
        ChargeData row = ChargeRows.Find(c => c.channel == channel && c.level == levelID);
        return row != null ? row.code : string.Empty;
    }

    /// <summary>
    /// The type of the channel's row with that code, or 0.
    /// </summary>
    public static int GetChargeType(string channel, string code)
    {
        ChargeData row = FindCharge(channel, code);
        return row != null ? row.type : 0;
    }

    /// <summary>
    /// The level of the channel's row with that code, or string.Empty.
    /// </summary>
    public static string GetChargeLevelData(string channel, string code)
    {
        ChargeData row = FindCharge(channel, code);
        return row != null ? row.level : string.Empty;
    }

    /// <summary>
    /// The position of that code among the channel's rows, or -1.
    /// </summary>
    public static int GetChargeListIndex(string channel, string code)
    {
        return ChargeRows.FindAll(c => c.channel == channel).FindIndex(c => c.code == code);
    }

    /// <summary>
    /// Reads Resources/Config/&lt;name&gt; as XML whose root element is named root.
    /// </summary>
    internal static T Load<T>(string name, string root)
    {
        TextAsset asset = Resources.Load("Config/" + name) as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(root));
        using (StringReader reader = new StringReader(asset.text))
        {
            return (T)serializer.Deserialize(reader);
        }
    }

    private static List<SkillData> SkillList
    {
        get
        {
            if (skillList == null)
            {
                skillList = Load<List<SkillData>>("Skill", "SkillTable");
            }
            return skillList;
        }
    }

    private static List<ItemPackData> PackList
    {
        get
        {
            if (packList == null)
            {
                packList = Load<List<ItemPackData>>("ItemPack", "ItemPackTable");
            }
            return packList;
        }
    }

    private static List<InnateData> InnateRows
    {
        get
        {
            if (innateRows == null)
            {
                innateRows = Load<List<InnateData>>("Innate", "InnateTable");
            }
            return innateRows;
        }
    }

    private static List<LevelData> LevelRows
    {
        get
        {
            if (levelRows == null)
            {
                levelRows = Load<List<LevelData>>("Level", "LevelTable");
            }
            return levelRows;
        }
    }

    private static List<ChargeData> ChargeRows
    {
        get
        {
            if (chargeRows == null)
            {
                chargeRows = Load<List<ChargeData>>("Charge", "ChargeTable");
            }
            return chargeRows;
        }
    }

    private static ChargeData FindCharge(string channel, string code)
    {
        return ChargeRows.Find(c => c.channel == channel && c.code == code);
    }
}
