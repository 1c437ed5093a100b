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
    /// After the paid pack: gives it and saves.
    /// </summary>
    public void YiJiaoSyncItemData()
    {
        StaticGameData.ItemPackMap[packID].GiveToPlayer();
        PlayerStoreData.Instance.SaveData();
    }
}
