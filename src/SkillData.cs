using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One skill of Skill.xml with its levels 1 to MaxSkillLv.
/// </summary>
public class SkillData
{
    [XmlAttribute] public int SkillID;
    /// <summary>The hero the skill belongs to.</summary>
    [XmlAttribute] public int CharID;
    [XmlAttribute] public string SkillName;
    /// <summary>1 active (slots 2 to 4), 0 passive (slots 0 and 1).</summary>
    [XmlAttribute] public int SkillType;
    [XmlAttribute] public int MaxSkillLv;
    [XmlElement("Level")] public List<SkillLevelData> Levels = new List<SkillLevelData>();

    /// <summary>
    /// True when reaching this level is paid in gold, false for diamonds.
    /// </summary>
    public bool UseGold(int level)
    {
        return GetLevel(level).useGold;
    }

    public int GetUpgradePrice(int level)
    {
        return GetLevel(level).price;
    }

    /// <summary>
    /// Diamonds to reach this level before the hero has the level it needs.
    /// </summary>
    public int GetBuyIgnoreLv(int level)
    {
        return GetLevel(level).ignorePrice;
    }

    /// <summary>
    /// The hero level this skill level needs.
    /// </summary>
    public int GetNeedLevel(int level)
    {
        return GetLevel(level).needLv;
    }

    /// <summary>
    /// Cooldown in seconds.
    /// </summary>
    public float GetCdTime(int level)
    {
        return GetLevel(level).cd;
    }

    public string GetDescribe(int level)
    {
        return GetLevel(level).des;
    }

    private SkillLevelData GetLevel(int level)
    {
        return Levels.Find(l => l.lv == level);
    }
}

/// <summary>
/// One level of a skill.
/// </summary>
public class SkillLevelData
{
    [XmlAttribute] public int lv;
    [XmlAttribute] public int price;
    [XmlAttribute] public bool useGold;
    [XmlAttribute] public int ignorePrice;
    [XmlAttribute] public int needLv;
    [XmlAttribute] public float cd;
    [XmlAttribute] public string des;
}
