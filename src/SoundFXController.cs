using UnityEngine;

/// <summary>
/// Plays a screen's button sounds on its own object at the player's sound volume.
/// </summary>
public class SoundFXController : MonoBehaviour
{
    /// <summary>
    /// Plays the clip once after delay seconds; a missing clip plays nothing.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float delay)
    {
        if (clip == null)
            return;
        AudioSource source = GetComponent<AudioSource>();
        if (source == null)
            source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = GlobalPlayerInfo.Instance.SoundVol;
        source.PlayDelayed(delay);
    }
}
