// Stand-in for NGUI's UIImageButton: a button that swaps its sprite by state (no state is read here).
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
