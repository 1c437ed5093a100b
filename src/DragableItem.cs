using UnityEngine;

/// <summary>
/// Something the shop puts into a PackageBoard slot, shown by its icon.
/// </summary>
public abstract class DragableItem
{
    public Texture icon;
}

/// <summary>
/// A skill in the hero's skill slots.
/// </summary>
public class DragableSkill : DragableItem
{
    public SkillData data;
    /// <summary>Whether the player may drag it out again; only kept.</summary>
    public bool dragable;

    public DragableSkill(SkillData data, bool dragable)
    {
        this.data = data;
        this.dragable = dragable;
        icon = Resources.Load("Texture/Skill/bg_" + data.SkillID) as Texture;
    }
}

/// <summary>
/// An item in the two battle item slots.
/// </summary>
public class DragableEquipment : DragableItem
{
    public ItemData data;

    public DragableEquipment(ItemData data)
    {
        this.data = data;
        icon = Resources.Load("Texture/Item/bg_" + data.ItemID) as Texture;
    }
}
