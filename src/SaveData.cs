using GameSpace;
using UnityEngine;

/// <summary>
/// What the map-unlock window "UnLockMap" acts on: "UnLockMapID" and the "LevelClick" that asked.
/// </summary>
public class SaveData : MonoBehaviour
{
    public HashMap data = new HashMap();
}
