using UnityEngine;

/// <summary>
/// Fills level select's offer windows: the weapon try-out "LevelTaskMission1", the item offer
/// "LevelTaskMission2" and the map unlock's not-enough window.
/// </summary>
public class TaskStringAll : MonoBehaviour
{
    public bool isPause;
    /// <summary>The weapon window's confirm button.</summary>
    public UIButtonMessage weaponSureButton;
    /// <summary>Title, gun name, description, damage, price.</summary>
    public UILabel[] mission1Labels;
    /// <summary>Gun picture, currency icon.</summary>
    public UITexture[] mission1Pictures;
    /// <summary>Title, item name, description, price, btn_StartGame2's label.</summary>
    public UILabel[] mission2Labels;
    /// <summary>Item picture, currency icon.</summary>
    public UITexture[] mission2Pictures;
    /// <summary>The map unlock's not-enough window.</summary>
    public GameObject unLockWindow;
    /// <summary>The small-purchase offer's panel, inactive until shown.</summary>
    public GameObject cheapSongPanel;

    public void changeFunctionName(string name)
    {
        weaponSureButton.functionName = name;
    }

    public void ShowLevelTaskMission1(LevelTaskMission1Data d)
    {
        Show(mission1Labels, mission1Pictures, d.PanelSelf, d.TuiGuangItemPic1, d.TokenPic1,
            d.BigTitle1, d.ItemDseName, d.ItemDes1, d.ShaShangValue1, d.TokenCount1);
    }

    public void ShowLevelTaskMission2(LevelTaskMission2Data d)
    {
        Show(mission2Labels, mission2Pictures, d.PanelSelf, d.TuiGuangItemPic2, d.TokenPic2,
            d.BigTitle2, d.FailItemName, d.ItemDes, d.TokenCount2, d.BtnSureStr2);
    }

    public void CloseUnLockWindow()
    {
        unLockWindow.transform.localPosition = new Vector3(0f, 1200f, -300f);
    }

    private void Show(UILabel[] labels, UITexture[] pictures, GameObject window, Texture picture, Texture currency, params string[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            labels[i].text = texts[i];
        }
        pictures[0].mainTexture = picture;
        pictures[1].mainTexture = currency;
        window.transform.localPosition = new Vector3(0f, 0f, -200f);
    }
}
