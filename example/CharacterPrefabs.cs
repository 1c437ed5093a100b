/*
 * Builds one hero model for each pairing of the four hero names with each distinct weapon type,
 * and registers each under CharacterModelManager.CharacterPrefabPath plus its name. Each model
 * holds a child "Gun" with two audio sources and the weapon, animation and status components.
 */
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The hero models "&lt;charName&gt;-&lt;weaponType&gt;" for every hero and every weapon type of Weapon.xml.</summary>
    static void CharacterModels()
    {
        foreach (string hero in new[] { "Cohen", "Roy", "Bernard", "Ruby" })
            foreach (int type in StaticGameData.WeaponDataList.Select(w => w.weaponType).Distinct())
            {
                var model = new GameObject(hero + "-" + type) { tag = "Player" };
                var gun = new GameObject("Gun");
                gun.transform.parent = model.transform;
                gun.AddComponent<AudioSource>();
                // The second audio source on the gun holds the "changeGun" clip; the first is left
                // without a clip.
                gun.AddComponent<AudioSource>().clip = new AudioClip { name = "changeGun" };
                model.AddComponent<Weapon>().gunTransforms = new[] { gun.transform };
                model.AddComponent<PlayerAnimation>().idle = new AnimationClip { name = "idle" };
                model.AddComponent<Animation>();
                model.AddComponent<CharacterStatus>();
                Resources.Add(CharacterModelManager.CharacterPrefabPath + model.name, model);
            }
    }
}
