/*
 * Exercises the money purchase panel and the pay agent from SelectHero: picking and paging packs,
 * paid and unpaid answers, and what each paid pack gives. EgamePayAgent.answerPaid is static and
 * decides whether the agent reports a payment. Dispose sets it back to false after each test so it
 * cannot carry into the next. Log output is captured through HeroSelectTests.Logged.
 */
using System;
using GameSpace;
using UnityEngine;
using Xunit;

public class PurchaseTests : IDisposable
{
    PlayerStoreData Store { get { return PlayerStoreData.Instance; } }

    public PurchaseTests()
    {
        PlayerPrefs.DeleteAll();
        GameData.recvGiftWin = true;
        // Resetting the buy type means any value asserted later was set by this test.
        GameData.buyTypeGlobal = BuyType.Null;
        Host.Start("SelectHero");
        Host.Frames(1);
    }

    public void Dispose()
    {
        EgamePayAgent.answerPaid = false;
    }

    /// <summary>Opens the money panel on the diamond packs (else the gold ones) and lets it pop up.</summary>
    static void OpenPanel(bool diamonds)
    {
        // Host.Send calls the handler on the MoneyPurchasePanel object; ten frames give the pop-up
        // time to finish before clicks are aimed at it.
        Host.Send("MoneyPurchasePanel", diamonds ? "ShowBuyDiamond" : "selectHeroBuyGold");
        Host.Frames(10);
    }

    static string Logged(Action action) { return HeroSelectTests.Logged(action); }

    [Fact]
    public void BuyingGoldPopsUpThePanelWhosePickGoesToTheAgentAndThePanelComesBack()
    {
        OpenPanel(false);
        // The first gold pack is drawn at (400, 335). Clicking (450, 535) asks the agent for 1000
        // and, unpaid, gold stays 2000. With the panel inactive the same click sends nothing.
        Assert.Contains("Texture (400, 335, 120, 120) GoldPack0", Host.ScreenLines());
        string log = Logged(() => Host.Click(450, 535));
        Assert.Contains("PayMoneyByEgameSdk 1000 立即购买2000金币: not paid", log);
        Assert.Equal(2000, Store.Gold);
        GameData.moneyPurchasePanel.SetActive(false);
        Assert.DoesNotContain("PayMoneyByEgameSdk", Logged(() => Host.Click(450, 535)));
        GameData.moneyPurchasePanel.SetActive(true);
        // The close point at (910, 210) disables the panel after ten frames and turns hero
        // rotation back on.
        Host.Click(910, 210);
        Host.Frames(10);
        Assert.False(GameData.moneyPurchasePanel.enabled);
        Assert.True(Camera.main.GetComponent<RotateHero>().enabled);
    }

    [Fact]
    public void DraggingLeftPagesToTheNextPack()
    {
        OpenPanel(true);
        // A 150-pixel drag to the left pages once, so the point at x 240 then picks the pack with
        // code 1011.
        Host.Run("drag 500 400 350 400");
        Host.Frames(20);
        Assert.Contains("PayMoneyByEgameSdk 1011", Logged(() => Host.Click(240, 535)));
    }

    [Fact]
    public void AnUnpaidAnswerCreditsNothingAndLiftsTheLock()
    {
        // Unpaid: no diamonds, no LoadingAnimation left under FunctionPanelParent, and the buy
        // type stays WenNiGift.
        Store.Diamond = 0;
        Host.Send("EventHandle", "BuyWenNiGiftPanel");
        Host.Frames(1);
        Assert.Equal(0, Store.Diamond);
        Assert.Empty(GameObject.Find("FunctionPanelParent").GetComponentsInChildren<LoadingAnimation>());
        Assert.Equal(BuyType.WenNiGift, GameData.buyTypeGlobal);
    }

    [Fact]
    public void APaidPackIsCreditedOnceAndResumesThePurchaseItPaidFor()
    {
        Store.Diamond = 0;
        // Paid: 450 diamonds and 450 recharge are credited, and the resumed purchase takes 150 and
        // unlocks hero 3 (450 − 150 = 300). A second request with code 1014 logs the checked
        // message and leaves diamonds at 300.
        EgamePayAgent.answerPaid = true;
        Host.Send("EventHandle", "BuyWenNiGiftPanel");
        Assert.Equal(450 - 150, Store.Diamond);
        Assert.Equal(450, Store.CumulaRecharge);
        Assert.False(Store.charData[3].isLocked);
        Assert.Contains("已经支付过商品给玩家了", Logged(() =>
            GameObject.Find("EgamePayAgent").GetComponent<EgamePayAgent>().PayMoneyByEgameSdk("1014", "")));
        Assert.Equal(300, Store.Diamond);
    }

    [Fact]
    public void APaidGoldPackPickedOnThePanelIsCredited()
    {
        OpenPanel(false);
        EgamePayAgent.answerPaid = true;
        // The pack at x 660 adds 5000 gold to the starting 2000.
        Host.Click(660, 535);
        Assert.Equal(2000 + 5000, Store.Gold);
    }

    [Fact]
    public void APaidSlayerPackUnlocksBernardWithItsGun()
    {
        EgamePayAgent.answerPaid = true;
        Host.Send("EventHandle", "BuySlayerGiftPanel");
        Host.Frames(1);
        // Hero 2 is unlocked with gun 31 equipped, 5 of item 2003 are given and btn_BuySlayer is
        // removed.
        Assert.False(Store.charData[2].isLocked);
        Assert.Equal(31, Store.SelectedChar.outfit.currentGunID);
        Assert.Equal(5, Store.GetItem(2003).number);
        Assert.Null(GameObject.Find("btn_BuySlayer"));
    }

    [Fact]
    public void APaidQuickLevelUpRaisesTheHeroOneLevel()
    {
        EgamePayAgent.answerPaid = true;
        // One paid quick level-up takes the hero from level 1 to 2.
        CommonFunction.zhiFuOther(GameConstants.levelUpQuickID);
        Assert.Equal(2, Store.Level);
    }

    [Fact]
    public void PaidNovicePackAndLoginGiftPackGiveTheirItemPack()
    {
        EgamePayAgent.answerPaid = true;
        Host.Send("EventHandle", "OneJiaoPanelClick");
        Host.Send("EventHandle", "DayGiftClick");
        Host.Frames(1);
        // Code 2001 gives gun 2 and 3 of item 2003. Code 6001 logs a UMGamePayMethod call and
        // gives 5 of item 2001 and 2 of item 2006.
        CommonFunction.zhiFuOther("2001");
        Assert.True(Store.HasGun(2));
        Assert.Equal(3, Store.GetItem(2003).number);
        Assert.Contains("UMGamePayMethod(6, 6001", Logged(() => CommonFunction.zhiFuOther("6001")));
        Assert.Equal(5, Store.GetItem(2001).number);
        Assert.Equal(2, Store.GetItem(2006).number);
    }
}
