/// <summary>
/// The battle overlay's panels.
/// </summary>
public enum PanelType
{
    Balance, Dead, Pause, Setting, Shop, BuyItem
}
