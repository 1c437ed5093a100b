namespace GameSpace
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// The text without surrounding white space; null gives "".
        /// </summary>
        public static string chgSpace(string s)
        {
            return s == null ? string.Empty : s.Trim();
        }
    }
}
