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

        /// <summary>
        /// The value as a number; null or text that is not one gives 0.
        /// </summary>
        public static int chgInt(object o)
        {
            int value;
            return o is int ? (int)o : o != null && int.TryParse(o.ToString(), out value) ? value : 0;
        }
    }
}
