using UnityEngine;

/// <summary>
/// A hero in battle: whether it is the player's own and whether it is dead.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public bool isMain;
    public bool isDead;

    /// <summary>
    /// Revives the hero.
    /// </summary>
    public void OnTryResurrection()
    {
        isDead = false;
    }
}
