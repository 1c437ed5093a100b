using UnityEngine;

/// <summary>
/// The battle overlay's close, give-up and revive actions.
/// </summary>
public class BattleGUIEventHandler : MonoBehaviour
{
    private BattleSceneManager SceneManager
    {
        get { return GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>(); }
    }

    public void OnCloseShop()
    {
        GetComponent<OverlayPanelGUI>().enabled = false;
        SceneManager.PauseGame(false, 0);
    }

    /// <summary>
    /// The overlay has already hidden itself; the battle is left.
    /// </summary>
    public void OnGiveupAfterDeath()
    {
        SceneManager.OnExitBattleScene(false);
    }

    /// <summary>
    /// The battle goes on; the overlay revives the main hero next.
    /// </summary>
    public void OnManualResurrectionAfterDeath()
    {
        SceneManager.PauseGame(false, 0);
    }
}
