/// <summary>
/// An item the player owns and how many of it.
/// </summary>
public class CharacterItemData
{
    public int itemID;
    public int number;
}
