/*
 * Drives the battle scene's overlay panels through the scripted host. Each test starts the scene
 * fresh, opens a panel or sends a battle event, taps screen points and advances frames, then
 * checks store values, static GameData, the loaded level and the lines the GUI drew. Checks on
 * drawing match substrings of GUI.drawn, so a label's position, size, text and name must all
 * agree. Frame counts matter because slide-ins, the falling star and the purchase panel animate
 * over frames. Per the asserts, a fresh store holds 2000 gold and 50 diamonds.
 */
using GameSpace;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// These are looked up on each access, so each one reads the current scene's object rather than
    /// a cached one.
    /// </summary>
    static PlayerStoreData Store { get { return PlayerStoreData.Instance; } }
    static OverlayPanelGUI Overlay { get { return GameObject.Find("Overlay").GetComponent<OverlayPanelGUI>(); } }
    static PlayerController Hero { get { return GameObject.Find("Player").GetComponent<PlayerController>(); } }

    /// <summary>
    /// PlayerPrefs are cleared before the scene starts so that no saved values carry over, and one
    /// frame runs so the scene's objects have started before a panel is shown.
    /// </summary>
    public BattleTests()
    {
        PlayerPrefs.DeleteAll();
        Host.Start("BattleScene");
        Host.Frames(1);
    }

    static void Show(string panel) { Host.Run("send Overlay ShowPanel " + panel); }

    /// <summary>
    /// Matches any drawn line containing the text, so a part such as "disabled" matches every
    /// disabled control.
    /// </summary>
    static bool Shows(string part) { return GUI.drawn.Exists(line => line.Contains(part)); }

    /// <summary>
    /// The purchase panel animates in, so it gets ten frames before the check that it is enabled
    /// and lists the given first pack.
    /// </summary>
    static bool PurchaseOpen(string firstPack)
    {
        Host.Frames(10);
        return GameData.moneyPurchasePanel.enabled && Shows(firstPack);
    }

    [Fact]
    public void PausePanelShowsTheMissionAndTodaysTasksTogglesAutoAimAndContinues()
    {
        Show("Pause");
        Assert.True(Shows("\"清除工厂里的僵尸，活着离开。\""));
        Assert.True(Shows("Label (612, 269, 168, 89) \"\" labTaskFinished"));
        Assert.True(Shows("Label (634, 385, 131, 51) \"0/180\""));
        Assert.True(Shows("Label (634, 475, 131, 51) \"1/3\""));
        // The first tap turns AutoFire on. The second tap continues, which must close the overlay
        // and put timeScale back to 1.
        Host.Click(492, 657);
        Assert.True(Store.AutoFire);
        Host.Click(780, 663);
        Assert.False(Overlay.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseExitLeavesForLevelSelect()
    {
        Show("Pause");
        Host.Click(315, 663);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessPauseExitShowsTheResultAndAPauseCanNoLongerReplaceIt()
    {
        Host.Run("send Battle Endless");
        Show("Pause");
        Host.Click(315, 663);
        Assert.Equal(PanelType.Balance, Overlay.currentPanel);
        Assert.True(Shows("\"最高分\""));
        // A second Pause request must leave the Balance panel in place, and the scene must not
        // change.
        Show("Pause");
        Assert.Equal(PanelType.Balance, Overlay.currentPanel);
        Assert.Equal("BattleScene", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessPauseExitSlidesInTheRunsTime()
    {
        Host.Run("send Battle Endless");
        // At Time.frameSeconds of 1/30 s, 60 frames make 2 s of run time, shown as "00:02" once
        // the result has had 21 frames to slide in.
        Host.Frames(60);
        Show("Pause");
        Host.Click(315, 663);
        Host.Frames(21);
        Assert.True(Shows("Label (433, 366, 120, 50) \"00:02\""));
    }

    [Fact]
    public void SettingSlidersSetMusicAndSoundVolumeWhereTapped()
    {
        Show("Setting");
        Host.Click(568, 316);
        Host.Click(465, 376);
        // This is compared to 3 decimals. The tap at x 568 gives MusicVol 90/181, and the tap at x
        // 465 brings SoundVol to 0.
        Assert.Equal(90f / 181, GlobalPlayerInfo.Instance.MusicVol, 3);
        Assert.Equal(0f, GlobalPlayerInfo.Instance.SoundVol);
        Assert.True(Shows("Texture (550, 298, 37, 37) thumb"));
        Host.Click(515, 580);
        Assert.False(Overlay.enabled);
    }

    [Fact]
    public void ReviveChargesAtLeastTheBaseCostAndRevivesTheMainHero()
    {
        Store.Diamond = 20;
        Host.Run("send Battle Die");
        // The hero's own price is set to 3, yet the assert expects the base cost to be taken, not
        // this 3.
        Hero.GetComponent<PlayerBattleStatistics>().ResurrectionDiamond = 3;
        Host.Click(668, 647);
        Assert.Equal(20 - CsConst.BASE_RESURRECTION_COST, Store.Diamond);
        Assert.False(Hero.isDead);
        Assert.False(Overlay.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReviveWithTooFewDiamondsOpensTheDiamondPurchaseAndShowsThePriceFromThenOn()
    {
        // Four diamonds are too few. The tap opens the diamond purchase with BuyType.Born, neither
        // revives nor charges, and from then on the price "X5" is drawn.
        Store.Diamond = 4;
        Host.Run("send Battle Die");
        Host.Click(668, 647);
        Assert.Equal(BuyType.Born, GameData.buyTypeGlobal);
        Assert.True(PurchaseOpen("DiamondPack0"));
        Assert.True(Hero.isDead);
        Assert.Equal(4, Store.Diamond);
        Assert.True(Shows("\"X5\""));
    }

    [Fact]
    public void GivingUpAfterDeathLeavesAndRecommendsTheUnownedGunNextTime()
    {
        // GameData is static state, so it is set false first; the assert then passes only if
        // giving up sets it.
        GameData.recommendGunPop = false;
        Host.Run("send Battle Die");
        Host.Click(360, 647);
        Assert.True(GameData.recommendGunPop);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void ShopBuysWithGoldOrDiamondsPagesAndClosesOnATapOutside()
    {
        Show("Shop");
        Host.Click(120, 610);
        Host.Click(630, 610);
        // From 2000 gold and 50 diamonds, the two buys take 200 gold and 5 diamonds, and item 2006
        // ends with a count of 1.
        Assert.Equal(1800, Store.Gold);
        Assert.Equal(45, Store.Diamond);
        Assert.Equal(1, Store.GetItem(2006).number);
        // The tap at x 987 pages on. Thirty frames let the page slide in before its label is
        // checked, and a tap outside the panel then closes it.
        Host.Click(987, 496);
        Host.Frames(30);
        Assert.True(Shows("Label (90, 413, 150, 30) \"手雷\""));
        Host.Click(500, 100);
        Assert.False(Overlay.enabled);
    }

    [Fact]
    public void APackBoughtInTheShopGivesItsContents()
    {
        Show("Shop");
        Host.Click(987, 496);
        Host.Frames(30);
        Host.Click(885, 610);
        // The pack takes 20 diamonds (50 to 30). Item 2101 must not be stored, while three of item
        // 2003 and gun 2 are.
        Assert.Equal(30, Store.Diamond);
        Assert.Null(Store.GetItem(2101));
        Assert.Equal(3, Store.GetItem(2003).number);
        Assert.True(Store.HasGun(2));
    }

    [Fact]
    public void ShopBuyWithTooLittleGoldOpensTheGoldPurchase()
    {
        // A hundred gold is too little for the first item, so the gold purchase opens and item
        // 2001 stays absent.
        Store.Gold = 100;
        Show("Shop");
        Host.Click(120, 610);
        Assert.True(PurchaseOpen("GoldPack0"));
        Assert.Null(Store.GetItem(2001));
    }

    [Fact]
    public void EquipFillsTheFirstSlotHoldingNoItemAndUnloadClearsIt()
    {
        Store.itemsList.Add(new CharacterItemData { itemID = 2001, number = 2 });
        Store.itemPackage[0] = 2006;
        SpecialSkillGUI hud = Hero.GetComponent<SpecialSkillGUI>();
        Show("Shop");
        Host.Click(250, 610);
        // Slot 0 already holds 2006, so 2001 goes to slot 1, the first with no item, and the HUD
        // mirrors it with its count of 2.
        Assert.Equal(new[] { 2006, 2001 }, Store.itemPackage);
        Assert.Equal(2001, hud.itemIDs[1]);
        Assert.Equal(2, hud.itemNums[1]);
        // Buying one more while the item is equipped raises the HUD count from 2 to 3.
        Host.Click(120, 610);
        Assert.Equal(3, hud.itemNums[1]);
        Host.Click(250, 614);
        Assert.Equal(new[] { 2006, 0 }, Store.itemPackage);
        Assert.Equal(0, hud.itemIDs[1]);
    }

    [Fact]
    public void TryOutGunLevelSelectRecommendedIsBoughtAndEquipped()
    {
        Show("BuyItem");
        Host.Click(537, 488);
        // The recommended gun costs 1500 here (2000 to 500), which is why 1000 gold falls short in
        // the next case.
        Assert.Equal(500, Store.Gold);
        Assert.True(Store.HasGun(GameData.tuijianGunId));
        Assert.Equal(GameData.tuijianGunId, Store.SelectedChar.outfit.currentGunID);
        Assert.False(Overlay.enabled);
    }

    [Fact]
    public void TryOutGunWithTooLittleGoldOpensThePurchaseForItAndCloseResumes()
    {
        Store.Gold = 1000;
        Show("BuyItem");
        Host.Click(537, 488);
        Assert.Equal(BuyType.BuyTryOutGun, GameData.buyTypeGlobal);
        Assert.True(PurchaseOpen("GoldPack0"));
        // After these two taps the overlay must be closed, and with nothing bought the gun is
        // still not owned.
        Host.Click(915, 220);
        Host.Frames(10);
        Host.Click(860, 230);
        Assert.False(Overlay.enabled);
        Assert.False(Store.HasGun(GameData.tuijianGunId));
    }

    [Fact]
    public void AwardRowsSlideInForSeventeenFramesThenTheStarFallsAndContinueUnlocks()
    {
        Host.Send("Battle", "Finish", "3");
        Host.Frames(17);
        // After 17 frames the award row is drawn at y 501. One frame later it rests at y 517,
        // showing 300.
        Assert.True(Shows("Texture (173, 501, 400, 70) texAwardCountingBg"));
        Host.Frames(1);
        Assert.True(Shows("Texture (173, 517, 400, 70) texAwardCountingBg"));
        Assert.True(Shows("Label (433, 532, 120, 50) \"300\""));
        Host.Frames(2);
        // Continue stays disabled until the star appears, after 21 frames in all; then nothing is
        // drawn disabled.
        Assert.True(Shows("\"继续\" btnSelectGame disabled"));
        Host.Frames(1);
        Assert.True(Shows("Texture (550, 170, 318, 338) texStar3"));
        Assert.False(Shows("disabled"));
        // Over 4 frames the star shrinks from 318x338 to 158x178, 40 px per side each frame. Its
        // corner moves by half of that (550 to 630, 170 to 250), so the centre stays at (709,
        // 339).
        Host.Frames(4);
        Assert.True(Shows("Texture (630, 250, 158, 178) texStar3"));
    }

    [Fact]
    public void AFailedBattleShowsNoGoldOrExp()
    {
        // Zero stars is a loss: the failure title shows, and both the gold and exp labels read 0.
        Host.Send("Battle", "Finish", "0");
        Host.Frames(30);
        Assert.True(Shows("\"任务失败\""));
        Assert.True(Shows("Label (433, 532, 120, 50) \"0\""));
        Assert.True(Shows("Label (433, 449, 120, 50) \"0\""));
    }

    [Fact]
    public void TaskRowsSlideInFinishedMarksFollowAndOkLeavesForLevelSelect()
    {
        Host.Send("Battle", "Finish", "3");
        Host.Frames(21);
        // By now, 21 frames have finished the award slide-in, and this tap moves on to the task
        // rows.
        Host.Click(506, 650);
        Host.Frames(13);
        // The finished mark appears at 0x0. Five frames later it is drawn at 211x111, still
        // rotated -20.
        Assert.True(Shows("Texture (173, 175, 0, 0) texFinishedMark rotated -20"));
        Host.Frames(5);
        Assert.True(Shows("Texture (383, 185, 211, 111) texFinishedMark rotated -20"));
        Assert.True(Shows("Texture (173, 455, 650, 136) texTaskCountingBg"));
        Host.Frames(25);
        // OK stays disabled until the task rows are done and is enabled one frame later. Only then
        // does the tap leave.
        Assert.True(Shows("\"确定\" btnSelectGame disabled"));
        Host.Frames(1);
        Host.Click(506, 650);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    /// <summary>
    /// Starting from 80 exp, 3 stars add the 300 gold from the award row (2000 to 2300) and enough
    /// exp to reach level 2 with 30 left. Zero stars leave gold, level and exp as they were.
    /// </summary>
    [Theory]
    [InlineData("3", 2300, 2, 30)]
    [InlineData("0", 2000, 1, 80)]
    public void LeavingAWonBattleGivesTheShownGoldAndExpAndExpRaisesTheLevelALostOneNone(string stars, int gold, int level, int exp)
    {
        Store.Exp = 80;
        Host.Send("Battle", "Finish", stars);
        Host.Frames(21);
        // The first tap goes from awards to tasks, and 45 frames let the task rows finish. The
        // second tap leaves, and gold and exp are checked only after it.
        Host.Click(506, 650);
        Host.Frames(45);
        Host.Click(506, 650);
        Assert.Equal(gold, Store.Gold);
        Assert.Equal(level, Store.Level);
        Assert.Equal(exp, Store.Exp);
    }

    [Fact]
    public void EndlessResultKeepsTheBestScoreAndPaysTheDaysFirstRunAward()
    {
        Store.nickName = "BattleTests";
        // The stored best of 2000 beats this run's 1200, so IsRecord stays false and the best
        // stays 2000. The day's first-run award of 20 is shown, paid on leaving (50 to 70
        // diamonds) and then cleared, and the day's run count becomes 1.
        RankServer.Submit("BattleTests", 2000);
        EndlessModeAward.AwardDiamond = 20;
        Host.Run("send Battle Endless");
        Host.Send("Battle", "Finish", "0");
        Host.Frames(21);
        Assert.True(Shows("Label (433, 200, 120, 50) \"1200\""));
        Assert.True(Shows("Label (433, 283, 120, 50) \"2000\""));
        Assert.True(Shows("Label (433, 532, 120, 50) \"20\""));
        Assert.False(Overlay.IsRecord);
        Host.Click(506, 650);
        Assert.Equal(70, Store.Diamond);
        Assert.Equal(0, EndlessModeAward.AwardDiamond);
        Assert.Equal(1, Store.EndlessTimesToday);
        Assert.Equal(2000, RankServer.GetBest("BattleTests"));
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessStartResetsTheDaysRunCountOnANewDay()
    {
        // This is set just before the endless start, so the assert shows that the start itself
        // clears the count.
        Store.EndlessTimesToday = 3;
        Host.Run("send Battle Endless");
        Assert.Equal(0, Store.EndlessTimesToday);
    }
}
