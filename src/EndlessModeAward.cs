/// <summary>
/// The diamonds paid for the day's first endless run. Nothing in the game raises it yet, so it stays 0.
/// </summary>
public static class EndlessModeAward
{
    public static int AwardDiamond;

    /// <summary>
    /// Clears the award once it has been paid.
    /// </summary>
    public static void OnReset()
    {
        AwardDiamond = 0;
    }
}
