using UnityEngine;

/// <summary>
/// The battle HUD's two item slots: the item each holds and its count.
/// </summary>
public class SpecialSkillGUI : MonoBehaviour
{
    public int[] itemIDs = new int[2];
    public int[] itemNums = new int[2];

    void Awake()
    {
        for (int i = 0; i < 2; i++)
        {
            itemIDs[i] = PlayerStoreData.Instance.itemPackage[i];
            itemNums[i] = Count(itemIDs[i]);
        }
    }

    /// <summary>
    /// Refreshes the count of every slot holding itemID.
    /// </summary>
    public void ResetItemNum(int itemID)
    {
        for (int i = 0; i < 2; i++)
        {
            if (itemIDs[i] == itemID)
            {
                ReloadItemSkill(i, itemID);
            }
        }
    }

    public void ReloadItemSkill(int slot, int itemID)
    {
        itemIDs[slot] = itemID;
        itemNums[slot] = Count(itemID);
        Debug.Log("HUD item slot " + slot + ": " + itemID + " x" + itemNums[slot]);
    }

    public void UnloadItemSkill(int slot, int itemID)
    {
        itemIDs[slot] = 0;
        itemNums[slot] = 0;
        Debug.Log("HUD item slot " + slot + ": empty");
    }

    static int Count(int itemID)
    {
        CharacterItemData data = PlayerStoreData.Instance.GetItem(itemID);
        return data == null ? 0 : data.number;
    }
}
