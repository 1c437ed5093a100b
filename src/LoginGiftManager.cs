using GameSpace;
using UnityEngine;

/// <summary>
/// The login gift view of the sign panel: its two pages, and the package sold for money there.
/// </summary>
public class LoginGiftManager : MonoBehaviour
{
    public GameObject itemGift;
    public GameObject everyDay;
    /// <summary>"Gift" when the panel was opened before a level starts.</summary>
    public string ShowType;
    /// <summary>The ItemPack.xml pack sold under the type-6 charge code, and its price in yuan.</summary>
    public int packID = 2102;
    public string price = "6";

    void Start()
    {
        GameData.loginGiftManager = this;
    }

    /// <summary>
    /// After the paid charge: gives the pack, saves, and returns the price.
    /// </summary>
    public string buyItemSuccess(string code)
    {
        StaticGameData.ItemPackMap[packID].GiveToPlayer();
        PlayerStoreData.Instance.SaveData();
        return price;
    }
}
