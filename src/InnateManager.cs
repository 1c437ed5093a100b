using System;

/// <summary>
/// Learning innates for the selected hero: prices, level needs and the learning cooldown, whose end
/// PlayerStoreData keeps.
/// </summary>
public static class InnateManager
{
    /// <summary>Diamonds to clear the cooldown.</summary>
    public static int DiamondToRemoveCD = 10;

    /// <summary>
    /// Whole seconds of cooldown left, 0 when none.
    /// </summary>
    public static int GetLeftCDTime()
    {
        double left = (PlayerStoreData.Instance.innateCDEnd - DateTime.Now).TotalSeconds;
        return left > 0 ? (int)Math.Ceiling(left) : 0;
    }

    /// <summary>
    /// Pays DiamondToRemoveCD diamonds and ends the cooldown.
    /// </summary>
    public static void RemoveCD()
    {
        PlayerStoreData data = PlayerStoreData.Instance;
        data.Diamond -= DiamondToRemoveCD;
        data.innateCDEnd = DateTime.MinValue;
        data.SaveData();
    }

    /// <summary>
    /// Learns the next level when it exists, the hero's level is enough, no cooldown runs and the
    /// price is held; then the cooldown of that level starts.
    /// </summary>
    public static bool Upgrade(int innateID, int currentLv)
    {
        PlayerStoreData data = PlayerStoreData.Instance;
        InnateData next = StaticGameData.GetInnate(innateID, currentLv + 1);
        if (next == null || data.Level < next.NeedCharLV || GetLeftCDTime() > 0)
        {
            return false;
        }
        if (next.PayType == 1)
        {
            if (data.Diamond < next.Gold)
            {
                return false;
            }
            data.Diamond -= next.Gold;
        }
        else
        {
            if (data.Gold < next.Gold)
            {
                return false;
            }
            data.Gold -= next.Gold;
        }
        SetInnateLv(innateID, next.InnateLV);
        data.innateCDEnd = DateTime.Now.AddSeconds(next.InnateCDTime);
        data.SaveData();
        return true;
    }

    /// <summary>
    /// Learns the next level for its BuyIgnoreLv diamonds, whatever the hero's level or the cooldown.
    /// </summary>
    public static bool UpgradeIgnoreLv(int innateID, int currentLv)
    {
        PlayerStoreData data = PlayerStoreData.Instance;
        InnateData next = StaticGameData.GetInnate(innateID, currentLv + 1);
        if (next == null || data.Diamond < next.BuyIgnoreLv)
        {
            return false;
        }
        data.Diamond -= next.BuyIgnoreLv;
        SetInnateLv(innateID, next.InnateLV);
        data.SaveData();
        return true;
    }

    /// <summary>
    /// The selected hero's innate bonus to that attribute, summed over every learned level, e.g. "+12".
    /// </summary>
    public static string GetAttrStrById(CharAttr attr)
    {
        int sum = 0;
        foreach (CharacterInnateData learned in PlayerStoreData.Instance.innateList)
        {
            for (int lv = 1; lv <= learned.innateLv; lv++)
            {
                InnateData row = StaticGameData.GetInnate(learned.innateID, lv);
                if (row != null && row.AttrType == attr)
                {
                    sum += row.AttrValue;
                }
            }
        }
        return "+" + sum;
    }

    private static void SetInnateLv(int innateID, int lv)
    {
        CharacterInnateData learned = PlayerStoreData.Instance.innateList.Find(d => d.innateID == innateID);
        if (learned == null)
        {
            PlayerStoreData.Instance.innateList.Add(new CharacterInnateData { innateID = innateID, innateLv = lv });
        }
        else
        {
            learned.innateLv = lv;
        }
    }
}
