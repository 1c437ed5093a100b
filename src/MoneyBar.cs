using UnityEngine;

/// <summary>
/// A menu scene's money bar: its labels ("Money_NUM", "DFI_NUM") show the player's gold and diamonds, kept current every frame.
/// </summary>
public class MoneyBar : MonoBehaviour
{
    public UILabel goldLabel;
    public UILabel diamondLabel;

    void Update()
    {
        goldLabel.text = PlayerStoreData.Instance.Gold.ToString();
        diamondLabel.text = PlayerStoreData.Instance.Diamond.ToString();
    }
}
