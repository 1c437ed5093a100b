using System.Collections.Generic;
using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Keeps hidden copies of prefabs loaded from Resources and hands them out again.
    /// </summary>
    public class GamePool
    {
        public static GamePool instance = new GamePool();

        private Dictionary<string, List<GameObject>> _free = new Dictionary<string, List<GameObject>>();
        private Dictionary<GameObject, string> _prefabNames = new Dictionary<GameObject, string>();

        /// <summary>
        /// A pooled copy of the prefab (copies that died with their parents are skipped), else a new one; null when
        /// the prefab is missing.
        /// </summary>
        public GameObject createGameObject(string prefabName)
        {
            List<GameObject> free;
            if (_free.TryGetValue(prefabName, out free))
            {
                free.RemoveAll(g => g == null);
                if (free.Count > 0)
                {
                    GameObject pooled = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                    return pooled;
                }
            }
            Object prefab = Resources.Load(prefabName);
            if (prefab == null)
            {
                return null;
            }
            GameObject go = (GameObject)Object.Instantiate(prefab);
            _prefabNames[go] = prefabName;
            return go;
        }

        /// <summary>
        /// Hides the copy and keeps it for its prefab; a copy already pooled is kept once.
        /// </summary>
        public void gcGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            go.SetActive(false);
            string prefabName = _prefabNames[go];
            if (!_free.ContainsKey(prefabName))
            {
                _free[prefabName] = new List<GameObject>();
            }
            if (!_free[prefabName].Contains(go))
            {
                _free[prefabName].Add(go);
            }
        }
    }
}
