/// <summary>
/// The kind of battle the player starts.
/// </summary>
public enum GameMode
{
    SingleMission = 0,
    EndlessChallenge,
    LANGame,
    InterGame
}
