/// <summary>
/// An innate a hero has learned and its level (1 or more).
/// </summary>
public class CharacterInnateData
{
    public int innateID;
    public int innateLv;
}
