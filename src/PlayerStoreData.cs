using System;
using System.Collections.Generic;
using System.Linq;
using NetTime;
using UnityEngine;

/// <summary>
/// The player's saved state: money, heroes, guns, items, sign-in, recharge and battle flags. It is
/// loaded from PlayerPrefs on first use (new-game values when nothing is saved) and written back by
/// SaveData. Guns belong to the player; Level, Exp and innateList are those of the selected hero.
/// </summary>
public class PlayerStoreData
{
    private static PlayerStoreData instance;

    /// <summary>
    /// The one store. It is created again when the saved data is gone (PlayerPrefs.DeleteAll).
    /// </summary>
    public static PlayerStoreData Instance
    {
        get
        {
            // SaveData always writes "Gold", so a missing key means nothing is saved.
            if (instance == null || !PlayerPrefs.HasKey("Gold"))
            {
                instance = new PlayerStoreData();
                if (PlayerPrefs.HasKey("Gold"))
                {
                    instance.LoadData();
                }
                else
                {
                    instance.SaveData();
                }
            }
            return instance;
        }
    }

    public int Gold = 2000;
    public int Diamond = 50;

    // Level, exp and learned innates per hero, index = hero id - 1.
    private int[] levels = { 1, 1, 1, 1 };
    private int[] exps = new int[4];
    private List<CharacterInnateData>[] innateLists =
    {
        new List<CharacterInnateData>(), new List<CharacterInnateData>(),
        new List<CharacterInnateData>(), new List<CharacterInnateData>()
    };

    public int CokenLevel { get { return levels[0]; } set { levels[0] = value; } }
    public int CokenExp { get { return exps[0]; } set { exps[0] = value; } }
    public int RoyLevel { get { return levels[1]; } set { levels[1] = value; } }
    public int RoyExp { get { return exps[1]; } set { exps[1] = value; } }
    public int BernardLevel { get { return levels[2]; } set { levels[2] = value; } }
    public int BernardExp { get { return exps[2]; } set { exps[2] = value; } }
    public int RubyLevel { get { return levels[3]; } set { levels[3] = value; } }
    public int RubyExp { get { return exps[3]; } set { exps[3] = value; } }

    public List<CharacterInnateData> cokenInnateList { get { return innateLists[0]; } }
    public List<CharacterInnateData> royInnateList { get { return innateLists[1]; } }
    public List<CharacterInnateData> bernardInnateList { get { return innateLists[2]; } }
    public List<CharacterInnateData> rubyInnateList { get { return innateLists[3]; } }

    /// <summary>The selected hero's level.</summary>
    public int Level
    {
        get { return levels[selectedCharID - 1]; }
        set { levels[selectedCharID - 1] = value; }
    }

    /// <summary>The selected hero's exp.</summary>
    public int Exp
    {
        get { return exps[selectedCharID - 1]; }
        set { exps[selectedCharID - 1] = value; }
    }

    /// <summary>The selected hero's learned innates.</summary>
    public List<CharacterInnateData> innateList
    {
        get { return innateLists[selectedCharID - 1]; }
        set { innateLists[selectedCharID - 1] = value; }
    }

    /// <summary>The highest level among the heroes (not the cap, CsConst.MaxLevel).</summary>
    public int MaxLevel
    {
        get { return levels.Max(); }
    }

    /// <summary>Hero id 1 to 4.</summary>
    public int selectedCharID = 1;
    public List<CharacterData> charData = new List<CharacterData>
    {
        new CharacterData(1, "Cohen", false, 0, 1),
        new CharacterData(2, "Roy", true, 8000, 11),
        new CharacterData(3, "Bernard", true, 300, 61),
        new CharacterData(4, "Ruby", true, 500, 51)
    };
    public string heroNickName = "比尔";
    /// <summary>Ranking nickname; empty until one is chosen.</summary>
    public string nickName = string.Empty;

    public CharacterData SelectedChar
    {
        get { return charData[selectedCharID - 1]; }
    }

    private List<CharacterArmData> guns = new List<CharacterArmData>();

    public List<CharacterItemData> itemsList = new List<CharacterItemData>();
    /// <summary>The two battle item slots: 0 empty, else an item id.</summary>
    public int[] itemPackage = new int[2];

    /// <summary>Claimed sign-in days, 0 to 7.</summary>
    public int specSignCount;
    /// <summary>DateTime.ToString() of the last claim, or empty.</summary>
    public string lastSignTime = string.Empty;

    private int cumulaRecharge;
    public int ShouChongGiftType;
    public bool[] AddUpGetPrizeStates = new bool[5];
    public bool[] PrizeHaveOrNo = new bool[5];
    public bool isFirstGetLoginGift;
    public bool isFirstLoginGiftClose;
    public bool haveDuiHuanGift;
    public bool isNewAchieve;
    public bool isNewTask;

    public bool AutoFire;
    public bool EndlessHasUnlock;
    public int EndlessTimesToday;
    public int ChallengeEndlessTimes;
    /// <summary>Battles started since the last gift panel.</summary>
    public int EnterBattleCount;
    /// <summary>EnterBattleCount under the name the start paths count it by.</summary>
    public int EnterStartCount { get { return EnterBattleCount; } set { EnterBattleCount = value; } }
    /// <summary>The current map id (not saved).</summary>
    public int CurrentID;
    /// <summary>The maps the player has opened.</summary>
    public List<int> openMapList = new List<int> { 201 };
    public List<GuideIdentifier> guideIdentifierList = new List<GuideIdentifier>();
    /// <summary>When the innate learning cooldown ends (DateTime.Now clock).</summary>
    public DateTime innateCDEnd = DateTime.MinValue;

    private PlayerStoreData()
    {
        // Each hero's default gun is owned from the start.
        foreach (CharacterData hero in charData)
        {
            BuyGun(hero.outfit.currentGunID);
        }
    }

    /// <summary>
    /// Diamonds bought so far. Assigning adds the amount just bought.
    /// </summary>
    public int CumulaRecharge
    {
        get { return cumulaRecharge; }
        set { cumulaRecharge += value; }
    }

    public bool HasFirstCharge
    {
        get { return CumulaRecharge > 0; }
    }

    /// <summary>
    /// True when the diamonds cover a fast level-up at the current level.
    /// </summary>
    public bool fastLevelNeedDiamond()
    {
        return Diamond >= StaticGameData.GetLevelDiamond(Level);
    }

    /// <summary>
    /// Raises the selected hero one level below the cap, with exp reset, and saves. It charges nothing.
    /// </summary>
    public bool fastLevel()
    {
        if (Level >= CsConst.MaxLevel)
        {
            return false;
        }
        Level++;
        Exp = 0;
        SaveData();
        return true;
    }

    /// <summary>
    /// The level of that innate for the selected hero, 0 when not learned.
    /// </summary>
    public int GetInnateLvl(int innateID)
    {
        CharacterInnateData learned = innateList.Find(i => i.innateID == innateID);
        return learned != null ? learned.innateLv : 0;
    }

    /// <summary>
    /// The next level of that innate, or the current one at full level.
    /// </summary>
    public int GetNextInnateLvl(int innateID)
    {
        int current = GetInnateLvl(innateID);
        return StaticGameData.GetInnate(innateID, current + 1) != null ? current + 1 : current;
    }

    /// <summary>
    /// Adds the gun at grade 0 unless it is owned.
    /// </summary>
    public void BuyGun(int gunID)
    {
        if (GetGun(gunID) == null)
        {
            guns.Add(new CharacterArmData { id = gunID });
        }
    }

    /// <summary>
    /// The owned gun, or null.
    /// </summary>
    public CharacterArmData GetGun(int gunID)
    {
        return guns.Find(g => g.id == gunID);
    }

    public bool HasGun(int gunID)
    {
        return GetGun(gunID) != null;
    }

    /// <summary>
    /// True when the gun belongs to the selected hero.
    /// </summary>
    public bool CanUseGun(int gunID)
    {
        WeaponData weapon = StaticGameData.GetWeaponData(gunID);
        return weapon != null && weapon.charID == selectedCharID;
    }

    /// <summary>
    /// The owned entry of that item (even with number 0), or null.
    /// </summary>
    public CharacterItemData GetItem(int itemID)
    {
        return itemsList.Find(i => i.itemID == itemID);
    }

    /// <summary>
    /// Adds num of that item; a pack gives its contents num times instead.
    /// </summary>
    public void BuyItem(int itemID, int num)
    {
        ItemPackData pack;
        if (StaticGameData.ItemPackMap.TryGetValue(itemID, out pack))
        {
            for (int i = 0; i < num; i++)
            {
                pack.GiveToPlayer();
            }
            return;
        }
        CharacterItemData item = GetItem(itemID);
        if (item == null)
        {
            itemsList.Add(new CharacterItemData { itemID = itemID, number = num });
        }
        else
        {
            item.number += num;
        }
    }

    /// <summary>
    /// Empties every battle slot whose item has run out.
    /// </summary>
    public void RefreshItemPack()
    {
        for (int i = 0; i < itemPackage.Length; i++)
        {
            CharacterItemData item = GetItem(itemPackage[i]);
            if (item == null || item.number <= 0)
            {
                itemPackage[i] = 0;
            }
        }
    }

    /// <summary>
    /// Whether today's sign-in can be claimed: never claimed, or claimed on another day and now past
    /// 3 o'clock. An unreadable time gives false.
    /// </summary>
    public bool checkGetGift()
    {
        if (string.IsNullOrEmpty(lastSignTime))
        {
            return true;
        }
        try
        {
            DateTime last = DateTime.Parse(lastSignTime);
            DateTime now = NTPTimeClient.GetInternetTime();
            return last.DayOfYear != now.DayOfYear && now.Hour > 3;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    public bool IsMapAccessable(int mapID)
    {
        return openMapList.Contains(mapID);
    }

    /// <summary>
    /// Writes every saved member to PlayerPrefs, one key each; lists are comma-separated numbers.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("Gold", Gold);
        PlayerPrefs.SetInt("Diamond", Diamond);
        PlayerPrefs.SetString("Levels", JoinInts(levels));
        PlayerPrefs.SetString("Exps", JoinInts(exps));
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetString("Innates" + i, JoinInts(innateLists[i].SelectMany(d => new[] { d.innateID, d.innateLv })));
            CharacterData hero = charData[i];
            PlayerPrefs.SetInt("CharLocked" + i, hero.isLocked ? 1 : 0);
            PlayerPrefs.SetInt("CharGun" + i, hero.outfit.currentGunID);
            PlayerPrefs.SetString("CharSkillSlots" + i, JoinInts(hero.outfit.currentSkill));
            PlayerPrefs.SetString("CharSkills" + i, JoinInts(hero.skills.SelectMany(s => new[] { s.skillID, s.skillLevel })));
        }
        PlayerPrefs.SetInt("selectedCharID", selectedCharID);
        PlayerPrefs.SetString("heroNickName", heroNickName);
        PlayerPrefs.SetString("nickName", nickName);
        PlayerPrefs.SetString("Guns", JoinInts(guns.SelectMany(g => new[] { g.id, g.grade })));
        PlayerPrefs.SetString("Items", JoinInts(itemsList.SelectMany(it => new[] { it.itemID, it.number })));
        PlayerPrefs.SetString("itemPackage", JoinInts(itemPackage));
        PlayerPrefs.SetInt("specSignCount", specSignCount);
        PlayerPrefs.SetString("lastSignTime", lastSignTime);
        PlayerPrefs.SetInt("CumulaRecharge", cumulaRecharge);
        PlayerPrefs.SetInt("ShouChongGiftType", ShouChongGiftType);
        PlayerPrefs.SetString("AddUpGetPrizeStates", JoinInts(AddUpGetPrizeStates.Select(b => b ? 1 : 0)));
        PlayerPrefs.SetString("PrizeHaveOrNo", JoinInts(PrizeHaveOrNo.Select(b => b ? 1 : 0)));
        PlayerPrefs.SetInt("isFirstGetLoginGift", isFirstGetLoginGift ? 1 : 0);
        PlayerPrefs.SetInt("isFirstLoginGiftClose", isFirstLoginGiftClose ? 1 : 0);
        PlayerPrefs.SetInt("haveDuiHuanGift", haveDuiHuanGift ? 1 : 0);
        PlayerPrefs.SetInt("isNewAchieve", isNewAchieve ? 1 : 0);
        PlayerPrefs.SetInt("isNewTask", isNewTask ? 1 : 0);
        PlayerPrefs.SetInt("AutoFire", AutoFire ? 1 : 0);
        PlayerPrefs.SetInt("EndlessHasUnlock", EndlessHasUnlock ? 1 : 0);
        PlayerPrefs.SetInt("EndlessTimesToday", EndlessTimesToday);
        PlayerPrefs.SetInt("ChallengeEndlessTimes", ChallengeEndlessTimes);
        PlayerPrefs.SetInt("EnterBattleCount", EnterBattleCount);
        PlayerPrefs.SetString("openMapList", JoinInts(openMapList));
        PlayerPrefs.SetString("guideIdentifierList", JoinInts(guideIdentifierList.Select(g => (int)g)));
        PlayerPrefs.SetString("innateCDEnd", innateCDEnd.Ticks.ToString());
        PlayerPrefs.Save();
    }

    private void LoadData()
    {
        Gold = PlayerPrefs.GetInt("Gold");
        Diamond = PlayerPrefs.GetInt("Diamond");
        levels = SplitInts(PlayerPrefs.GetString("Levels")).ToArray();
        exps = SplitInts(PlayerPrefs.GetString("Exps")).ToArray();
        for (int i = 0; i < 4; i++)
        {
            List<int> innates = SplitInts(PlayerPrefs.GetString("Innates" + i));
            for (int j = 0; j < innates.Count; j += 2)
            {
                innateLists[i].Add(new CharacterInnateData { innateID = innates[j], innateLv = innates[j + 1] });
            }
            CharacterData hero = charData[i];
            hero.isLocked = PlayerPrefs.GetInt("CharLocked" + i) == 1;
            hero.outfit.currentGunID = PlayerPrefs.GetInt("CharGun" + i);
            hero.outfit.currentSkill = SplitInts(PlayerPrefs.GetString("CharSkillSlots" + i)).ToArray();
            List<int> skills = SplitInts(PlayerPrefs.GetString("CharSkills" + i));
            for (int j = 0; j < skills.Count; j += 2)
            {
                hero.UpgradeSkill(skills[j], skills[j + 1]);
            }
        }
        selectedCharID = PlayerPrefs.GetInt("selectedCharID");
        heroNickName = PlayerPrefs.GetString("heroNickName");
        nickName = PlayerPrefs.GetString("nickName");
        guns.Clear();
        List<int> gunValues = SplitInts(PlayerPrefs.GetString("Guns"));
        for (int j = 0; j < gunValues.Count; j += 2)
        {
            guns.Add(new CharacterArmData { id = gunValues[j], grade = gunValues[j + 1] });
        }
        List<int> itemValues = SplitInts(PlayerPrefs.GetString("Items"));
        for (int j = 0; j < itemValues.Count; j += 2)
        {
            itemsList.Add(new CharacterItemData { itemID = itemValues[j], number = itemValues[j + 1] });
        }
        itemPackage = SplitInts(PlayerPrefs.GetString("itemPackage")).ToArray();
        specSignCount = PlayerPrefs.GetInt("specSignCount");
        lastSignTime = PlayerPrefs.GetString("lastSignTime");
        cumulaRecharge = PlayerPrefs.GetInt("CumulaRecharge");
        ShouChongGiftType = PlayerPrefs.GetInt("ShouChongGiftType");
        AddUpGetPrizeStates = SplitInts(PlayerPrefs.GetString("AddUpGetPrizeStates")).Select(v => v == 1).ToArray();
        PrizeHaveOrNo = SplitInts(PlayerPrefs.GetString("PrizeHaveOrNo")).Select(v => v == 1).ToArray();
        isFirstGetLoginGift = PlayerPrefs.GetInt("isFirstGetLoginGift") == 1;
        isFirstLoginGiftClose = PlayerPrefs.GetInt("isFirstLoginGiftClose") == 1;
        haveDuiHuanGift = PlayerPrefs.GetInt("haveDuiHuanGift") == 1;
        isNewAchieve = PlayerPrefs.GetInt("isNewAchieve") == 1;
        isNewTask = PlayerPrefs.GetInt("isNewTask") == 1;
        AutoFire = PlayerPrefs.GetInt("AutoFire") == 1;
        EndlessHasUnlock = PlayerPrefs.GetInt("EndlessHasUnlock") == 1;
        EndlessTimesToday = PlayerPrefs.GetInt("EndlessTimesToday");
        ChallengeEndlessTimes = PlayerPrefs.GetInt("ChallengeEndlessTimes");
        EnterBattleCount = PlayerPrefs.GetInt("EnterBattleCount");
        openMapList = SplitInts(PlayerPrefs.GetString("openMapList"));
        guideIdentifierList = SplitInts(PlayerPrefs.GetString("guideIdentifierList")).Select(v => (GuideIdentifier)v).ToList();
        innateCDEnd = new DateTime(long.Parse(PlayerPrefs.GetString("innateCDEnd")));
    }

    private static string JoinInts(IEnumerable<int> values)
    {
        return string.Join(",", values.Select(v => v.ToString()).ToArray());
    }

    private static List<int> SplitInts(string text)
    {
        return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
    }
}
