using UnityEngine;

/// <summary>
/// A full-screen waiting mask over every GUI, with an optional text; it takes every click while enabled.
/// </summary>
public class UISceneLoadingMask : MonoBehaviour
{
    private string text;

    public void Show(string text)
    {
        this.text = text;
        enabled = true;
    }

    void OnGUI()
    {
        GUI.depth = -100;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), text ?? string.Empty);
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
    }
}
