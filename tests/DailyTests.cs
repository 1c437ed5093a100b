/*
 * Drives the daily sign-in panel and the daily task rows through the scene host, then checks what
 * they show and what they pay. Each test starts in SelectHero with cleared PlayerPrefs and a null
 * server time. It opens a panel by sending an EventHandle message, reads sprites, colliders and
 * labels found by GameObject name, and compares store fields such as Gold, Diamond and
 * specSignCount. Dispose clears NTPTimeClient.serverTime again because it is static and would
 * otherwise carry into the next test.
 */
using System;
using System.Linq;
using GameSpace;
using NetTime;
using UnityEngine;
using Xunit;

public class DailyTests : IDisposable
{
    static PlayerStoreData Store { get { return PlayerStoreData.Instance; } }

    public DailyTests()
    {
        PlayerPrefs.DeleteAll();
        // Cleared so that a server time set by an earlier test does not decide whether today's
        // sign-in is claimable.
        NTPTimeClient.serverTime = null;
        // With recvGiftWin true the login gift does not open the sign panel by itself (see the
        // login gift tests in HeroSelectTests), so OpenSign is the only thing that opens it.
        GameData.recvGiftWin = true;
        Host.Start("SelectHero");
        Host.Frames(1);
    }

    public void Dispose() { NTPTimeClient.serverTime = null; }

    /// <summary>
    /// Opens the sign panel through the same EventHandle handler as the menu button and returns the
    /// controller on PanelOut. If the panel did not open, Find returns null and the GetComponent
    /// call throws, which fails the test.
    /// </summary>
    static DailySignPanelCenter OpenSign()
    {
        Host.Run("send EventHandle GiftBagClick");
        return GameObject.Find("PanelOut").GetComponent<DailySignPanelCenter>();
    }

    static DailyTaskItemCenter Row(string name) { return GameObject.Find(name).GetComponent<DailyTaskItemCenter>(); }

    static string Sprite(string name) { return GameObject.Find(name).GetComponentInChildren<UISprite>().spriteName; }

    /// <summary>
    /// A star counts as lit only when it is enabled and shows the row's starLight texture, so a
    /// disabled star and a star with any other texture both read false.
    /// </summary>
    static bool[] Lit(DailyTaskItemCenter row) { return row.Stars.Select(s => s.enabled && s.mainTexture == row.starLight).ToArray(); }

    [Fact]
    public void WithNoSignTimeTodaysDayIsLitAndClaimableBesideTheHeroPreview()
    {
        Store.specSignCount = 1;
        OpenSign();
        // The highlighted day is specSignCount + 1. Here a count of 1 gives Day2 as qiandao_up and
        // its neighbours as qiandao_down, and the claim test applies the same rule when 6 gives
        // Day7.
        Assert.Equal(new[] { "qiandao_down", "qiandao_up", "qiandao_down" }, new[] { Sprite("Day1"), Sprite("Day2"), Sprite("Day3") });
        Assert.True(GameObject.Find("btnGet").GetComponent<BoxCollider>().enabled);
        Assert.Equal("button_light", Sprite("btnGet"));
        // FindObjectsOfTypeAll also returns inactive objects, so this proves the untagged hero
        // preview clone exists, not that it is visible.
        Assert.Contains(Resources.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "Cohen-1(Clone)" && ((GameObject)o).tag == "Untagged");

        Host.Run("send btn_Close OnClick");
        // The server time is set between closing and reopening the panel. With the clock one hour
        // ahead of local time, the reopened panel no longer offers the claim: btnGet loses its
        // collider and turns black.
        NTPTimeClient.serverTime = DateTime.Now.AddHours(1);
        OpenSign();
        Host.Frames(1);
        Assert.False(GameObject.Find("btnGet").GetComponent<BoxCollider>().enabled);
        Assert.Equal("button_black", Sprite("btnGet"));
    }

    [Fact]
    public void ClaimPaysTheDaysGoldDiamondsAndItemsThenTheNextDayIsNotClaimable()
    {
        // Starting from five signs and one item 2006, a single claim pays the sixth day's reward.
        // Gold rises by 2000, diamonds by 15, and item 2006 goes from 1 to 2. specSignCount goes
        // to 6 and lastSignTime is stamped with today.
        Store.specSignCount = 5;
        Store.BuyItem(2006, 1);
        int gold = Store.Gold, diamond = Store.Diamond;
        OpenSign();
        // CilckGetGain is the panel's claim handler. It is sent by message, so the test does not
        // depend on btnGet's collider.
        Host.Run("send PanelOut CilckGetGain");
        Assert.Equal(gold + 2000, Store.Gold);
        Assert.Equal(diamond + 15, Store.Diamond);
        Assert.Equal(2, Store.GetItem(2006).number);
        Assert.Equal(6, Store.specSignCount);
        Assert.Equal(DateTime.Today, DateTime.Parse(Store.lastSignTime).Date);
        Assert.Equal("qiandao_down", Sprite("Day6"));
        Assert.Equal("qiandao_up", Sprite("Day7"));
        Assert.False(GameObject.Find("btnGet").GetComponent<BoxCollider>().enabled);
        // DFI_NUM already shows the new diamond total right after the claim, with no frame run in
        // between.
        Assert.Equal((diamond + 15).ToString(), GameObject.Find("DFI_NUM").GetComponent<UILabel>().text);
    }

    [Fact]
    public void ASecondTapOnTheClaimButtonReachesNothing()
    {
        OpenSign();
        // The first click claims and switches off btnGet's collider. The second click only reaches
        // the disabled collider, so gold and the sign count stay where the first click left them.
        Host.Run("send btnGet OnClick");
        int gold = Store.Gold;
        Assert.Contains("collider is disabled", HeroSelectTests.Logged(() => Host.Run("send btnGet OnClick")));
        Assert.Equal(gold, Store.Gold);
        Assert.Equal(1, Store.specSignCount);
    }

    [Fact]
    public void TheSignItemsButtonReachesItsHandler()
    {
        OpenSign();
        // The click is proved to arrive by the handler name btnSignClick appearing in the captured
        // console output.
        Assert.Contains("btnSignClick", HeroSelectTests.Logged(() => Host.Run("send btnSign OnClick")));
    }

    [Fact]
    public void RewardTimeNeedsAnotherDayAndAnHourPastThree()
    {
        DailySignPanelCenter panel = OpenSign();
        // Worked times with the last sign at 23:00 on day 1: 23:30 the same day gives false, 03:30
        // the next day still gives false, and 04:00 the next day gives true. A new calendar day
        // alone is therefore not enough.
        Store.lastSignTime = new DateTime(2023, 3, 1, 23, 0, 0).ToString();
        // Sets the server clock for one check and returns the panel's verdict, so each assertion
        // tests a single point in time.
        bool At(int day, int hour, int minute)
        {
            NTPTimeClient.serverTime = new DateTime(2023, 3, day, hour, minute, 0);
            return panel.CheckRwardTime();
        }
        Assert.False(At(1, 23, 30));
        Assert.False(At(2, 3, 30));
        Assert.True(At(2, 4, 0));
        // A lastSignTime that does not parse as a time gives false instead of throwing.
        Store.lastSignTime = "not a time";
        Assert.False(panel.CheckRwardTime());
    }

    [Fact]
    public void BagViewClampsToTheLastDayAndShowsOnlyTheDaysSlots()
    {
        DailySignPanelCenter panel = OpenSign();
        // Day 9 is past the seven days, and the view shows Day7 as the highlighted last day with a
        // 2 in Gift4. Showing a bag this way does not enable btnGet.
        panel.InitAllBagShowUI(9);
        Assert.Equal("qiandao_up", Sprite("Day7"));
        Assert.Equal("qiandao_down", Sprite("Day1"));
        Assert.False(GameObject.Find("btnGet").GetComponent<BoxCollider>().enabled);
        Assert.Equal("2", GameObject.Find("Gift4").GetComponentInChildren<UILabel>().text);
        // For day 0 Gift1 is found but Gift2 is not. Find only sees active objects, so the extra
        // slots are at least hidden.
        panel.InitAllBagShowUI(0);
        Assert.NotNull(GameObject.Find("Gift1"));
        Assert.Null(GameObject.Find("Gift2"));
    }

    [Fact]
    public void TaskRowsShowTheirStarsProgressAndDoneState()
    {
        // Signing today completes the one-step sign task (1/1). One endless run today leaves the
        // endless task at 1/2. The sign row lights one star and the endless row lights two.
        Store.lastSignTime = DateTime.Now.ToString();
        Store.EndlessTimesToday = 1;
        Host.Run("send EventHandle dailyTaskClick");
        DailyTaskItemCenter sign = Row("Task1"), endless = Row("Task2");
        Assert.Equal(new[] { true, false, false }, Lit(sign));
        Assert.Equal(new[] { true, true, false }, Lit(endless));
        Assert.Equal("1/1", sign.DoneTime.text);
        // A done row shows its green line, hides the notLight texture and swaps the not-claimable
        // button for the claim button. The unfinished endless row shows the reverse.
        Assert.True(sign.MgreenLine.enabled);
        Assert.False(sign.notLight.GetComponent<UITexture>().enabled);
        Assert.False(sign.ButtonNotGetAhReward.gameObject.activeSelf);
        Assert.True(sign.ButtonGetAhReward.gameObject.activeSelf);
        Assert.Equal("1/2", endless.DoneTime.text);
        Assert.False(endless.MgreenLine.enabled);
        Assert.True(endless.ButtonNotGetAhReward.gameObject.activeSelf);
        Assert.False(endless.ButtonGetAhReward.gameObject.activeSelf);
        // After ShowStar(1), no star on the row is enabled at all, whether lit or dim.
        sign.ShowStar(1);
        Assert.All(sign.Stars, s => Assert.False(s.enabled));
    }

    [Fact]
    public void TaskRewardIsClaimedOnceAndOnlyWhenDone()
    {
        Store.lastSignTime = DateTime.Now.ToString();
        Host.Run("send EventHandle dailyTaskClick");
        DailyTaskItemCenter sign = Row("Task1"), endless = Row("Task2");
        int diamond = Store.Diamond;
        // Calling the endless row's handler directly pays nothing because that task is not done.
        endless.getDailyTaskReward(endless.ButtonGetAhReward.gameObject);
        Assert.Equal(diamond, Store.Diamond);
        // Only the sign row's ButtonGetAhReward is active, so the message sent by name reaches it
        // and pays 5 diamonds.
        Host.Run("send ButtonGetAhReward OnClick");
        Assert.Equal(diamond + 5, Store.Diamond);
        Assert.Equal((diamond + 5).ToString(), GameObject.Find("DFI_NUM").GetComponent<UILabel>().text);
        // A claimed row shows FinishIcon and hides both its diamond count and its claim button.
        Assert.True(sign.FinishIcon.enabled);
        Assert.False(sign.DfiNum.enabled);
        Assert.False(sign.ButtonGetAhReward.gameObject.activeSelf);
        // A second direct call on the claimed row leaves diamonds at +5, so each task pays only
        // once.
        sign.getDailyTaskReward(sign.ButtonGetAhReward.gameObject);
        Assert.Equal(diamond + 5, Store.Diamond);
    }
}
