// Stand-in for NGUI's UISprite: the atlas sprite it shows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;

    /// <summary>Sizes the sprite to its pixels; with no atlas here every sprite is 32 pixels square.</summary>
    public void MakePixelPerfect()
    {
        transform.localScale = new Vector3(32, 32, 1);
    }
}
