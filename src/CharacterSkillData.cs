/// <summary>
/// A skill a hero owns and its level.
/// </summary>
public class CharacterSkillData
{
    public int skillID;
    public int skillLevel;
}
