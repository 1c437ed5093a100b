/// <summary>
/// A map's mode: Survival and Defend show the kill award panel at the end.
/// </summary>
public enum GamePlayMode
{
    Normal, Survival, Defend
}
