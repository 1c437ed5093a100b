using UnityEngine;

/// <summary>
/// The shop's slots for the hero's equipped skills or battle items, drawn as icons over the left frame.
/// Putting an item into a slot equips it in the player's store.
/// </summary>
public class PackageBoard
{
    public ShopGUI commonData;
    private Vector2[] slots;
    private DragableItem[] items;

    /// <summary>
    /// slots: each slot's centre in screen pixels.
    /// </summary>
    public PackageBoard(Vector2[] slots)
    {
        this.slots = slots;
        items = new DragableItem[slots.Length];
    }

    /// <summary>
    /// Marks a slot the player may not drag out of; nothing here is dragged, so it changes nothing.
    /// </summary>
    public void LockPlace(int slot)
    {
    }

    /// <summary>
    /// Puts the item into a free slot and writes its id into the store; a slot out of range or taken is ignored.
    /// </summary>
    public void AddItem(DragableItem item, int slot)
    {
        if (slot < 0 || slot >= items.Length || items[slot] != null)
            return;
        items[slot] = item;
        if (item is DragableSkill)
            PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[slot] = ((DragableSkill)item).data.SkillID;
        else
            PlayerStoreData.Instance.itemPackage[slot] = ((DragableEquipment)item).data.ItemID;
    }

    public void RemoveItem(int slot)
    {
        items[slot] = null;
    }

    /// <summary>
    /// Each filled slot's icon in its frame, centred on the slot; area is the board's bounds.
    /// </summary>
    public void Draw(Rect area)
    {
        float size = CsGUI.CX(100);
        for (int i = 0; i < items.Length; ++i)
        {
            if (items[i] == null)
                continue;
            Rect pos = new Rect(slots[i].x - size / 2, slots[i].y - size / 2, size, size);
            GUI.DrawTexture(pos, commonData.skillIconFrame);
            GUI.DrawTexture(pos, items[i].icon);
        }
    }

    /// <summary>
    /// True when any slot is filled.
    /// </summary>
    public bool getPlaceCount()
    {
        foreach (DragableItem item in items)
        {
            if (item != null)
                return true;
        }
        return false;
    }
}
