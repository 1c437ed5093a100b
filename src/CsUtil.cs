/// <summary>
/// Time texts.
/// </summary>
public static class CsUtil
{
    /// <summary>
    /// "mm:ss"; minutes do not wrap at 60.
    /// </summary>
    public static string GetStrBySeconds(int seconds)
    {
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>
    /// "hh:mm:ss".
    /// </summary>
    public static string GetFullStrBySeconds(int seconds)
    {
        return (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
