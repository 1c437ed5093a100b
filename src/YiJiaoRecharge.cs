using GameSpace;
using UnityEngine;

/// <summary>
/// The one-jiao novice pack panel.
/// </summary>
public class YiJiaoRecharge : MonoBehaviour
{
    /// <summary>The ItemPack.xml pack it sells.</summary>
    public int packID = 2101;

    void Start()
    {
        GameData.yiJiaoRecharge = this;
    }

    /// <summary>
    /// After the paid pack: gives its items (ids above 2000) and guns, and saves.
    /// </summary>
    public void YiJiaoSyncItemData()
    {
        foreach (PackElement element in StaticGameData.ItemPackMap[packID].elements)
        {
            if (element.elemID > 2000)
            {
                PlayerStoreData.Instance.BuyItem(element.elemID, element.num);
            }
            else
            {
                PlayerStoreData.Instance.BuyGun(element.elemID);
            }
        }
        PlayerStoreData.Instance.SaveData();
    }
}
