using System.Collections.Generic;
using System.Reflection;
using GameSpace;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// BattleScene: GlobalData (kept from the menus, else a new one on map 201 with its kill task done and the level's try-out
    /// gun), "BattleSceneManager" with the HP panel, 3D UI anchor and camera it registers, the main hero "Player", the
    /// disabled overlay "Overlay" with blank art, the battle's purchase panel and "Battle", which plays the battle's own events.
    /// </summary>
    static void BattleScene()
    {
        if (GameObject.Find("GlobalData") == null)
        {
            AddGlobalData();
            GameData.tuijianGunId = StaticGameData.GetMapData(201).TuiJianID;
            TaskModule.Instance.GetDataByScene(201, out MapTaskData map, out List<TaskData> tasks, out List<MissionData> missions);
            int[] done = { 50, 0, 1 };
            for (int i = 0; i < tasks.Count; i++)
            {
                tasks[i].Arg = done[i];
                tasks[i].State = done[i] >= missions[i].ObjValue2 ? TaskState.Finished : TaskState.Unfinished;
            }
        }
        GameObject manager = new GameObject("BattleSceneManager");
        BattleSceneManager sceneManager = manager.AddComponent<BattleSceneManager>();
        GameObject hp = new GameObject("HpPanel"), anchor = new GameObject("UI3DAnchor"), camera = new GameObject("Main Camera");
        hp.transform.parent = anchor.transform.parent = camera.transform.parent = manager.transform;
        sceneManager.hpPanel = hp.AddComponent<UIPanel>();
        sceneManager.ui3DAnchor = anchor;
        camera.tag = "MainCamera";
        sceneManager.battleCamera = camera.AddComponent<Camera>();

        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<PlayerController>().isMain = true;
        player.AddComponent<PlayerBattleStatistics>();

        GameObject overlay = new GameObject("Overlay");
        OverlayPanelGUI gui = overlay.AddComponent<OverlayPanelGUI>();
        gui.enabled = false;
        overlay.AddComponent<BattleGUIEventHandler>();
        gui.characterController = player.GetComponent<PlayerController>();
        gui.characterSkillGUI = player.AddComponent<SpecialSkillGUI>();
        gui.panelSkin = new GUISkin();
        gui.mainMenuSkin = new GUISkin();
        gui.musicSlider = new HorizontalSlider { track = new Texture2D(1, 1) { name = "track" }, thumb = new Texture2D(1, 1) { name = "thumb" } };
        gui.soundSlider = new HorizontalSlider { track = gui.musicSlider.track, thumb = gui.musicSlider.thumb };
        foreach (FieldInfo f in typeof(OverlayPanelGUI).GetFields())
        {
            if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
            {
                f.SetValue(gui, new Texture2D(1, 1) { name = f.Name });
            }
        }
        AddMoneyPurchasePanel();
        new GameObject("Battle").AddComponent<BattleEvents>();
    }
}

/// <summary>
/// The battle's own events, which the slice leaves out: the main hero's death, the battle's end, the menu's endless start.
/// </summary>
public class BattleEvents : MonoBehaviour
{
    BattleSceneManager SceneManager { get { return GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>(); } }

    /// <summary>The main hero falls; the battle pauses on the death panel.</summary>
    void Die()
    {
        GameObject.Find("Player").GetComponent<PlayerController>().isDead = true;
        SceneManager.PauseGame(true);
        GameData.overlayPanelGUI.ShowPanel(PanelType.Dead);
    }

    /// <summary>The battle ends with that many stars (0: failed) after 150 s and 60 kills worth 1200 points and 300 gold.</summary>
    void Finish(int stars)
    {
        SceneTalkManager.instance.isBattleFinished = true;
        TaskModule.Instance.ScenePoints = 1200;
        TaskModule.Instance.SceneGolds = 300;
        SceneManager.PauseGame(true);
        GameData.overlayPanelGUI.OnNofityBalance(150, 0, 60, stars, StaticGameData.GetMapData(GlobalPlayerInfo.Instance.currentMapID), stars > 0);
    }

    /// <summary>
    /// What the menu's endless start (GoEndLess, then StartClick) does for the battle: the endless map, the day's endless
    /// count reset on a new day, then this scene again.
    /// </summary>
    void Endless()
    {
        GlobalPlayerInfo.Instance.currentGameMode = GameMode.EndlessChallenge;
        GlobalPlayerInfo.Instance.currentMapID = CsConst.EndlessModeMapiD;
        if (CommonFunction.CheckFirstTimeToday())
        {
            PlayerStoreData.Instance.EndlessTimesToday = 0;
        }
        SceneTools.LoadLevel(CsConst.EndlessModeLevel);
    }
}
