using GameSpace;
using UnityEngine;

/// <summary>
/// Turns the shown hero about the world's up axis as one finger drags sideways.
/// </summary>
public class RotateHero : MonoBehaviour
{
    private bool listening = true;

    public void addEvent()
    {
        listening = true;
    }

    public void removeEvent()
    {
        listening = false;
    }

    void Update()
    {
        if (!listening || Input.touchCount != 1 || Input.touches[0].phase != TouchPhase.Moved)
        {
            return;
        }
        GameObject hero = CommonFunction.getMainPlayer(true);
        if (hero != null)
        {
            hero.transform.RotateAround(hero.transform.position, Vector3.up, -Input.touches[0].deltaPosition.x);
        }
    }
}
