/// <summary>
/// The new skill level select points to: the shop tab and item to open.
/// </summary>
public class NewSkillTip
{
    public ShopCategory SkillType;
    public int SkillId;
}
