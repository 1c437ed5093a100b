/*
 * Checks the pop-up panels reached from SelectLevel and SelectHero: daily sign-in, the day gift
 * and first-charge pages, token purchases, the about panel, and achievements with ranking. Panels
 * are opened by sending a handler name to AllClickEvent, or to EventHandle in SelectHero, and are
 * driven by sending OnClick to their buttons. Each test starts from cleared PlayerPrefs and a
 * fresh SelectLevel scene. The last test checks that every panel's close turns hero rotation back
 * on.
 */
using GameSpace;
using UnityEngine;
using Xunit;

public class PanelTests
{
    static PlayerStoreData Store { get { return PlayerStoreData.Instance; } }

    public PanelTests()
    {
        PlayerPrefs.DeleteAll();
        GameData.recvGiftWin = true;
        Host.Start("SelectLevel");
        Host.Frames(1);
    }

    static void Tap(string button) { Host.Run("send " + button + " OnClick"); }

    static void Open(string handler) { Host.Run("send AllClickEvent " + handler); }

    static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }

    /// <summary>
    /// Reads the count label under the object named Gift plus the slot number; a day shows only as
    /// many slots as it has gifts.
    /// </summary>
    static string GiftCount(int slot) { return GameObject.Find("Gift" + slot).GetComponentInChildren<UILabel>().text; }

    [Fact]
    public void SignInDayButtonsShowTheirGiftsAndTheClaimPaysTodayOnce()
    {
        // Day buttons only preview their gifts: Day3 shows three slots. The claim raises gold from
        // 2000 to 2500, and isFirstLoginGiftClose turns true only when the panel closes.
        Open("GiftBagClick");
        Tap("Day3");
        Assert.Equal("1000", GiftCount(0));
        Assert.Equal("3", GiftCount(2));
        Assert.Null(GameObject.Find("Gift3"));
        Tap("Day1");
        Tap("btnGet");
        Assert.Equal(2500, Store.Gold);
        Assert.True(Store.isFirstGetLoginGift);
        Assert.False(Store.isFirstLoginGiftClose);
        Assert.Equal("2500", Text("Money_NUM"));
        Tap("btn_Close");
        Assert.Null(GameObject.Find("DailySignPanel(Clone)"));
        Assert.True(Store.isFirstLoginGiftClose);
    }

    [Fact]
    public void WeekButtonReadsTheDayFromTheLabelInEitherLanguage()
    {
        Open("GiftBagClick");
        // The day number is taken from the button's label text. Day5's label is rewritten in
        // English before the tap, and Day2 is read after switching back to Chinese.
        GlobalPlayerInfo.Instance.Language = ScriptLanguage.English;
        GameObject.Find("Day5").GetComponentInChildren<UILabel>().text = "Day 5";
        Tap("Day5");
        Assert.Equal("1500", GiftCount(0));
        GlobalPlayerInfo.Instance.Language = ScriptLanguage.Chinese;
        Tap("Day2");
        Assert.Equal("800", GiftCount(0));
    }

    [Fact]
    public void DayGiftPanelSwitchesToTheFirstChargePageWhoseGiftIsGivenOnce()
    {
        // The day gift panel opens without btn_Login, and btn_FirstOld swaps to the first-charge
        // page. With CumulaRecharge 48 the award is pressed twice but pays once: gold 2000 → 7000,
        // diamonds 50 → 70, 3 of item 2001, and ShouChongGiftType becomes 2.
        Open("DayGiftClick");
        Assert.Null(GameObject.Find("btn_Login"));
        Tap("btn_FirstOld");
        Assert.Null(GameObject.Find("EveryDayGain_old"));
        Store.CumulaRecharge = 48;
        Tap("btn_AwardOld");
        Tap("btn_AwardOld");
        Assert.Equal(7000, Store.Gold);
        Assert.Equal(70, Store.Diamond);
        Assert.Equal(3, Store.GetItem(2001).number);
        Assert.Equal(2, Store.ShouChongGiftType);
        Tap("btn_FirstChongZhi");
        Assert.NotNull(GameObject.Find("FirstChongZhiPanel"));
    }

    [Fact]
    public void BeforeAnyChargeTheFirstChargePageAwardOpensTheDiamondPurchase()
    {
        // With nothing charged, the award opens ConversionPanel instead of paying.
        Open("DayGiftClick");
        Tap("btn_FirstOld");
        Tap("btn_AwardOld");
        Assert.NotNull(GameObject.Find("ConversionPanel"));
    }

    [Fact]
    public void FirstChargePanelSendsTheUnchargedToDiamondsHidesItsButtonOnceChargedAndCloses()
    {
        Store.ShouChongGiftType = 1;
        Open("giftTaskClick");
        // Uncharged, btn_ChongZhi opens ConversionPanel; once CumulaRecharge is 48 the button is
        // gone from the panel.
        Tap("btn_ChongZhi");
        Assert.NotNull(GameObject.Find("ConversionPanel"));
        Store.CumulaRecharge = 48;
        Tap("btn_ChongZhi");
        Assert.Null(GameObject.Find("btn_ChongZhi"));
        Tap("btn_CloseFirst");
        Assert.Null(GameObject.Find("FirstChongZhiPanel(Clone)"));
    }

    [Fact]
    public void TokenItemsOneToFourBuyDiamondsAndFiveUpBuyGoldWithEnoughDiamonds()
    {
        // btn_Left moves TokenView to x 5. Token 6 trades 4 diamonds for 5000 gold (50 → 46, 2000
        // → 7000). With 3 diamonds it buys nothing and the view is back at x 0. Token 2 is a
        // diamond pack and goes to the pay channel with code 1011.
        Open("BuyMoneyClick");
        Transform view = GameObject.Find("TokenView").transform;
        Tap("btn_Left");
        Assert.Equal(5f, view.localPosition.x);
        Tap("btn_Token6");
        Assert.Equal(46, Store.Diamond);
        Assert.Equal(7000, Store.Gold);
        Assert.Equal("46", Text("DFI_NUM"));
        Store.Diamond = 3;
        Tap("btn_Token6");
        Assert.Equal(7000, Store.Gold);
        Assert.Equal(0f, view.localPosition.x);
        Tap("btn_Token2");
        Assert.Equal("1011", GameData.currentCode);
        Assert.Equal(3, Store.Diamond);
        Tap("btn_CloseToken");
        Assert.Null(GameObject.Find("ConversionPanel"));

        // This leaves a gun purchase short of gold and closes the offer, then buys diamonds. The
        // paid pack adds 48 diamonds but the gun is not bought.
        Store.Gold = 100;
        Tap("Level201");
        Tap("btn_BuyItem");
        Tap("btn_CloseTry");
        Open("BuyDFIClick");
        EgamePayAgent.answerPaid = true;
        Tap("btn_Token2");
        EgamePayAgent.answerPaid = false;
        Assert.Equal(3 + 48, Store.Diamond);
        Assert.False(Store.HasGun(2));
    }

    [Fact]
    public void AboutPanelSwapsBetweenHelpAndAboutAndCloses()
    {
        // Help clears ContentsTitle and hides its own button; GoAbout restores the about contents.
        Open("EgameAbout");
        Assert.Equal("关于我们", Text("AboutUsStr_Title"));
        Tap("btn_Help");
        Assert.Equal("帮助", Text("AboutUsStr_Title"));
        Assert.Equal("", Text("ContentsTitle"));
        Assert.Null(GameObject.Find("btn_Help"));
        Tap("btn_GoAbout");
        Assert.Equal("免责声明", Text("ContentsTitle"));
        Tap("btn_CloseAbout");
        Assert.Null(GameObject.Find("AboutUsPanel(Clone)"));
    }

    [Fact]
    public void AchievementsPageWithinTheListAndTabsReplaceThePanel()
    {
        // One weapon is counted before the panel opens, so the first row ends in 1. PrePage on the
        // first page changes nothing, and two NextPage presses reach a page with a single filled
        // row.
        Counter.OnGetWeapon();
        Open("AchieveClick");
        Assert.Equal("获得武器 1", Text("Row0"));
        Tap("btn_PrePage");
        Assert.Equal("获得武器 1", Text("Row0"));
        Tap("btn_NextPage");
        Tap("btn_NextPage");
        Assert.Equal("解锁英雄 0", Text("Row0"));
        Assert.Equal("", Text("Row1"));
        // The rank tab replaces the achievement panel; closing the ranking leaves the game in
        // SelectLevel.
        Tap("ShowRankPanel");
        Assert.Null(GameObject.Find("AchievementPanel(Clone)"));
        Tap("btn_CloseRank");
        Assert.Null(GameObject.Find("RankingListPanel(Clone)"));
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void InHeroSelectEachPanelCloseTurnsHeroRotationBackOn()
    {
        Host.Start("SelectHero");
        Host.Frames(1);
        // The RotateHero component on the main camera is off while a panel is open and back on
        // after its close button.
        RotateHero rotate = Camera.main.GetComponent<RotateHero>();
        // The achievement panel goes last: its tab handler copy takes over GameData.eventHandleFunction and dies with it.
        string[,] panels = { { "EgameAbout", "btn_CloseAbout" }, { "BuyMoneyClick", "btn_CloseToken" }, { "DayGiftClick", "btn_CloseSign" }, { "AchieveClick", "btn_CloseAchieve" } };
        for (int i = 0; i < panels.GetLength(0); i++)
        {
            Host.Run("send EventHandle " + panels[i, 0]);
            Assert.False(rotate.enabled);
            Tap(panels[i, 1]);
            Assert.True(rotate.enabled);
        }
        // No panel instance is left under FunctionPanelParent after the four closes.
        Assert.Equal(0, GameObject.Find("FunctionPanelParent").transform.childCount);
    }
}
