using UnityEngine;

/// <summary>
/// A hero model's animation clips.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
    public AnimationClip idle;
}
