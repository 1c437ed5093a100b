using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Game-wide state shared between scenes and panels.
    /// </summary>
    public static class GameData
    {
        /// <summary>The last step the event system reached, for tracing.</summary>
        public static string tickStep;

        // Screens and panels register themselves here.
        public static EventHandleFunction eventHandleFunction;
        public static SelectLevelEventHandle seHandle;
        public static MoneyPurchasePanel moneyPurchasePanel;
        public static OverlayPanelGUI overlayPanelGUI;
        public static ShopGUI shopGUI;
        public static EnableSelectHero enableSelectHero;
        public static LoginGiftManager loginGiftManager;
        public static AchievePanelCenter achievePanelCenter;
        public static DailyTaskPanelCenter dailyTaskPanelCenter;
        public static GiftTaskPanelCenter giftTaskPanelCenter;
        public static YiJiaoRecharge yiJiaoRecharge;

        // Battle scene objects.
        public static Camera camera;
        public static GameObject ui3DAnchorGO;
        public static UIPanel HpPanel;
        public static bool is25D = false;
        public static GameObject zombieBattleCamera;
        public static GameObject cameraShakeRoot;

        // Purchases.
        public static BuyType buyTypeGlobal = BuyType.Null;
        public static bool payFlag;
        /// <summary>The charge code of the payment in progress.</summary>
        public static string currentCode;
        public static string currentOperators = "";
        public static string PTDesc = "";
        public static int simiYYS = 0;
        /// <summary>A weapon's payType other than 0 (gold) means diamonds.</summary>
        public static int diamondType = 1;

        // Flow between screens.
        public static ShopCategory categoryGlobal = ShopCategory.Null;
        public static int tuijianGunId;
        /// <summary>The battle's try-out gun is the one level select recommended.</summary>
        public static int tryOutGunID
        {
            get { return tuijianGunId; }
        }
        public static int currentUnlockHeroId = -1;
        public static bool isFightClick;
        public static bool recvGiftWin;
        public static int CurrentSenceMapID;
        public static bool enterGuanQia;
        public static bool isDailyGift;
        public static bool isEndLessBack;
        public static bool recommendGunPop;
    }
}
