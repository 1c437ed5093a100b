/*
 * Drives the SelectLevel scene through Host commands and checks the level-select flow. It covers
 * the stronger-gun offer shown before a level, the start window, gun purchases with gold, diamonds
 * or the pay channel, map unlocking, and leaving the scene. xUnit builds a new instance for each
 * test, so the constructor clears PlayerPrefs and restarts the scene before every test. The
 * asserts rely on the starting values this produces, such as 2000 gold and 50 diamonds. Buttons
 * are pressed by sending OnClick to the named object. A window is checked as shown when its local
 * y is 0 and as hidden when it is 1200.
 */
using GameSpace;
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
    /// <summary>
    /// Reads PlayerStoreData.Instance on every access rather than keeping a reference.
    /// </summary>
    static PlayerStoreData Store { get { return PlayerStoreData.Instance; } }

    public LevelSelectTests()
    {
        // Clears every saved PlayerPrefs key so nothing an earlier test wrote is present when the
        // scene starts.
        PlayerPrefs.DeleteAll();
        GameData.recvGiftWin = true;
        Restart();
    }

    /// <summary>
    /// Starts SelectLevel anew and runs one frame so its objects exist before a test finds or taps
    /// them; tests call it again after changing the store, as in the diamond-price test.
    /// </summary>
    static void Restart()
    {
        Host.Start("SelectLevel");
        Host.Frames(1);
    }

    /// <summary>
    /// Presses a button by sending OnClick to the object of that name as a Host command.
    /// </summary>
    static void Tap(string button) { Host.Run("send " + button + " OnClick"); }

    /// <summary>The day-gift sign panel, shown "Gift" before a level, continues level select when it closes.</summary>
    static void CloseAGiftSignPanel()
    {
        Host.Run("send AllClickEvent DayGiftClick");
        Tap("btn_CloseSign");
    }

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so reading y then throws
    /// instead of returning a value.
    /// </summary>
    static float Y(string name) { return GameObject.Find(name).transform.localPosition.y; }

    /// <summary>
    /// Looks the label up as a child of the given window, so the same label name can exist under
    /// several windows.
    /// </summary>
    static string Text(string window, string label)
    {
        return GameObject.Find(window).transform.Find(label).GetComponent<UILabel>().text;
    }

    [Fact]
    public void OpenLevelOffersTheStrongerGunElseOpensTheStartWindow()
    {
        // With only the starting gun, tapping level 201 shows the offer window LevelTaskMission1
        // for gun 2 instead of the start window.
        Tap("Level201");
        Assert.Equal(0, Y("LevelTaskMission1"));
        Assert.Equal(2, GameData.tuijianGunId);
        Assert.Equal("MP5冲锋枪", Text("LevelTaskMission1", "ItemName"));
        // The offer's confirm button is wired to LevelTaskClickOK through its UIButtonMessage.
        Assert.Equal("LevelTaskClickOK", GameObject.Find("btn_SureTry").GetComponent<UIButtonMessage>().functionName);
        // Once gun 2 is owned there is nothing stronger to offer, so the same tap opens
        // LevelTaskPanel and records map 201 as current.
        Store.BuyGun(2);
        Tap("Level201");
        Assert.Equal(0, Y("LevelTaskPanel"));
        Assert.Equal("废弃工厂", Text("LevelTaskPanel", "Title"));
        Assert.Equal(201, GlobalPlayerInfo.Instance.currentMapID);
    }

    [Fact]
    public void TheOfferClosesOrOnConfirmingOpensTheStartWindow()
    {
        Tap("Level201");
        // Closing the offer hides it; confirming it also hides it, but then opens the start
        // window, which its own close button hides.
        Tap("btn_CloseTry");
        Assert.Equal(1200, Y("LevelTaskMission1"));
        Tap("Level201");
        Tap("btn_SureTry");
        Assert.Equal(1200, Y("LevelTaskMission1"));
        Assert.Equal(0, Y("LevelTaskPanel"));
        Tap("btn_CloseStart");
        Assert.Equal(1200, Y("LevelTaskPanel"));
    }

    [Fact]
    public void BuyingTheOfferedGunChargesGoldEquipsItAndRemovesTheBuyButton()
    {
        Tap("Level201");
        // Gun 2 costs 1500 gold: the 2000 starting gold less 1500 leaves 500. The gun is equipped
        // on the selected hero and the buy box is removed.
        Tap("btn_BuyItem");
        Assert.True(Store.HasGun(2));
        Assert.Equal(500, Store.Gold);
        Assert.Equal(2, Store.SelectedChar.outfit.currentGunID);
        Assert.Null(GameObject.Find("BuyItemBox"));
    }

    [Fact]
    public void LevelLockedGunsCostDiamondsAtTheEarlyPriceElseTheirOwnPrice()
    {
        // With hero 2 selected the offer is gun 12, shown and charged at 25 diamonds (50 − 25 =
        // 25), while gold stays at 2000.
        Store.selectedCharID = 2;
        Tap("Level201");
        Assert.Equal("25", Text("LevelTaskMission1", "TokenCount"));
        Tap("btn_BuyItem");
        Assert.True(Store.HasGun(12));
        Assert.Equal(50 - 25, Store.Diamond);
        Assert.Equal(2000, Store.Gold);
        // Hero 3 at level 2 is offered gun 62, which takes all 2000 gold; Restart is needed so the
        // scene is rebuilt over the changed hero and level.
        Store.selectedCharID = 3;
        Store.Level = 2;
        Restart();
        Tap("Level201");
        Tap("btn_BuyItem");
        Assert.True(Store.HasGun(62));
        Assert.Equal(0, Store.Gold);
    }

    [Fact]
    public void ShortOfMoneyTheGunPurchaseGoesToThePayChannel()
    {
        // 100 gold cannot cover 1500, so nothing is bought, gold is untouched and the pending
        // purchase is recorded as buy type Weapon with code 1001.
        Store.Gold = 100;
        Tap("Level201");
        Tap("btn_BuyItem");
        Assert.False(Store.HasGun(2));
        Assert.Equal(BuyType.Weapon, GameData.buyTypeGlobal);
        Assert.Equal("1001", GameData.currentCode);
        Assert.Equal(100, Store.Gold);
    }

    [Fact]
    public void APaidTopUpResumesTheGunPurchase()
    {
        Store.Gold = 100;
        // answerPaid makes the pay agent report success; it is reset before the asserts so it does
        // not stay on. Traced: 100 + 5000 credited − 1500 for the gun = 3600 gold, and the resumed
        // purchase equips gun 2.
        EgamePayAgent.answerPaid = true;
        Tap("Level201");
        Tap("btn_BuyItem");
        EgamePayAgent.answerPaid = false;
        Assert.True(Store.HasGun(2));
        Assert.Equal(100 + 5000 - 1500, Store.Gold);
        Assert.Equal(2, Store.SelectedChar.outfit.currentGunID);
    }

    [Fact]
    public void SwitchingToTheTryOutGunEquipsAnOwnedOneOrBuysItThenLoads()
    {
        // With gun 2 owned, ChangeGun only equips it and then loads LoadingPage.
        Store.BuyGun(2);
        Tap("Level201");
        Tap("btn_ChangeGun");
        Assert.Equal(2, Store.SelectedChar.outfit.currentGunID);
        Assert.Equal("LoadingPage", Application.loadedLevelName);

        Restart();
        // Map 202 has to be open before it can be tapped. Its offered gun 12 is not owned, so
        // ChangeGun buys it for 25 of the 50 diamonds before loading.
        Store.openMapList.Add(202);
        Tap("Level202");
        Tap("btn_ChangeGun");
        Assert.True(Store.HasGun(12));
        Assert.Equal(25, Store.Diamond);
        Assert.Equal("LoadingPage", Application.loadedLevelName);
    }

    [Fact]
    public void AutoFireToggleIsStoredAndShown()
    {
        // Each tap flips the stored AutoFire and shows or hides AutoFireImage to match.
        Tap("btn_AutoFire");
        Assert.True(Store.AutoFire);
        Assert.NotNull(GameObject.Find("AutoFireImage"));
        Tap("btn_AutoFire");
        Assert.False(Store.AutoFire);
        Assert.Null(GameObject.Find("AutoFireImage"));
    }

    [Fact]
    public void TheStartWindowShowsTheStoredAutoFire()
    {
        // A value stored before the tap is shown as soon as the start window opens.
        Store.AutoFire = true;
        Store.BuyGun(2);
        Tap("Level201");
        Assert.NotNull(GameObject.Find("AutoFireImage"));
    }

    [Fact]
    public void StartingHidesTheWindowCountsAndLoads()
    {
        // A normal start raises EnterStartCount to 1 and loads LoadingPage.
        Store.BuyGun(2);
        Tap("Level201");
        Tap("btn_Start");
        Assert.Equal(1, Store.EnterStartCount);
        Assert.Equal("LoadingPage", Application.loadedLevelName);
    }

    [Fact]
    public void AStartReachesTheBattleOnItsMapAndAWonBattleBringsItsGoldBack()
    {
        // Without gun 2 the offer has to be confirmed before Start is reachable; three frames take
        // the load through to BattleScene.
        Tap("Level201");
        Tap("btn_SureTry");
        Tap("btn_Start");
        Host.Frames(3);
        Assert.Equal("BattleScene", Application.loadedLevelName);
        Assert.Equal(201, GlobalPlayerInfo.Instance.currentMapID);
        // Finish 3 is sent to the Battle object. The waits and the two clicks at (506, 650) carry
        // the game back to SelectLevel.
        Host.Run("send Battle Finish 3");
        Host.Frames(21);
        Host.Click(506, 650);
        Host.Frames(45);
        Host.Click(506, 650);
        Host.Frames(3);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        // The gold label must show the 2000 start plus map 201's GainMoney.
        Assert.Equal((2000 + StaticGameData.GetMapData(201).GainMoney).ToString(), GameObject.Find("Money_NUM").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AfterThreeStartedBattlesTheGiftPanelOpensInsteadAndItsCloseContinues()
    {
        Store.BuyGun(2);
        // Restart between passes does not clear PlayerPrefs. After the fourth Start the gift panel
        // is open, the start window is hidden and the scene has not changed.
        for (int i = 0; i < 4; i++)
        {
            Restart();
            Tap("Level201");
            Tap("btn_Start");
        }
        Assert.Equal(0, Store.EnterBattleCount);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.Equal(1200, Y("LevelTaskPanel"));
        Assert.NotNull(GameObject.Find("GiftTaskPanel(Clone)"));
        Assert.Null(GameObject.Find("RechageGift"));
        // Closing the gift panel continues the held start, so LoadingPage loads and
        // EnterStartCount reads 1.
        Tap("btn_CloseGift");
        Assert.Equal("LoadingPage", Application.loadedLevelName);
        Assert.Equal(1, Store.EnterStartCount);
    }

    [Fact]
    public void BackFromTheShopStartGoesStraightToLoading()
    {
        Store.BuyGun(2);
        // With Shop recorded as the last scene, Start loads at once and EnterStartCount stays 0.
        GlobalPlayerInfo.Instance.lastLevelName = "Shop";
        Tap("Level201");
        Tap("btn_Start");
        Assert.Equal(0, Store.EnterStartCount);
        Assert.Equal("LoadingPage", Application.loadedLevelName);
    }

    [Fact]
    public void WithMap204OpenTheContinuationOffersAGunOrElseAnItemThatLeadsToTheShop()
    {
        // With map 204 open, closing the gift sign panel continues into an offer. It is the gun
        // offer while only the starting gun is owned, and the item offer LevelTaskMission2 once
        // gun 2 is owned.
        Store.openMapList.Add(204);
        CloseAGiftSignPanel();
        Assert.Equal(0, Y("LevelTaskMission1"));
        Store.BuyGun(2);
        CloseAGiftSignPanel();
        Assert.Equal(0, Y("LevelTaskMission2"));
        Assert.Equal("开始游戏", GameObject.Find("btn_StartGame2").GetComponentInChildren<UILabel>().text);
        Tap("btn_CloseItem");
        Assert.Equal(1200, Y("LevelTaskMission2"));
        // LookItem opens Shop on the Package category with item 2001 or 2006 preselected, and
        // records SelectLevel as the scene to return to.
        Tap("btn_LookItem");
        Assert.Equal("Shop", Application.loadedLevelName);
        Assert.Equal(ShopCategory.Package, GlobalPlayerInfo.Instance.shopSceneInfo.defaultCategory);
        Assert.Contains(GlobalPlayerInfo.Instance.shopSceneInfo.defaultItemID, new[] { 2001, 2006 });
        Assert.Equal("SelectLevel", GlobalPlayerInfo.Instance.lastLevelName);
    }

    [Fact]
    public void TheOfferedGunMustBeStrongerThanTheEquippedOneAtItsGrade()
    {
        Store.openMapList.Add(204);
        // With the equipped gun at grade 6, no gun counts as stronger, so the item offer appears
        // in place of the gun offer.
        Store.GetGun(1).grade = 6;
        CloseAGiftSignPanel();
        Assert.Equal(1200, Y("LevelTaskMission1"));
        Assert.Equal(0, Y("LevelTaskMission2"));
    }

    [Fact]
    public void UnlockingAMapPaysItsPriceOrShowsTheNotEnoughWindow()
    {
        // Unlocking map 202 takes all 2000 starting gold, hides the unlock window and turns off
        // the Lock child on the level's button.
        Tap("Level202");
        Assert.Equal(0, Y("UnLockMap"));
        Tap("btn_SureUnlock");
        Assert.True(Store.IsMapAccessable(202));
        Assert.Equal(0, Store.Gold);
        Assert.Equal(1200, Y("UnLockMap"));
        Assert.False(GameObject.Find("Level202").transform.Find("Lock").gameObject.activeSelf);
        // With 10 diamonds map 203 stays locked and NotEnoughLevel opens; its diamond button hides
        // it and opens ConversionPanel.
        Store.Diamond = 10;
        Tap("Level203");
        Tap("btn_SureUnlock");
        Assert.False(Store.IsMapAccessable(203));
        Assert.Equal(0, Y("NotEnoughLevel"));
        Tap("btn_DiamondNotEnough");
        Assert.Equal(1200, Y("NotEnoughLevel"));
        Assert.NotNull(GameObject.Find("ConversionPanel"));
    }

    [Fact]
    public void ClosingTheNotEnoughWindowOrThePurchaseShowsTheSmallOfferWhichBuysThePackOrCloses()
    {
        // With 100 gold and 10 diamonds map 202 is unaffordable. The small offer is reached by
        // closing the not-enough window and again by closing the token panel. At 50 diamonds it
        // costs 20 (50 → 30) and gives 3 of item 2003.
        Store.Gold = 100;
        Store.Diamond = 10;
        Tap("Level202");
        Tap("btn_SureUnlock");
        Tap("btn_CloseNotEnough");
        Assert.Equal(1200, Y("NotEnoughLevel"));
        Tap("btn_BuyCheapSong");
        Assert.NotNull(GameObject.Find("CheapSongPanel"));
        Tap("btn_CloseCheapSong");
        Assert.Null(GameObject.Find("CheapSongPanel"));
        Host.Run("send AllClickEvent BuyMoneyClick");
        Tap("btn_CloseToken");
        Store.Diamond = 50;
        Tap("btn_BuyCheapSong");
        Assert.Null(GameObject.Find("CheapSongPanel"));
        Assert.Equal(30, Store.Diamond);
        Assert.Equal(3, Store.GetItem(2003).number);
    }

    [Fact]
    public void TheMoneyBarShowsTheMoneyFromTheStartAndAfterAPayment()
    {
        // The money bar starts at 2000 gold and 50 diamonds and is refreshed after the 2000-gold
        // unlock.
        Assert.Equal(new[] { "2000", "50" }, new[] { Text("MoneyBar", "Money_NUM"), Text("MoneyBar", "DFI_NUM") });
        Tap("Level202");
        Tap("btn_SureUnlock");
        Assert.Equal("0", Text("MoneyBar", "Money_NUM"));
    }

    [Fact]
    public void CancellingTheUnlockHidesItsWindow()
    {
        // Cancelling hides the unlock window and leaves map 204 locked.
        Tap("Level204");
        Tap("btn_CancelUnlock");
        Assert.Equal(1200, Y("UnLockMap"));
        Assert.False(Store.IsMapAccessable(204));
    }

    /// <summary>
    /// Each case sends one command and expects that scene to load; Assert.Same shows the GlobalData
    /// object survives the scene change as the same instance.
    /// </summary>
    [Theory]
    [InlineData("AllClickEvent SelectLevelGoBack", "SelectHero")]
    [InlineData("AllClickEvent SelectLevelWheelClick", "LuckyWheel")]
    [InlineData("AllClickEvent selectLevelShopClick", "Shop")]
    [InlineData("btn_Endless OnClick", "MainMenu")]
    public void NavigationLoadsItsSceneKeepingGlobalData(string command, string scene)
    {
        GameObject global = GameObject.Find("GlobalData");
        Host.Run("send " + command);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Same(global, GameObject.Find("GlobalData"));
    }
}
