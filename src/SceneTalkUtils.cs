using UnityEngine;

/// <summary>
/// Builds the roles of a scene.
/// </summary>
public static class SceneTalkUtils
{
    /// <summary>
    /// Builds the selected hero holding its current gun as the main player, tagged "Player" and kept across
    /// scenes, at (x, 0, z). isBattle is not read: only the menu model is built here.
    /// </summary>
    public static void createMainRole(bool isBattle, int x, int z)
    {
        CharacterData hero = PlayerStoreData.Instance.SelectedChar;
        WeaponData weapon = StaticGameData.GetWeaponData(hero.outfit.currentGunID);
        GameObject role = CharacterModelManager.CreateNewCharacter(hero.charName + "-" + weapon.weaponType, weapon);
        role.tag = "Player";
        role.transform.position = new Vector3(x, 0, z);
        Object.DontDestroyOnLoad(role);
    }
}
