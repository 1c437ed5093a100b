// Stand-in for NGUI's UIButtonMessage: a tapped button sends a message to its target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    /// <summary>Sends functionName with the button's object to the target, or to the button itself without one; a tap on a
    /// disabled collider reaches nothing, as NGUI's camera hits only enabled colliders.</summary>
    void OnClick()
    {
        if (collider != null && !collider.enabled)
        {
            return;
        }
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
