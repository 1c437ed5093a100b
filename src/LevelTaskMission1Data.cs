using UnityEngine;

/// <summary>
/// What the weapon try-out window "LevelTaskMission1" shows: the recommended gun, its texts and pictures.
/// </summary>
public class LevelTaskMission1Data
{
    public int TuijianID;
    public ShopCategory ShopCategory;
    public string ShaShangValue1;
    public string TokenCount1;
    public string ItemDseName;
    public string ItemDes1;
    public string BigTitle1;
    public GameObject PanelSelf;
    public Texture TuiGuangItemPic1;
    public Texture TokenPic1;

    /// <summary>
    /// Hides the window off screen (y 1200); it stays active to be found by name.
    /// </summary>
    public void CloseWindow()
    {
        PanelSelf.transform.localPosition = new Vector3(0f, 1200f, -200f);
    }
}
