using GameSpace;
using UnityEngine;

/// <summary>
/// The hero-select warning board: the no-network notice and the hero unlock prompt with its pay step.
/// </summary>
public class WarnPanleCenter : MonoBehaviour
{
    public UILabel message;
    public GameObject btnSure;

    public void tiSHiPanel()
    {
        Show(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"), false);
    }

    /// <summary>
    /// Asks to unlock hero heroIndex (0-based), by its display name, at its price: gold from 5000, diamonds below.
    /// </summary>
    public void UnLockWho(int heroIndex)
    {
        CharacterData hero = PlayerStoreData.Instance.charData[heroIndex];
        Show(StaticGameScripts.GetSceneScript("SelectLevel").GetScript("Unlock")
            + StaticGameScripts.GetSceneScript("SelectCharacter").GetScript("CharName" + hero.charID)
            + ": " + hero.unlockMoney + " "
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript(hero.unlockMoney >= 5000 ? "Gold" : "Diamonds"), true);
    }

    /// <summary>
    /// Unlocks hero heroId (1-based) when the player holds its price, else opens the exchange for the missing currency.
    /// </summary>
    public void GetHeroModelByPay(int heroId)
    {
        GameData.currentUnlockHeroId = heroId;
        int price = PlayerStoreData.Instance.charData[heroId - 1].unlockMoney;
        bool gold = price >= 5000;
        if ((gold ? PlayerStoreData.Instance.Gold : PlayerStoreData.Instance.Diamond) >= price)
        {
            GameData.eventHandleFunction.buyHeroCallBack();
        }
        else if (gold)
        {
            GameData.eventHandleFunction.BuyMoneyClick();
        }
        else
        {
            GameData.eventHandleFunction.BuyDFIClick();
        }
    }

    private void Show(string text, bool withSure)
    {
        GetComponent<UIPanel>().enabled = true;
        GetComponent<BoxCollider>().enabled = true;
        transform.localPosition = new Vector3(0, 0, -400);
        message.text = text;
        btnSure.SetActive(withSure);
    }
}
