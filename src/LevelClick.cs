using GameSpace;
using UnityEngine;

/// <summary>
/// A map button of level select. A tap on an open map starts its flow; on a locked one it opens the
/// unlock window, which pays through UnlockClickMap.
/// </summary>
public class LevelClick : MonoBehaviour
{
    public int MapID;
    /// <summary>Shown while the map is locked.</summary>
    public GameObject lockIcon;

    void Start()
    {
        lockIcon.SetActive(!PlayerStoreData.Instance.IsMapAccessable(MapID));
    }

    /// <summary>
    /// NGUI's tap: an open map becomes the current one and the recommendation or start window opens; a
    /// locked one is handed to "UnLockMap", which moves into view.
    /// </summary>
    void OnClick()
    {
        if (PlayerStoreData.Instance.IsMapAccessable(MapID))
        {
            GlobalPlayerInfo.Instance.currentMapID = MapID;
            GameData.seHandle.tuiJianWeapon();
            return;
        }
        GameObject unLockMap = GameObject.Find("UnLockMap");
        SaveData saveData = unLockMap.GetComponent<SaveData>();
        saveData.data.put("UnLockMapID", MapID);
        saveData.data.put("LevelClick", this);
        unLockMap.transform.localPosition = new Vector3(0f, 0f, -185f);
    }

    /// <summary>
    /// Pays the map's unlock price in its currency and opens it; when short, hands the small-purchase offer to the
    /// level-select handler and shows the not-enough window.
    /// </summary>
    public void UnlockClickMap(int mapId)
    {
        MapData map = StaticGameData.GetMapData(mapId);
        PlayerStoreData store = PlayerStoreData.Instance;
        if ((map.UnlockPayType == 0 ? store.Gold : store.Diamond) < map.UnlockPrice)
        {
            Debug.Log("Map " + mapId + ": not enough to unlock");
            TaskStringAll task = GameObject.Find("StringOnTask").GetComponent<TaskStringAll>();
            CheapSongData offer = new CheapSongData();
            offer.PanelSelf = task.cheapSongPanel;
            GameData.seHandle.SetSyncCheapSong(offer);
            task.unLockWindow.transform.localPosition = new Vector3(0f, 0f, -300f);
            return;
        }
        if (map.UnlockPayType == 0)
        {
            store.Gold -= map.UnlockPrice;
        }
        else
        {
            store.Diamond -= map.UnlockPrice;
        }
        store.openMapList.Add(mapId);
        store.SaveData();
        Debug.Log("Map " + mapId + " unlocked");
        lockIcon.SetActive(false);
    }
}
