// Stand-in for NGUI's UILabel: the text it shows, its colour and line layout.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
    public int lineWidth;
    public bool multiLine = true;
}
