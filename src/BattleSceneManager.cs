using GameSpace;
using UnityEngine;

/// <summary>
/// The battle scene's manager: pauses the battle, leaves it, and registers the scene's HP panel, 3D UI
/// anchor and camera in GameData.
/// </summary>
public class BattleSceneManager : MonoBehaviour
{
    public GamePlayMode mapType;
    public UIPanel hpPanel;
    public GameObject ui3DAnchor;
    public Camera battleCamera;

    void Awake()
    {
        GameData.HpPanel = hpPanel;
        GameData.ui3DAnchorGO = ui3DAnchor;
        GameData.camera = battleCamera;
        // A new battle is not finished yet.
        SceneTalkManager.instance.isBattleFinished = false;
    }

    /// <summary>
    /// Every caller passes no delay, so the change applies at once.
    /// </summary>
    public void PauseGame(bool pause, float delay = 0)
    {
        Time.timeScale = pause ? 0 : 1;
    }

    /// <summary>
    /// Saves the player and goes back to level select.
    /// </summary>
    public void OnExitBattleScene(bool success)
    {
        Time.timeScale = 1;
        PlayerStoreData.Instance.SaveData();
        SceneTools.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Ends an endless run from the pause menu; the overlay then shows the result.
    /// </summary>
    public void OnEndEndlessChallenge()
    {
        SceneTalkManager.instance.isBattleFinished = true;
    }
}
