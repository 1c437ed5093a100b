using UnityEngine;

/// <summary>
/// When a hero speaks.
/// </summary>
public enum RoleTalkKind
{
    SelectRole
}

/// <summary>
/// Plays the selected hero's voice lines.
/// </summary>
public class RoleTalkManager
{
    public static readonly RoleTalkManager instance = new RoleTalkManager();

    private AudioSource source;

    /// <summary>
    /// Plays the clip "Sound/RoleTalk/&lt;kind&gt;&lt;hero id&gt;".
    /// </summary>
    public void play(RoleTalkKind kind)
    {
        if (source == null)
        {
            GameObject go = new GameObject("RoleTalk");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
        }
        source.clip = Resources.Load("Sound/RoleTalk/" + kind + PlayerStoreData.Instance.selectedCharID) as AudioClip;
        source.Play();
    }
}
