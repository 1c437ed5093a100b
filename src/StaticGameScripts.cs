using System.Collections.Generic;

/// <summary>
/// The scene texts of GameScripts.xml, loaded once.
/// </summary>
public static class StaticGameScripts
{
    private static Dictionary<string, TextScript> sceneScripts;

    /// <summary>
    /// The texts of that scene; an unknown scene gives an empty TextScript.
    /// </summary>
    public static TextScript GetSceneScript(string scene)
    {
        if (sceneScripts == null)
        {
            sceneScripts = new Dictionary<string, TextScript>();
            foreach (TextScript script in StaticGameData.Load<List<TextScript>>("GameScripts", "GameScripts"))
            {
                sceneScripts[script.scene] = script;
            }
        }
        TextScript found;
        return sceneScripts.TryGetValue(scene, out found) ? found : new TextScript();
    }
}
