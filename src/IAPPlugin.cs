/// <summary>
/// The billing channel. Its name is the channel key of Charge.xml, so the spellings must not change.
/// </summary>
public enum IAPPlugin
{
    None = 0,
    StoreKit,
    IAppPay,
    AndriodAppPay,
    NbPay,
    UnicomPay,
    Unicom3Pay,
    EgamePay,
    Egame3Pay,
    MobileMMPay,
    MobileJDPay,
    xiaomiPay,
    ThreehundredAndSixty
}
