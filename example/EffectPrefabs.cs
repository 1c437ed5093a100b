/*
 * Builds and registers four prefabs: the HP number panel with six sprites, the text effect panel
 * with one label, the Xffect hit spark under HitEffect, and the loading panel whose
 * LoadingAnimation holds its two sprite objects.
 */
using UnityEngine;
using Xft;

/// <summary>
/// The popups' and effects' prefabs and the loading animation panel.
/// </summary>
public static partial class Prefabs
{
    /// <summary>Path of the one effect prefab (an Xffect hit spark).</summary>
    public const string HitEffect = "Effect/HitSpark";

    static void RegisterEffects()
    {
        GameObject number = new GameObject("UI_HPNumber");
        number.AddComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            // The six sprites T0 to T5 sit 32 units apart on x, so T3 is at x 96 and T5 at x 160.
            Scenes.AddChild(number, "T" + i).AddComponent<UISprite>().transform.localPosition = new Vector3(i * 32, 0, 0);
        }
        Resources.Add("UI_HPNumber", number);

        GameObject text = new GameObject("UI_TextEffect");
        text.AddComponent<UIPanel>();
        Scenes.AddChild(text, "Message").AddComponent<UILabel>();
        Resources.Add("UI_TextEffect", text);

        GameObject effect = new GameObject("HitSpark");
        effect.AddComponent<XffectComponent>();
        // Registered under the HitEffect constant, so any load through that constant gets this
        // object.
        Resources.Add(HitEffect, effect);

        GameObject loading = new GameObject("Loading");
        loading.AddComponent<UIPanel>();
        // LoadingAnimation holds the two sprite objects in bigTu and samllTu; each sprite names
        // its own sprite.
        LoadingAnimation animation = loading.AddComponent<LoadingAnimation>();
        animation.bigTu = Scenes.AddChild(loading, "BigTu");
        animation.bigTu.AddComponent<UISprite>().spriteName = "loading_big";
        animation.samllTu = Scenes.AddChild(loading, "SmallTu");
        animation.samllTu.AddComponent<UISprite>().spriteName = "loading_small";
        Scenes.AddChild(loading, "LabLoading").AddComponent<UILabel>();
        Resources.Add("FunctionPanel/Loading", loading);
    }
}
