/*
 * Tests the Shop scene by clicking screen points and searching the lines Host.ScreenLines reports
 * as drawn. It covers tabs, gun preview and purchase, upgrades, items and packs, innates with
 * their cooldown, skills, fast level-up, the money panel and leaving the shop. Each test starts
 * from cleared PlayerPrefs and a fresh Shop scene. Tests that change the store call Restart so the
 * shop is rebuilt over the new values. Open<T> reports whether component T on the Shop object is
 * enabled, which is how boards and the money panel are checked as open.
 */
using System.Linq;
using GameSpace;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static PlayerStoreData Store { get { return PlayerStoreData.Instance; } }
    /// <summary>
    /// Finds the Shop object on every access, so it works again after Restart.
    /// </summary>
    static ShopGUI Shop { get { return GameObject.Find("Shop").GetComponent<ShopGUI>(); } }
    static bool Open<T>() where T : Behaviour { return GameObject.Find("Shop").GetComponent<T>().enabled; }

    public ShopTests()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>A fresh shop over the store as the test set it.</summary>
    static void Restart()
    {
        Host.Start("Shop");
        Host.Frames(1);
    }

    static void Click(float x, float y) { Host.Click(x, y); }

    /// <summary>
    /// Matches a substring of any drawn line, so a test can check part of a label.
    /// </summary>
    static bool Drawn(string text) { return Host.ScreenLines().Any(l => l.Contains(text)); }

    // Tabs and showcase clicks: tabs at y 120 (weapon 560, skill 690, package 810, innate 930); the upper box's left and
    // right buttons at y 400, the lower box's at y 670; the board's Yes 395 (alone 510) and Back 630 at y 480.

    [Fact]
    public void TabsShowTheirShowcaseAndInfoBoard()
    {
        // The scene registers its ShopGUI in GameData.shopGUI and opens on the weapon tab; each
        // tab click switches category and draws that tab's entries.
        Assert.Same(Shop, GameData.shopGUI);
        Assert.True(Drawn("沙漠之鹰: "));
        Click(690, 120);
        Assert.Equal(ShopCategory.Skill, Shop.category);
        Assert.True(Drawn("钢铁意志 1"));
        Click(810, 120);
        Assert.True(Drawn("立即恢复30%生命。"));
        Click(930, 120);
        Assert.True(Drawn("强健体魄 1 (比尔)"));
        Click(560, 120);
        Assert.Equal(ShopCategory.Weapon, Shop.category);
    }

    [Fact]
    public void SelectingAGunPreviewsItOnTheModel()
    {
        // Clicking the gun at (500, 500) selects gun 2 and previews it on the same model through
        // tryOutGunID, playing the gun's second AudioSource, while the equipped gun stays 1.
        GameObject model = Shop.player;
        Click(500, 500);
        Assert.Equal(2, Shop.selectedGunID);
        Assert.Same(model, Shop.player);
        Assert.Equal(2, model.GetComponent<SinglePlayerController>().tryOutGunID);
        Assert.True(model.GetComponent<Weapon>().gunTransforms[0].GetComponents<AudioSource>()[1].isPlaying);
        Assert.Equal(1, Store.SelectedChar.outfit.currentGunID);
    }

    [Fact]
    public void BuyingAGunWithGoldEquipsIt()
    {
        // Gun 2 costs 1500 gold (2000 → 500); buying also equips it and counts one weapon under
        // Counter.WeaponsKey.
        Click(520, 670);
        Assert.Equal(500, Store.Gold);
        Assert.True(Store.HasGun(2));
        Assert.Equal(2, Store.SelectedChar.outfit.currentGunID);
        Assert.Equal(1, PlayerPrefs.GetInt(Counter.WeaponsKey));
    }

    [Fact]
    public void BuyingAGunOfAnotherTypeWithDiamondsRebuildsTheModel()
    {
        // At level 5 with 100 diamonds, gun 3 costs 60 diamonds. A gun of another type replaces
        // the model: a frame later the old one compares equal to null, as Unity reports destroyed
        // objects, and Cohen-2 stands at (−2, 0, 5).
        Store.Level = 5;
        Store.Diamond = 100;
        Restart();
        GameObject model = Shop.player;
        Click(780, 400);
        Assert.Equal(40, Store.Diamond);
        Assert.Equal(3, Store.SelectedChar.outfit.currentGunID);
        Host.Frames(1);
        Assert.True(model == null);
        Assert.Equal("Cohen-2(Clone)", Shop.player.name);
        Assert.Equal(new Vector3(-2, 0, 5), Shop.player.transform.position);
    }

    [Fact]
    public void GunBuyChargesByPayTypeAndAtLeastOne()
    {
        // payType 0 charges gold and 1 charges diamonds, and a price of 0 still costs 1 (2000 →
        // 1999, 50 → 49). Gun 12 at 50 diamonds against 49 fails and opens MoneyPurchasePanel with
        // buy type ShopGuiBuyMoney.
        Shop.BuyGun(new WeaponData { id = 2, weaponType = 1, payType = 0, Price = 0 });
        Shop.BuyGun(new WeaponData { id = 3, weaponType = 1, payType = 1, Price = 0 });
        Assert.Equal(1999, Store.Gold);
        Assert.Equal(49, Store.Diamond);
        Shop.BuyGun(new WeaponData { id = 12, weaponType = 1, payType = 1, Price = 50 });
        Assert.False(Store.HasGun(12));
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.Equal(BuyType.ShopGuiBuyMoney, GameData.buyTypeGlobal);
    }

    [Fact]
    public void BuyingAGunBeforeItsLevelAlwaysCostsDiamonds()
    {
        // Gun 3 below its level costs 30 diamonds (50 → 20) and no gold. buyGunIgnoreLevel for gun
        // 31 with 10 diamonds buys nothing and opens the purchase panel.
        Click(850, 400);
        Assert.Equal(20, Store.Diamond);
        Assert.Equal(2000, Store.Gold);
        Assert.True(Store.HasGun(3));
        Store.Diamond = 10;
        Shop.buyGunIgnoreLevel(StaticGameData.GetWeaponData(31));
        Assert.False(Store.HasGun(31));
        Assert.True(Open<MoneyPurchasePanel>());
    }

    [Fact]
    public void NeedLevelBoardLeadsToTheRecommendedItem()
    {
        // The point at (700, 400) raises the need-level board. Its Yes closes it and jumps to the
        // Package tab with item 2006 selected at showcase index 1.
        Click(700, 400);
        Host.Frames(1);
        Assert.True(Open<CommonInfoBroad>());
        Assert.True(Drawn("等级不足！"));
        Click(395, 480);
        Assert.False(Open<CommonInfoBroad>());
        Assert.Equal(ShopCategory.Package, Shop.category);
        Assert.Equal(2006, Shop.selectedItemID);
        Assert.Equal(1, Shop.itemShowcasePanel.CurrentIndex);
    }

    [Fact]
    public void EquippingAnOwnedGunPutsItOnTheModel()
    {
        Store.BuyGun(2);
        Restart();
        // An owned gun is equipped rather than bought and is put on the preview model at once.
        Click(460, 670);
        Assert.Equal(2, Store.SelectedChar.outfit.currentGunID);
        Assert.Equal(2, Shop.player.GetComponent<SinglePlayerController>().tryOutGunID);
    }

    [Fact]
    public void UpgradeChargesTheCurrentGradesPriceAndStopsAtGrade6()
    {
        // Seven clicks from grade 0 stop at grade 6. The six paid steps cost 2100 in total, and
        // the upgrade button is then drawn disabled.
        Store.Gold = 5000;
        for (int i = 0; i < 7; i++) Click(580, 400);
        Assert.Equal(6, Store.GetGun(1).grade);
        Assert.Equal(5000 - 2100, Store.Gold);
        Assert.True(Drawn("\"升级\" btnBuyItemBlue disabled"));
    }

    [Fact]
    public void UpgradeWithoutGoldOpensTheGoldPanel()
    {
        // 50 gold cannot pay the first step: the grade stays 0, the gold panel opens and the
        // weapon showcase is hidden.
        Store.Gold = 50;
        Click(580, 400);
        Assert.Equal(0, Store.GetGun(1).grade);
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.False(Shop.weaponShowcasePanel.Active);
    }

    [Fact]
    public void AGunOfAnotherHeroOffersToSwitchHero()
    {
        // OnUseInvalideGun 2 raises the other-hero board. After Back the default hero in
        // selectCharSceneInfo is 0; after Yes SelectHero loads.
        Host.Run("send Shop OnUseInvalideGun 2");
        Host.Frames(1);
        Assert.True(Drawn("该武器属于其他英雄"));
        Click(630, 480);
        Assert.Equal(0, GlobalPlayerInfo.Instance.selectCharSceneInfo.defaultCharID);
        Host.Run("send Shop OnUseInvalideGun 2");
        Click(395, 480);
        Assert.Equal("SelectHero", Application.loadedLevelName);
    }

    [Fact]
    public void BuyingAnItemAddsOneAndItEquipsAndUnloads()
    {
        // Item 2001 costs 200 gold and adds one. The next button puts it in package slot 0, and
        // the slot at (80, 220) empties it.
        Click(810, 120);
        Click(520, 400);
        Assert.Equal(1, Store.GetItem(2001).number);
        Assert.Equal(1800, Store.Gold);
        Click(580, 400);
        Assert.Equal(2001, Store.itemPackage[0]);
        Click(80, 220);
        Assert.Equal(0, Store.itemPackage[0]);
    }

    [Fact]
    public void APackGrantsItemsWithCountsAndGunsOnce()
    {
        // The pack at (1000, 400) raises a grant board and hides the showcase until the lone Yes
        // at x 510. Bought twice it leaves 6 of item 2003 and 10 diamonds (20 each). Gun 2 is
        // granted as a gun and not added to itemsList.
        Click(810, 120);
        Click(1000, 400);
        Host.Frames(1);
        Assert.True(Drawn("恭喜获得：MP5冲锋枪一把，手雷3个。"));
        Assert.False(Shop.itemShowcasePanel.Active);
        Click(510, 480);
        Assert.True(Shop.itemShowcasePanel.Active);
        Click(1000, 400);
        Assert.Equal(6, Store.GetItem(2003).number);
        Assert.Equal(10, Store.Diamond);
        Assert.True(Store.HasGun(2));
        Assert.DoesNotContain(Store.itemsList, i => i.itemID == 2);
    }

    [Fact]
    public void ItemsGoIntoTheFirstFreeSlotAndAFullPackageShowsTheBoard()
    {
        // Slot 0 is free, so 2006 fills it. 2003 is already in the package and no slot is free, so
        // the package is unchanged and the full-package board is drawn.
        Store.BuyItem(2003, 1);
        Store.BuyItem(2006, 1);
        Store.itemPackage = new[] { 0, 2003 };
        Restart();
        Shop.EquipItem(2006);
        Assert.Equal(new[] { 2006, 2003 }, Store.itemPackage);
        Shop.EquipItem(2003);
        Assert.Equal(new[] { 2006, 2003 }, Store.itemPackage);
        Host.Frames(1);
        Assert.True(Drawn("道具栏已满"));
    }

    [Fact]
    public void LearningAnInnateChargesAndStartsItsCooldown()
    {
        // Innate 1 costs 500 gold (2000 → 1500) and starts a cooldown of about 60 seconds.
        Click(930, 120);
        Click(520, 400);
        Assert.Equal(1, Store.GetInnateLvl(1));
        Assert.Equal(1500, Store.Gold);
        Assert.InRange(InnateManager.GetLeftCDTime(), 59, 60);
    }

    [Fact]
    public void InnateLearnIsRefusedWhileCoolingDownAndTheBoardChecksDiamonds()
    {
        // During the cooldown innate 2 is refused and the board offers to skip it for 10 diamonds.
        // With 5 diamonds this opens the purchase panel, closed at (920, 220). With 50 the skip
        // clears the cooldown and takes 10 (50 → 40).
        Click(930, 120);
        Click(520, 400);
        Click(520, 670);
        Host.Frames(1);
        Assert.Equal(0, Store.GetInnateLvl(2));
        Assert.True(Drawn("x10"));
        Store.Diamond = 5;
        Click(395, 480);
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.True(InnateManager.GetLeftCDTime() > 0);
        Host.Frames(10);
        Click(920, 220);
        Host.Frames(10);
        Store.Diamond = 50;
        Click(520, 670);
        Click(395, 480);
        Assert.Equal(0, InnateManager.GetLeftCDTime());
        Assert.Equal(40, Store.Diamond);
    }

    [Fact]
    public void AnInnateBeforeItsLevelIsLearnedEarlyForDiamonds()
    {
        // Innate 1 at level 1 makes level 2 the early step, drawn at 20 diamonds and paid from 50
        // to 30.
        Store.innateList.Add(new CharacterInnateData { innateID = 1, innateLv = 1 });
        Restart();
        Click(930, 120);
        Assert.True(Drawn("       20"));
        Click(590, 400);
        Assert.Equal(2, Store.GetInnateLvl(1));
        Assert.Equal(30, Store.Diamond);
    }

    [Fact]
    public void BuyingASkillThenEquippingItFillsAFreeSlot()
    {
        // Skill 5002 costs 600 gold. Equipping it fills slot 2, and the equip button is then drawn
        // disabled.
        Click(690, 120);
        Click(520, 670);
        Assert.Equal(1, Store.SelectedChar.GetSkill(5002).skillLevel);
        Assert.Equal(1400, Store.Gold);
        Click(460, 670);
        Assert.Equal(5002, Store.SelectedChar.outfit.currentSkill[2]);
        Assert.True(Drawn("\"装备\" btnBuyItemBlue disabled"));
    }

    [Fact]
    public void SkillEquipGoesToSlots2To4ForActiveSkillsAnd0To1Otherwise()
    {
        // 5001 already holds slot 0. 5031 takes slot 1, and 5011, 5021 and 5002 fill slots 2 to 4.
        // The later 5001 and the second 5011 are already equipped and change nothing.
        Store.SelectedChar.outfit.currentSkill = new[] { 5001, 0, 0, 0, 0 };
        Restart();
        foreach (int skill in new[] { 5031, 5011, 5021, 5002, 5001, 5011 }) Shop.EquipSkill(skill);
        Assert.Equal(new[] { 5001, 5031, 5011, 5021, 5002 }, Store.SelectedChar.outfit.currentSkill);
    }

    [Fact]
    public void UpgradingASkillChargesTheNextLevelsPrice()
    {
        // At level 3 the step from skill level 1 to 2 costs 1000 gold.
        Store.Level = 3;
        Store.SelectedChar.UpgradeSkill(5001, 1);
        Restart();
        Click(690, 120);
        Click(580, 400);
        Assert.Equal(2, Store.SelectedChar.GetSkill(5001).skillLevel);
        Assert.Equal(1000, Store.Gold);
    }

    [Fact]
    public void UpgradingASkillBeforeItsLevelChargesDiamonds()
    {
        // At level 1 the level requirement is drawn, and the early upgrade costs 20 diamonds (50 →
        // 30) and no gold.
        Store.SelectedChar.UpgradeSkill(5001, 1);
        Restart();
        Click(690, 120);
        Assert.True(Drawn("需要Lv3"));
        Click(590, 400);
        Assert.Equal(2, Store.SelectedChar.GetSkill(5001).skillLevel);
        Assert.Equal(30, Store.Diamond);
        Assert.Equal(2000, Store.Gold);
    }

    [Fact]
    public void FastLevelUpSpendsDiamondsElseOpensTheDiamondPanel()
    {
        // One fast level-up costs 10 diamonds (50 → 40). With 5 diamonds the level stays 2 and the
        // diamond panel opens with buy type UpLevelQuick.
        Click(200, 470);
        Assert.Equal(2, Store.Level);
        Assert.Equal(40, Store.Diamond);
        Store.Diamond = 5;
        Click(200, 470);
        Assert.Equal(2, Store.Level);
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.Equal(BuyType.UpLevelQuick, GameData.buyTypeGlobal);
    }

    [Fact]
    public void FastLevelUpAtTheCapOnlyShowsTheMessage()
    {
        // At MaxLevel nothing is charged and no purchase panel opens.
        Store.Level = CsConst.MaxLevel;
        Click(200, 470);
        Assert.Equal(CsConst.MaxLevel, Store.Level);
        Assert.Equal(50, Store.Diamond);
        Assert.False(Open<MoneyPurchasePanel>());
    }

    [Fact]
    public void TopMenuGoldAndDiamondButtonsOpenThePurchasePanel()
    {
        // The gold button opens the panel and hides the weapon showcase, and the close at (920,
        // 220) restores it. The diamond button opens the diamond packs.
        Click(340, 25);
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.False(Shop.weaponShowcasePanel.Active);
        Host.Frames(10);
        Click(920, 220);
        Host.Frames(10);
        Assert.False(Open<MoneyPurchasePanel>());
        Assert.True(Shop.weaponShowcasePanel.Active);
        Click(625, 25);
        Host.Frames(10);
        Assert.True(Open<MoneyPurchasePanel>());
        Assert.True(Drawn("DiamondPack0"));
    }

    [Fact]
    public void LeavingPutsTheEquippedGunBackLoadsTheStoredSceneThenRecordsShop()
    {
        // The previewed gun 2 is not kept: after leaving, the main player's tryOutGunID is back to
        // the equipped gun 1, and the shop is recorded as the last scene.
        GlobalPlayerInfo.Instance.lastLevelName = "SelectLevel";
        Click(500, 500);
        Click(40, 40);
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Assert.Equal("Shop", GlobalPlayerInfo.Instance.lastLevelName);
        Assert.Equal(1, CommonFunction.getMainPlayer(true).GetComponent<SinglePlayerController>().tryOutGunID);
    }

    [Fact]
    public void DraggingInThePreviewAreaTurnsTheModelAndTapsDoNot()
    {
        // A tap at (100, 300) leaves the model facing along z. A 60-pixel drag to the right turns
        // it so that forward x is −0.866, the sine of a 60-degree turn.
        Click(100, 300);
        Click(810, 120);
        Assert.Equal(0f, (Shop.player.transform.rotation * Vector3.forward).x, 2);
        Host.Run("drag 100 300 160 300");
        Assert.Equal(-0.866f, (Shop.player.transform.rotation * Vector3.forward).x, 2);
    }
}
