// Stand-in for NGUI's UIInput: a text field; typed characters arrive as the OnInput message NGUI's camera sends.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string text = string.Empty;

    /// <summary>Appends the typed characters.</summary>
    void OnInput(string input)
    {
        text += input;
    }
}
