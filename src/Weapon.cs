using UnityEngine;

/// <summary>
/// The gun mounts of a hero model; the first holds the gun's sounds.
/// </summary>
public class Weapon : MonoBehaviour
{
    public Transform[] gunTransforms;
}
