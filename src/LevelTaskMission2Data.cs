using UnityEngine;

/// <summary>
/// What the item offer window "LevelTaskMission2" shows: the item on sale, its texts and pictures.
/// </summary>
public class LevelTaskMission2Data
{
    public int TuijianID;
    public ShopCategory ShopCategory;
    public string FailItemName;
    public string TokenCount2;
    public string ItemDes;
    public string BtnSureStr2;
    public string BigTitle2;
    public Texture TuiGuangItemPic2;
    public Texture TokenPic2;
    public GameObject PanelSelf;

    /// <summary>
    /// Hides the window off screen (y 1200).
    /// </summary>
    public void CloseWindow()
    {
        PanelSelf.transform.localPosition = new Vector3(0f, 1200f, -200f);
    }
}
