/// <summary>
/// The kind of battle the player starts. SingleMission must stay 0: callers compare the mode with 0.
/// </summary>
public enum GameMode
{
    SingleMission = 0,
    EndlessChallenge,
    LANGame,
    InterGame
}
