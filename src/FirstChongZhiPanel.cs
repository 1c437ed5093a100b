using GameSpace;
using UnityEngine;

/// <summary>
/// The first-charge gift panel; its contents are Config/FirstChargeGift.xml (gold, diamonds, items).
/// </summary>
public class FirstChongZhiPanel : MonoBehaviour
{
    /// <summary>
    /// Gives the gift once: nothing when already claimed (ShouChongGiftType 2), else the contents and type 2.
    /// </summary>
    public void GetAllChongZhiItem()
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        if (store.ShouChongGiftType == 2)
        {
            return;
        }
        DailyGainS gift = StaticGameData.Load<DailyGainS>("FirstChargeGift", "DailyGainS");
        store.Gold += gift.GainGold;
        store.Diamond += gift.GainMoney;
        string[] ids = gift.GainItemId.Split(' ');
        string[] nums = gift.ItemNum.Split(' ');
        for (int i = 0; i < ids.Length; i++)
        {
            store.BuyItem(int.Parse(ids[i]), int.Parse(nums[i]));
        }
        store.ShouChongGiftType = 2;
        store.SaveData();
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChong"));
    }
}
