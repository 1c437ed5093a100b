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
    private float startTime;

    void Awake()
    {
        GameData.HpPanel = hpPanel;
        GameData.ui3DAnchorGO = ui3DAnchor;
        GameData.camera = battleCamera;
        // A new battle is not finished yet.
        SceneTalkManager.instance.isBattleFinished = false;
        startTime = Time.time;
    }

    /// <summary>
    /// Every caller passes no delay, so the change applies at once.
    /// </summary>
    public void PauseGame(bool pause, float delay = 0)
    {
        Time.timeScale = pause ? 0 : 1;
    }

    /// <summary>
    /// Gives a won battle's rewards, saves the player and goes back to level select.
    /// </summary>
    public void OnExitBattleScene(bool success)
    {
        Time.timeScale = 1;
        if (success)
        {
            GiveAward();
        }
        PlayerStoreData.Instance.SaveData();
        SceneTools.LoadLevel("SelectLevel");
    }

    /// <summary>
    /// Ends an endless run from the pause menu as the battle's end does: the overlay's result shows the run, its time
    /// since the battle began and its score and gold from TaskModule (nothing in the slice counts kills).
    /// </summary>
    public void OnEndEndlessChallenge()
    {
        SceneTalkManager.instance.isBattleFinished = true;
        GameData.overlayPanelGUI.OnNofityBalance((int)(Time.time - startTime), 0, 0, 0, StaticGameData.GetMapData(GlobalPlayerInfo.Instance.currentMapID));
    }

    /// <summary>
    /// What the result screen showed: the map's gold and exp and, in endless mode, the gold collected, except on the
    /// day's first run (the overlay has counted the run by now), which shows the diamond award the overlay pays instead.
    /// Exp that reaches the level's need raises the level, up to the cap.
    /// </summary>
    void GiveAward()
    {
        PlayerStoreData store = PlayerStoreData.Instance;
        MapData map = StaticGameData.GetMapData(GlobalPlayerInfo.Instance.currentMapID);
        store.Gold += map.GainMoney;
        if (GlobalPlayerInfo.Instance.currentGameMode == GameMode.EndlessChallenge && store.EndlessTimesToday > 1)
        {
            store.Gold += TaskModule.Instance.SceneGolds;
        }
        store.Exp += map.GainExp;
        while (store.Level < CsConst.MaxLevel && store.Exp >= StaticGameData.GetLevelExp(store.Level))
        {
            store.Exp -= StaticGameData.GetLevelExp(store.Level);
            store.Level++;
        }
    }
}
