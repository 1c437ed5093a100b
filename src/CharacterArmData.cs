/// <summary>
/// A gun the player owns and its upgrade grade, 0 to 6.
/// </summary>
public class CharacterArmData
{
    public int id;
    public int grade;
}
