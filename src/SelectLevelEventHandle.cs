/*
 * Handles the button clicks on the level-select screen: weapon and item promotion panels, buying a
 * promoted gun, unlocking maps, and moving on to the loading, shop, hero or main-menu scenes. In
 * Start it registers itself as GameData.seHandle, removes a leftover battle camera and loads the
 * loading-overlay prefab. The Set... methods store data objects for the currently open panel, and
 * the matching click handlers read them later, so a setter must run before its handler. A gun
 * purchase goes through checkWeaponUnlock for currency and price. It then either deducts and
 * grants the gun through giveGun or giveXuanGuanTuiJianGun, or records a BuyType in GameData and
 * opens CommonFunction.buyMoney.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameSpace;

public class SelectLevelEventHandle : MonoBehaviour {

    /// <summary>
    /// Currency icons. Mission panels show TuGold when the buy type is 0 and TuDiamond otherwise.
    /// </summary>
    public Texture TuGold;
    public Texture TuDiamond;

    /// <summary>
    /// Loaded in Start and instantiated by InstansOnLoad, so InstansOnLoad only works after Start
    /// has run.
    /// </summary>
    private GameObject loadingPrefab = null;
    public GameObject LoadingShow;
    public GameObject autoFireImage;
    /// <summary>
    /// Holds the last weapon mission built by WeapontaskMission. The same object is also passed to
    /// SetlevelTaskData.
    /// </summary>
    private LevelTaskMission1Data mission1;

    private void Start()
    {
        // Publishes this instance in shared GameData so code outside this component can reach it.
        GameSpace.GameData.seHandle = this;
        // A battle camera can remain from an earlier scene. Its mask component is disabled and the
        // camera object is destroyed when level select starts.
        if (GameSpace.GameData.zombieBattleCamera != null)
        {
            GameSpace.GameData.cameraShakeRoot.GetComponent<UISceneLoadingMask>().enabled = false;
            GameObject battleCamera = GameSpace.GameData.zombieBattleCamera;
            // The shared reference is cleared before Destroy, so GameData no longer points at an
            // object that is being removed.
            GameSpace.GameData.zombieBattleCamera = null;
            Destroy(battleCamera);
            Debug.Log("Destory zombieBattleCamera");
        }
        loadingPrefab = Resources.Load("FunctionPanel/Loading") as GameObject;
    }

    private void InstansOnLoad()
    {
        // Spawns the loading overlay that is shown while SceneTools.LoadLevelAsync runs, and
        // attaches it under the object named FunctionPanelParent, which must exist in the scene.
        GameObject loading = (GameObject)Instantiate(loadingPrefab);
        loading.name = "Loading";
        loading.transform.parent = GameObject.Find("FunctionPanelParent").transform;
        loading.transform.localPosition = new Vector3(0f, 0f, -1400f);
        loading.GetComponent<UIPanel>().enabled = true;
        loading.GetComponent<LoadingAnimation>().enabled = true;
        // In Unity, assigning transform.parent keeps the world transform, so the local scale is
        // reset to 1 after re-parenting.
        loading.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// 警告Token不够
    /// </summary>
    public void WarnTokenNotEnough()
    {
    }
    /// <summary>
    /// 小额购买
    /// </summary>
    CheapSongData songNeedData = null;
    /// <summary>
    /// Stores the small-purchase panel data used later by CheapSongClick, CheapSongClose and
    /// CloseNotEnough.
    /// </summary>
    public void SetSyncCheapSong(CheapSongData cheapSong)
    {
        songNeedData = cheapSong;
    }

    void CheapSongClick()
    {
        // Acts only when exactly one touch is down. With no touches, or with multi-touch, the
        // click does nothing. The other handlers use the same guard.
        if (Input.touchCount == 1)
        {
            // The window closes only when GetGiftAndAsnc returns true. On false it stays open.
            if (songNeedData.GetGiftAndAsnc())
            {
                songNeedData.CloseWindow();
            }
        }
    }

    //点击关闭按钮
    void CheapSongClose()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        songNeedData.CloseWindow();
    }


    LevelTaskMission1Data levelTaskData = null;
    /// <summary>
    /// Overloaded with the LevelTaskMission2Data version below. The argument type decides whether
    /// levelTaskData or levelTaskData2 is filled.
    /// </summary>
    public void SetlevelTaskData(LevelTaskMission1Data mission1Data)
    {
        levelTaskData = mission1Data;
    }

    /// <summary>
    /// Closes the weapon-mission panel and then asks AllLevelTaskPanelhandler on StringOnTask to
    /// show the start-battle panel for currentMapID. This requires
    /// SetlevelTaskData(LevelTaskMission1Data) to have run first.
    /// </summary>
    void LevelTaskClickOK()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        Debug.Log("关闭");

        levelTaskData.CloseWindow();
        GameObject.Find("StringOnTask").GetComponent<AllLevelTaskPanelhandler>().ShowStartTaskBattle(GlobalPlayerInfo.Instance.currentMapID);
    }

    /// <summary>
    /// 玩家购买枪支
    /// </summary>
    public void LevelTaskBuyItem()
    {
        // Buys the gun whose id is in GameData.tuijianGunId, which AfterCloseStart or
        // tuiJianWeapon set before showing the panel.
        if (Input.touchCount != 1)
        {
            return;
        }

        int tuijianGunId = GameData.tuijianGunId;
        Debug.Log("tuijianGunId~~~~~~~~~~~~~~~~~~" + tuijianGunId);

        WeaponData weaponData = StaticGameData.GetWeaponData(tuijianGunId);

        // An id with no weapon data ends the purchase silently, with no currency change.
        if (weaponData == null)
        {
            return;
        }

        // Returns the currency and price to use: normal price once the weapon's level lock is
        // reached, otherwise the diamond unlock price.
        WeaponPriceData weaponPriceData = checkWeaponUnlock(weaponData);

        Debug.Log("weaponPriceData~~~~~~~~~~~~~~~~~~" + weaponPriceData._buyType + "       " + weaponPriceData._buyPrice);


        //玩家现金足够
        if (weaponPriceData._buyType == 0)
        {
            // Example: Gold 500 and price 300 leaves Gold at 200. Price 0 still takes 1 because of
            // Mathf.Max, while the check compares against 0.
            if (PlayerStoreData.Instance.Gold >= weaponPriceData._buyPrice)
            {
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponPriceData._buyPrice);
                //如果金币为0时，武器价格为1，则数据银行中的金币会是负数
                giveGun();
            }
            else
            {
                // Marks the pending purchase as BuyType.Weapon in shared GameData before opening
                // the gold purchase. The diamond branch below does the same with the diamond
                // amount.
                GameSpace.GameData.buyTypeGlobal = BuyType.Weapon;
                CommonFunction.buyMoney(false, GameConstants.buyGoldFixed);
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= weaponPriceData._buyPrice)
            {
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponPriceData._buyPrice);
                //如果金币为0时，武器价格为1，则数据银行中的金币会是负数
                giveGun();
            }
            else
            {
                GameSpace.GameData.buyTypeGlobal = BuyType.Weapon;
                CommonFunction.buyMoney(true, GameConstants.buyDiamondFixed);
            }
        }
    }

    /// <summary>
    /// Grants the promoted gun after payment. It adds the gun, equips it on the selected character,
    /// counts the achievement, then saves, so the save includes both the new gun and the equip.
    /// </summary>
    public void giveGun()
    {
        int tuijianGunId = GameData.tuijianGunId;

        Debug.Log("购买武器 start~:" + tuijianGunId);
        PlayerStoreData.Instance.BuyGun(tuijianGunId);
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tuijianGunId;

        Counter.OnGetWeapon();  //成就：游戏中购买唯一一把物品

        Debug.Log("购买武器 end~");

        PlayerStoreData.Instance.SaveData();

        //删除原来有的player          
        GameObject player = CommonFunction.getMainPlayer(true);
        if (player != null)
        {
            GameObject.Destroy(player);
        }

        //删除UI上的购买武器按钮
        GameObject.Destroy(GameObject.Find("btn_BuyItem").transform.parent.gameObject);



        // When the purchase started from a fight click, the flag is cleared and the flow continues
        // through LevelTaskClickOK. That method still applies its single-touch check.
        GameSpace.GameData.enterGuanQia = false;
        if (GameSpace.GameData.isFightClick)
        {
            GameSpace.GameData.isFightClick = false;
            LevelTaskClickOK();
        }

    }



    /// <summary>
    /// Closes the weapon-mission window stored by SetlevelTaskData(LevelTaskMission1Data).
    /// </summary>
    void LevelTask1Close()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        levelTaskData.CloseWindow();
    }




    LevelTaskMission2Data levelTaskData2 = null;
    public void SetlevelTaskData(LevelTaskMission2Data mission2Data)
    {
        levelTaskData2 = mission2Data;
    }

    /// <summary>
    /// 如果是杀僵尸任务，点击关闭
    /// </summary>
    void LevelTask2ClickOK()
    {
        // Has no touch guard, so LevelTaskStartClick and AfterCloseStart can call it directly to
        // show the loading overlay and load LoadingPage.
        InstansOnLoad();
        SceneTools.LoadLevelAsync("LoadingPage");
    }
    void LevelTask2Close()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        levelTaskData2.CloseWindow();
    }


    /// <summary>
    /// Reads the map id and LevelClick stored in the SaveData component on UnLockMap, and unlocks
    /// that map through LevelClick.
    /// </summary>
    void LevelTaskUnLockMapItem()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        Debug.Log("解锁关卡");
        GameObject go = GameObject.Find("UnLockMap");
        // Moves the panel to y 1200, the same spot LevelTaskCancelUnLockMap and CloseUnLockWarn
        // use when closing their panels.
        go.transform.localPosition = new Vector3(0f, 1200f, -185f);
        SaveData saveData = go.GetComponent<SaveData>();
        if (saveData == null)
        {
            Debug.Log("UnLockMap saveData is null");
            return;
        }
        // StringUtil.chgInt converts the stored value. A result of 0 is treated like a missing id,
        // and the unlock is skipped.
        int unLockMapID = StringUtil.chgInt(saveData.data.get("UnLockMapID"));
        LevelClick levelClick = (LevelClick)saveData.data.get("LevelClick");
        if (levelClick == null || unLockMapID == 0)
        {
            Debug.Log("UnLockMap levelClick is null : " + levelClick + " or unLockMapID is null : " + unLockMapID);
            return;
        }
        levelClick.UnlockClickMap(unLockMapID);
    }

    void LevelTaskCancelUnLockMap()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        Debug.Log("取消解锁关卡");
        GameObject go = GameObject.Find("UnLockMap");
        go.transform.localPosition = new Vector3(0f, 1200f, -185f);
    }

    /// <summary>
    /// 如果是商城任务，点击查看，进入商城
    /// </summary>
    void LevelTaskBuyItem2()
    {
        // Opens the shop on the category and item of the item mission stored in levelTaskData2.
        if (Input.touchCount != 1)
        {
            return;
        }

        InstansOnLoad();
        GlobalPlayerInfo.Instance.shopSceneInfo.defaultCategory = levelTaskData2.ShopCategory;
        GlobalPlayerInfo.Instance.shopSceneInfo.defaultItemID = levelTaskData2.TuijianID;
        // LevelTaskStartClick and AfterCloseStart compare lastLevelName with "Shop", so the value
        // set before a scene change steers what they do later.
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        SceneTools.LoadLevelAsync("Shop");
    }

    /// <summary>
    /// 选关场景推荐试用武器
    /// </summary>
    LevelTaskPanelData levelTaskPanel = null;
    /// <summary>
    /// Stores the promotion panel data read by ChangeWUQIClick, buyXuanGuanTuiJianGun,
    /// LevelTaskStartClick and LevelTaskClose.
    /// </summary>
    public void SetLevelTaskPanelData(LevelTaskPanelData data)
    {
        levelTaskPanel = data;
    }

    void ChangeWUQIClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        // Records the weapon-change statistic before anything else, whether the gun is already
        // owned or not.
        GameSpace.CommonFunction.gamePointHandle(GameSpace.GamePointState.CHANGE_GUN_COUNT);  //切换武器统计

        int tuijianGunId = levelTaskPanel.TuiJianID;

        // An owned gun is only equipped and saved before the battle loads. A gun that isn't owned
        // goes through buyXuanGuanTuiJianGun, which loads the battle only if the purchase
        // succeeds.
        if (PlayerStoreData.Instance.HasGun(tuijianGunId))
        {
            //启动战斗场景
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tuijianGunId;
            PlayerStoreData.Instance.SaveData();

            GameObject player = CommonFunction.getMainPlayer(true);
            if (player != null)
            {
                GameObject.Destroy(player);
            }
            SceneTools.LoadLevelAsync("LoadingPage");

        }
        else
        {
            //购买武器
            //如何购买了就开启战斗场景
            buyXuanGuanTuiJianGun();
        }
    }

    /// <summary>
    /// 玩家购买推荐试用枪支
    /// </summary>
    public void buyXuanGuanTuiJianGun()
    {
        // Follows the same purchase steps as LevelTaskBuyItem. It reads the gun id from
        // levelTaskPanel instead of GameData, and records BuyType.XuanGuanTuiJianGun when more
        // currency is needed.
        int tuijianGunId = levelTaskPanel.TuiJianID;
        Debug.Log("tuijianGunId~~~~~~~~~~~~~~~~~~" + tuijianGunId);

        WeaponData weaponData = StaticGameData.GetWeaponData(tuijianGunId);

        if (weaponData == null)
        {
            return;
        }

        WeaponPriceData weaponPriceData = checkWeaponUnlock(weaponData);

        Debug.Log("weaponPriceData~~~~~~~~~~~~~~~~~~" + weaponPriceData._buyType + "       " + weaponPriceData._buyPrice);


        //玩家现金足够
        if (weaponPriceData._buyType == 0)
        {
            // Example: a diamond-priced gun at 50 with Diamond 40 fails this check and opens the
            // diamond purchase, with the pending type set to XuanGuanTuiJianGun.
            if (PlayerStoreData.Instance.Gold >= weaponPriceData._buyPrice)
            {
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponPriceData._buyPrice);
                //如果金币为0时，武器价格为1，则数据银行中的金币会是负数
                giveXuanGuanTuiJianGun();
            }
            else
            {
                GameSpace.GameData.buyTypeGlobal = BuyType.XuanGuanTuiJianGun;
                CommonFunction.buyMoney(false, GameConstants.buyGoldFixed);
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= weaponPriceData._buyPrice)
            {
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponPriceData._buyPrice);
                //如果金币为0时，武器价格为1，则数据银行中的金币会是负数
                giveXuanGuanTuiJianGun();
            }
            else
            {
                GameSpace.GameData.buyTypeGlobal = BuyType.XuanGuanTuiJianGun;
                CommonFunction.buyMoney(true, GameConstants.buyDiamondFixed);
            }
        }
    }

    /// <summary>
    /// Works out the buy type and price from the player's highest reached level. A type of 0 is
    /// paid in gold, anything else in diamonds.
    /// </summary>
    WeaponPriceData checkWeaponUnlock(WeaponData weaponData)
    {
        WeaponPriceData weaponPriceData = new WeaponPriceData();

        // Example: LevelLock 12. With MaxLevel 12 or more, the weapon's own payType and Price
        // apply. With MaxLevel 10, type 1 and ignoreLvPrice apply instead.
        if (PlayerStoreData.Instance.MaxLevel >= weaponData.LevelLock)
        {
            weaponPriceData._buyType = weaponData.payType;
            weaponPriceData._buyPrice = weaponData.Price;
        }
        else
        {
            //钻石buy
            weaponPriceData._buyType = 1;
            weaponPriceData._buyPrice = weaponData.ignoreLvPrice;
        }

        return weaponPriceData;
    }

    /// <summary>
    /// Same grant steps as giveGun, except it skips the button removal and the fight-click check
    /// and always loads LoadingPage afterwards.
    /// </summary>
    public void giveXuanGuanTuiJianGun()
    {
        int tuijianGunId = levelTaskPanel.TuiJianID;

        Debug.Log("购买武器 start~:" + tuijianGunId);
        PlayerStoreData.Instance.BuyGun(tuijianGunId);
        PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = tuijianGunId;

        Counter.OnGetWeapon();  //成就：游戏中购买唯一一把物品

        Debug.Log("购买武器 end~");

        PlayerStoreData.Instance.SaveData();

        //删除原来有的player          
        GameObject player = CommonFunction.getMainPlayer(true);
        if (player != null)
        {
            GameObject.Destroy(player);
        }


        //直接进入战斗场景
        SceneTools.LoadLevelAsync("LoadingPage");

    }





    /// <summary>
    /// Flips the stored auto-fire setting and shows autoFireImage only while the setting is on.
    /// </summary>
    private void ImproveAutoFire()
    {
        if (PlayerStoreData.Instance.AutoFire)
        {
            PlayerStoreData.Instance.AutoFire = false;
        }
        else
        {
            PlayerStoreData.Instance.AutoFire = true;
        }

        autoFireImage.SetActive(PlayerStoreData.Instance.AutoFire);
    }

    /// <summary>
    /// 开始
    /// </summary>
    void LevelTaskStartClick()
    {

        //进行位置的调整
        levelTaskPanel.setWindowPosition();

        string currentId = PlayerStoreData.Instance.CurrentID.ToString();

        //每三次战斗弹出礼包面板
        if (PlayerStoreData.Instance.EnterBattleCount >= 3)
        {
            // Once the counter reaches 3, it resets to 0 and the gift panel opens instead of a
            // battle. The return means no battle starts on this click.
            PlayerStoreData.Instance.EnterBattleCount = 0;
            GameObject giftPanelPrefab = Resources.Load("FunctionPanel/GiftTaskPanel") as GameObject;
            GameObject giftPanel = Instantiate(giftPanelPrefab) as GameObject;
            giftPanel.transform.parent = GameObject.Find("FunctionPanelParent").transform;
            giftPanel.transform.localPosition = new Vector3(0f, 0f, -800f);
            giftPanel.transform.localScale = new Vector3(1f, 1f, 1f);
            // The RechageGift child of the new gift panel is hidden right after it is created.
            GameObject rechageGift = GameObjectUtil.findChild(giftPanel, "RechageGift");
            GameObjectUtil.hide(rechageGift.gameObject);
            return;
        }

            // After a visit to the shop, starting goes straight to LevelTask2ClickOK.
            // EnterStartCount and the statistics below are then skipped.
            if (GlobalPlayerInfo.Instance.lastLevelName == "Shop")
            {
                LevelTask2ClickOK();
                return;
            }

            // Counts each start that reaches the battle load, then logs the level title and the
            // current auto-fire choice before LoadingPage loads.
            PlayerStoreData.Instance.EnterStartCount++;

            //统计选关场景列表统计
            GameSpace.CommonFunction.gamePointHandle(GameSpace.GamePointState.ENTER_SENCE_LIST, levelTaskPanel.LevelTaskTitle);

            if (PlayerStoreData.Instance.AutoFire)
            {
                GameSpace.CommonFunction.gamePointHandle(GameSpace.GamePointState.AUTO_FIRE_YES);
            }
            else
            {
                GameSpace.CommonFunction.gamePointHandle(GameSpace.GamePointState.AUTO_FIRE_NO);
            }

            SceneTools.LoadLevelAsync("LoadingPage");

    }

    public void AfterCloseStart()
    {
        Debug.Log("~~~~~~~~~~~~~~~AfterCloseStart~~~~~~~~");
        // Chooses between three flows: return from the shop, showing a promotion, or starting at
        // once. A promotion is shown only when map 204 is accessible and
        // playedSceneCountSinceLastPromote is even. Example: 0, 2 or 4 shows a promotion, while 1
        // or 3 starts directly.
        if (GlobalPlayerInfo.Instance.lastLevelName == "Shop")
        {
            LevelTask2ClickOK();
        }
        else if (PlayerStoreData.Instance.IsMapAccessable(204) && GlobalPlayerInfo.Instance.playedSceneCountSinceLastPromote % 2 == 0)
        {
            //任务
            //隐藏任务面板
            GameObject.Find("LevelTaskPanel").transform.localPosition = new Vector3(0, 1200, -200);

            // A weapon that passes ShowMissionWeapon's filters is preferred. Otherwise a random
            // on-sale item from ShowMissionItems is promoted.
            WeaponData weaponData = ShowMissionWeapon();

            if (weaponData != null)
            {
                GameData.tuijianGunId = weaponData.id;
                // Rewires the panel's confirm button to LevelTaskClickOK before the weapon mission
                // is shown.
                GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().changeFunctionName("LevelTaskClickOK");
                GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().ShowLevelTaskMission1(this.WeapontaskMission(weaponData));

            }
            else
            {
                ItemData itemData = ShowMissionItems();

                GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().ShowLevelTaskMission2(this.ItemtaskMission(itemData));
            }
        }
        else//直接开始场景   
        {
            PlayerStoreData.Instance.EnterStartCount++;
            // levelTaskPanel is set only by SetLevelTaskPanelData, so the statistic is skipped
            // when no panel data has been given.
            if (levelTaskPanel != null)
            {
                //统计选关场景列表统计
                GameSpace.CommonFunction.gamePointHandle(GameSpace.GamePointState.ENTER_SENCE_LIST, levelTaskPanel.LevelTaskTitle);
            }
            SceneTools.LoadLevelAsync("LoadingPage");
        }

    }

    /// <summary>
    /// 判断是否推荐试用武器   只有武器没有item了
    /// </summary>
    public void tuiJianWeapon()
    {
        WeaponData weaponData = null;

        // Any weapon CommonFunction returns is promoted through the weapon mission. A null result
        // shows the start-battle panel for currentMapID instead.
        weaponData = CommonFunction.ShowTuiJianWeapon();

        //不推荐则开始战斗
        if (weaponData != null)
        {
            GameData.tuijianGunId = weaponData.id;

            GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().changeFunctionName("LevelTaskClickOK");
            GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().ShowLevelTaskMission1(this.WeapontaskMission(weaponData));

        }
        else
        {
            GameObject.Find("StringOnTask").GetComponent<AllLevelTaskPanelhandler>().ShowStartTaskBattle(GlobalPlayerInfo.Instance.currentMapID);
        }
    }

    /// <summary>
    /// 杀僵尸任务：武器
    /// </summary>
    /// <param name="weaponData"></param>
    /// <returns></returns>
    private LevelTaskMission1Data WeapontaskMission(WeaponData weaponData)
    {
        // Fills the weapon-mission panel data. The price and icon come from checkWeaponUnlock, so
        // they match what LevelTaskBuyItem will charge.
        mission1 = new LevelTaskMission1Data();
        mission1.TuijianID = weaponData.id;
        mission1.ShopCategory = ShopCategory.Weapon;
        // power[0] is the weapon's base power, shown with a leading plus sign.
        mission1.ShaShangValue1 = "+" + weaponData.power[0].ToString();
        WeaponPriceData weaponPriceData = checkWeaponUnlock(weaponData);
        mission1.TokenCount1 = weaponPriceData._buyPrice.ToString();
        mission1.ItemDseName = weaponData.WeaponName;
        mission1.ItemDes1 = weaponData.WeaponDescribe;
        mission1.PanelSelf = GameObject.Find("LevelTaskMission1");
        // The picture is loaded from Resources by the weapon's modelName. A missing asset gives
        // null through the as cast.
        mission1.TuiGuangItemPic1 = Resources.Load("Texture/Shop/bg_" + weaponData.modelName) as Texture;
        // Price and currency icon follow checkWeaponUnlock, as the purchase does.
        mission1.TokenPic1 = weaponPriceData._buyType == 0 ? TuGold : TuDiamond;
        mission1.BigTitle1 = StaticGameScripts.GetSceneScript("Global").GetScript("TryThis");

        CommonFunction.ShowRenderTextureRole(PlayerStoreData.Instance.selectedCharID, weaponData.id, true);
        // Also stored through SetlevelTaskData, so LevelTaskClickOK and LevelTask1Close can later
        // close this same panel.
        SetlevelTaskData(mission1);

        return mission1;
    }

    /// <summary>
    /// Fills the item-mission panel data. The name and description are looked up under the keys
    /// "Name" and "Des" followed by the item id in the ItemDescribe script table.
    /// </summary>
    private LevelTaskMission2Data ItemtaskMission(ItemData SaleItem)
    {
        LevelTaskMission2Data mission2_Data = new LevelTaskMission2Data();

        string title = StaticGameScripts.GetSceneScript("Global").GetScript("TryThis");

        mission2_Data.TuijianID = SaleItem.ItemID;
        mission2_Data.ShopCategory = ShopCategory.Package;
        mission2_Data.FailItemName = StaticGameScripts.GetSceneScript("ItemDescribe").GetScript("Name" + SaleItem.ItemID);
        mission2_Data.TokenCount2 = SaleItem.Price.ToString();
        mission2_Data.ItemDes = StaticGameScripts.GetSceneScript("ItemDescribe").GetScript("Des" + SaleItem.ItemID);
        mission2_Data.TuiGuangItemPic2 = Resources.Load("Texture/Item/bg_" + SaleItem.ItemID) as Texture;
        mission2_Data.TokenPic2 = SaleItem.BuyType == 0 ? TuGold : TuDiamond;
        mission2_Data.PanelSelf = GameObject.Find("LevelTaskMission2");

        // Points the start button of the item panel at LevelTask2ClickOK by method name, which
        // UIButtonMessage uses to dispatch the click.
        GameObject.Find("btn_StartGame2").GetComponent<UIButtonMessage>().functionName = "LevelTask2ClickOK";//因选关场景限制
        mission2_Data.BtnSureStr2 = StaticGameScripts.GetSceneScript("Task").GetScript("Start");

        mission2_Data.BigTitle2 = title;

        // Stored through the LevelTaskMission2Data overload, so LevelTask2Close and
        // LevelTaskBuyItem2 read this object.
        SetlevelTaskData(mission2_Data);

        return mission2_Data;

    }

    /// <summary>
    /// Closes the promotion panel stored by SetLevelTaskPanelData.
    /// </summary>
    void LevelTaskClose()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        levelTaskPanel.CloseWindow();
    }

    void CloseUnLockWarn()
    { 
        GameObject.Find("OpenScenePanel").transform.localPosition = new Vector3(0, 1200, -185);
    }

    private ItemData ShowMissionItems()
    {
        // Collects every item whose onSale flag is 1.
        List<ItemData> itemForSale = new List<ItemData>();
        // Shop Saleitem
        foreach (ItemData item in StaticGameData.ItemList)
        {
            if (item.onSale == 1)
                itemForSale.Add(item);
        }
        Debug.Log("forSaleItems.Count=" + itemForSale.Count);

        // Unity's integer Random.Range excludes the upper bound, so any index from 0 to Count - 1
        // can be picked. At least one on-sale item is required.
        return itemForSale[UnityEngine.Random.Range(0, itemForSale.Count)];
    }

    WeaponData ShowMissionWeapon()
    {
        WeaponData weaponData = null;

        // Reads the selected character from the GlobalPlayerInfo component on GlobalData and walks
        // that character's weapons in list order. The first weapon that passes every filter is
        // returned, or null if none does.
        GlobalPlayerInfo global = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>();
        List<WeaponData> weaponDataList = StaticGameData.GetCharacterWeaponData(global.SelectedCharID);
        Debug.Log("~~~~~weapon level 7 ~~~~~~");
        foreach (WeaponData item in weaponDataList)
        {
            if (item.onSale == 0)
            {
                continue;
            }

            if (PlayerStoreData.Instance.HasGun(item.id) == true)
            {
                continue;
            }

            // The current gun's power is taken at its upgrade grade. A candidate is kept only if
            // its base power is strictly higher.
            CharacterArmData firstArmData = PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID);
            if (item.power[0] <= StaticGameData.GetWeaponData(firstArmData.id).power[firstArmData.grade])
            {
                continue;
            }

            // Uses Level here, while checkWeaponUnlock uses MaxLevel. Example: Level 8 skips
            // LevelLock 14 (difference 6) but keeps LevelLock 13 (difference 5).
            if (item.LevelLock - PlayerStoreData.Instance.Level > 5)
            {
                continue;
            }

            weaponData = item;
            break;
        }
        return weaponData;
    }

    private NewSkillTip newSkillTip;
    /// <summary>
    /// Stores the skill tip whose type and id NewSkillClick passes to the shop as its default
    /// selection.
    /// </summary>
    public void SetEventNeedData(NewSkillTip skillTip)
    {
        newSkillTip = skillTip;
        Debug.Log("skillTip.SkillType" + skillTip.SkillType);
        Debug.Log("skillTip.SkillId" + skillTip.SkillId);
    }

    void NewSkillClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        InstansOnLoad();
        GlobalPlayerInfo.Instance.shopSceneInfo.defaultCategory = newSkillTip.SkillType;
        GlobalPlayerInfo.Instance.shopSceneInfo.defaultItemID = newSkillTip.SkillId;
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        SceneTools.LoadLevelAsync("Shop");
    }

    private int charId;
    /// <summary>
    /// Stores the hero id that LookClick writes to selectedCharID before loading SelectHero.
    /// </summary>
    public void SetSelectHeroId(int id)
    {
        charId = id;
    }

    void LookClick()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        InstansOnLoad();
        PlayerStoreData.Instance.selectedCharID = charId;
        SceneTools.LoadLevelAsync("SelectHero");
    }

    void WaitMin()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        // Closes the unlock window through TaskStringAll on StringOnTask.
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();
    }

    void UnlockEndlessMode()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        InstansOnLoad();
        SceneTools.LoadLevelAsync("MainMenu");
    }
    private int TokenType;
    public void SetTokenType(int type)
    {
        TokenType = type;
    }
    void GlodNotEnoughLevel()
    {
        if (Input.touchCount != 1)
        {
            return;
        }

        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();

            // After closing the unlock window, purchasing is handed to EventHandleFunction on
            // AllClickEvent. DiamondNotEnoughLevel below does the same through BuyDFIClick.
            GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyMoneyClick();
    }

    void DiamondNotEnoughLevel()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();
            GameObject.Find("AllClickEvent").GetComponent<EventHandleFunction>().BuyDFIClick();
    }

    void CloseNotEnough()
    {
        if (Input.touchCount != 1)
        {
            return;
        }
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().CloseUnLockWindow();
        Debug.Log("开始显示礼包面板");
        // Shows the small-purchase panel again and clears TaskStringAll.isPause. This relies on
        // SetSyncCheapSong having run.
        songNeedData.PanelSelf.SetActive(true);
        GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().isPause = false;
    }

    /// <summary>
    /// 从PaymentPanel调用
    /// </summary>
    public void HasBuyOrClosePanel()
    {
        //购买 关闭 都会出现次页面

        if (songNeedData != null)
        {
            // Same reopening as CloseNotEnough, but guarded against missing panel data and without
            // a touch check.
            songNeedData.PanelSelf.SetActive(true);
            GameObject.Find("StringOnTask").GetComponent<TaskStringAll>().isPause = false;
        }
    }


    void MissShowBack1()
    {
    }

    void MissShowBack2()
    {
    }
}

public class WeaponPriceData
{
    /// <summary>
    /// _buyType 0 means gold and any other value means diamonds. _buyPrice is the amount checked
    /// and deducted.
    /// </summary>
    public int _buyType;
    public int _buyPrice;

    /// <summary>
    /// Both fields start at 0, which means gold at price 0 until checkWeaponUnlock fills them.
    /// </summary>
    public WeaponPriceData()
    {
        _buyType = 0;
        _buyPrice = 0;
    }
}
