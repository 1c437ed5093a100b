namespace GameSpace
{
    /// <summary>
    /// Battle state shared with the overlay.
    /// </summary>
    public class SceneTalkManager
    {
        public static SceneTalkManager instance = new SceneTalkManager();

        /// <summary>
        /// True once the battle has ended; a pause request can then no longer replace the result.
        /// </summary>
        public bool isBattleFinished = false;
    }
}
