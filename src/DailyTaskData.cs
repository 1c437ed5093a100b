using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NetTime;
using UnityEngine;

/// <summary>
/// One daily task of DailyTask.xml, shown by a DailyTaskItemCenter row. Its progress is read from the player's
/// counters; a claim is stored for the day it was made.
/// </summary>
public class DailyTaskData
{
    private static List<DailyTaskData> all;

    [XmlAttribute] public int id;
    [XmlAttribute] public string Title;
    [XmlAttribute] public string Describe;
    /// <summary>What it counts: "Sign" (signed in today) or "Endless" (endless runs today).</summary>
    [XmlAttribute] public string Counter;
    [XmlAttribute] public int Target;
    /// <summary>As DailyTaskItemCenter.ShowStar reads it: 1 shows no star, 3 lights two.</summary>
    [XmlAttribute] public int Star;
    [XmlAttribute] public int Diamond;

    /// <summary>DailyTask.xml in file order.</summary>
    public static List<DailyTaskData> All
    {
        get
        {
            if (all == null)
            {
                all = StaticGameData.Load<List<DailyTaskData>>("DailyTask", "DailyTaskTable");
            }
            return all;
        }
    }

    public int Progress
    {
        get
        {
            if (Counter == "Sign")
            {
                string last = PlayerStoreData.Instance.lastSignTime;
                return last != "" && DateTime.Parse(last).Date == NTPTimeClient.GetInternetTime().Date ? 1 : 0;
            }
            return PlayerStoreData.Instance.EndlessTimesToday;
        }
    }

    public bool Done
    {
        get { return Progress >= Target; }
    }

    /// <summary>True when claimed today.</summary>
    public bool Claimed
    {
        get { return PlayerPrefs.GetString("DailyTask" + id) == Today; }
    }

    public void Claim()
    {
        PlayerPrefs.SetString("DailyTask" + id, Today);
    }

    private static string Today
    {
        get { return NTPTimeClient.GetInternetTime().ToString("yyyy-MM-dd"); }
    }
}
