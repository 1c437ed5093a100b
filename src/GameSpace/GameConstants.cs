namespace GameSpace
{
    /// <summary>
    /// Fixed numbers of the game.
    /// </summary>
    public static class GameConstants
    {
        /// <summary>The design layout every screen rect is written in.</summary>
        public const int normalScreenW = 1024;
        public const int normalScreenH = 768;

        /// <summary>Charge codes of the slayer hero pack and the quick level-up.</summary>
        public const string SlayerGiftID = "5001";
        public const string levelUpQuickID = "4001";

        /// <summary>The fixed amounts a short player is offered.</summary>
        public const int buyGoldFixed = 5000;
        public const int buyDiamondFixed = 320;
    }
}
