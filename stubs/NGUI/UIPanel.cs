// Stand-in for NGUI's UIPanel: the alpha its widgets are drawn with.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}
