/*
 * Holds a sign button reference and logs when btnSignClick is called.
 */
using UnityEngine;

public class DailySignItemCenter : MonoBehaviour
{
    public UIImageButton _btnSign;

    public void btnSignClick(GameObject btn)
    {
        Debug.Log("~~~~~~~~~~~btnSignClick~~~~~~~~");
    }
}
