using System.Xml.Serialization;

/// <summary>
/// SignReward.xml: the rewards of the seven sign-in days, index = day 0 to 6.
/// </summary>
public class SignRewardS
{
    [XmlElement("DailyGainS")] public DailyGainS[] DailyGainS;
}

/// <summary>
/// One sign-in day's reward. Item ids and counts are space-separated.
/// </summary>
public class DailyGainS
{
    [XmlAttribute] public int GainGold;
    /// <summary>Diamonds.</summary>
    [XmlAttribute] public int GainMoney;
    [XmlAttribute] public string GainItemId = string.Empty;
    [XmlAttribute] public string ItemNum = string.Empty;
}
