using System.Collections;
using System.Collections.Generic;

namespace GameSpace
{
    /// <summary>
    /// String-keyed map of the event system. get gives null for a missing key.
    /// </summary>
    public class HashMap
    {
        private Dictionary<string, object> _map = new Dictionary<string, object>();

        public object get(string key)
        {
            object value;
            return _map.TryGetValue(key, out value) ? value : null;
        }

        public void put(string key, object value)
        {
            _map[key] = value;
        }

        /// <summary>
        /// A copy of the keys, so the caller may clear the map while walking it.
        /// </summary>
        public ArrayList getKeyList()
        {
            return new ArrayList(_map.Keys);
        }

        public void clear()
        {
            _map.Clear();
        }
    }
}
