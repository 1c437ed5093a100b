namespace GameSpace
{
    /// <summary>
    /// What a currency purchase was started for, so CommonFunction.afterBuyMoney can resume it.
    /// </summary>
    public enum BuyType
    {
        Null, LolitaGift, WenNiGift, Weapon, XuanGuanTuiJianGun, BuyTryOutGun, Born, UpLevelQuick, ShopGuiBuyMoney, BUY_DAIL
    }
}
