namespace GameSpace
{
    /// <summary>
    /// Game-wide state shared between scenes and panels.
    /// </summary>
    public static class GameData
    {
        /// <summary>The last step the event system reached, for tracing.</summary>
        public static string tickStep;
    }
}
