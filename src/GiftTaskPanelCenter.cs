using GameSpace;
using UnityEngine;

/// <summary>
/// The gift task panel; registered so that closing it lets level select continue.
/// </summary>
public class GiftTaskPanelCenter : MonoBehaviour
{
    void Start()
    {
        GameData.giftTaskPanelCenter = this;
    }
}
