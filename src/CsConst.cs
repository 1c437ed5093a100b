/// <summary>
/// Fixed game numbers: the level cap, the five money packs and the analytics amounts.
/// </summary>
public static class CsConst
{
    /// <summary>The level cap; Level.xml covers 1 to MaxLevel.</summary>
    public const int MaxLevel = 10;

    public static readonly int[] CommodityDiamondNum = { 20, 48, 100, 210, 450 };
    public static readonly int[] CommodityGoldNum = { 2000, 5000, 11000, 24000, 52000 };
    /// <summary>Pack prices in yuan.</summary>
    public static readonly float[] CommodityMoneyCh = { 2, 4, 8, 15, 30 };
    /// <summary>Pack prices in dollars.</summary>
    public static readonly float[] CommodityMoneyEn = { 0.99f, 1.99f, 3.99f, 6.99f, 13.99f };
    /// <summary>The gold packs' prices in diamonds (ShowBuyTokenPanel.GetGoldNumById); MoneyPurchasePanel.payHuobi also reports a paid pack's entry to analytics.</summary>
    public static readonly double[] PayDiamondForGold = { 2, 4, 8, 15, 30 };

    public const double bornAgainMoney = 2;
    public const double slayerGiftMoney = 10;
    public const double levelUpQuicklyMoney = 2;
    public const double newGuideMoney = 0.1;

    /// <summary>The least a revive costs, in diamonds.</summary>
    public const int BASE_RESURRECTION_COST = 5;

    public const string EndlessModeLevel = "BattleScene";
    /// <summary>The endless map; it has no tasks.</summary>
    public const int EndlessModeMapiD = 999;
}
