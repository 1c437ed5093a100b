using System;
using NetTime;

/// <summary>
/// Checks of the device clock against the time server.
/// </summary>
public static class TimeUtil
{
    /// <summary>
    /// True when the local clock is within ten minutes of the server's; false when the server cannot be asked.
    /// </summary>
    public static bool LocalTimeIsRight()
    {
        try
        {
            return Math.Abs((DateTime.Now - NTPTimeClient.GetInternetTime()).TotalMinutes) <= 10;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
