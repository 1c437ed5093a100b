/*
 * Acts as the shared click and callback handler for the hero-select, level-select and lucky-wheel
 * menus. It opens function panels from Resources under FunctionPanelParent, switches scenes, and
 * applies purchase and unlock results to PlayerStoreData. Start registers the instance in
 * GameData.eventHandleFunction, and static callbacks and separately spawned panels call back
 * through that reference. Opening a panel usually turns off camera hero rotation through
 * SetActiveRotate, and closing it turns rotation back on. Scene changes show a loading overlay,
 * keep GlobalData and often the selected hero alive with DontDestroyOnLoad, and store
 * lastLevelName and nextLevelName in GlobalPlayerInfo for the next scene.
 */
using UnityEngine;
using System.Collections;
using System;
using GameSpace;
using System.Collections.Generic;
using WowPackage;

/// <summary>
/// 触发各种事件
/// </summary>
public class EventHandleFunction : MonoBehaviour
{

    /// <summary>
    /// Loading overlay prefab, loaded once in Start. InstansLoadingPreFab clones it, so every scene
    /// change here depends on Start having run first.
    /// </summary>
    private GameObject load;

    private GameObject BuyToken;

    /// <summary>
    /// Start sets this only when CheckTimeForReward reports a claimable reward. While it is true,
    /// Update schedules FlashInterval, and nothing in this class clears it.
    /// </summary>
    private bool isFlash;

    //红点图标
    private Texture Normal;
    /// <summary>
    /// Normal and press are the two textures that FlashInterval swaps onto the gift button's
    /// UITexture.
    /// </summary>
    private Texture press;
    private GameObject Giftbtn;
    private string CurrName;
    //每日登录礼包宝箱闪亮的变量
    private int flashCount;
    public EventHandleFunction()
    {
    }
    /// <summary>
    /// Cached BattleSceneManager component. Read it only through SceneManager, which does the name
    /// lookup and caching.
    /// </summary>
    protected BattleSceneManager sceneManager;
    protected BattleSceneManager SceneManager
    {
        get
        {
            // Returns null whenever no object named BattleSceneManager exists, even if a component
            // was cached earlier, so callers must check for null. Once the object is found,
            // GetComponent runs only while the cache is empty.
            if (GameObject.Find("BattleSceneManager") == null)
            {
                return null;
            }
            else if (!sceneManager)
            {
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            }
            return sceneManager;
        }
    }
    /// <summary>
    /// Taken from the GlobalData object in Start. GoEndLess and sureToEndLess write the game mode
    /// through it before StartClick reads it back.
    /// </summary>
    GlobalPlayerInfo globalPlayer;

    /// <summary>
    /// These hold the last name-entry panel and redeem-code panel created. Opening either one again
    /// destroys the held copy first, so the same panel never stacks twice.
    /// </summary>
    private GameObject PlayerNamePanelClone;
    private GameObject DuiHuanMaPanelClone;

    #region 按钮点击事件
    /// <summary>
    /// 触发各种事件
    /// </summary>
    //Use this for initialization
    void Start()
    {
        // The mode is reset to SingleMission every time this component starts, so endless mode has
        // to be chosen again through GoEndLess.
        globalPlayer = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>();
        globalPlayer.currentGameMode = GameMode.SingleMission;
        // Registration happens before the login-gift task is scheduled below. ShowLoginGiftMethod
        // is static and reaches this instance only through GameData.eventHandleFunction.
        GameData.eventHandleFunction = this;
        CurrName = string.Empty;
        Giftbtn = GameObject.Find("GiftBack");
        Normal = Resources.Load("Texture/Achievement/bg_sign") as Texture;
        press = Resources.Load("Texture/Achievement/bg_sign_2") as Texture;
        isFlash = false;
        load = Resources.Load("FunctionPanel/Loading") as GameObject;
	    BuyToken = Resources.Load("FunctionPanel/BuyTokenItemPanel") as GameObject;
        if (CheckTimeForReward())
        {
            isFlash = true;
        }
        // The login-gift check is not run inline in Start. It is queued as a BatchManager task
        // with ShowLoginGiftMethod as the callback.
        BatchManager.instance.addTask(null, ShowLoginGiftMethod, 1, true);
    }
    //闪烁图片
    void Update(){
        // On every frame while isFlash is true, another FlashInterval call is scheduled for 0.5
        // seconds later.
        if (isFlash) {
            Invoke("FlashInterval", 0.5f);
        }
    }

    /// <summary>
    /// Static so it can be passed as a task callback. It acts on whichever instance is registered
    /// in GameData.eventHandleFunction and does nothing when that is null.
    /// </summary>
    static void ShowLoginGiftMethod(Events evt) {
        Debug.Log("弹出登录奖励对话框:" + GlobalPlayerInfo.Instance.nextLevelName);
        // When the player arrives from the level-select scene, the gift window is skipped
        // entirely.
        if (GlobalPlayerInfo.Instance.lastLevelName == "SelectLevel")
        {
            return;
        }

        // recvGiftWin is static, so the sign-in gift window opens at most once until something
        // resets that flag, even if this screen is loaded again. It does not open a second one
        // over a sign-in panel the player has already opened.
        if(PlayerStoreData.Instance.checkGetGift() && GameData.eventHandleFunction != null && GameData.recvGiftWin == false && GameObject.Find("PanelOut") == null){
            GameData.eventHandleFunction.GiftBagClick();
            GameData.recvGiftWin = true;
        }
    }

    ////忑忐心里的每日登录礼包闪亮
    IEnumerator FlashInterval() {
        // The parity of flashCount picks the texture: counts 1, 3 and 5 show Normal, and counts 2,
        // 4 and 6 show press. Giftbtn is the GiftBack object found in Start and must have a
        // UITexture child.
        flashCount++;
        if (flashCount % 2 == 0) {
            Giftbtn.GetComponentInChildren<UITexture>().mainTexture = press;
        }
        else {
            Giftbtn.GetComponentInChildren<UITexture>().mainTexture = Normal;
        }
        yield return null;
    }


    /// <summary>
    /// Each of the four known button names sets the nickname and selectedCharID 1 to 4, highlights
    /// that hero, and copies its level, experience and innate list into the current-hero fields. An
    /// unknown name changes none of these but still refreshes the label and stars for the current
    /// ID.
    /// </summary>
    public void SelectHero(string name)
    {
        EnableSelectHero enableSelectHero = GameObject.Find("InPanel").GetComponent<EnableSelectHero>();
        // Kept so the selection voice line plays only when the chosen hero actually changes, not
        // when the same hero is pressed again.
        int oldHeroID = PlayerStoreData.Instance.selectedCharID;
        switch (name)
        {
            case "Coken1":
                PlayerStoreData.Instance.heroNickName = "比尔";
                PlayerStoreData.Instance.selectedCharID = 1;
                enableSelectHero.HeroBtnOnClick(1);
                setLevelAndExp(PlayerStoreData.Instance.CokenLevel, PlayerStoreData.Instance.CokenExp, PlayerStoreData.Instance.cokenInnateList);
                break;
            case "Roy2":
                PlayerStoreData.Instance.heroNickName = "露丝";
                PlayerStoreData.Instance.selectedCharID = 2;
                enableSelectHero.HeroBtnOnClick(2);
                setLevelAndExp(PlayerStoreData.Instance.RoyLevel, PlayerStoreData.Instance.RoyExp, PlayerStoreData.Instance.royInnateList);
                break;
            case "Bernard3":
                PlayerStoreData.Instance.heroNickName = "尼禄";
                PlayerStoreData.Instance.selectedCharID = 3;
                enableSelectHero.HeroBtnOnClick(3);
                setLevelAndExp(PlayerStoreData.Instance.BernardLevel, PlayerStoreData.Instance.BernardExp, PlayerStoreData.Instance.bernardInnateList);
                break;
            case "Ruby4":
                PlayerStoreData.Instance.heroNickName = "温妮";
                PlayerStoreData.Instance.selectedCharID = 4;
                enableSelectHero.HeroBtnOnClick(4);
                setLevelAndExp(PlayerStoreData.Instance.RubyLevel, PlayerStoreData.Instance.RubyExp, PlayerStoreData.Instance.rubyInnateList);
                break;
        }
         
        enableSelectHero.heroName.text = "Lv" + PlayerStoreData.Instance.Level + " " + PlayerStoreData.Instance.heroNickName;
		
        // The number of lit stars equals the hero ID. For ID 2, the first loop disables
        // StarShowHero[3] and [2], and the second loop enables [0] and [1]. For ID 4 the first
        // loop is skipped and all four are enabled, so StarShowHero needs at least four entries.
        if (PlayerStoreData.Instance.selectedCharID < 4)
        {
            for (int i = 4; i > PlayerStoreData.Instance.selectedCharID; i--)
            {
                enableSelectHero.StarShowHero[i - 1].enabled = false;
            }
        }
        for (int j = 0; j < PlayerStoreData.Instance.selectedCharID; j++)
        {
            enableSelectHero.StarShowHero[j].enabled = true;
        }
        enableSelectHero.setHeroAttribute();
        if (oldHeroID != PlayerStoreData.Instance.selectedCharID)
        {
            RoleTalkManager.instance.play(RoleTalkKind.SelectRole);
        }
    }

    /// <summary>
    /// 设置某个人物的内甲全部信息。
    /// </summary>
    /// <param name="selectLevel"></param>
    /// <param name="selectExp"></param>
    /// <param name="selectInnateList"></param>
    private void setLevelAndExp(int selectLevel, int selectExp, List<CharacterInnateData> selectInnateList)
    {
        // innateList receives the same List object the caller passed in, since List is a reference
        // type. Later edits made through innateList therefore change that hero's own list.
        PlayerStoreData.Instance.Level = selectLevel;
        PlayerStoreData.Instance.Exp = selectExp;
        PlayerStoreData.Instance.innateList = selectInnateList;
    }

    //点击设置按钮函数
    private void SettingPanelClick()
    {
        // CloseSettingPanelClick calls back through GameData.eventHandleFunction, so this
        // registration must exist before the settings panel opens.
        if (GameData.eventHandleFunction == null)
        {
            GameData.eventHandleFunction = this;
        }
        InstantiateFunctionPanel("SettingPanel");
    }

    public void CloseSettingPanelClick(GameObject panelGo)
    {
        Debug.Log("CloseSettingPanelClick:" + panelGo.name);
        // Player data is saved on every close of the settings panel, before rotation returns and
        // the panel is destroyed.
        PlayerStoreData.Instance.SaveData();
        GameData.eventHandleFunction.SetActiveRotate(true);
        Destroy(panelGo);
    }
    //点击兑换码按钮函数
    private void DuiHuanMaClick()
    {
        if (GameData.eventHandleFunction == null)
        {
            GameData.eventHandleFunction = this;
        }
        SetActiveRotate(false);
        // Once the redeem-code gift has been received, only a message is pushed and no panel
        // opens.
        if (PlayerStoreData.Instance.haveDuiHuanGift)
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("DuiHuanMaErrorOne"));
            return;
        }
        if (DuiHuanMaPanelClone != null)
        {
            UnityEngine.Object.Destroy(DuiHuanMaPanelClone);
        }
        GameObject panelGo = Resources.Load("FunctionPanel/DuiHuanMaPanel") as GameObject;
        DuiHuanMaPanelClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        DuiHuanMaPanelClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        DuiHuanMaPanelClone.transform.localPosition = new Vector3(0, 0, -1000);
        DuiHuanMaPanelClone.transform.localScale = new Vector3(1, 1, 1);
    }

    public void CloseDuiHuanMaClick(GameObject panelGo)
    {
        Debug.Log("CloseDuiHuanMaClick:" + panelGo.name);
        GameData.eventHandleFunction.SetActiveRotate(true);
        Destroy(panelGo);
    }

    //按了礼包
    public void GiftBagClick()
    {
        // Besides the button, ShowLoginGiftMethod calls this to open the daily sign panel
        // automatically.
        CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
        InstantiateFunctionPanel("DailySignPanel");
    }

    public void DayGiftClick()
    {
        SetActiveRotate(false);
        CommonFunction.gamePointHandle(GamePointState.GIFT_COUNT);
        // The daily-gift flag is cleared before the sign panel is created.
        GameData.isDailyGift = false;

        GameObject functionPanel = Resources.Load("FunctionPanel/MasterSignPanel") as GameObject;
        GameObject functionPanelClone = UnityEngine.Object.Instantiate(functionPanel) as GameObject;
        functionPanelClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        functionPanelClone.transform.localPosition = new Vector3(0, 0, -800);
        functionPanelClone.transform.localScale = new Vector3(1, 1, 1);
        // On the MasterSignPanel copy created here, the btn_Login child is hidden right after
        // instantiation.
        GameObject btn_Login = GameObjectUtil.findChild(functionPanelClone, "btn_Login");
        GameObjectUtil.hide(btn_Login.gameObject);
    }

    //按下了成就按钮
    private void AchieveClick()
    {
        CommonFunction.gamePointHandle(GamePointState.ACHIEVEMENT_COUNT);
        // The new-achievement flag and its hint icon are cleared on the first open after the flag
        // was set. GameData.enableSelectHero must be assigned whenever this flag is true.
        if (PlayerStoreData.Instance.isNewAchieve)
        {
            PlayerStoreData.Instance.isNewAchieve = false;
            GameData.enableSelectHero.achievePointOutIcon.gameObject.SetActive(false);
        }
        InstantiateFunctionPanel("AchievementPanel");
    }

    //按下了幸运转盘
    private void SelectHeroWheelClick()
    {
        CommonFunction.gamePointHandle(GamePointState.LUCKY_CHEEL_COUNT);
        InstansLoadingPreFab();
        // lastLevelName tells WheelGoBack which scene to return to from LuckyWheel. The two wheel
        // entry points differ only in this value and in whether unused assets are unloaded first.
        GlobalPlayerInfo.Instance.lastLevelName = "SelectHero";

        // GlobalData is kept through the scene load so GlobalPlayerInfo, including lastLevelName,
        // is still present in LuckyWheel.
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        Application.LoadLevelAsync("LuckyWheel");
    }

    //幸运转盘
    private void SelectLevelWheelClick()
    {
        Resources.UnloadUnusedAssets();
        InstansLoadingPreFab();
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";

        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        Application.LoadLevelAsync("LuckyWheel");
    }


    //  排行榜
    public void RankingList()
    {
        // Without a network connection, only a message is shown. With one, the list panel opens in
        // both branches, and a server query starts first only when a nickname exists.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("联网+玩家昵称：" + PlayerStoreData.Instance.nickName);
            if (PlayerStoreData.Instance.nickName != string.Empty)
            {
                Debug.Log("开始查询服务器排行榜！！");
                RankListManager.instance.QureyRankToServer();
                ShowRankingList();
            }
            else
            {
                ShowRankingList();
            }
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"));
            Debug.Log("没联网");
        }
    }

    //每日任务
    private void dailyTaskClick()
    {
        CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);
        if (PlayerStoreData.Instance.isNewTask)
        {
            PlayerStoreData.Instance.isNewTask = false;
            GameData.enableSelectHero.pointOutIcon.gameObject.SetActive(false);
        }
        InstantiateFunctionPanel("DailyTaskPanel");
    }

    //首充有礼和 唯一礼包 的功能一样
    private void giftTaskClick()
    {
        // Counts the click and clears the task hint the same way dailyTaskClick does. A
        // ShouChongGiftType of 1 opens the first-recharge panel, and any other value opens the
        // gift task panel.
        CommonFunction.gamePointHandle(GamePointState.DAILY_TASK_COUNT);
        if (PlayerStoreData.Instance.isNewTask)
        {
            PlayerStoreData.Instance.isNewTask = false;
            GameData.enableSelectHero.pointOutIcon.gameObject.SetActive(false);
        }
        if (PlayerStoreData.Instance.ShouChongGiftType == 1)
        {
            InstantiateFunctionPanel("FirstChongZhiPanel");
        }
        else
        {
            InstantiateFunctionPanel("GiftTaskPanel");
        }
    }

    public void ShowPlayerName()
    {
        // The previous clone is destroyed first, so repeated calls leave exactly one name panel.
        if (PlayerNamePanelClone != null)
        {
            GameObject.Destroy(PlayerNamePanelClone);
        }
        GameObject panelGo = Resources.Load("FunctionPanel/PlayerNamePanel") as GameObject;
        PlayerNamePanelClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        PlayerNamePanelClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        PlayerNamePanelClone.transform.localPosition = new Vector3(0, 0, -1000);
        PlayerNamePanelClone.transform.localScale = new Vector3(1, 1, 1);
    }

    private void TiShiWarn()
    {
        GameObject panelGo = Resources.Load("FunctionPanel/NetTishiPanel") as GameObject;
        GameObject panelGoClone = (GameObject)UnityEngine.Object.Instantiate(panelGo);
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -1000);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
    }

    public void GoEndLess()
    {
        // charData is indexed by selectedCharID - 1, so IDs 1 to 4 map to slots 0 to 3. When the
        // selected hero is locked, the button does nothing.
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        if (PlayerStoreData.Instance.EndlessHasUnlock)
        {
            CommonFunction.gamePointHandle(GamePointState.ENDLESS_MODUL_COUNT);
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // With no nickname, the nickname is requested through CommonFunction and then
                // checked again. If it is still empty right after that call, the name-entry panel
                // opens instead of starting the game.
                if (PlayerStoreData.Instance.nickName == string.Empty)
                {
                    Debug.Log("昵称为空调用服务器根据设备id查询昵称");
                    CommonFunction.getUserNickName();
                }
                if (PlayerStoreData.Instance.nickName != string.Empty)
                {
                    // The mode must be set before StartClick, which branches on currentGameMode.
                    globalPlayer.currentGameMode = GameMode.EndlessChallenge;
                    DontDestroyOnLoad(GameObject.Find("GlobalData"));
                    StartClick();
                }
                else
                {
                    ShowPlayerName();
                }
            }
            else
            {
                GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().tiSHiPanel();
            }
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Global").GetScript("EndLessDesc"));
        }
    }

    /// <summary>
    /// Performs the same final steps as the nickname branch of GoEndLess, but skips the lock,
    /// unlock and network checks.
    /// </summary>
    private void sureToEndLess(GameObject obj)
    {
        globalPlayer.currentGameMode = GameMode.EndlessChallenge;
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        StartClick();
    }

    public void ShowLoadingState()
    {
        // Expects an object named Loading to already be in the scene, and only enables its panel
        // and animation. InstansLoadingPreFab, by contrast, creates a new overlay.
        GameObject Loading = GameObject.Find("Loading");
        Loading.GetComponent<UIPanel>().enabled = true;
        Loading.GetComponent<LoadingAnimation>().enabled = true;
    }

    #endregion
    private void selectLevelGoBack()
    {
        // Data is saved and GlobalData is marked to survive before the async load into SelectHero
        // begins.
        PlayerStoreData.Instance.SaveData();
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        InstansLoadingPreFab();
        GlobalPlayerInfo.Instance.lastLevelName = "SelectHero";
        Application.LoadLevelAsync("SelectHero");
    }

    #region  打开一些功能模块的对话窗口

    /// <summary>
    /// This is the shared panel opener. It disables hero rotation, loads FunctionPanel/ plus
    /// panelName from Resources, and parents the clone under FunctionPanelParent at z -800 with
    /// unit scale. Every call creates a new instance, and nothing here removes an earlier copy of
    /// the same panel.
    /// </summary>
    private void InstantiateFunctionPanel(string panelName)
    {
        Debug.Log("panelName :" + panelName);
        SetActiveRotate(false);
        GameObject panelGo = Resources.Load("FunctionPanel/" + panelName) as GameObject;
        GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -800);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);

        // The one-jiao pack is placed at z -1000 instead and also renders the selected hero
        // holding its current gun.
        if (panelName.Equals("OneJiaoGiftPack"))
        {
            panelGoClone.transform.localPosition = new Vector3(0, 0, -1000);
            CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID, PlayerStoreData.Instance.SelectedChar.outfit.currentGunID, true);
        }
    }

    #endregion

    private void SelectHeroGoBack()
    {
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        InstansLoadingPreFab();
        Application.LoadLevelAsync("MainMenu");
    }

    /// <summary>
    /// Only an object whose name contains EventHandle prunes the heroes when it is destroyed. Other
    /// objects carrying this script leave the Player objects alone.
    /// </summary>
    void OnDestroy()
    {
        Debug.Log("OnDestroy EventHandleFunction:" + gameObject.name);
        if (gameObject.name.IndexOf("EventHandle") >= 0)
        {
            destroyOtherHero();
        }
    }

    private void ShopNGUIClick()
    {
        Debug.Log("ShopNGUIClick");
    }

    /// <summary>
    /// Forces the Weapon category. Unlike ShopClick, it shows no loading overlay and marks nothing
    /// to survive the load.
    /// </summary>
    private void GuideLevelShopClick()
    {
        GameData.categoryGlobal = ShopCategory.Weapon;
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        GlobalPlayerInfo.Instance.nextLevelName = Application.loadedLevelName;
        Application.LoadLevelAsync("Shop");
    }
    private void ShopClick()
    {
        Debug.Log("当前人物id:" + PlayerStoreData.Instance.selectedCharID + "    " + PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked);
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        // A category already set by heroGunClick, heroAttributeClick or heroSkillClick is kept.
        // Package is used only when no category is set.
        if (GameData.categoryGlobal == ShopCategory.Null)
        {
            GameData.categoryGlobal = ShopCategory.Package;
        }
        CommonFunction.gamePointHandle(GamePointState.ENTER_SHOP_COUNT);   //商店数目
        GlobalPlayerInfo.Instance.lastLevelName = "SelectHero";
        GlobalPlayerInfo.Instance.nextLevelName = Application.loadedLevelName;
        GameObject mainPlayer = findSelectPlayer();
        // Unity's DontDestroyOnLoad applies to root objects, so the hero is detached from its
        // parent before being carried into the Shop scene.
        mainPlayer.transform.parent = null;
        InstansLoadingPreFab();
        DontDestroyOnLoad(mainPlayer);
        Resources.UnloadUnusedAssets();
        mainPlayer = CommonFunction.getMainPlayer(false);
        Application.LoadLevelAsync("Shop");
    }

    /// <summary>
    /// Keeps the Player-tagged objects whose name contains the selected hero's name and destroys
    /// all others. If the ID is outside 1 to 4, className stays empty, every name contains an empty
    /// string, and nothing is destroyed.
    /// </summary>
    private void destroyOtherHero()
    {
        string className = string.Empty;
        switch (PlayerStoreData.Instance.selectedCharID)
        {
            case 1:
                className = "Cohen";
                break;
            case 2:
                className = "Roy";
                break;
            case 3:
                className = "Bernard";
                break;
            case 4:
                className = "Ruby";
                break;
        }
        GameObject[] mainPlayers = FindTag.instance.finds("Player", true);
        for (int i = 0; i < mainPlayers.Length; i++)
        {
            string mainPlayerName = mainPlayers[i].name;
            if (mainPlayerName.Contains(className))
            {
                continue;
            }
            else
            {
                Destroy(mainPlayers[i]);
            }
        }
    }

    /// <summary>
    /// Uses the same ID-to-name mapping as destroyOtherHero and returns the first Player-tagged
    /// object whose name contains that name. Returns null when none matches. With an ID outside 1
    /// to 4, the empty name matches the first object found.
    /// </summary>
    private GameObject findSelectPlayer()
    {
        string className = string.Empty;
        switch (PlayerStoreData.Instance.selectedCharID)
        {
            case 1:
                className = "Cohen";
                break;
            case 2:
                className = "Roy";
                break;
            case 3:
                className = "Bernard";
                break;
            case 4:
                className = "Ruby";
                break;
        }
        GameObject[] mainPlayers = FindTag.instance.finds("Player", true);
        for (int i = 0; i < mainPlayers.Length; i++)
        {
            string mainPlayerName = mainPlayers[i].name;
            if (mainPlayerName.Contains(className))
            {
                return mainPlayers[i];
            }
        }
        return null;
    }

    //买武器
    private void heroGunClick()
    {
        Debug.Log("首页武器按钮点击");
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        // Counts the weapon button, sets the Weapon category, then hands off to ShopClick, which
        // repeats the lock check and keeps this category.
        CommonFunction.gamePointHandle(GamePointState.INITIAL_WEAPON_COUNT);
        GameData.categoryGlobal = ShopCategory.Weapon;
        ShopClick();
    }
    //买属性
    private void heroAttributeClick()
    {
        Debug.Log("首页属性按钮点击");
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        CommonFunction.gamePointHandle(GamePointState.INITIAL_PROP_COUNT);
        GameData.categoryGlobal = ShopCategory.Innate;
        ShopClick();
    }

    public void OneJiaoPanelClick()
    {
        InstantiateFunctionPanel("OneJiaoGiftPack");
    }

    //买技能
    private void heroSkillClick()
    {
        Debug.Log("首页技能按钮点击");
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        CommonFunction.gamePointHandle(GamePointState.INITIAL_SKILL_COUNT);
        GameData.categoryGlobal = ShopCategory.Skill;
        ShopClick();
    }
    private void RankClick()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Unlike RankingList, this queries the server whether or not the player has a
            // nickname.
            RankListManager.instance.QureyRankToServer();
            ShowRankingList();
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"));
        }
    }

    public void ShowRankingList()
    {
        InstantiateFunctionPanel("RankingListPanel");
    }

    private void selectLevelShopClick()
    {
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        GlobalPlayerInfo.Instance.nextLevelName = Application.loadedLevelName;
        // Gets the hero from CommonFunction.getMainPlayer instead of searching Player-tagged
        // objects by name as ShopClick does.
        GameObject mainPlayer = CommonFunction.getMainPlayer(false);
        InstansLoadingPreFab();
        DontDestroyOnLoad(mainPlayer);
        Resources.UnloadUnusedAssets();
        Application.LoadLevelAsync("Shop");
    }

    private void UnLockClick()
    {
        // Acts only when exactly one finger is down. With no touch input, touchCount is 0 and the
        // handler returns without doing anything.
        if (Input.touchCount != 1)
        {
            return;
        }
        CommonFunction.gamePointHandle(GamePointState.UNLOCK_HERO, StaticGameScripts.GetSceneScript("SelectLevel").GetScript("Unlock") + PlayerStoreData.Instance.heroNickName);
        SetActiveRotate(false);


        // selectedCharID is 1-based, while UnLockWho receives index - 1, which is 0 for hero 1.
        int index = PlayerStoreData.Instance.selectedCharID;

        // 打开解锁提示窗口，不同的英雄使用不同的提示
        GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().UnLockWho(index - 1);
    }

    private void StartClick()
    {
        if (PlayerStoreData.Instance.charData[PlayerStoreData.Instance.selectedCharID - 1].isLocked)
        {
            return;
        }
        // The hero is detached to the root before DontDestroyOnLoad so it survives into
        // SelectLevel, LoadingPage or Lobby.
        GameObject mainPlayer = findSelectPlayer();
        mainPlayer.transform.parent = null;

        InstansLoadingPreFab();

        DontDestroyOnLoad(mainPlayer);
        GlobalPlayerInfo.Instance.lastLevelName = "SelectHero";
        GameData.CurrentSenceMapID = 201;
        // SingleMission loads SelectLevel. EndlessChallenge takes its level and map from CsConst,
        // sets isEndLessBack and loads LoadingPage. LAN and internet modes load Lobby through
        // SceneTools. Any other mode has already kept the hero and shown the loading overlay but
        // loads no scene.
        if (GlobalPlayerInfo.Instance.currentGameMode == GameMode.SingleMission)
        {
            GlobalPlayerInfo.Instance.nextLevelName = Application.loadedLevelName;
            Application.LoadLevelAsync("SelectLevel");
        }
        else if (GlobalPlayerInfo.Instance.currentGameMode == GameMode.EndlessChallenge)
        {
            GlobalPlayerInfo.Instance.nextLevelName = CsConst.EndlessModeLevel;
            GlobalPlayerInfo.Instance.currentMapID = CsConst.EndlessModeMapiD;
            GameData.isEndLessBack = true;
            // The endless run counter for the day returns to zero on the first start of a new day,
            // as judged by CheckFirstTimeToday.
            if (CommonFunction.CheckFirstTimeToday())
            {
                PlayerStoreData.Instance.EndlessTimesToday = 0;
            }
            Application.LoadLevelAsync("LoadingPage");
        }
        else if (GlobalPlayerInfo.Instance.currentGameMode == GameMode.LANGame || GlobalPlayerInfo.Instance.currentGameMode == GameMode.InterGame)
        {
            SceneTools.LoadLevel("Lobby");
        }
       
    }

    #region 买DF GOLD 经验
    //买DF
    public void BuyDFIClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        CommonFunction.gamePointHandle(GamePointState.CLICK_DIAMOND_COUNT);

        // The warn panel's UIPanel and collider are turned off before the conversion panel opens.
        HideFirstWindow();
        SetActiveRotate(false);
        ResourcesTokenPreFab(false);

    }
    //点击买升级经验
    private void BuyLevelExpClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
    }
    //买钱
    public void BuyMoneyClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        CommonFunction.gamePointHandle(GamePointState.CLICK_GOLD_COUNT);

        HideFirstWindow();
        SetActiveRotate(false);
        ResourcesTokenPreFab(true);
    }

    /// <summary>
    /// The gold and diamond entry points open the same ConversionPanel prefab. The old copy is
    /// removed with DestroyImmediate, not the end-of-frame Destroy, so it is gone before the new
    /// copy takes the name ConversionPanel that later lookups search for.
    /// </summary>
    private void ResourcesTokenPreFab(bool isGold)
    {
        var oldPanel = GameObject.Find("ConversionPanel");
        if (oldPanel != null)
        {
            DestroyImmediate(oldPanel);
        }

        GameObject panelGo = Resources.Load("FunctionPanel/ConversionPanel") as GameObject;
        GameObject panelGoClone = (GameObject)UnityEngine.Object.Instantiate(panelGo);
        panelGoClone.name = "ConversionPanel";
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -400);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
    }

    // '是的' 支付
    private void SureBtnClick(GameObject obj)
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        GameObject WarnPanel = GameObject.Find("WarnPanel");
        // The warn panel is first asked to handle the hero being paid for. It is then moved to y
        // 1500 and its collider and panel are disabled.
        WarnPanel.transform.localPosition = new Vector3(0, 1500, -400);
        WarnPanel.GetComponent<WarnPanleCenter>().GetHeroModelByPay(PlayerStoreData.Instance.selectedCharID);
        WarnPanel.GetComponent<BoxCollider>().enabled = false;
        WarnPanel.GetComponent<UIPanel>().enabled = false;
    }

    private void CloseBtnClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        GameObject.Find("WarnPanel").GetComponent<BoxCollider>().enabled = false;
        GameObject.Find("WarnPanel").GetComponent<UIPanel>().enabled = false;
        SetActiveRotate(true);
    }
    private void NoGoldToPay()
    {
        // Opens the gold purchase, then closes the warn panel. Because CloseBtnClick runs last,
        // hero rotation ends enabled even though BuyMoneyClick turned it off. Both calls repeat
        // the single-touch check.
        BuyMoneyClick();
        CloseBtnClick();
    }

    private void NoDFIToPay()
    {
        BuyDFIClick();
        CloseBtnClick();
    }
    #endregion

    #region  幸运转盘事件入口
    //幸运转盘事件入口
    private void WheelGoBack()
    {
        // Loads whatever scene SelectHeroWheelClick or SelectLevelWheelClick stored in
        // lastLevelName.
        if (Input.touchCount != 1)
        {
            return;
        }
        Resources.UnloadUnusedAssets();
        InstansLoadingPreFab();
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        Application.LoadLevelAsync(GlobalPlayerInfo.Instance.lastLevelName);
    }

    private void WheelBuyDFIClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        ResourcesTokenPreFab(false);
    }
    //买钱
    private void WheelBuyGoldClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        ResourcesTokenPreFab(true);
    }
    #endregion



    #region 不联网提示事件
    private void NoLineWarnBoard()
    {
        // Forwards the click to TishiPanelCenter on the object named tishi, the name
        // InstansWarnBoard gives its clones.
        GameObject.Find("tishi").GetComponent<TishiPanelCenter>().ClickSure();
    }

    private void InstansWarnBoard()
    {
        // The old board is removed with Destroy, which takes effect at the end of the frame. Until
        // then, Find("tishi") can return either the old board or the new one.
        GameObject oldPanel = GameObject.Find("tishi");
        if (oldPanel != null)
        {
            Destroy(oldPanel);
        }

        GameObject panelGo = Resources.Load("FunctionPanel/TishiPanel") as GameObject;
        GameObject panelGoClone = (GameObject)UnityEngine.Object.Instantiate(panelGo);
        panelGoClone.name = "tishi";
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -1400);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion

    #region 加载预设
    //实例化loading预设体
    private void InstansLoadingPreFab()
    {
        // Relies on the load prefab from Start. The overlay is placed at z -1400, the same depth
        // as the tishi board, and its panel and animation are switched on.
        GameObject Loading = UnityEngine.Object.Instantiate(load) as GameObject;
        Loading.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        Loading.transform.localPosition = new Vector3(0, 0, -1400);

        Loading.GetComponent<UIPanel>().enabled = true;
        Loading.GetComponent<LoadingAnimation>().enabled = true;

        Loading.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion


    /// <summary>
    /// Switches the RotateHero component on the main camera on or off, adding or removing its
    /// events to match. The default is false, so a call with no argument disables rotation. It
    /// returns early when there is no main camera or no RotateHero.
    /// </summary>
    public void SetActiveRotate(bool isEnable = false)
    {
        if (Camera.main == null || Camera.main.transform.GetComponent<RotateHero>() == null)
        {
            return;
        }

        RotateHero rotateHero = Camera.main.transform.GetComponent<RotateHero>();
        if (rotateHero != null)
        {
	        Debug.Log("SetActiveRotate:" + isEnable);
            rotateHero.enabled = isEnable;
            if (isEnable)
            {
                rotateHero.addEvent();
            }
            else
            {
                rotateHero.removeEvent();
            }
        }
    }

    #region  签到功能
    //检查是否可以领取
    private bool CheckTimeForReward()
    {
        // An empty or missing last sign time counts as claimable.
        if (String.IsNullOrEmpty(PlayerStoreData.Instance.lastSignTime))
        {
            return true;
        }
        try
        {
            // The current time comes from the NTP client. Any exception from that fetch or from
            // parsing the stored time returns false.
            DateTime currentTime = NetTime.NTPTimeClient.GetInternetTime();
            DateTime lastSignDateTime = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);
            // Only the days of the year are compared, and the absolute gap is taken. Example: last
            // sign at 22:00 on day 100 and now 18:00 on day 101; now plus 3 hours is 21, and 22 >=
            // 21 gives true. At 20:00, the shifted hour is 23 and the result is false. At 22:00,
            // it wraps to 1, so it is true. On the same day the result is false.
            if (Mathf.Abs(lastSignDateTime.DayOfYear - currentTime.DayOfYear) >= 1)
            {
                int lastSignHour = lastSignDateTime.Hour;
                DateTime afterCurrentTime = currentTime.AddHours(3);
                if (lastSignHour >= afterCurrentTime.Hour)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        catch (Exception)
        {
            return false;
        }
        return false;
    }
    #endregion

    #region

    private void NotEnoughSureClick(GameObject btn)
    {
    }

    /// <summary>
    /// Unpauses the battle when a battle scene manager exists, turns rotation back on, and destroys
    /// the button's grandparent, which must be the whole panel.
    /// </summary>
    private void NotEnoughCloseClick(GameObject btn)
    {
        if (SceneManager != null)
        {
            SceneManager.PauseGame(false);
        }
        SetActiveRotate(true);
        Destroy(btn.transform.parent.parent.gameObject);
    }
    #endregion



    #region 通用计费点函数
    private void HideFirstWindow()
    {
        // Does nothing when no WarnPanel exists.
        GameObject warnPanel = GameObject.Find("WarnPanel");
        if (warnPanel != null)
        {
            warnPanel.GetComponent<UIPanel>().enabled = false;
            warnPanel.GetComponent<BoxCollider>().enabled = false;
        }
    }
    #endregion

    #region  选择英雄场景返回

    //返回
    private void SelectLevelGoBack()
    {
        // Takes the same steps as SelectHeroGoBack, but loads SelectHero and requires exactly one
        // touch.
        if (Input.touchCount != 1)
        {
            return;
        }
        DontDestroyOnLoad(GameObject.Find("GlobalData"));
        InstansLoadingPreFab();
        Application.LoadLevelAsync("SelectHero");
    }
    #endregion

    private void EgameMoreGame()
    {
        Debug.Log("EgameMoreGame");
        AboutClickFunctionEvent("more");
    }

    private void EgameAbout()
    {
        Debug.Log("EgameAbout");
        AboutClickFunctionEvent("about");
    }

    /// <summary>
    /// The about and btnHelp kinds build text and open the AboutUsPanel. The more kind opens a web
    /// page, and any other value does nothing. In the help text, bracketed hex codes are NGUI color
    /// tags and [-] ends each colored span.
    /// </summary>
    public void AboutClickFunctionEvent(string kind)
    {
        string content = string.Empty;
        if (kind == "about")
        {
            content = content + "       本游戏的版权归示例科技有限公司所有，";
            content = content + "游戏中的文字、图片等内容均为游戏版权所有者的";
            content = content + "个人态度或立场，示例平台公司对此不承担任何法律责任。\n\n";
            content = content + "游戏名称：盟军敢死队3D\n";
            content = content + "游戏类型：动作射击\n";
            content = content + "游戏版本：V1.8.8\n";
            content = content + "公司名称：示例科技有限公司\n";
            content = content + "客服电话：010-55501234\n";
            content = content + "客服邮箱：support@studio.example";

            ShowAboutUsPanel("AbutouUS", "关于我们", content, "免责声明");
        }
        else if (kind == "btnHelp")
        {
            content = content + "[e5ec32]操作方式：[-]\n";
            content = content + "左边的摇杆负责角色移动\n";
            content = content + "右边的摇杆负责角色射击\n\n\n";
            content = content + "[e5ec32]射击方式调整：[-]\n";
            content = content + "战斗前勾上<自动瞄准>按钮可以实现自动射击，相反勾掉变成非自动射击需要用户自主选择攻击对象。\n\n";
            content = content + "[e5ec32]无尽模式：[-]\n";
            content = content + "想体验一直击杀僵尸的快感么，进入无尽模式没有错，这里有数不尽的僵尸，还可以在排行榜上显示你的大名。\n\n";
            ShowAboutUsPanel("Help", "帮助", content, string.Empty);
        }
        else if (kind == "more")
        {
            Application.OpenURL("http://wapgame.189.cn");
        }


    }

    private void ShowAboutUsPanel(string str, string title, string content, string contentTitle)
    {
        GameObject panelGo = Resources.Load("FunctionPanel/AboutUsPanel") as GameObject;
        GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        // Labels are matched by GameObject name. Labels with other names are left as they are, and
        // if the prefab lacks one of these names, that text is not shown.
        UILabel[] labels = panelGoClone.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (label.name.Equals("AboutUsStr_Title"))
            {
                label.text = title;
            }
            else if (label.name.Equals("Contents"))
            {
                label.text = content;
            }
            else if (label.name.Equals("ContentsTitle"))
            {
                label.text = contentTitle;
            }
        }
        panelGoClone.transform.localPosition = new Vector3(0, 0, -390);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);

        // Rotation is turned off only through the registered instance, and this step is skipped
        // when none is registered.
        if (GameData.eventHandleFunction != null)
        {
            Debug.Log("SetActiveRotate false");
            GameData.eventHandleFunction.SetActiveRotate(false);
        }
    }
#region  杀戮者礼包 失落致命兔 礼包 温妮礼包
    //按下了买杀戮者礼包按钮
    public void BuySlayerGiftPanel(GameObject close)
    {
        Debug.Log("调用购买杀戮者支付接口~");//此处调用支付代码
        // Only starts payment for the slayer charge point. The unlock and items are granted
        // separately in giveSlayerGift.
        CommonFunction.zhiFuOther(GameConstants.SlayerGiftID);//计费点  
    }


    //购买成功杀戮者礼包后给钱
    public void giveSlayerGift()
    {
        Debug.Log("购买成功杀戮者礼包后回调~");
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"));

        // Hero 3 lives in charData slot 2. The gun is bought before it is equipped, and it is
        // equipped only after selectedCharID has been switched to 3.
        Counter.OnUnlockChar(3);
        PlayerStoreData.Instance.charData[2].isLocked = false;
        PlayerStoreData.Instance.SaveData();
        PlayerStoreData.Instance.BuyGun(31);
        PlayerStoreData.Instance.BuyItem(2003, 5);
        PlayerStoreData.Instance.selectedCharID = 3;
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 31;
        // Destroys the current main player object if one is found, then removes the parent of the
        // btn_BuySlayer button.
        GameObject mainPlayer = CommonFunction.getMainPlayer(true);
        if (mainPlayer != null)
        {
            Destroy(mainPlayer);
        }
        Destroy(GameObject.Find("btn_BuySlayer").transform.parent.gameObject);
        PlayerStoreData.Instance.SaveData();
    }
    //购买失落致命兔礼包
    public void BuyLolitaGiftPanel()
    {
        Debug.Log("调用购买萝莉萝莉支付接口~");
        // The gift costs 25 diamonds. With 30, 5 remain and the gift is granted at once. With 20,
        // nothing is deducted, BuyType.LolitaGift is stored in GameData.buyTypeGlobal, and a
        // diamond purchase starts.
        if (PlayerStoreData.Instance.Diamond >= 25)
        {
            PlayerStoreData.Instance.Diamond -= 25;
            giveLolitaGift();
        }
        else
        {
            GameData.buyTypeGlobal = BuyType.LolitaGift;
            CommonFunction.buyMoney(true, GameConstants.buyDiamondFixed);
        }
    }

    //购买成功失落致命兔礼包后给钱
    public void giveLolitaGift()
    {
        Debug.Log("购买成功萝莉礼包后回调~");
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"));

        Counter.OnUnlockChar(2);
        // Hero 2 lives in slot 1. The steps mirror giveSlayerGift: unlock, save, add the gun and
        // item, select the hero, equip the gun, then remove the old player and the buy button's
        // parent.
        PlayerStoreData.Instance.charData[1].isLocked = false;
        PlayerStoreData.Instance.SaveData();
        PlayerStoreData.Instance.BuyGun(41);
        PlayerStoreData.Instance.BuyItem(2003, 5);
        PlayerStoreData.Instance.selectedCharID = 2;
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 41;
        GameObject mainPlayer = CommonFunction.getMainPlayer(true);
        if (mainPlayer != null)
        {
            Destroy(mainPlayer);
        }
        Destroy(GameObject.Find("btn_BuyLolita").transform.parent.gameObject);
        PlayerStoreData.Instance.SaveData();
    }

    //购买温妮礼包
    public void BuyWenNiGiftPanel()
    {
        Debug.Log("调用购买温妮支付接口~");//此处调用支付代码
        // Follows the same pattern at 150 diamonds. When short, BuyType.WenNiGift is recorded
        // before the diamond purchase starts.
        if (PlayerStoreData.Instance.Diamond >= 150)
        {
            PlayerStoreData.Instance.Diamond -= 150;
            giveWenNiGift();
        }
        else
        {
            GameData.buyTypeGlobal = BuyType.WenNiGift;
            CommonFunction.buyMoney(true, GameConstants.buyDiamondFixed);    //消费档位  320
        }
    }

    public void buyHeroCallBack()
    {
        // A value of -1 means no unlock is pending. The value is reset to -1 at the end, so a
        // repeated callback does nothing.
        if (GameData.currentUnlockHeroId == -1)
        {
            return;
        }

        int heroid = GameData.currentUnlockHeroId;
        int unlockMoney = PlayerStoreData.Instance.charData[heroid - 1].unlockMoney;
        // The price decides the currency: 5000 or more is taken from Gold, and less from Diamond.
        // For example, a price of 8000 costs 8000 gold, while 300 costs 300 diamonds. The consume
        // log string follows the form price#解锁name#currency.
        if (unlockMoney >= 5000)
        {
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, unlockMoney + "#解锁" + PlayerStoreData.Instance.charData[heroid - 1].charName + "#金币");
            PlayerStoreData.Instance.Gold -= unlockMoney;
        }
        else
        {
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, unlockMoney + "#解锁" + PlayerStoreData.Instance.charData[heroid - 1].charName + "#钻石");
            PlayerStoreData.Instance.Diamond -= unlockMoney;
        }

        Counter.OnUnlockChar(heroid);
        PlayerStoreData.Instance.charData[heroid - 1].isLocked = false;
        Debug.Log("已经解锁后的 heroid" + heroid);
        // Hero 4 also receives gun 82, but only when that gun is not already owned.
        if (heroid == 4 && !PlayerStoreData.Instance.HasGun(82)) // 温妮
        {
            PlayerStoreData.Instance.BuyGun(82);
        }
        PlayerStoreData.Instance.SaveData();
        // Makes the unlocked hero the current one, refreshes the gold, diamond and level display,
        // then starts the hero's rotation work.
        GameObject.Find("InPanel").GetComponent<EnableSelectHero>().HeroBtnOnClick(heroid); //成为当前英雄
        GameObject.Find("InPanel").GetComponent<EnableSelectHero>().ShowGoldDFILevel();     // 刷新训练等级。
        CommonFunction.GoWorkRotateHero();                                                  // 让人物开始工作。
        GameData.currentUnlockHeroId = -1;
    }

    //购买成功温妮礼包后给钱
    public void giveWenNiGift()
    {
        Debug.Log("购买成功温妮礼包后回调~");
        CommonFunction.ShowSuccess(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyPackageSuccess"));

        Counter.OnUnlockChar(4);
        // Hero 4 lives in slot 3. The steps mirror the other two gift handlers and end by removing
        // the parent of btn_BuyWenni.
        PlayerStoreData.Instance.charData[3].isLocked = false;
        PlayerStoreData.Instance.SaveData();
        PlayerStoreData.Instance.BuyGun(52);
        PlayerStoreData.Instance.BuyItem(2003, 5);
        PlayerStoreData.Instance.selectedCharID = 4;
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = 52;
        GameObject mainPlayer = CommonFunction.getMainPlayer(true);
        if (mainPlayer != null)
        {
            Destroy(mainPlayer);
        }
        Destroy(GameObject.Find("btn_BuyWenni").transform.parent.gameObject);
        PlayerStoreData.Instance.SaveData();
    }
#endregion

    #region 显示成就界面
    /// <summary>
    /// Unlike AchieveClick, this opens the panel directly, so rotation is not disabled and the
    /// panel sits at z -400. It then destroys the grandparent of this component's object, which is
    /// the panel hosting the button.
    /// </summary>
    private void ShowAchievementPanel()
    {
        GameObject panelGo = Resources.Load("FunctionPanel/AchievementPanel") as GameObject;
        GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -400);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
        Destroy(transform.parent.parent.gameObject);
    }
    #endregion

    #region 显示排行榜界面
    private void ShowRankPanel()
    {
        // With a network connection, it starts the server query, opens the list at z -400 and
        // closes the hosting panel. Without one, only a message appears and the hosting panel
        // stays open.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("联网+玩家昵称：" + PlayerStoreData.Instance.nickName);
            Debug.Log("开始查询服务器排行榜！！");
            RankListManager.instance.QureyRankToServer();
            GameObject panelGo = Resources.Load("FunctionPanel/RankingListPanel") as GameObject;
            GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
            panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
            panelGoClone.transform.localPosition = new Vector3(0, 0, -400);
            panelGoClone.transform.localScale = new Vector3(1, 1, 1);
            Destroy(transform.parent.parent.gameObject);
        }
        else
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("NoNetTiShi"));
            Debug.Log("没联网");
        }
    }
    #endregion

    #region 显示每日任务界面
    /// <summary>
    /// Opens the daily task panel at z -400 and closes the hosting panel. Unlike dailyTaskClick, it
    /// neither clears the new-task flag nor counts the click.
    /// </summary>
    private void ShowDailyTaskPanel()
    {
        GameObject panelGo = Resources.Load("FunctionPanel/DailyTaskPanel") as GameObject;
        GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -400);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
        Destroy(transform.parent.parent.gameObject);
    }
    #endregion

    #region 显示首充奖励界面
    /// <summary>
    /// Always opens GiftTaskPanel and ignores ShouChongGiftType, which giftTaskClick consults. It
    /// then closes the hosting panel.
    /// </summary>
    private void ShowGiftTaskPanel()
    {
        GameObject panelGo = Resources.Load("FunctionPanel/GiftTaskPanel") as GameObject;
        GameObject panelGoClone = UnityEngine.Object.Instantiate(panelGo) as GameObject;
        panelGoClone.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        panelGoClone.transform.localPosition = new Vector3(0, 0, -400);
        panelGoClone.transform.localScale = new Vector3(1, 1, 1);
        Destroy(transform.parent.parent.gameObject);
    }
    #endregion
}
