using UnityEngine;

/// <summary>
/// The start-battle window "LevelTaskPanel" of one map: its title and recommended try-out gun.
/// </summary>
public class LevelTaskPanelData
{
    public int TuiJianID;
    public string LevelTaskTitle;

    /// <summary>
    /// Moves the window to its hidden spot before the battle starts.
    /// </summary>
    public void setWindowPosition()
    {
        GameObject.Find("LevelTaskPanel").transform.localPosition = new Vector3(0f, 1200f, -200f);
    }

    public void CloseWindow()
    {
        setWindowPosition();
    }
}
