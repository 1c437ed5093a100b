/*
 * Exercises the hero select screen through EventHandle messages. It covers choosing and unlocking
 * heroes, menu entries that load other scenes, panels opened under FunctionPanelParent, endless
 * mode with its network and nickname checks, and the login gift that opens by itself. Each test
 * starts from cleared PlayerPrefs with no shop category and recvGiftWin set, then loads SelectHero
 * and runs one frame. Dispose restores network reachability, recvGiftWin and this device's
 * registered rank name, which would otherwise outlast a test. Logged captures console output so
 * tests can check sounds, messages and handler traces.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GameSpace;
using UnityEngine;
using Xunit;

public class HeroSelectTests : IDisposable
{
    PlayerStoreData Store { get { return PlayerStoreData.Instance; } }

    public HeroSelectTests()
    {
        PlayerPrefs.DeleteAll();
        GameData.categoryGlobal = ShopCategory.Null;
        GameData.recvGiftWin = true;
        Host.Start("SelectHero");
        Host.Frames(1);
    }

    public void Dispose()
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        GameData.recvGiftWin = true;
        // Registers an empty name for this device, so a nickname stored by the name panel test is
        // not handed back to later endless mode tests.
        RankServer.RegisterName(SystemInfo.deviceUniqueIdentifier, string.Empty);
    }

    /// <summary>What the action logged.</summary>
    internal static string Logged(Action action)
    {
        // Console.Out is restored in finally, so a throwing action still leaves output as it was.
        // In that case the exception propagates and no text is returned.
        TextWriter output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(output); }
        return log.ToString();
    }

    static GameObject Panel(string name)
    {
        // Transform.Find with a plain name searches only direct children, inactive ones included.
        // The null-conditional turns a missing panel into null.
        return GameObject.Find("FunctionPanelParent").transform.Find(name)?.gameObject;
    }

    [Fact]
    public void ChoosingAHeroShowsItsModelNameStarsAndButtonAndSpeaksOnlyOnAChange()
    {
        // Switching to Bernard3 plays its SelectRole3 sound and shows it at level 1 with three of
        // four stars. The hero is locked, so the unlock button shows and start is hidden.
        string log = Logged(() => Host.Send("EventHandle", "SelectHero", "Bernard3"));
        EnableSelectHero panel = GameData.enableSelectHero;
        Assert.Contains("Play sound SelectRole3", log);
        Assert.Equal("Lv1 尼禄", panel.heroName.text);
        Assert.Equal(new[] { true, true, true, false }, panel.StarShowHero.Select(s => s.enabled));
        Assert.StartsWith("Bernard", CommonFunction.getMainPlayer(false).name);
        Assert.True(panel.unlockButton.activeSelf);
        Assert.False(panel.startButton.activeSelf);
        // Selecting the same hero again plays no sound. Ruby4 then lights all four stars.
        Assert.DoesNotContain("Play sound", Logged(() => Host.Send("EventHandle", "SelectHero", "Bernard3")));
        Host.Send("EventHandle", "SelectHero", "Ruby4");
        Assert.All(panel.StarShowHero, s => Assert.True(s.enabled));
    }

    [Theory]
    [InlineData("ShopClick", "Shop", ShopCategory.Package)]
    [InlineData("heroGunClick", "Shop", ShopCategory.Weapon)]
    [InlineData("heroAttributeClick", "Shop", ShopCategory.Innate)]
    [InlineData("heroSkillClick", "Shop", ShopCategory.Skill)]
    [InlineData("StartClick", "SelectLevel", ShopCategory.Null)]
    public void MenuEntriesLoadTheirSceneKeepingGlobalDataAndTheHero(string handler, string scene, ShopCategory category)
    {
        // The handler sets the category at once, but the scene loads only after a frame.
        // nextLevelName keeps SelectHero, and the default hero stays the main player.
        Host.Send("EventHandle", handler);
        Assert.Equal(category, GameData.categoryGlobal);
        Host.Frames(1);
        Assert.Equal(scene, Application.loadedLevelName);
        Assert.Equal("SelectHero", GlobalPlayerInfo.Instance.nextLevelName);
        Assert.StartsWith("Cohen", CommonFunction.getMainPlayer(false).name);
    }

    [Fact]
    public void ALockedHeroNeitherShopsNorStarts()
    {
        // Roy2 is locked, so neither the gun shop nor start leaves SelectHero.
        Host.Send("EventHandle", "SelectHero", "Roy2");
        Host.Send("EventHandle", "heroGunClick");
        Host.Send("EventHandle", "StartClick");
        Host.Frames(1);
        Assert.Equal("SelectHero", Application.loadedLevelName);
    }

    [Fact]
    public void TheShopsSwitchToAnotherHerosGunOpensOnThatHeroOnce()
    {
        Host.Start("Shop");
        Host.Frames(1);
        // The shop is asked to use gun 2, which belongs to another hero. After the click at screen
        // point (395, 480), SelectHero shows that hero, locked, with its model as main player,
        // while defaultCharID stays 0.
        Host.Run("send Shop OnUseInvalideGun 2");
        Host.Click(395, 480);
        Host.Frames(1);
        EnableSelectHero panel = GameData.enableSelectHero;
        Assert.Equal("Lv1 露丝", panel.heroName.text);
        Assert.Equal(new[] { true, true, false, false }, panel.StarShowHero.Select(s => s.enabled));
        Assert.StartsWith("Roy", CommonFunction.getMainPlayer(false).name);
        Assert.True(panel.unlockButton.activeSelf);
        Assert.Equal(0, GlobalPlayerInfo.Instance.selectCharSceneInfo.defaultCharID);
    }

    [Fact]
    public void ANewPlayerIsToldEndlessModeIsLocked()
    {
        // A new player has endless mode locked, so the handler only logs a notice and no scene
        // loads.
        Assert.Contains("无尽模式尚未开启", Logged(() => Host.Send("EventHandle", "GoEndLess")));
        Host.Frames(1);
        Assert.Equal("SelectHero", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessModeOfflineShowsTheNoNetworkBoardWithOnlyItsClose()
    {
        Store.EndlessHasUnlock = true;
        // Offline with endless mode unlocked, the warning board opens at local (0, 0, -400) with
        // the no-network message and no btn_Sure.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Send("EventHandle", "GoEndLess");
        GameObject warn = GameObject.Find("WarnPanel");
        Assert.True(warn.GetComponent<UIPanel>().enabled);
        Assert.Equal(new Vector3(0, 0, -400), warn.transform.localPosition);
        Assert.Equal("网络未连接，请检查网络后重试。", warn.GetComponent<WarnPanleCenter>().message.text);
        Assert.Null(GameObject.Find("btn_Sure"));
    }

    [Fact]
    public void EndlessModeWithoutANicknameAsksForOne()
    {
        Store.EndlessHasUnlock = true;
        // Endless mode is unlocked but there is no nickname, so the name panel opens and no level
        // loads.
        Host.Send("EventHandle", "GoEndLess");
        Host.Frames(1);
        Assert.NotNull(Panel("PlayerNamePanel(Clone)"));
        Assert.Equal("SelectHero", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessModeWithANicknameLoadsTheEndlessBattle()
    {
        Store.EndlessHasUnlock = true;
        Store.nickName = "Ann";
        // With a nickname, endless mode sets the game mode, names BattleScene as the next level
        // and loads LoadingPage first.
        Host.Send("EventHandle", "GoEndLess");
        Host.Frames(1);
        Assert.Equal("LoadingPage", Application.loadedLevelName);
        Assert.Equal(GameMode.EndlessChallenge, GlobalPlayerInfo.Instance.currentGameMode);
        Assert.Equal("BattleScene", GlobalPlayerInfo.Instance.nextLevelName);
    }

    [Fact]
    public void TheNamePanelRefusesAnEmptyNameAndStoresRegistersAndClosesOnAName()
    {
        Host.Run("send EventHandle ShowPlayerName");
        // An empty input logs a refusal and keeps the panel open. After a name is typed,
        // confirming stores it in PlayerPrefs under nickName and removes the panel.
        Assert.Contains("Message: 昵称不能为空。", Logged(() => Host.Run("send btn_SureName OnClick")));
        Host.Run("send NameInput OnInput Ann");
        Host.Run("send btn_SureName OnClick");
        Assert.Null(Panel("PlayerNamePanel(Clone)"));
        Assert.Equal("Ann", PlayerPrefs.GetString("nickName"));
        // A player without the name on this device gets it back from the server, so endless mode starts.
        Store.nickName = string.Empty;
        Store.EndlessHasUnlock = true;
        Host.Send("EventHandle", "GoEndLess");
        Assert.Equal("Ann", Store.nickName);
        Assert.Equal(GameMode.EndlessChallenge, GlobalPlayerInfo.Instance.currentGameMode);
    }

    [Fact]
    public void TheRankingPanelListsTheServersBestPlayers()
    {
        Store.nickName = "Ann";
        // The score is submitted first, so row Rank0 shows rank one, then the name, then the
        // score, separated by spaces.
        RankServer.Submit("Ann", 99999);
        Host.Run("send EventHandle RankingList");
        Assert.Equal("1 Ann 99999", GameObject.Find("Rank0").GetComponent<UILabel>().text);
    }

    [Fact]
    public void TheLuckyWheelGoesBackWhereItCameFromAndBackLeavesForTheMainMenu()
    {
        Host.Send("EventHandle", "SelectHeroWheelClick");
        // Each wheel handler needs two frames before its scene is current. After coming back there
        // is exactly one GlobalPlayerInfo, so returning does not add a second.
        Host.Frames(2);
        Assert.Equal("LuckyWheel", Application.loadedLevelName);
        Host.Send("EventHandle", "WheelGoBack");
        Host.Frames(2);
        Assert.Equal("SelectHero", Application.loadedLevelName);
        Assert.Single(Resources.FindObjectsOfTypeAll(typeof(GlobalPlayerInfo)));
        Host.Send("EventHandle", "SelectHeroGoBack");
        Host.Frames(1);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("SettingPanelClick", "SettingPanel(Clone)")]
    [InlineData("DuiHuanMaClick", "DuiHuanMaPanel(Clone)")]
    [InlineData("AchieveClick", "AchievementPanel(Clone)")]
    [InlineData("dailyTaskClick", "DailyTaskPanel(Clone)")]
    [InlineData("giftTaskClick", "GiftTaskPanel(Clone)")]
    [InlineData("RankingList", "RankingListPanel(Clone)")]
    [InlineData("RankClick", "RankingListPanel(Clone)")]
    [InlineData("ShowPlayerName", "PlayerNamePanel(Clone)")]
    [InlineData("GiftBagClick", "DailySignPanel(Clone)")]
    [InlineData("DayGiftClick", "MasterSignPanel(Clone)")]
    [InlineData("OneJiaoPanelClick", "OneJiaoGiftPack(Clone)")]
    [InlineData("TiShiWarn", "NetTishiPanel(Clone)")]
    [InlineData("InstansWarnBoard", "tishi")]
    [InlineData("EgameAbout", "AboutUsPanel(Clone)")]
    [InlineData("BuyDFIClick", "ConversionPanel")]
    [InlineData("BuyMoneyClick", "ConversionPanel")]
    public void FunctionButtonsOpenTheirPanel(string handler, string panel)
    {
        // Only the panel's presence as a direct child of FunctionPanelParent is checked, which is
        // why RankingList and RankClick share a panel, as do BuyDFIClick and BuyMoneyClick.
        Host.Send("EventHandle", handler);
        Assert.NotNull(Panel(panel));
    }

    [Fact]
    public void TheNoNetworkNoticeClosesAndMoreGamesOpensTheStore()
    {
        Host.Send("EventHandle", "InstansWarnBoard");
        // NoLineWarnBoard removes the tishi notice after a frame. EgameMoreGame's result is seen
        // only as an OpenURL line in the output.
        Host.Send("EventHandle", "NoLineWarnBoard");
        Host.Frames(1);
        Assert.Null(Panel("tishi"));
        Assert.Contains("OpenURL http://wapgame.189.cn", Logged(() => Host.Send("EventHandle", "EgameMoreGame")));
    }

    [Theory]
    [InlineData("SettingPanelClick", "CloseSettingPanelClick", "SettingPanel(Clone)")]
    [InlineData("DuiHuanMaClick", "CloseDuiHuanMaClick", "DuiHuanMaPanel(Clone)")]
    public void ClosingSettingsOrRedeemCodeTurnsTheHeroAgain(string open, string close, string panel)
    {
        // RotateHero on the main camera is off while either panel is open. The close handler
        // receives the panel name, and after a frame the panel is gone and rotation is back on.
        RotateHero rotate = Camera.main.GetComponent<RotateHero>();
        Host.Send("EventHandle", open);
        Assert.False(rotate.enabled);
        Host.Send("EventHandle", close, panel);
        Host.Frames(1);
        Assert.Null(Panel(panel));
        Assert.True(rotate.enabled);
    }

    [Fact]
    public void ARedeemedCodeOpensNoPanel()
    {
        Store.haveDuiHuanGift = true;
        // With haveDuiHuanGift set, the handler logs a notice instead of opening the redeem panel.
        Assert.Contains("您已经领取过兑换礼包了", Logged(() => Host.Send("EventHandle", "DuiHuanMaClick")));
        Assert.Null(Panel("DuiHuanMaPanel(Clone)"));
    }

    [Fact]
    public void RedDotsShowNewAchievementsAndTasksUntilTheirPanelOpens()
    {
        Store.isNewAchieve = Store.isNewTask = true;
        // The flags are set before the scene restarts so both red dots are shown at start. Opening
        // the achievement and daily task panels hides them.
        Host.Start("SelectHero");
        Host.Frames(1);
        EnableSelectHero panel = GameData.enableSelectHero;
        Assert.True(panel.achievePointOutIcon.gameObject.activeSelf && panel.pointOutIcon.gameObject.activeSelf);
        Host.Send("EventHandle", "AchieveClick");
        Host.Send("EventHandle", "dailyTaskClick");
        Assert.False(panel.achievePointOutIcon.gameObject.activeSelf || panel.pointOutIcon.gameObject.activeSelf);
    }

    /// <summary>Runs frames until the login gift check has run: 1 s after the handler starts, or sooner when an earlier
    /// game's check is still pending (the event tasks outlive a game).</summary>
    static void UntilLoginGiftCheck()
    {
        bool done = false;
        // Runs at most 3000 single frames and stops at the first one whose output has the login
        // gift trace. If the trace never appears, the loop just ends and the caller's assertion
        // decides.
        for (int i = 0; i < 3000 && !done; i++) done = Logged(() => Host.Frames(1)).Contains("弹出登录奖励对话框");
    }

    [Fact]
    public void TheLoginGiftOpensByItselfWhenSignInIsDue()
    {
        // With recvGiftWin false the panel opens on its own once the check runs.
        GameData.recvGiftWin = false;
        Host.Start("SelectHero");
        UntilLoginGiftCheck();
        Assert.NotNull(Panel("DailySignPanel(Clone)"));

        GameData.recvGiftWin = false;
        Host.Start("SelectHero");
        // Here the panel was opened by hand first, and the later check adds no second
        // DailySignPanelCenter.
        Host.Send("EventHandle", "GiftBagClick");
        UntilLoginGiftCheck();
        Assert.Single(GameObject.Find("FunctionPanelParent").GetComponentsInChildren<DailySignPanelCenter>());
    }

    [Fact]
    public void AFreshRunOpensTheLoginGiftOneSecondIn()
    {
        // A fresh process, as the stand-in's clock goes on across games; the program runs two frames before the command.
        var run = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\" SelectHero") { RedirectStandardInput = true, RedirectStandardOutput = true };
        using (Process example = Process.Start(run))
        {
            // Closing stdin ends the command list, so ReadToEnd returns when the process exits.
            // The onEnable trace shows the panel opened within those frames.
            example.StandardInput.Write("frames 29\n");
            example.StandardInput.Close();
            Assert.Contains("DailySignPanelCenter onEnable", example.StandardOutput.ReadToEnd());
        }
    }

    [Fact]
    public void TheLoginGiftStaysShutWhenSignedTodayOrBackFromLevelSelect()
    {
        GameData.recvGiftWin = false;
        // A sign time taken from the internet clock counts as signed today, so the panel stays
        // shut. lastLevelName is set after the restart but before the check, and coming back from
        // SelectLevel keeps the panel shut even with the sign time cleared.
        Store.lastSignTime = NetTime.NTPTimeClient.GetInternetTime().ToString();
        UntilLoginGiftCheck();
        Assert.Null(Panel("DailySignPanel(Clone)"));
        Store.lastSignTime = string.Empty;
        Host.Start("SelectHero");
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        UntilLoginGiftCheck();
        Assert.Null(Panel("DailySignPanel(Clone)"));
    }

    [Fact]
    public void UnlockingAHeroAsksItsPriceThenPaysAndShowsTheStartButton()
    {
        // Worked unlock: Bernard3 costs exactly the 300 diamonds given. Confirming unlocks
        // charData[2] (index is hero id minus one) and leaves 0 diamonds, shown in DFI_NUM. It
        // also hides the board, shows start and resets the pending id to -1.
        Store.Diamond = 300;
        Host.Send("EventHandle", "SelectHero", "Bernard3");
        Host.Send("EventHandle", "UnLockClick");
        GameObject warn = GameObject.Find("WarnPanel");
        Assert.Equal("解锁尼禄: 300 钻石", warn.GetComponent<WarnPanleCenter>().message.text);
        Assert.NotNull(GameObject.Find("btn_Sure"));
        Host.Send("EventHandle", "SureBtnClick");
        Assert.False(Store.charData[2].isLocked);
        Assert.Equal(0, Store.Diamond);
        Assert.False(warn.GetComponent<UIPanel>().enabled);
        Assert.True(GameData.enableSelectHero.startButton.activeSelf);
        Assert.Equal("0", GameObject.Find("DFI_NUM").GetComponent<UILabel>().text);
        Assert.Equal(-1, GameData.currentUnlockHeroId);
    }

    [Fact]
    public void TheUnlockBoardNamesTheHeroAndItsPriceInGold()
    {
        Host.Send("EventHandle", "SelectHero", "Roy2");
        Host.Send("EventHandle", "UnLockClick");
        Assert.Equal("解锁露丝: 8000 金币", GameObject.Find("WarnPanel").GetComponent<WarnPanleCenter>().message.text);
    }

    [Fact]
    public void UnlockChargesGoldFromFiveThousandElseDiamondsAndGivesRubyGun82()
    {
        // Traced: hero 2 takes its 8000 gold price, so gold goes from 9000 to 1000. Hero 4 is then
        // paid in diamonds, 600 to 100, and it also grants gun 82 and unlocks charData[3]. A
        // repeated call leaves diamonds at 100.
        Store.Gold = 9000;
        Store.Diamond = 600;
        GameData.currentUnlockHeroId = 2;
        GameData.eventHandleFunction.buyHeroCallBack();
        Assert.Equal(new[] { 1000, 600 }, new[] { Store.Gold, Store.Diamond });
        GameData.currentUnlockHeroId = 4;
        GameData.eventHandleFunction.buyHeroCallBack();
        Assert.Equal(new[] { 1000, 100 }, new[] { Store.Gold, Store.Diamond });
        Assert.True(Store.HasGun(82) && !Store.charData[3].isLocked);
        GameData.eventHandleFunction.buyHeroCallBack();
        Assert.Equal(100, Store.Diamond);
    }

    [Fact]
    public void UnlockingWithoutTheCurrencyOpensTheExchangeInstead()
    {
        Host.Send("EventHandle", "SelectHero", "Roy2");
        // Confirming without enough currency leaves charData[1] locked, keeps pending id 2 and
        // opens the exchange panel.
        Host.Send("EventHandle", "SureBtnClick");
        Assert.True(Store.charData[1].isLocked);
        Assert.Equal(2, GameData.currentUnlockHeroId);
        Assert.NotNull(Panel("ConversionPanel"));
    }

    [Fact]
    public void HeroPacksWithEnoughDiamondsAreBoughtAtOnce()
    {
        // 175 diamonds covers both packs exactly. Buying them unlocks charData[1] and [3], adds
        // guns 41 and 52 and ten of item 2003, and selects hero 4. Both buy buttons are gone after
        // a frame.
        Store.Diamond = 175;
        Host.Send("EventHandle", "BuyLolitaGiftPanel");
        Host.Send("EventHandle", "BuyWenNiGiftPanel");
        Host.Frames(1);
        Assert.Equal(0, Store.Diamond);
        Assert.False(Store.charData[1].isLocked || Store.charData[3].isLocked);
        Assert.True(Store.HasGun(41) && Store.HasGun(52));
        Assert.Equal(10, Store.GetItem(2003).number);
        Assert.Equal(4, Store.selectedCharID);
        Assert.Null(GameObject.Find("btn_BuyLolita"));
        Assert.Null(GameObject.Find("btn_BuyWenni"));
    }

    [Fact]
    public void AHeroPackShowsItsHeroWithThePackGunsModelAndStartsWithIt()
    {
        // After the pack, the select screen shows its hero unlocked with the start button, and
        // starting loads SelectLevel with the Roy-2 model as main player.
        Host.Send("EventHandle", "BuyLolitaGiftPanel");
        Host.Frames(1);
        EnableSelectHero panel = GameData.enableSelectHero;
        Assert.Equal("Lv1 露丝", panel.heroName.text);
        Assert.Equal(new[] { true, true, false, false }, panel.StarShowHero.Select(s => s.enabled));
        Assert.True(panel.startButton.activeSelf);
        Host.Send("EventHandle", "StartClick");
        Host.Frames(1);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.StartsWith("Roy-2", CommonFunction.getMainPlayer(false).name);
    }

}
