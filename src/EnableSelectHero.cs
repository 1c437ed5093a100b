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

    void Start()
    {
        GameData.enableSelectHero = this;
        achievePointOutIcon.gameObject.SetActive(PlayerStoreData.Instance.isNewAchieve);
        pointOutIcon.gameObject.SetActive(PlayerStoreData.Instance.isNewTask);
        HeroBtnOnClick(PlayerStoreData.Instance.selectedCharID);
        ShowGoldDFILevel();
        setHeroAttribute();
    }

    /// <summary>
    /// Makes hero 1 to 4 the current one: only its model is shown, and the unlock button while it is locked, else the start button.
    /// </summary>
    public void HeroBtnOnClick(int heroId)
    {
        PlayerStoreData.Instance.selectedCharID = heroId;
        foreach (GameObject model in FindTag.instance.finds("Player", true))
        {
            model.SetActive(model.name.Contains(PlayerStoreData.Instance.charData[heroId - 1].charName));
        }
        bool locked = PlayerStoreData.Instance.charData[heroId - 1].isLocked;
        Debug.Log("Hero " + heroId + (locked ? " locked" : ""));
        unlockButton.SetActive(locked);
        startButton.SetActive(!locked);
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
