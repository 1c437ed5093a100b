using UnityEngine;

/// <summary>
/// A hero model's battle status; the shop only keeps a reference to it.
/// </summary>
public class CharacterStatus : MonoBehaviour
{
}
