/*
 * Thin static wrappers that load a scene by name, either at once or asynchronously.
 */
using UnityEngine;

/// <summary>
/// Level loading.
/// </summary>
public static class SceneTools
{
    public static void LoadLevel(string name)
    {
        Application.LoadLevel(name);
    }

    public static void LoadLevelAsync(string name)
    {
        Application.LoadLevelAsync(name);
    }
}
