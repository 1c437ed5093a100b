using UnityEngine;

/// <summary>
/// Session-wide settings on the "GlobalData" object, which callers keep across scenes: language,
/// pay channel, game mode, current map, the scenes to go back and on to, and what the shop and the
/// hero-select scene should open with.
/// </summary>
public class GlobalPlayerInfo : MonoBehaviour
{
    private static GlobalPlayerInfo instance;

    /// <summary>
    /// The GlobalData component; before its Awake ran it is looked up by name.
    /// </summary>
    public static GlobalPlayerInfo Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject globalData = GameObject.Find("GlobalData");
                if (globalData != null)
                {
                    instance = globalData.GetComponent<GlobalPlayerInfo>();
                }
            }
            return instance;
        }
    }

    public ScriptLanguage Language = ScriptLanguage.Chinese;
    /// <summary>The billing channel; its name keys Charge.xml.</summary>
    public IAPPlugin payChannel;
    public GameMode currentGameMode = GameMode.SingleMission;
    public int currentMapID = 201;
    /// <summary>The scene to go back to.</summary>
    public string lastLevelName = "SelectHero";
    /// <summary>The scene the loading page continues to.</summary>
    public string nextLevelName = string.Empty;
    public ShopSceneInfo shopSceneInfo = new ShopSceneInfo();
    public SelectCharSceneInfo selectCharSceneInfo = new SelectCharSceneInfo();
    public float MusicVol = 1;
    public float SoundVol = 1;
    public int playedSceneCountSinceLastPromote;

    /// <summary>
    /// The selected hero, kept by PlayerStoreData.
    /// </summary>
    public int SelectedCharID
    {
        get { return PlayerStoreData.Instance.selectedCharID; }
    }

    void Awake()
    {
        instance = this;
    }
}

/// <summary>
/// What the shop opens with: a category and an item of it to select (0 for none).
/// </summary>
public class ShopSceneInfo
{
    public ShopCategory defaultCategory = ShopCategory.Weapon;
    public int defaultItemID;
}

/// <summary>
/// The hero the hero-select scene should offer (0 for none).
/// </summary>
public class SelectCharSceneInfo
{
    public int defaultCharID;
}
