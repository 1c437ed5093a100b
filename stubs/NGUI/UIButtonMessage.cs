// Stand-in for NGUI's UIButtonMessage: a tapped button sends a message to its target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    /// <summary>Sends functionName with the button's object to the target, or to the button itself without one.</summary>
    void OnClick()
    {
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
