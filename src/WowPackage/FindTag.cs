using System.Collections.Generic;
using UnityEngine;

namespace WowPackage
{
    /// <summary>
    /// Finds tagged scene objects, inactive ones too when asked (Unity's own tag search skips them).
    /// </summary>
    public class FindTag
    {
        public static FindTag instance = new FindTag();

        public GameObject[] finds(string tag, bool includeInactive)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
            {
                if (go.tag == tag && (includeInactive || go.activeInHierarchy))
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
