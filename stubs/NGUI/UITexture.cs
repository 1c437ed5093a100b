// Stand-in for NGUI's UITexture: a widget drawing one texture.
using UnityEngine;

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}
