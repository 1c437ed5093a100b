namespace GameSpace
{
    /// <summary>
    /// Fixed game values.
    /// </summary>
    public static class GameConstants
    {
        /// <summary>
        /// The reference screen the UI is laid out for.
        /// </summary>
        public const int normalScreenW = 1024;
        public const int normalScreenH = 768;
    }
}
