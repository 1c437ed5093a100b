using UnityEngine;

/// <summary>
/// Achievement counters, kept in PlayerPrefs.
/// </summary>
public static class Counter
{
    public const string WeaponsKey = "Counter.Weapons";
    public const string WeaponLevelUpsKey = "Counter.WeaponLevelUps";
    public const string UnlockedCharsKey = "Counter.UnlockedChars";

    public static void OnGetWeapon()
    {
        PlayerPrefs.SetInt(WeaponsKey, PlayerPrefs.GetInt(WeaponsKey) + 1);
    }

    public static void OnWeaponLvlup()
    {
        PlayerPrefs.SetInt(WeaponLevelUpsKey, PlayerPrefs.GetInt(WeaponLevelUpsKey) + 1);
    }

    /// <summary>
    /// Keeps the unlocked hero ids as a comma-separated list, each once.
    /// </summary>
    public static void OnUnlockChar(int charID)
    {
        string ids = PlayerPrefs.GetString(UnlockedCharsKey);
        if (("," + ids + ",").Contains("," + charID + ","))
        {
            return;
        }
        PlayerPrefs.SetString(UnlockedCharsKey, ids == "" ? charID.ToString() : ids + "," + charID);
    }
}
