using UnityEngine;

/// <summary>
/// The no-network notice panel.
/// </summary>
public class TishiPanelCenter : MonoBehaviour
{
    public void ClickSure()
    {
        Destroy(gameObject);
    }
}
