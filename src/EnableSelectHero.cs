using System.Linq;
using GameSpace;
using UnityEngine;
using WowPackage;

/// <summary>
/// The hero-select panel: the current hero's model, name, attributes, unlock or start button, money and red dots.
/// </summary>
public class EnableSelectHero : MonoBehaviour
{
    public UILabel heroName;
    public UISprite[] StarShowHero;
    public UISprite achievePointOutIcon;
    public UISprite pointOutIcon;
    public GameObject unlockButton;
    public GameObject startButton;
    public UILabel attributeLabel;

    /// <summary>The model shown: the selected hero's for its current gun.</summary>
    private GameObject model;

    void Start()
    {
        GameData.enableSelectHero = this;
        achievePointOutIcon.gameObject.SetActive(PlayerStoreData.Instance.isNewAchieve);
        pointOutIcon.gameObject.SetActive(PlayerStoreData.Instance.isNewTask);
        // A hero asked for elsewhere (the shop's gun of another hero) is the one shown, once.
        SelectCharSceneInfo info = GlobalPlayerInfo.Instance.selectCharSceneInfo;
        if (info.defaultCharID != 0)
        {
            PlayerStoreData.Instance.selectedCharID = info.defaultCharID;
            info.defaultCharID = 0;
        }
        ShowSelectedHero();
    }

    /// <summary>
    /// Shows the selected hero again when its model went or another hero or gun type was chosen elsewhere (the hero packs).
    /// </summary>
    void Update()
    {
        if (model == null || !model.name.Contains(ModelName(PlayerStoreData.Instance.SelectedChar)))
        {
            ShowSelectedHero();
        }
    }

    /// <summary>
    /// The selected hero's model, display name, stars, unlock or start button and attributes, as EventHandleFunction.SelectHero
    /// shows a chosen one.
    /// </summary>
    private void ShowSelectedHero()
    {
        int heroId = PlayerStoreData.Instance.selectedCharID;
        PlayerStoreData.Instance.heroNickName = StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName" + heroId);
        HeroBtnOnClick(heroId);
        ShowGoldDFILevel();
        for (int i = 0; i < StarShowHero.Length; i++)
        {
            StarShowHero[i].enabled = i < heroId;
        }
        setHeroAttribute();
    }

    /// <summary>
    /// Makes hero 1 to 4 the current one: only its model for its current gun is shown (created when the scene has none; its
    /// models for another gun type go), and the unlock button while it is locked, else the start button.
    /// </summary>
    public void HeroBtnOnClick(int heroId)
    {
        PlayerStoreData.Instance.selectedCharID = heroId;
        CharacterData hero = PlayerStoreData.Instance.charData[heroId - 1];
        model = null;
        foreach (GameObject player in FindTag.instance.finds("Player", true))
        {
            if (player.name.Contains(ModelName(hero)))
            {
                player.SetActive(true);
                model = player;
            }
            else if (player.name.Contains(hero.charName))
            {
                Destroy(player);
            }
            else
            {
                player.SetActive(false);
            }
        }
        if (model == null)
        {
            model = CharacterModelManager.CreateNewCharacter(ModelName(hero), StaticGameData.GetWeaponData(hero.outfit.currentGunID));
        }
        bool locked = hero.isLocked;
        Debug.Log("Hero " + heroId + (locked ? " locked" : ""));
        unlockButton.SetActive(locked);
        startButton.SetActive(!locked);
    }

    /// <summary>
    /// The hero's model prefab for its current gun: charName + "-" + weaponType.
    /// </summary>
    private static string ModelName(CharacterData hero)
    {
        return hero.charName + "-" + StaticGameData.GetWeaponData(hero.outfit.currentGunID).weaponType;
    }

    /// <summary>
    /// The current hero's exp and learned innates.
    /// </summary>
    public void setHeroAttribute()
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        attributeLabel.text = "Exp " + store.Exp + "/" + StaticGameData.GetLevelExp(store.Level)
            + string.Concat(store.innateList.Select(i => " " + i.innateID + ":Lv" + i.innateLv));
        Debug.Log(heroName.text + " " + attributeLabel.text);
    }

    public void ShowGoldDFILevel()
    {
        GameObject.Find("Money_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Gold.ToString();
        GameObject.Find("DFI_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();
        heroName.text = "Lv" + PlayerStoreData.Instance.Level + " " + PlayerStoreData.Instance.heroNickName;
    }
}
