/// <summary>
/// State of one sign-in day button: Normal (the default), Cilcked (the day shown) or HasReward (claimed).
/// </summary>
public enum DayBtnState
{
    Normal,
    Cilcked,
    HasReward
}
