using UnityEngine;

/// <summary>
/// Builds the hero models: one prefab a hero and weapon type, named charName + "-" + weaponType.
/// </summary>
public static class CharacterModelManager
{
    /// <summary>Where the hero prefabs are registered.</summary>
    public const string CharacterPrefabPath = "Character/";

    /// <summary>
    /// A gun of the same type fits the same model, so the model stays as it is.
    /// </summary>
    public static GameObject ChangeSameTypeGun(GameObject player, WeaponData weapon)
    {
        return player;
    }

    /// <summary>
    /// A new clone of the hero prefab of that name.
    /// </summary>
    public static GameObject CreateNewCharacter(string prefabName, WeaponData weapon)
    {
        return (GameObject)Object.Instantiate(Resources.Load(CharacterPrefabPath + prefabName));
    }
}
