using GameSpace;
using UnityEngine;

/// <summary>
/// Opens the start-battle window "LevelTaskPanel" of a map, its auto-fire icon showing the stored setting, and hands its data
/// to the level-select handler.
/// </summary>
public class AllLevelTaskPanelhandler : MonoBehaviour
{
    public UILabel titleLabel;
    /// <summary>The try-out gun's name.</summary>
    public UILabel gunLabel;

    public void ShowStartTaskBattle(int mapId)
    {
        MapData map = StaticGameData.GetMapData(mapId);
        LevelTaskPanelData data = new LevelTaskPanelData();
        data.TuiJianID = map.TuiJianID;
        data.LevelTaskTitle = map.MapName;
        titleLabel.text = map.MapName;
        gunLabel.text = StaticGameData.GetWeaponData(map.TuiJianID).WeaponName;
        GameObject.Find("LevelTaskPanel").transform.localPosition = new Vector3(0f, 0f, -200f);
        GameData.seHandle.autoFireImage.SetActive(PlayerStoreData.Instance.AutoFire);
        GameData.seHandle.SetLevelTaskPanelData(data);
    }
}
