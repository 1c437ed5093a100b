// Stand-in for NGUI's UIDraggablePanel: a panel whose content scrolls.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    /// <summary>Moves the content sideways by delta.</summary>
    public void Scroll(float delta)
    {
        transform.localPosition += new Vector3(delta, 0f, 0f);
    }
}
