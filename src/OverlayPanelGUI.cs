/*
 * Draws a battle overlay with Unity's immediate-mode GUI that shows one panel at a time, chosen by
 * currentPanel: the pause task list, settings, death and resurrection, a try-out weapon purchase,
 * the in-battle item shop and the end-of-battle balance screens. Other code opens it through
 * ShowPanel or OnNofityBalance, which enable the component so that OnGUI runs. Most close paths
 * set enabled to false and resume play through the scene manager. The balance screen has two
 * stages, award rows and then task rows, whose positions coroutines animate in shared arrays that
 * the draw methods read every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameSpace;

/// <summary>
///   任务界面及设置界面
/// </summary>
public class OverlayPanelGUI : MonoBehaviour
{
    private PlayerController _characterController;
    public PlayerController characterController
    {
        get { return _characterController; }
        set { _characterController = value; }
    }

    /// <summary>
    /// Finds the object named "BattleSceneManager" on first use and caches its component in
    /// sceneManager. Unity's overloaded null test also makes it search again once the cached
    /// component has been destroyed.
    /// </summary>
    private BattleSceneManager SceneManager
    {
        get
        {
            if (!sceneManager)
            {
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            }
            return sceneManager;
        }
    }

    public SpecialSkillGUI characterSkillGUI;
    /// <summary>
    /// Backing cache for the SceneManager property. Code in this class reads it only through that
    /// property, so the lookup happens lazily.
    /// </summary>
    private BattleSceneManager sceneManager;
    private GlobalPlayerInfo playerInfo;
    public GUISkin panelSkin;

    /// <summary>
    /// Shown on the endless-mode balance screen as the best-score row. It is read as it was set
    /// through the public HighestScore property.
    /// </summary>
    private string _highestScore;

    private bool _isRecord;

    // <---------------设置panel------------->
    public Texture2D settingPanelBg;
    /// <summary>
    /// Both sliders are drawn in DrawSettingPanel with a 0 to 1 range, and their values are written
    /// straight back into playerInfo every frame.
    /// </summary>
    public HorizontalSlider musicSlider;
    public HorizontalSlider soundSlider;
    private GUIStyle settingStyle;

    // <-------------------商店-------------->
    [HideInInspector]
    public HorizontalTouchSlidePanel shopShowCase;

    public Texture2D texShopBg;
    public Texture2D texShopItemBg;
    public Texture2D texShopNextBtn;
    public Texture2D gunTextureBg;
    public Texture2D gunWenZiTextureUpBg;
    public Texture2D gunWenZiTextureDownBg;
    public Texture2D warnBackInfo;
    [HideInInspector]
    public GUIStyle labItemNumStyle;
    [HideInInspector]
    public GUIStyle buyItemBtnStyle;
    [HideInInspector]
    public GUIStyle equipItemBtnStyle;
    [HideInInspector]
    public GUIStyle unequipItemBtnStyle;
    [HideInInspector]
    public TextScript uiText;
    // <--------------任务&&暂停-------------->
    public Texture texTaskPanelBg;
    public Texture texTaskTitleBg;
    public Texture texTaskInfoBg;
    public Texture texTaskItemBg;
    private GUIStyle taskBtnStyle;
    private GUIStyle closeBtnStyle;
    private GUIStyle waveStyle;
    private GUIStyle buyBtnStyle;
    /// <summary>
    /// Vertical spacing between rows of the pause task list, in design units. Row i is drawn at 277
    /// + 90·i, so the third row (i = 2) starts at 457.
    /// </summary>
    private int taskInterval = 90;
    private string passCondition;
    private string todayTask;
    /// <summary>
    /// maptaskData, playertaskData and missionData are filled together by TaskModule in Awake.
    /// playertaskData[i] and missionData[i] are read as a pair everywhere, so missionData must hold
    /// at least as many entries as playertaskData.
    /// </summary>
    public MapTaskData maptaskData;
    public System.Collections.Generic.List<TaskData> playertaskData;
    public System.Collections.Generic.List<MissionData> missionData;
    public Texture texDiamond;

    public GUISkin mainMenuSkin;

    // <--------------------击杀panel--------------->
    private GUIStyle textStyle;
    private GUIStyle giveupStyle;
    private GUIStyle againStyle;
    private TextScript deathScripts;

    //<-------------------结算界面-------------------->
    public Texture texBalanceBg;

    public Texture2D texAwardCountingBg;
    public Texture2D texTaskCountingBg;
    public Texture2D texStarCountingBg;
    public Texture2D texTimeIcon;
    public Texture2D texRecordIcon;
    public Texture2D texKillIcon;
    public Texture2D texHurtIcon;
    public Texture2D texAwardExpIcon;
    public Texture2D texAwardGoldIcon;
    public Texture2D texAwardDiamondIcon;
    public Texture2D texPointIcon;
    public Texture2D texBestPointIcon;
    public Texture2D texTaskIcon;
    public Texture2D darkBlueBG;
    public Texture2D texSinaShareIcon;
    public Texture2D texTencentShareIcon;
    public Texture2D texFinishedMark;
    public Texture texStar1;
    public Texture texStar2;
    public Texture texStar3;
    public Texture texGold;
    public Texture texExp;
    public Texture duigouBg;
    public Texture bigLightBG;

    /// <summary>
    /// Seconds of play that OnNofityBalance passes in. It is shown through CsUtil.GetStrBySeconds
    /// and compared with mapData.MaxTime on the common award panel.
    /// </summary>
    private int finishTime;
    private int finishDisplayTime;
    /// <summary>
    /// Star count for the balance screen. Only the values 1, 2 and 3 pick a star texture, so any
    /// other value draws no star.
    /// </summary>
    private int displayStar;
    private int monsterKills;
    private MapData mapData;
    /// <summary>
    /// While sharing or playAwardItemUIAnim is true, the balance-screen buttons are drawn disabled.
    /// playAwardItemUIAnim is set when an animation starts and cleared by the coroutine that ends
    /// it.
    /// </summary>
    private bool sharing;
    private bool playAwardItemUIAnim;
    /// <summary>
    /// These two flags pick the balance-screen stage in DrawBalancePanel. The award stage wins if
    /// both are set, and nothing but the mask is drawn if neither is set.
    /// </summary>
    private bool showAwardCountPanel;
    private bool showTaskCountPanel;
    /// <summary>
    /// Set when the task-stage OK button is pressed, so the button stays disabled afterwards and
    /// OnExitBattleScene is called only once from that panel.
    /// </summary>
    private bool endMission;
    /// <summary>
    /// Rectangle of the star texture. It starts as an empty rect, so no star is visible until
    /// StarSmash assigns it.
    /// </summary>
    private Rect starRect;
    /// <summary>
    /// Y offsets of the five award rows inside allAwardCountingArea. Awake sets each to -104, one
    /// row height above the area, and SingleAwardItemSlideIn moves them down to their slots.
    /// </summary>
    private float[] awardCountingItemY;
    /// <summary>
    /// Three slots only, so the task counting panel relies on there being at most three player
    /// tasks.
    /// </summary>
    private float[] taskCountingItemY;
    /// <summary>
    /// Per-task rectangles for the finished stamp, sized to playertaskData.Count in Awake. An entry
    /// stays empty, and draws nothing, until SingleFinishMarkSmash animates it.
    /// </summary>
    private Rect[] finishMarkRect;
    /// <summary>
    /// Layout area for the award rows. DrawAwardCountingPanel draws each row in a nested GUILayout
    /// area positioned relative to this one.
    /// </summary>
    private Rect allAwardCountingArea = CsGUI.CRect(173f, 170f, 408f, 425f, UIRelative.AllRelative);
    public PanelType currentPanel;

    /// <summary>
    /// Gates the score upload in DrawEndlessAward so that it happens once per balance screen and
    /// not on every OnGUI call. The continue button sets it back to true.
    /// </summary>
    private bool isRequest = true;
    /// <summary>
    /// Defaults to true. OnNofityBalance overwrites it, and it decides the result title colour,
    /// whether reward rows show real values or "0", whether the star animation runs, and what is
    /// passed to OnExitBattleScene.
    /// </summary>
    private bool success = true;

    /// <summary>
    /// Setting through this property also logs the new panel. ShowPanel writes the field directly
    /// and does not log.
    /// </summary>
    public PanelType CurrentPanel
    {
        get { return currentPanel; }
        set
        {
            currentPanel = value;

            Debug.Log("currentPanel:" + currentPanel);
        }
    }

    public string HighestScore
    {
        get { return _highestScore; }
        set { _highestScore = value; }
    }

    public bool IsRecord
    {
        get { return _isRecord; }
        set { _isRecord = value; }
    }

    /// <summary>
    /// Cache of task icon textures keyed by mission image id, filled by GetTaskIcon. An icon that
    /// fails to load is not cached, so it is looked up again on each call.
    /// </summary>
    private Dictionary<int, Texture> taskIconMap = new Dictionary<int, Texture>();

    /// <summary>
    /// Entry point for opening a panel. Enabling the component is what makes Unity start calling
    /// OnGUI, because disabled behaviours receive no OnGUI calls.
    /// </summary>
    public void ShowPanel(PanelType type)
    {
        // A pause request after the battle has finished is ignored, so the pause panel cannot
        // replace the balance screen.
        if (GameSpace.SceneTalkManager.instance.isBattleFinished && type == PanelType.Pause)
        {
            Debug.Log("BattleFinished ShowPanel return");
            return;
        }
        enabled = true;
        currentPanel = type;

        // Opening Balance here only selects the award stage. It does not reset the row offsets or
        // start the slide-in coroutines the way OnNofityBalance does.
        if (type == PanelType.Balance)
        {
            showAwardCountPanel = true;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Registers this component as the shared GameData instance only if none is set yet, so an
        // instance already registered is kept.
        if (GameSpace.GameData.overlayPanelGUI == null)
        {
            GameSpace.GameData.overlayPanelGUI = this;
        }

        // Each style is copied with the GUIStyle copy constructor, so the size and padding changes
        // below alter these copies and not the styles stored in the skins.
        waveStyle = new GUIStyle(panelSkin.GetStyle("labZombieWave"));
        settingStyle = new GUIStyle(panelSkin.GetStyle("labSettingItem"));

        textStyle = new GUIStyle(panelSkin.GetStyle("label"));
        taskBtnStyle = new GUIStyle(mainMenuSkin.GetStyle("btnSelectGame"));
        buyBtnStyle = new GUIStyle(mainMenuSkin.GetStyle("btnLiJiBuy"));
        closeBtnStyle = new GUIStyle(panelSkin.GetStyle("btnClose"));
        buyItemBtnStyle = new GUIStyle(panelSkin.GetStyle("btnBuyItem"));
        equipItemBtnStyle = new GUIStyle(panelSkin.GetStyle("btnEquipItem"));
        unequipItemBtnStyle = new GUIStyle(panelSkin.GetStyle("btnUnequip"));

        //适配 start
        waveStyle.fontSize = (int)(waveStyle.fontSize * CsGUI.YRate);
        // Font sizes and top padding are multiplied by CsGUI.YRate or passed through CsGUI.CY.
        // Text then scales the same way as the CsGUI.CRect layout rectangles.
        settingStyle.fontSize = (int)(settingStyle.fontSize * CsGUI.YRate);
        taskBtnStyle.padding.top = (int)CsGUI.CY(taskBtnStyle.padding.top);
        taskBtnStyle.fontSize = (int)(taskBtnStyle.fontSize * CsGUI.YRate);
        buyBtnStyle.padding.top = (int)CsGUI.CY(buyBtnStyle.padding.top);
        buyBtnStyle.fontSize = (int)(buyBtnStyle.fontSize * CsGUI.YRate);
        buyItemBtnStyle.fontSize = (int)(buyItemBtnStyle.fontSize * CsGUI.YRate);
        equipItemBtnStyle.fontSize = (int)(equipItemBtnStyle.fontSize * CsGUI.YRate);
        unequipItemBtnStyle.fontSize = (int)(unequipItemBtnStyle.fontSize * CsGUI.YRate);
        //适配 end
        labItemNumStyle = new GUIStyle();
        // labItemNumStyle is built from scratch and not copied from the skin. Its size of 30 is
        // left unscaled.
        labItemNumStyle.font = panelSkin.font;
        labItemNumStyle.alignment = TextAnchor.UpperLeft;
        labItemNumStyle.fontSize = 30;
        labItemNumStyle.fontStyle = FontStyle.Bold;
        labItemNumStyle.normal.textColor = Color.white;

        // Localized text tables are fetched once here. passCondition and todayTask are cached as
        // strings, while deathScripts keeps the whole Balance table for the death and balance
        // panels.
        uiText = StaticGameScripts.GetSceneScript("BattleScene");
        // <-------------------
        TextScript taskScript = StaticGameScripts.GetSceneScript("Task");
        // Title text shown at the top of the pause panel.
        passCondition = taskScript.GetScript("PassCondition");
        todayTask = taskScript.GetScript("TodayTask");

        // <-------------------
        deathScripts = StaticGameScripts.GetSceneScript("Balance");

        // The orange style is used by the death panel's resurrect button and the blue one by its
        // give-up button, so the names of the two fields are the reverse of their buttons' roles.
        giveupStyle = new GUIStyle(mainMenuSkin.GetStyle("btnBuyItemOrange"));
        againStyle = new GUIStyle(mainMenuSkin.GetStyle("btnBuyItemBlue"));

        // 适配 start
        giveupStyle.fontSize = (int)CsGUI.CY(giveupStyle.fontSize);
        // Top padding is scaled along with the font so the label sits at the same relative height
        // inside the scaled button.
        giveupStyle.padding.top = (int)CsGUI.CY(giveupStyle.padding.top);
        againStyle.fontSize = (int)CsGUI.CY(againStyle.fontSize);
        againStyle.padding.top = (int)CsGUI.CY(againStyle.padding.top);

        // 适配 end
        againStyle.alignment = TextAnchor.MiddleCenter;
        giveupStyle.alignment = TextAnchor.MiddleCenter;

        // playerInfo comes from the persistent "GlobalData" object. Awake reads its currentMapID
        // and game mode, and the settings panel writes its volume values.
        if (GameObject.Find("GlobalData"))
        {
            playerInfo = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>();
        }

        //屏蔽任务土豪系列 
        if (playerInfo.currentMapID < 10000)
        {
            // The task lists are fetched only for map ids below 10000. For other maps the three
            // fields keep whatever values they already hold.
            TaskModule.Instance.GetDataByScene(playerInfo.currentMapID, out maptaskData, out playertaskData, out missionData);
        }
        // <--------------
        ///商店数据初始化
        List<ITouchSlidePanelView> touchSlidePanelViewList = new List<ITouchSlidePanelView>();
        // Wraps every item in StaticGameData.ItemList in a showcase view that gets this component
        // as commonData, and loads its texture now so the shop does not load textures while
        // drawing.
        List<ItemData> itemList = StaticGameData.ItemList;
        foreach (ItemData item in itemList)
        {
            BattleShopShowcaseView newItem = new BattleShopShowcaseView(item);
            newItem.commonData = this;
            newItem.LoadTexture();
            touchSlidePanelViewList.Add(newItem);
        }

        // The showcase rectangle matches the GUILayout area opened in DrawShopGUI. The 10 and 400
        // values are passed through to HorizontalTouchSlidePanel unchanged.
        shopShowCase = new HorizontalTouchSlidePanel(CsGUI.CRect(60, 400, 900, 240, UIRelative.AllRelative), touchSlidePanelViewList, 10, 400);

        playerInfo = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>();
        // Each award row starts at -104, so it begins out of view above the area before sliding to
        // 5 + 83·index.
        awardCountingItemY = new float[5];
        for (int i = 0; i < 5; i++)
        {
            awardCountingItemY[i] = -104;
        }
        // Reads playertaskData.Count, so playertaskData must be non-null by the time Awake runs.
        finishMarkRect = new Rect[playertaskData.Count];
        // Task rows start at -140, one row height above their area, and slide to 140·index.
        taskCountingItemY = new float[3];
        for (int i = 0; i < 3; i++)
        {
            taskCountingItemY[i] = -140;
        }
    }

    /// <summary>
    /// Hiding the overlay by setting enabled to false lands here, and other components on the same
    /// GameObject can react through OnOverlayPanelGUIClose. DontRequireReceiver keeps this from
    /// logging an error when no component handles it.
    /// </summary>
    void OnDisable()
    {
        // The message goes only to components on this same GameObject.
        SendMessage("OnOverlayPanelGUIClose", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Runs only while the component is enabled. It draws a full-screen mask, then the panel picked
    /// by currentPanel, then an invisible full-screen button that takes clicks no panel control
    /// used.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = panelSkin;
        // A negative depth puts this overlay in front of GUI drawn by scripts with higher depth
        // values.
        GUI.depth = -5;

        // The empty label styled "btnMask" covers the whole screen behind the panel.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "btnMask");//  适配

        // PanelType values with no case here draw only the mask and the click-absorbing button.
        switch (currentPanel)
        {
            case PanelType.Balance:
                DrawBalancePanel();
                break;
            case PanelType.Dead:
                DrawDeathPanel();
                break;
            case PanelType.Pause:
                DrawTaskPanel();
                break;
            case PanelType.Setting:
                DrawSettingPanel();
                break;
            case PanelType.Shop:
                DrawShopGUI();
                break;
            case PanelType.BuyItem:
                DrawBuyItemPanel();
                break;
        }

        // Drawn after the panel so that the panel's own buttons get their clicks first. Clicks
        // anywhere else land on this empty button and do nothing.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");//  适配
    }

    /// <summary>
    /// Pause panel: the map's pass condition, today's task rows with progress or a finished stamp
    /// and a gold reward, an auto-aim toggle, and exit and continue buttons.
    /// </summary>
    void DrawTaskPanel()
    {
        GUI.DrawTexture(CsGUI.CRect(340, 24, 378, 84, UIRelative.AllRelative), texTaskTitleBg);
        GUI.DrawTexture(CsGUI.CRect(76, 98, 903, 640, UIRelative.AllRelative), texTaskPanelBg);
        GUI.DrawTexture(CsGUI.CRect(300, 140, 450, 70, UIRelative.AllRelative), texTaskInfoBg);
        //通关条件

        textStyle.fontSize = (int)(CsGUI.CY(35));
        // textStyle is one shared style that every panel reconfigures before drawing. Each block
        // here sets size, alignment and colour first so that it does not inherit values from the
        // previous panel.
        textStyle.fontStyle = FontStyle.Bold;
        textStyle.alignment = TextAnchor.MiddleCenter;
        textStyle.normal.textColor = Color.yellow;
        GUI.Label(CsGUI.CRect(370, 33, 307, 60, UIRelative.AllRelative), passCondition, textStyle);

        textStyle.fontSize = (int)(CsGUI.CY(25));
        textStyle.alignment = TextAnchor.UpperLeft;
        textStyle.normal.textColor = new Color(0.41f, 0.87f, 1, 1);
        GUI.Label(CsGUI.CRect(335, 152, 500, 50, UIRelative.AllRelative), maptaskData.MissionDescribe, textStyle);

        // With no player tasks, the today-task heading and the rows are skipped and only the pass
        // condition is shown.
        if (playertaskData.Count != 0)
        {
            //今日任务列表
            textStyle.fontSize = (int)(CsGUI.CY(35));
            // Alignment is set before the loop, but inside the loop it alternates between
            // MiddleCenter for the progress text and MiddleLeft for the gold amount. Each row
            // therefore resets it before the text that depends on it.
            textStyle.alignment = TextAnchor.MiddleCenter;
            textStyle.normal.textColor = new Color(0.41f, 0.87f, 1, 1);
            GUI.Label(CsGUI.CRect(380, 205, 307, 60, UIRelative.AllRelative), todayTask, textStyle);

            textStyle.fontSize = (int)(CsGUI.CY(25));
            textStyle.alignment = TextAnchor.MiddleLeft;
            textStyle.normal.textColor = Color.white;
            for (int i = 0; i < playertaskData.Count; i++)
            {
                // Each row's elements share the offset i·taskInterval. Row 1 is drawn 90 units
                // below row 0.
                GUI.DrawTexture(CsGUI.CRect(153, 277 + i * taskInterval, 748, 91, UIRelative.AllRelative), texTaskItemBg);
                GUI.DrawTexture(CsGUI.CRect(647, 296 + i * taskInterval, 100, 51, UIRelative.AllRelative), darkBlueBG);
                GUI.DrawTexture(CsGUI.CRect(163, 280 + i * taskInterval, 82, 84, UIRelative.AllRelative), GetTaskIcon(missionData[i].Image));
                GUI.Label(CsGUI.CRect(267, 288 + i * taskInterval, 284, 64, UIRelative.AllRelative), missionData[i].Des, textStyle);

                // A finished task shows the stamp style in place of the "Arg/ObjValue2" progress
                // text, for example "3/10".
                if (playertaskData[i].State == TaskState.Finished)
                {
                    GUI.Label(CsGUI.CRect(612, 269 + i * taskInterval, 168, 89, UIRelative.AllRelative), string.Empty, mainMenuSkin.GetStyle("labTaskFinished"));
                }
                else
                {
                    textStyle.alignment = TextAnchor.MiddleCenter;
                    GUI.Label(CsGUI.CRect(634, 295 + i * taskInterval, 131, 51, UIRelative.AllRelative), playertaskData[i].Arg + "/" + missionData[i].ObjValue2, textStyle);
                }

                GUI.Label(CsGUI.CRect(769, 290 + i * taskInterval, 60, 65, UIRelative.AllRelative), string.Empty, mainMenuSkin.GetStyle("labGoldIcon"));
                textStyle.alignment = TextAnchor.MiddleLeft;
                GUI.Label(CsGUI.CRect(830, 290 + i * taskInterval, 136, 54, UIRelative.AllRelative), missionData[i].GainGold + string.Empty, textStyle);
            }
        }

        // The button text is fetched from the Task table on every frame, not cached like
        // passCondition.
        if (GUI.Button(CsGUI.CRect(215, 620, 200, 86, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Task").GetScript("Exit"), taskBtnStyle))
        {
            // The time scale is put back to 1 before leaving, so the next scene or the balance
            // screen is not left frozen by the pause.
            Time.timeScale = 1;
            // In single-mission mode, exit leaves the battle with a false result and loads the
            // level select scene. In any other mode it ends the endless challenge and moves
            // straight to the balance award stage.
            if (playerInfo.currentGameMode == GameMode.SingleMission)
            {
                SceneManager.OnExitBattleScene(false);
                SceneTools.LoadLevel("SelectLevel");
            }
            else
            {
                // This path switches panels without OnNofityBalance, so the row offsets,
                // playAwardItemUIAnim and the slide-in coroutines are left as they are.
                SceneManager.OnEndEndlessChallenge();
                showAwardCountPanel = true; CurrentPanel = PanelType.Balance;
            }
        }

        //自动瞄准
        if (GUI.Button(CsGUI.CRect(470, 635, 45, 45, UIRelative.AllRelative), string.Empty, mainMenuSkin.GetStyle("btnOptions")))
        {
            // Flips the stored AutoFire flag. The check mark below reads the same flag, so it
            // shows the new state on the next repaint.
            if (PlayerStoreData.Instance.AutoFire)
            {
                PlayerStoreData.Instance.AutoFire = false;
            }
            else
            {
                PlayerStoreData.Instance.AutoFire = true;
            }
        }
        if (PlayerStoreData.Instance.AutoFire)
        {
            GUI.DrawTexture(CsGUI.CRect(470, 625, 58, 64, UIRelative.AllRelative), duigouBg);
        }
        textStyle.normal.textColor = new Color(0.41f, 0.87f, 1, 1);
        textStyle.fontSize = (int)(CsGUI.CY(35));
        GUI.Label(CsGUI.CRect(525, 615, 500, 80, UIRelative.AllRelative), "自动瞄准", textStyle);

        // Continue hides the overlay and calls PauseGame(false, 0), the same call that every other
        // resume path in this class uses.
        if (GUI.Button(CsGUI.CRect(680, 620, 200, 86, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Task").GetScript("Continue"), taskBtnStyle))
        {
            enabled = false;
            SceneManager.PauseGame(false, 0);
        }

        // A full-screen empty button is drawn here and again at the end of OnGUI. Both absorb
        // clicks that missed the panel's controls.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
    }

    /// <summary>
    /// Try-out weapon purchase dialog for GameData.tryOutGunID, with a close button and a confirm
    /// button that calls buyTryOutGun.
    /// </summary>
    void DrawBuyItemPanel()
    {
        // A horizontal shift applied to every x position in this dialog, moving the whole dialog
        // 40 design units to the left, for example 180 + x = 140.
        int x = -40;
        WeaponData weapon = StaticGameData.GetWeaponData(GameSpace.GameData.tryOutGunID);

        // The gun picture is loaded by the path "Texture/Shop/bg_" plus the weapon's modelName,
        // once per OnGUI call.
        Texture2D gunTexture = Resources.Load("Texture/Shop/bg_" + weapon.modelName, typeof(Texture2D)) as Texture2D;

        GUI.DrawTexture(CsGUI.CRect(180 + x, 160, 789, 390, UIRelative.AllRelative), warnBackInfo);

        textStyle.fontSize = (int)(CsGUI.CY(35)); //适配
        textStyle.alignment = TextAnchor.UpperLeft;
        textStyle.normal.textColor = new Color(0.41f, 0.87f, 1, 1);

        GUI.DrawTexture(CsGUI.CRect(280 + x, 195, 595, 242, UIRelative.AllRelative), gunWenZiTextureUpBg);
        GUI.DrawTexture(CsGUI.CRect(245 + x, 400, 598, 125, UIRelative.AllRelative), gunWenZiTextureDownBg);
        GUI.DrawTexture(CsGUI.CRect(245 + x, 240, 274, 179, UIRelative.AllRelative), gunTextureBg);
        GUI.DrawTexture(CsGUI.CRect(260 + x, 249, 230, 150, UIRelative.AllRelative), gunTexture);

        // Closing without buying resumes the game the same way the continue buttons do.
        if (GUI.Button(CsGUI.CRect(860 + x, 190, 80, 80, UIRelative.AllRelative), string.Empty, closeBtnStyle))
        {
            enabled = false;
            SceneManager.PauseGame(false, 0);
        }
        //适配 end 
        if (GUI.Button(CsGUI.CRect(450 + x, 450, 255, 76, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("SelectLevel").GetScript("BuyTryOutGunSure"), taskBtnStyle))
        {
            // Buying happens immediately on click. buyTryOutGun decides whether to charge the
            // player or open the currency purchase panel.
            buyTryOutGun();
        }
    }

    /// <summary>
    /// Buys the try-out gun with diamonds when its payType equals GameData.diamondType, otherwise
    /// with gold. If there is no weapon data it just closes the dialog and resumes.
    /// </summary>
    public void buyTryOutGun()
    {
        WeaponData weapon = StaticGameData.GetWeaponData(GameSpace.GameData.tryOutGunID);
        if (weapon != null)
        {
            // The balance checked is the currency the weapon is paid in, so a gold-priced gun
            // never looks at diamonds.
            int balance = 0;
            if (weapon.payType == GameSpace.GameData.diamondType)
            {
                balance = PlayerStoreData.Instance.Diamond;
            }
            else
            {
                balance = PlayerStoreData.Instance.Gold;
            }

            // The check uses Price, but the deduction below uses Mathf.Max(1, Price). A price of 0
            // passes the check and still takes 1.
            if (balance >= weapon.Price)
            {
                Debug.Log("购买武器 start~" + Mathf.Max(1, weapon.Price));
                if (weapon.payType == GameSpace.GameData.diamondType)
                {
                    Debug.Log("购买武器 start1:" + PlayerStoreData.Instance.Diamond);
                    // Mathf.Max(1, Price) means the amount taken is never below 1. A price of 250
                    // takes 250.
                    PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weapon.Price);
                }
                else
                {
                    Debug.Log("购买武器 start2:" + PlayerStoreData.Instance.Gold);
                    PlayerStoreData.Instance.Gold -= Mathf.Max(1, weapon.Price);
                }

                // After paying, the gun is added to the player's store data and set as the
                // selected character's current gun. Counter.OnGetWeapon then records the gain.
                PlayerStoreData.Instance.BuyGun(weapon.id);
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weapon.id;
                // 埋点: 获取武器
                Counter.OnGetWeapon();
                Debug.Log("购买武器 end~");
                Debug.Log("购买武器 start3:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
                CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("BattleScene").GetScript("BuyTryOutGunSuccess"));
                enabled = false;
                SceneManager.PauseGame(false, 0);
            }
            else
            {
                bool isDiamond = false;
                Debug.Log("钱不够~");
                if (weapon.payType == GameSpace.GameData.diamondType)
                {
                    isDiamond = true;
                }
                // The purchase type is stored globally before opening the purchase panel, so later
                // handling can tell that the top-up came from the try-out gun dialog.
                GameSpace.GameData.buyTypeGlobal = BuyType.BuyTryOutGun;
                CommonFunction.showMoneyPurchasePanel(isDiamond);
            }
        }
        else
        {
            // With no weapon data for the try-out id, nothing is bought and play resumes.
            enabled = false;
            SceneManager.PauseGame(false, 0);
        }
    }

    /// <summary>
    /// Returns the task icon for a mission image id, loading "Texture/Task/bg_mission_" plus the id
    /// from Resources the first time. Later calls with the same id return the cached texture.
    /// </summary>
    public Texture GetTaskIcon(int id)
    {
        // Only textures that loaded are cached, so a missing icon returns null on every call and
        // is looked up again each time.
        if (!taskIconMap.ContainsKey(id))
        {
            Texture texture = Resources.Load("Texture/Task/bg_mission_" + id) as Texture;
            if (texture != null)
            {
                taskIconMap.Add(id, texture);
            }
            else
            {
                return null;
            }
        }
        return taskIconMap[id];
    }
    //设置界面
    void DrawSettingPanel()
    {
        // Settings panel: a titled box with music and sound sliders inside a GUILayout area, and a
        // close button below it.
        GUI.DrawTexture(CsGUI.CRect(263, 130, 495, 394, UIRelative.AllRelative), settingPanelBg);

        // Inside this area, the GUI calls below are placed relative to the area's top-left corner
        // rather than the screen.
        GUILayout.BeginArea(CsGUI.CRect(263, 130, 495, 394, UIRelative.AllRelative));

        GUI.contentColor = new Color(0.41f, 0.78f, 1, 1);
        GUI.Label(CsGUI.CRect(152, 80, 190, 60, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Setting").GetScript("Setting"), waveStyle);//适配
        GUI.Label(CsGUI.CRect(115, 160, 120, 60, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Setting").GetScript("Music"), settingStyle);//适配
        GUI.contentColor = new Color(0.31f, 1, 0.4f, 1);
        GUI.Label(CsGUI.CRect(115, 215, 120, 60, UIRelative.AllRelative), StaticGameScripts.GetSceneScript("Setting").GetScript("Sound"), settingStyle);//适配

        // contentColor is global GUI state. It is put back to white before the sliders so they are
        // not tinted by the label colours.
        GUI.contentColor = Color.white;

        // Volumes are kept in the 0 to 1 range and written straight into playerInfo on every
        // repaint while the panel is open.
        playerInfo.MusicVol = musicSlider.Draw(CsGUI.CRect(215, 180, 181, 13, UIRelative.AllRelative), // 适配
                                                   0, 1, playerInfo.MusicVol, 
                                                   new Vector2(CsGUI.CX(37), CsGUI.CX(37)));

        playerInfo.SoundVol = soundSlider.Draw(CsGUI.CRect(215, 240, 181, 13, UIRelative.AllRelative), //适配 
                                                   0, 1, playerInfo.SoundVol, 
                                                   new Vector2(CsGUI.CX(37), CsGUI.CX(37)));

        // The close button is drawn after EndArea, so its rectangle is in screen design
        // coordinates and not area-relative.
        GUILayout.EndArea();
        //关闭按钮
        if (GUI.Button(CsGUI.CRect(450, 510, 131, 140, UIRelative.AllRelative), string.Empty, "btnContinue"))//适配
        {
            // Closing the settings panel resumes play the same way as the pause panel's continue
            // button.
            enabled = false;
            SceneManager.PauseGame(false, 0);
        }
    }

    //死亡界面
    void DrawDeathPanel()
    {
        // Death panel: a message, the diamond cost of resurrecting, a resurrect button and a
        // give-up button.
        GUI.DrawTexture(CsGUI.CRect(265, 408, 500, 300, UIRelative.AllRelative), bigLightBG);
        //你被打死啦!
        textStyle.fontSize = (int)(50 * CsGUI.YRate);
        textStyle.alignment = TextAnchor.MiddleCenter;
        textStyle.normal.textColor = Color.red;
        GUI.Label(CsGUI.CRect(392, 419, 300, 90, UIRelative.AllRelative), deathScripts.GetScript("Text1"), textStyle);
        //按钮区
        textStyle.fontSize = (int)(40 * CsGUI.YRate);
        textStyle.normal.textColor = Color.green;
        GUI.Label(CsGUI.CRect(240, 480, 535, 60, UIRelative.AllRelative), deathScripts.GetScript("Text2"), textStyle);
        // Resurrection cost comes from the PlayerBattleStatistics on the controlled character, so
        // characterController must be set before this panel is shown.
        PlayerBattleStatistics statistics = characterController.GetComponent<PlayerBattleStatistics>();

        // The diamond cost line appears only once the UseResurrection guide id is in the player's
        // guide list.
        if (PlayerStoreData.Instance.guideIdentifierList.Contains(GuideIdentifier.UseResurrection))
        {
            GUI.DrawTexture(CsGUI.CRect(600, 557, 60, 60, UIRelative.AllRelative), texDiamond);
            textStyle.fontSize = (int)(45 * CsGUI.YRate);
            textStyle.normal.textColor = Color.white;
            GUI.Label(CsGUI.CRect(630, 555, 120, 55, UIRelative.AllRelative), "X" + statistics.ResurrectionDiamond, textStyle);
        }

        // The resurrect button reports a BORN_AGAIN game point on every press, whether the player
        // can afford it or not.
        if (GUI.Button(CsGUI.CRect(608, 612, 120, 70, UIRelative.AllRelative), deathScripts.GetScript("Again"), giveupStyle))
        {
            CommonFunction.gamePointHandle(GameSpace.GamePointState.BORN_AGAIN);
            Debug.Log("开始复活");
            // Not enough diamonds opens the diamond purchase panel with BuyType.Born. Otherwise
            // the cost is taken and resurrection runs at once.
            if (statistics.ResurrectionDiamond > PlayerStoreData.Instance.Diamond)
            {
                GuideManager.Instance.OnResurrection();
                GameSpace.GameData.buyTypeGlobal = BuyType.Born;
                CommonFunction.showMoneyPurchasePanel(true);
            }
            else
            {
                // The charge is the larger of CsConst.BASE_RESURRECTION_COST and the statistic's
                // cost, so it never drops below the base cost.
                PlayerStoreData.Instance.Diamond -= Mathf.Max(CsConst.BASE_RESURRECTION_COST, statistics.ResurrectionDiamond);
                bornAgainHandle();
            }
            // Store data is saved on both branches.
            PlayerStoreData.Instance.SaveData();
        }


        // Give-up hides the overlay and hands off to BattleGUIEventHandler.OnGiveupAfterDeath.
        if (GUI.Button(CsGUI.CRect(300, 612, 120, 70, UIRelative.AllRelative), deathScripts.GetScript("Giveup"), againStyle))
        {
            //放弃再来一局
            if (PlayerStoreData.Instance.GetGun(GameSpace.GameData.tuijianGunId)==null && PlayerStoreData.Instance.SelectedChar.outfit.currentGunID != GameSpace.GameData.tuijianGunId)
            {
                // The recommended-gun popup is flagged only when the player neither owns the
                // recommended gun nor has it set as the current gun.
                GameSpace.GameData.recommendGunPop = true;
            }

            enabled = false;
            GetComponent<BattleGUIEventHandler>().OnGiveupAfterDeath();
        }

        // Absorbs clicks outside the two death-panel buttons.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
    }
    /// <summary>
    /// Completes a resurrection: hides the overlay, tells BattleGUIEventHandler, then calls
    /// OnTryResurrection on each dead player whose isMain is set. Null entries and non-main players
    /// are skipped.
    /// </summary>
    public void bornAgainHandle()
    {
        enabled = false;
        GetComponent<BattleGUIEventHandler>().OnManualResurrectionAfterDeath();

        // A null or empty list from getDeadPlayer means no player is revived here, and only the
        // handler call above takes effect.
        List<PlayerController> deathPlayer = CommonFunction.getDeadPlayer();
        if (null != deathPlayer && deathPlayer.Count > 0)
        {
            for (int i = 0; i < deathPlayer.Count; i++)
            {
                PlayerController singlePlayer = deathPlayer[i];
                if (singlePlayer == null)
                {
                    continue;
                }

                if (!singlePlayer.isMain)
                {
                    continue;
                }
                Debug.Log("deathPlayer reBirth : " + singlePlayer.name);
                singlePlayer.OnTryResurrection();
            }
        }
    }


    //游戏结束界面
    public void OnNofityBalance(int playTime, int playTimeRecord, int kills, int starNum, MapData mapdata, bool success = true)
    {
        // Opens the balance screen with fresh state. success defaults to true, so callers that
        // leave it out get the success title and real reward values.
        enabled = true;
        this.success = success;

        CurrentPanel = PanelType.Balance;

        finishTime = playTime;
        mapData = mapdata;
        monsterKills = kills;
        displayStar = starNum;

        // Resets the stage flags to the award stage, marks the animation as running so the
        // continue button stays disabled, and clears sharing.
        showAwardCountPanel = true;
        sharing = false;
        playAwardItemUIAnim = true;
        showTaskCountPanel = false;

        // AwardItemSlideIn clears playAwardItemUIAnim when it finishes, which enables the continue
        // button.
        StartCoroutine(AwardItemSlideIn());
    }


    /// <summary>
    /// Draws the award stage while showAwardCountPanel is set. Otherwise it draws the task stage if
    /// showTaskCountPanel is set.
    /// </summary>
    private void DrawBalancePanel()
    {
        if (showAwardCountPanel)
        {
            DrawAwardCountingPanel();
        }
        else if (showTaskCountPanel)
        {
            DrawTaskCountingPanel();
        }
    }

    /// <summary>
    /// Starts all five row slide-ins at once, then waits 20 frames before starting the star
    /// animation and enabling the buttons. The slowest row, index 4, lands after 17 frames, so
    /// every row is in place first.
    /// </summary>
    IEnumerator AwardItemSlideIn()
    {
        StartCoroutine(SingleAwardItemSlideIn(0));
        StartCoroutine(SingleAwardItemSlideIn(1));
        StartCoroutine(SingleAwardItemSlideIn(2));
        StartCoroutine(SingleAwardItemSlideIn(3));
        StartCoroutine(SingleAwardItemSlideIn(4));
        // Frames are counted with WaitForEndOfFrame, so the wait depends on frame count and not on
        // time.
        int frameCount = 0;
        while (frameCount < 20)
        {
            frameCount++;
            yield return new WaitForEndOfFrame();
        }
        // On a failed run StarSmash is not started, so starRect keeps its previous value.
        if (success)
        {
            StartCoroutine(StarSmash());
        }
        playAwardItemUIAnim = false;
    }

    /// <summary>
    /// Moves one award row down by 25 units per frame until it reaches 5 + 83·index, then snaps it
    /// to exactly that value. Index 0 goes -104, -79, -54, -29, -4, then 21 overshoots and snaps to
    /// 5.
    /// </summary>
    IEnumerator SingleAwardItemSlideIn(int index)
    {
        // Row slots are 83 units apart: 5, 88, 171, 254 and 337 for indexes 0 to 4.
        int targetY = 5 + 83 * index;
        while (awardCountingItemY[index] < targetY)
        {
            awardCountingItemY[index] += 25;
            if (awardCountingItemY[index] >= targetY)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        // Snapping after the loop removes the overshoot of the last 25-unit step.
        awardCountingItemY[index] = targetY;
    }

    /// <summary>
    /// Shrinks the star over 5 frames from a 358×378 rect to a 158×178 rect using t = 0.2, 0.4, …
    /// 1.0. Both rects are centred at (709, 339), so the star closes in on one point and ends at
    /// the small size.
    /// </summary>
    IEnumerator StarSmash()
    {
        int frameCounter = 0;
        while (frameCounter < 5)
        {
            frameCounter++;
            starRect = CsGUI.LerpRect(
                CsGUI.CRect(
                    530,
                    150, 358, 378, UIRelative.AllRelative),
                CsGUI.CRect(
                    630,
                    250, 158, 178, UIRelative.AllRelative),
                frameCounter * 0.2f);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Stamps the finished tasks one after another, starting each stamp animation 30 frames after
    /// the previous one, then clears playAwardItemUIAnim so the OK button becomes usable.
    /// </summary>
    IEnumerator FinishMarkSmash()
    {
        int frameCount = 0;
        int smashCount = 0;
        // Unfinished tasks are skipped without waiting. With tasks 0 and 2 finished, stamp 0
        // starts at frame 0 and stamp 2 at frame 30.
        for (int i = 0; i < playertaskData.Count; i++)
        {
            if (playertaskData[i].State == TaskState.Finished)
            {
                StartCoroutine(SingleFinishMarkSmash(i));
                // For the last task no wait follows, so the flag is cleared right after its stamp
                // starts and its 5-frame animation is still running.
                if (i + 1 == playertaskData.Count)
                {
                    break;
                }
                // frameCount is never reset, so the target (smashCount + 1)·30 puts the waits on a
                // shared timeline: 30, 60, 90 frames.
                while (frameCount < (smashCount + 1) * 30)
                {
                    frameCount++;
                    yield return new WaitForEndOfFrame();
                }
                smashCount++;
            }
        }
        playAwardItemUIAnim = false;
    }

    /// <summary>
    /// Shrinks one finished stamp over 5 frames from 411×311 to 211×111. Both rects are centred
    /// near (315.5, 65.5), matching the rotation pivot used in DrawTaskCountingItem.
    /// </summary>
    IEnumerator SingleFinishMarkSmash(int index)
    {
        int frameCount = 0;
        while (frameCount < 5)
        {
            frameCount++;
            // At t = 1.0 on the fifth frame the rect reaches its final 210, 10, 211, 111 and stays
            // there.
            finishMarkRect[index] = CsGUI.LerpRect(
                CsGUI.CRect(
                    110,
                    -90,
                    411, 311, UIRelative.AllRelative),
                CsGUI.CRect(
                    210,
                    10,
                    211, 111, UIRelative.AllRelative),
                frameCount * 0.2f);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Starts every task row sliding in at once, waits 5 frames per task, then starts the
    /// finished-stamp sequence.
    /// </summary>
    IEnumerator TaskItemSlideIn()
    {
        int frameCount = 0;
        for (int i = 0; i < playertaskData.Count; i++)
        {
            StartCoroutine(SingleTaskItemSlideIn(i));
        }

        // With three tasks this waits 15 frames before stamping starts.
        while (frameCount < 5 * playertaskData.Count)
        {
            frameCount++;
            yield return new WaitForEndOfFrame();
        }

        // FinishMarkSmash clears playAwardItemUIAnim, which was set when the task stage opened.
        StartCoroutine(FinishMarkSmash());
    }

    /// <summary>
    /// Moves one task row down 25 units per frame from -140 to 140·index and snaps it to the
    /// target. Index 1 needs 12 steps to pass 140.
    /// </summary>
    IEnumerator SingleTaskItemSlideIn(int index)
    {
        // Rows sit 140 units apart: 0, 140 and 280 for the three slots.
        int targetY = 140 * index;
        while (taskCountingItemY[index] < targetY)
        {
            taskCountingItemY[index] += 25;
            if (taskCountingItemY[index] >= targetY)
            {
                break;
            }
            yield return new WaitForEndOfFrame();
        }
        taskCountingItemY[index] = targetY;
    }

    /// <summary>
    /// Award stage of the balance screen: a success or failure title, five animated rows chosen by
    /// game mode and map type, the star result, and a button leading to the task stage or out of
    /// the battle.
    /// </summary>
    void DrawAwardCountingPanel()
    {
        GUI.DrawTexture(CsGUI.CRect(305, 24, 378, 84, UIRelative.AllRelative), texTaskTitleBg);
        GUI.DrawTexture(CsGUI.CRect(106, 98, 781, 634, UIRelative.AllRelative), texBalanceBg);

        textStyle.fontSize = (int)(CsGUI.CY(35));
        textStyle.fontStyle = FontStyle.Bold;
        // Green title for success and red for failure. The colour is then reset to white for the
        // rows.
        textStyle.normal.textColor = success ? Color.green : Color.red;
        textStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(CsGUI.CRect(400, 33, 195, 60, UIRelative.AllRelative), success ? deathScripts.GetScript("Complete") : deathScripts.GetScript("Failed"), textStyle);

        textStyle.fontSize = (int)(CsGUI.CY(30));
        textStyle.fontStyle = FontStyle.Bold;
        textStyle.normal.textColor = Color.white;
        //右方总奖励列表

        GUILayout.BeginArea(allAwardCountingArea);


        // Single missions show kill-based rows for Survival and Defend maps and common rows for
        // other map types. Other game modes use the endless rows.
        if (playerInfo.currentGameMode == GameMode.SingleMission)
        {
            if (SceneManager.mapType == GamePlayMode.Survival || SceneManager.mapType == GamePlayMode.Defend)
            {
                DrawKillAwardPanel();
            }
            else
            {
                DrawCommonAwardPanel();
            }
        }
        else
        {
            //无尽模式
            DrawEndlessAward();
            // DrawEndlessAward runs first so the score upload is started, at most once per
            // request, before the endless rows are drawn.
            DrawEndlessAwardPanel();
        }
        GUILayout.EndArea();

        // The star background is always drawn. The star itself depends on displayStar and on
        // starRect from StarSmash.
        GUI.DrawTexture(CsGUI.CRect(590, 180, 239, 417, UIRelative.AllRelative), texStarCountingBg);
        if (displayStar == 1)
        {
            GUI.DrawTexture(starRect, texStar1);
        }
        if (displayStar == 2)
        {
            GUI.DrawTexture(starRect, texStar2);
        }
        if (displayStar == 3)
        {
            GUI.DrawTexture(starRect, texStar3);
        }

        // GUI.enabled is global, so the button is disabled during sharing or animation and
        // GUI.enabled is put back to true after it. Otherwise later controls would stay disabled.
        GUI.enabled = !(sharing || playAwardItemUIAnim);
        // The label is "OK" when there are no tasks, because the press then leaves the battle, and
        // "Continue" when a task stage follows.
        if (GUI.Button(CsGUI.CRect(408, 605, 196, 89, UIRelative.AllRelative), playertaskData.Count == 0 ? deathScripts.GetScript("OK") : deathScripts.GetScript("Continue"), taskBtnStyle))
        {
            // 添加无尽模式处理
            if (CommonFunction.CheckFirstTimeToday() && GlobalPlayerInfo.Instance.currentGameMode == GameMode.EndlessChallenge)
            {
                // In endless mode, on the first check of the day, the pending diamond award is
                // paid out and EndlessModeAward is reset. The diamond row in DrawEndlessAwardPanel
                // uses the same condition.
                PlayerStoreData.Instance.Diamond += EndlessModeAward.AwardDiamond;
                EndlessModeAward.OnReset();
            }

            // Each endless run that reaches this button raises both the daily and the total
            // challenge counters by one, then saves.
            if (GlobalPlayerInfo.Instance.currentGameMode == GameMode.EndlessChallenge)
            {
                PlayerStoreData.Instance.EndlessTimesToday += 1;
                PlayerStoreData.Instance.ChallengeEndlessTimes += 1;
                PlayerStoreData.Instance.SaveData();
            }

            // With no tasks the battle ends here with the stored success value. Otherwise the
            // screen moves to the task stage and its slide-in starts.
            if (playertaskData.Count == 0)
            {
                Time.timeScale = 1;
                SceneManager.OnExitBattleScene(success);
            }
            else
            {
                showAwardCountPanel = false;
                showTaskCountPanel = true;
                playAwardItemUIAnim = true;
                StartCoroutine(TaskItemSlideIn());
            }
            // Re-arms the upload for the next endless balance screen.
            isRequest = true;
        }
        GUI.enabled = true;
    }

    /// <summary>
    /// Uploads the endless score once per request. It registers this component as the rank list
    /// view and hands over the scene points and nickname before calling uploadScoreToServer.
    /// </summary>
    void DrawEndlessAward()
    {
        // Called from OnGUI every frame while the award stage is open, so this flag keeps the
        // upload to a single call per balance screen.
        if (isRequest)
        {
            RankListManager.instance.setView(this);
            RankListManager.instance.score = TaskModule.Instance.ScenePoints;
            RankListManager.instance.playerName = PlayerStoreData.Instance.nickName;
            RankListManager.instance.uploadScoreToServer();
            isRequest = false;
        }
    }

    /// <summary>
    /// Endless award rows, from top to bottom: score, best score, time, kills, and either the daily
    /// diamond award or collected gold. Each row sits in its own area at the animated offset for
    /// its index.
    /// </summary>
    public void DrawEndlessAwardPanel()
    {
        // The width and height match the other award panels' 416×104 row areas.
        float itemWidth = 416f, itemHeight = 104f;
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[4], itemWidth, itemHeight, UIRelative.AllRelative));

        // 添加无尽模式处理
        if (CommonFunction.CheckFirstTimeToday() && GlobalPlayerInfo.Instance.currentGameMode == GameMode.EndlessChallenge)
        {
            // On the first check of the day in endless mode the bottom row shows the diamond
            // award. Otherwise it shows the gold collected in the scene.
            DrawAwardCountingItem(texAwardDiamondIcon, deathScripts.GetScript("DiamondCollect"), EndlessModeAward.AwardDiamond.ToString());
        }
        else
        {
            DrawAwardCountingItem(texAwardGoldIcon, deathScripts.GetScript("GoldCollect"), TaskModule.Instance.SceneGolds.ToString());
        }

        GUILayout.EndArea();

        // Index 3 is the second row from the bottom, at slot y 254.
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[3], itemWidth, itemHeight, UIRelative.AllRelative));
        DrawAwardCountingItem(texKillIcon, deathScripts.GetScript("Kill"), monsterKills.ToString());
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[2], itemWidth, itemHeight, UIRelative.AllRelative));
        DrawAwardCountingItem(texTimeIcon, deathScripts.GetScript("CostTime"), CsUtil.GetStrBySeconds(finishTime));
        GUILayout.EndArea();

        //最高纪录
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[1], itemWidth, itemHeight, UIRelative.AllRelative));
        // Shows HighestScore as it is. A null value gives an empty label.
        DrawAwardCountingItem(texBestPointIcon, deathScripts.GetScript("BestScore"), HighestScore);
        GUILayout.EndArea();

        //得分
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[0], itemWidth, itemHeight, UIRelative.AllRelative));
        // Index 0 is the top row, so the score is the first row shown.
        DrawAwardCountingItem(texPointIcon, deathScripts.GetScript("Score"), TaskModule.Instance.ScenePoints.ToString());
        GUILayout.EndArea();
    }

    /// <summary>
    /// Award rows for single missions that are not Survival or Defend maps: time, task goal, kills,
    /// experience and gold, from top to bottom.
    /// </summary>
    void DrawCommonAwardPanel()
    {
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[4], 416, 104, UIRelative.AllRelative));
        // On a failed run the gold and experience rows show "0" and not the map's reward values.
        DrawAwardCountingItem(texAwardGoldIcon, deathScripts.GetScript("GoldBonus"), success ? mapData.GainMoney.ToString() : "0");
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[3], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texAwardExpIcon, deathScripts.GetScript("ExpBonus"), success ? mapData.GainExp.ToString() : "0");
        GUILayout.EndArea();

        //击杀
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[2], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texKillIcon, deathScripts.GetScript("Kill"), monsterKills.ToString());
        GUILayout.EndArea();

        //任务目标
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[1], 416, 104, UIRelative.AllRelative));
        int finishedTask = TaskModule.Instance.GetFinishedTaskNum(playerInfo.currentMapID);
        int sceneTaskNum = TaskModule.Instance.GetSceneTaskNum(playerInfo.currentMapID);
        // The task row turns green only when every scene task is finished, for example "3 / 3". "2
        // / 3" shows red.
        DrawAwardCountingItem(texTaskIcon, deathScripts.GetScript("TaskGoal"), finishedTask + " / " + sceneTaskNum, finishedTask == sceneTaskNum);
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[0], 416, 104, UIRelative.AllRelative));
        // The time row is green when finishTime is within mapData.MaxTime, for example 170 against
        // 180, and red otherwise.
        DrawAwardCountingItem(texTimeIcon, deathScripts.GetScript("CostTime"), CsUtil.GetStrBySeconds(finishTime), finishTime <= mapData.MaxTime);
        GUILayout.EndArea();
    }


    /// <summary>
    /// Award rows for Survival and Defend maps. The middle row shows damage dealt in place of
    /// kills, and kills move to the top row.
    /// </summary>
    void DrawKillAwardPanel()
    {
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[4], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texAwardGoldIcon, deathScripts.GetScript("GoldBonus"), success ? mapData.GainMoney.ToString() : "0");
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[3], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texAwardExpIcon, deathScripts.GetScript("ExpBonus"), success ? mapData.GainExp.ToString() : "0");
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[2], 416, 104, UIRelative.AllRelative));
        // "N0" formats the damage with group separators and no decimals, following the current
        // culture, for example 12345.6 becomes "12,346".
        DrawAwardCountingItem(texHurtIcon, deathScripts.GetScript("Hurt"), TaskModule.Instance.SceneHurtDmg.ToString("N0"));
        GUILayout.EndArea();

        //任务目标
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[1], 416, 104, UIRelative.AllRelative));
        int finishedTask = TaskModule.Instance.GetFinishedTaskNum(playerInfo.currentMapID);
        int sceneTaskNum = TaskModule.Instance.GetSceneTaskNum(playerInfo.currentMapID);
        DrawAwardCountingItem(texTaskIcon, deathScripts.GetScript("TaskGoal"), finishedTask + " / " + sceneTaskNum, finishedTask == sceneTaskNum);
        GUILayout.EndArea();

        //击杀
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[0], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texKillIcon, deathScripts.GetScript("Kill"), monsterKills.ToString(), monsterKills >= mapData.MaxTime);
        GUILayout.EndArea();
    }

    /// <summary>
    /// Lays out five award rows: kills at the top, then damage, time, experience and gold. Reward
    /// values drop to "0" on failure.
    /// </summary>
    void DrawSurvivalAwardPanel()
    {
        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[4], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texAwardGoldIcon, deathScripts.GetScript("GoldBonus"), success ? mapData.GainMoney.ToString() : "0");
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[3], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texAwardExpIcon, deathScripts.GetScript("ExpBonus"), success ? mapData.GainExp.ToString() : "0");
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[2], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texTimeIcon, deathScripts.GetScript("CostTime"), CsUtil.GetStrBySeconds(finishTime));
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[1], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texHurtIcon, deathScripts.GetScript("Hurt"), TaskModule.Instance.SceneHurtDmg.ToString("N0"));
        GUILayout.EndArea();

        GUILayout.BeginArea(CsGUI.CRect(0, awardCountingItemY[0], 416, 104, UIRelative.AllRelative));
        DrawAwardCountingItem(texKillIcon, deathScripts.GetScript("Kill"), monsterKills.ToString());
        GUILayout.EndArea();
    }

    /// <summary>
    /// Task stage of the balance screen: one row per player task at its animated offset, and an OK
    /// button that leaves the battle.
    /// </summary>
    void DrawTaskCountingPanel()
    {
        GUI.DrawTexture(CsGUI.CRect(305, 24, 378, 84, UIRelative.AllRelative), texTaskTitleBg);
        GUI.DrawTexture(CsGUI.CRect(106, 98, 781, 634, UIRelative.AllRelative), texBalanceBg);


        textStyle.fontSize = (int)(CsGUI.CY(35));
        textStyle.fontStyle = FontStyle.Bold;
        textStyle.normal.textColor = Color.green;
        textStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(CsGUI.CRect(400, 33, 195, 60, UIRelative.AllRelative), deathScripts.GetScript("ShowTask"), textStyle);

        // Rows are nested areas, so each row's controls are positioned relative to its own 655×140
        // area.
        GUILayout.BeginArea(CsGUI.CRect(173, 175, 650, 415, UIRelative.AllRelative));
        for (int i = 0; i < playertaskData.Count; i++)
        {
            // taskCountingItemY has three entries, so this loop needs playertaskData.Count to be
            // three or fewer.
            GUILayout.BeginArea(CsGUI.CRect(0, taskCountingItemY[i], 655, 140, UIRelative.AllRelative));
            DrawTaskCountingItem(missionData[i], playertaskData[i], i);
            GUILayout.EndArea();
        }
        GUILayout.EndArea();
        // The OK button stays disabled while stamps animate and after it has been pressed once.
        GUI.enabled = !sharing && !playAwardItemUIAnim && !endMission;
        if (GUI.Button(CsGUI.CRect(408, 605, 196, 89, UIRelative.AllRelative), deathScripts.GetScript("OK"), taskBtnStyle))
        {
            Time.timeScale = 1;
            // Setting endMission before the exit call keeps the button disabled on any frames
            // drawn before the scene changes.
            endMission = true;
            SceneManager.OnExitBattleScene(success);
        }
        GUI.enabled = true;
    }

    /// <summary>
    /// Draws one award row: background, icon, label and value. The value keeps whatever colour
    /// textStyle currently has.
    /// </summary>
    void DrawAwardCountingItem(Texture2D icon, string item, string number)
    {
        GUI.DrawTexture(CsGUI.CRect(0, 10, 400, 70, UIRelative.AllRelative), texAwardCountingBg);
        GUI.DrawTexture(CsGUI.CRect(15, 15, 60, 60, UIRelative.AllRelative), icon);

        textStyle.alignment = TextAnchor.MiddleLeft;
        GUI.Label(CsGUI.CRect(120, 20, 150, 50, UIRelative.AllRelative), item, textStyle);
        textStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(CsGUI.CRect(260, 25, 120, 50, UIRelative.AllRelative), number, textStyle);
    }

    /// <summary>
    /// Same row layout, with the value coloured green when isReachGoal is true and red when it is
    /// false.
    /// </summary>
    void DrawAwardCountingItem(Texture2D icon, string item, string number, bool isReachGoal)
    {
        GUI.DrawTexture(CsGUI.CRect(0, 10, 400, 70, UIRelative.AllRelative), texAwardCountingBg);
        GUI.DrawTexture(CsGUI.CRect(15, 15, 60, 60, UIRelative.AllRelative), icon);

        textStyle.alignment = TextAnchor.MiddleLeft;
        GUI.Label(CsGUI.CRect(120, 20, 150, 50, UIRelative.AllRelative), item, textStyle);
        textStyle.alignment = TextAnchor.MiddleCenter;
        // Only the value text is coloured. The label above was drawn before the colour changed.
        textStyle.normal.textColor = isReachGoal ? Color.green : Color.red;
        GUI.Label(CsGUI.CRect(260, 25, 120, 50, UIRelative.AllRelative), number, textStyle);
        // Puts the shared style back to white so the following rows, drawn with the three-argument
        // overload, are not left green or red.
        textStyle.normal.textColor = Color.white;
    }

    /// <summary>
    /// Draws one task row: icon, wrapped description, gold reward, "Arg/ObjValue2" progress in
    /// green, and the rotated finished stamp for finished tasks.
    /// </summary>
    void DrawTaskCountingItem(MissionData mission, TaskData task, int index)
    {
        textStyle.fontSize = (int)(CsGUI.CY(30));
        textStyle.fontStyle = FontStyle.Bold;
        textStyle.normal.textColor = Color.white;
        GUI.DrawTexture(CsGUI.CRect(0, 0, 650, 136, UIRelative.AllRelative), texTaskCountingBg);
        GUI.DrawTexture(CsGUI.CRect(516, 46, 90, 51, UIRelative.AllRelative), darkBlueBG);
        GUI.DrawTexture(CsGUI.CRect(40, 25, 82, 84, UIRelative.AllRelative), GetTaskIcon(mission.Image));

        textStyle.alignment = TextAnchor.UpperLeft;
        // Word wrap lets long descriptions fill the 270×90 box. The setting stays on textStyle
        // after this call.
        textStyle.wordWrap = true;
        GUI.Label(CsGUI.CRect(150, 17, 270, 90, UIRelative.AllRelative), mission.Des, textStyle);
        GUI.DrawTexture(CsGUI.CRect(445, 40, 60, 65, UIRelative.AllRelative), texAwardGoldIcon);
        textStyle.alignment = TextAnchor.MiddleCenter;
        GUI.Label(CsGUI.CRect(510, 50, 100, 40, UIRelative.AllRelative), string.Empty + mission.GainGold, textStyle);
        textStyle.fontSize = (int)(CsGUI.CY(25));
        textStyle.alignment = TextAnchor.UpperCenter;
        textStyle.normal.textColor = Color.green;
        // Progress is shown raw, for example "7/10".
        GUI.Label(CsGUI.CRect(180, 88, 280, 40, UIRelative.AllRelative), task.Arg + "/" + mission.ObjValue2, textStyle);
        // The stamp uses finishMarkRect[index], which stays empty until FinishMarkSmash reaches
        // this task, so the stamp appears on its turn.
        if (task.State == TaskState.Finished)
        {
            Matrix4x4 savedMatrix;
            // The GUI matrix is saved because RotateAroundPivot changes it for every control drawn
            // afterwards. Restoring it keeps the rotation to the stamp only.
            savedMatrix = GUI.matrix;
            // Rotates by -20 degrees around (315, 66) in scaled coordinates, which is the centre
            // of the stamp's start and end rects, so the stamp shrinks in place while tilted.
            GUIUtility.RotateAroundPivot(-20, new Vector2(CsGUI.CX(315), CsGUI.CY(66)));
            GUI.DrawTexture(finishMarkRect[index], texFinishedMark);
            GUI.matrix = savedMatrix;
        }
    }

    /// <summary>
    /// In-battle shop strip along the lower part of the screen: previous and next page buttons
    /// around the sliding item showcase. A click outside the strip closes the shop.
    /// </summary>
    void DrawShopGUI()
    {
        GUI.DrawTexture(CsGUI.CRect(0, 380, 1024, 265, UIRelative.AllRelative), texShopBg);
        // The left button is a styled, visible button. The right one is an invisible button laid
        // over separately drawn art.
        if (GUI.Button(CsGUI.CRect(0, 445, 73, 103, UIRelative.AllRelative), string.Empty, "btnShopNextPage"))
        {
            shopShowCase.SlidePrevious();
        }
        // x = 1024 with width -73 covers the same 951 to 1024 span as the invisible button below,
        // drawn from the right edge leftwards.
        GUI.DrawTexture(CsGUI.CRect(1024, 445, -73, 103, UIRelative.AllRelative), texShopNextBtn);
        if (GUI.Button(CsGUI.CRect(951, 445, 73, 103, UIRelative.AllRelative), string.Empty, "Label"))
        {
            shopShowCase.SlideNext();
        }

        // The same rectangle that the showcase was built with in Awake, so the views' layout
        // matches their touch area.
        GUILayout.BeginArea(CsGUI.CRect(60, 400, 900, 240, UIRelative.AllRelative));
        shopShowCase.OnDraw();
        GUILayout.EndArea();

        // This empty button covers the shop strip and takes clicks inside it that no item control
        // used, so those clicks do not reach the close button below.
        GUI.Button(CsGUI.CRect(0, 380, 1024, 265, UIRelative.AllRelative), string.Empty, "Label");

        // Any click outside the shop strip reaches this full-screen button and closes the shop
        // through BattleGUIEventHandler.
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label"))
        {
            GetComponent<BattleGUIEventHandler>().OnCloseShop();
        }
    }

    /// <summary>
    /// Buys one unit of an item. BuyType 0 pays in gold and BuyType 1 in diamonds. On success the
    /// item count is raised and the character's skill GUI is refreshed. Otherwise the currency
    /// purchase panel opens.
    /// </summary>
    public void BuyItem(ItemData item)
    {
        bool bought = false;
        // The two checks are separate ifs, so a BuyType other than 0 or 1 buys nothing and falls
        // through to the purchase panel.
        if (item.BuyType == 0)
        {
            if (PlayerStoreData.Instance.Gold >= item.Price)
            {
                // At least 1 is taken, even for an item whose price is 0.
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, item.Price);
                bought = true;
            }
        }
        if (item.BuyType == 1)
        {
            if (PlayerStoreData.Instance.Diamond >= item.Price)
            {
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, item.Price);
                bought = true;
            }
        }
        // Store data is not saved here.
        if (bought)
        {
            PlayerStoreData.Instance.BuyItem(item.ItemID, 1);

            // The character's SpecialSkillGUI is told which item id changed so it can update its
            // count.
            characterController.GetComponent<SpecialSkillGUI>().ResetItemNum(item.ItemID);
        }
        else
        {
            // Defaults to diamonds, so every BuyType except 0 opens the diamond purchase panel.
            bool isDiamond = true;
            if (item.BuyType == 0)
            {
                isDiamond = false;
            }
            CommonFunction.showMoneyPurchasePanel(isDiamond);
        }
    }

    /// <summary>
    /// Puts an item into one of the two package slots. It takes the first slot whose value is below
    /// 1000, or slot 0 when both are 1000 or above, and drops the item it replaced from itemsList
    /// if none of that item remains.
    /// </summary>
    public void EquipItem(ItemData item)
    {
        int i;
        // Slot search example: package [1005, 0] chooses slot 1, and [1005, 1007] chooses neither,
        // so the code falls back to slot 0 and replaces 1005.
        for (i = 0; i < 2; i++)
        {
            if (PlayerStoreData.Instance.itemPackage[i] < 1000)
            {
                break;
            }
        }
        // The loop ends with i == 2 only when no slot qualified.
        if (i == 2)
        {
            i = 0;
        }
        // The displaced id is kept so its store entry can be checked after the skill GUI has
        // loaded the new item into that slot.
        int oldItem = PlayerStoreData.Instance.itemPackage[i];
        PlayerStoreData.Instance.itemPackage[i] = item.ItemID;
        Debug.Log("EquipItem:RoleName:" + characterController.gameObject.name);
        characterController.GetComponent<SpecialSkillGUI>().ReloadItemSkill(i, item.ItemID);
        // An entry is removed only when GetItem finds it and its number is 0. A displaced item
        // with units left stays in the list.
        CharacterItemData iData = PlayerStoreData.Instance.GetItem(oldItem);
        if (iData != null && iData.number == 0)
        {
            PlayerStoreData.Instance.itemsList.Remove(iData);
        }
    }

    /// <summary>
    /// Takes an item out of the package slot that holds its id and clears that slot to 0. If the
    /// item is in neither slot, nothing happens.
    /// </summary>
    public void UnloadItem(ItemData item)
    {
        int i;
        // Only the first matching slot is cleared. An id equipped in both slots loses slot 0 only.
        for (i = 0; i < 2; i++)
        {
            if (PlayerStoreData.Instance.itemPackage[i] == item.ItemID)
            {
                break;
            }
        }

        // Not equipped: returns before touching the skill GUI or store data.
        if (i == 2)
        {
            return;
        }
        Debug.Log("UnloadItem: RoleName:" + characterController.name);
        characterController.GetComponent<SpecialSkillGUI>().UnloadItemSkill(i, item.ItemID);
        // The slot is cleared after the skill GUI has been told which item to unload from it.
        PlayerStoreData.Instance.itemPackage[i] = 0;
        // As in EquipItem, an item with no units left is removed from the owned list once it is no
        // longer equipped.
        CharacterItemData itemD = PlayerStoreData.Instance.GetItem(item.ItemID);
        if (itemD != null && itemD.number == 0)
        {
            PlayerStoreData.Instance.itemsList.Remove(itemD);
        }
    }
}
