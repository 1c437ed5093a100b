// Stand-in for the internet (NTP) time client: the machine's clock answers as the time server would.
using System;

namespace NetTime
{
    public static class NTPTimeClient
    {
        /// <summary>The server's answer when set (a test's server clock); null means the machine's clock.</summary>
        public static DateTime? serverTime;

        /// <summary>The current time, local as the callers read it.</summary>
        public static DateTime GetInternetTime() { return serverTime ?? DateTime.Now; }
    }
}
