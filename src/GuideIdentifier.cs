/// <summary>
/// Guide steps the player has seen.
/// </summary>
public enum GuideIdentifier
{
    UseResurrection
}
