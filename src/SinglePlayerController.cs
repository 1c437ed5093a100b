using UnityEngine;

/// <summary>
/// The shop model's player control: it previews a gun being tried out.
/// </summary>
public class SinglePlayerController : MonoBehaviour
{
    /// <summary>The gun being previewed.</summary>
    public int tryOutGunID;

    public void playTryOutGun(int weaponID)
    {
        tryOutGunID = weaponID;
        Debug.Log("Try out gun " + weaponID + " on " + name);
    }
}
