using GameSpace;
using UnityEngine;

/// <summary>
/// The token panel's purchases: diamond packs for real money, gold packs for diamonds.
/// </summary>
public class ShowBuyTokenPanel : MonoBehaviour
{
    /// <summary>
    /// Diamond pack index 0-3 through the scene's purchase panel and the pay channel, as CommonFunction.buyMoney starts it.
    /// As a pack picked on the purchase panel, it resumes no purchase left pending by an earlier unpaid top-up.
    /// </summary>
    public void AttemptBuyDiamond(int index)
    {
        GameData.buyTypeGlobal = BuyType.Null;
        GameData.moneyPurchasePanel.checkInitPayMethod();
        GameData.moneyPurchasePanel.OnAttemptBuyDiamond(index, true);
    }

    /// <summary>
    /// The diamonds gold pack index costs.
    /// </summary>
    public int GetGoldNumById(int index)
    {
        return (int)CsConst.PayDiamondForGold[index];
    }

    /// <summary>
    /// Exchanges cost diamonds for gold pack index and shows the new amounts.
    /// </summary>
    public void AttemptBuyGold(int index, int cost)
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        store.Diamond -= cost;
        store.Gold += CsConst.CommodityGoldNum[index];
        store.SaveData();
        GameObject.Find("Money_NUM").GetComponent<UILabel>().text = store.Gold.ToString();
        GameObject.Find("DFI_NUM").GetComponent<UILabel>().text = store.Diamond.ToString();
    }
}
