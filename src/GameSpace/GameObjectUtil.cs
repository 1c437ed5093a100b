using UnityEngine;

namespace GameSpace
{
    /// <summary>
    /// Showing, hiding and finding objects in a hierarchy.
    /// </summary>
    public static class GameObjectUtil
    {
        public static void show(GameObject go)
        {
            if (go != null)
            {
                go.SetActive(true);
            }
        }

        public static void hide(GameObject go)
        {
            if (go != null)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// The first descendant with that name, depth-first, inactive ones too; null if none.
        /// </summary>
        public static GameObject findChild(GameObject parent, string name)
        {
            foreach (Transform child in parent.transform)
            {
                if (child.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = findChild(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static GameObject getChildByName(GameObject parent, string name)
        {
            return findChild(parent, name);
        }
    }
}
