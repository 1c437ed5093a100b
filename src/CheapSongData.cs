using UnityEngine;

/// <summary>
/// The small-purchase offer of level select: the novice pack (ItemPack 2101) at its own price.
/// </summary>
public class CheapSongData
{
    private const int GiftPackID = 2101;

    public GameObject PanelSelf;

    /// <summary>
    /// Buys the pack in its currency: true when paid for and its contents granted, false when short.
    /// </summary>
    public bool GetGiftAndAsnc()
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        ItemPackData pack = StaticGameData.ItemPackMap[GiftPackID];
        if ((pack.BuyType == 0 ? store.Gold : store.Diamond) < pack.Price)
        {
            return false;
        }
        if (pack.BuyType == 0)
        {
            store.Gold -= pack.Price;
        }
        else
        {
            store.Diamond -= pack.Price;
        }
        pack.GiveToPlayer();
        store.SaveData();
        return true;
    }

    public void CloseWindow()
    {
        PanelSelf.SetActive(false);
    }
}
