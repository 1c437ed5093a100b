/*
 * Runs the shop scene. Awake finds or creates the main player model and places it at
 * playerPosition. Start builds GUI styles, loads the text tables and fills four paged showcase
 * panels (weapons, skills, items, innates) and two drag boards for equipped skills and items.
 * Every frame, Update turns the model while the pointer drags over the preview area, and OnGUI
 * draws the background, the panel for the current category, the category tabs, the info board, the
 * showcase window and the top menu. The purchase and upgrade methods take gold or diamonds from
 * PlayerStoreData, apply the change and save. GameData.shopGUI points at this instance while it is
 * enabled.
 */
using GameSpace;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Uses GetComponent to reach MoneyPurchasePanel, CommonInfoBroad, UISceneLoadingMask and
/// SoundFXController, so all four must sit on the same GameObject. Showcase views and package
/// boards get this object as commonData.
/// </summary>
public class ShopGUI : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the selected character's id.
    /// </summary>
    [HideInInspector]
    public List<WeaponData> characterWeaponData;
    [HideInInspector]
    public CharacterStatus charStatus;
    public ShopCategory category = ShopCategory.Weapon;

    /// <summary>
    /// Used by DrawCharAttribute. The y value is raised by attributeHeight before each label is
    /// drawn, so the first label sits one step below this rect, not on it.
    /// </summary>
    private Rect attributePos = CsGUI.CRect(45, 80, 200, 40, UIRelative.AllRelative);
    private float attributeHeight = CsGUI.CY(45);
    /// <summary>
    /// Holds one line of text per attribute, rebuilt each time DrawCharAttribute runs.
    /// </summary>
    private string[] attributeStr = new string[6];

    /// <summary>
    /// Anchor for the model. Update rotates it together with the player, so a model rebuilt in
    /// ChangeGun takes the current drag angle from it.
    /// </summary>
    public Transform playerPosition;
    public GameObject player;
    /// <summary>
    /// Pointer x from the last frame of a drag. The next frame's rotation comes from the difference
    /// to it.
    /// </summary>
    private float lastPosX = 0;
    /// <summary>
    /// True while a rotate drag is running. It is set by a press inside the preview rect and
    /// cleared on release or when the pointer leaves that rect.
    /// </summary>
    private bool rotateModel;

    public GUISkin mySkin, topMenuSkin;

    public RenderTexture wardrobeTex;

    public Texture2D leftFrame, showcaseBg, infoBg, connectBgOne, connectBgTwo, weaponFrame, cantUseMark;
    public Texture2D selectedFrame;
    public Texture2D skillSelectedFrame, skillIconFrame;
    public Texture2D enablePageIcon, disablePageIcon;
    public Texture2D enableTag, disableTag;
    public Texture2D botoomBg;
    public Texture2D lockIcon;
    /// <summary>
    /// Indexed by (int)category. CategorySelection reads normalCategoryIcons[1..4] and
    /// onNormalCategoryIcons[(int)category], so both arrays need at least five entries.
    /// </summary>
    public Texture2D[] normalCategoryIcons, onNormalCategoryIcons;
    public Texture2D[] weaponGradeIcon;
    public Texture2D barBackground, attackBar, rateBar, armBar;
    public Texture2D diamondCategoryIcon;
    public Texture innateAttrBg;

    [HideInInspector]
    public GUIStyle buyItemStyle, buyItemStyleOrange, buyItemStyleBlue, speedLevelUpStyle, buyItemIgnoreLevelStyle, newBuyItemBlueStyle, newBuyItemOrangeStyle, operateItemStyle, newOperateItemStyle, operateItemStyleL;
    [HideInInspector]
    public GUIStyle goldPriceStyle, diamondPriceStyle, gunInfoStyle, skillInfoStyle, skillLevelStyle, skillNameStyle, canUseAlterStyle;
    private GUIStyle innateTextStyle;
    [HideInInspector]
    public int selectedGunID, selectedSkillID, selectedItemID, selectedInnateID;

    /// <summary>
    /// Set by OnUseInvalideGun. On a SWITCH_CHARACTER confirm it is copied into the hero-select
    /// scene info, and on back it is reset to 0.
    /// </summary>
    private int recommendWeaponCharID;
    public Texture2D backIcon, goldIcon, diamondIcon, gradeIcon, zhuanShuIcon, skillIndicationBlack, skillIndicationLight, weaponStarIcon, expBar, expBarEnd, expBarStart;

    private GUIStyle optionStyle;
    public GUIStyle numberBgStyle;
    private GUIStyle levelNumStyle;
    /// <summary>
    /// A second copy of the labLevelNum style, with its own color. fastLevelUp changes its font
    /// size every time it draws.
    /// </summary>
    private GUIStyle levelNumStyleClone;
    public GUIStyle gradeNumStyle;
    [ HideInInspector]
    public GUIStyle infoMessageStyle;

    [HideInInspector]
    public TextScript scripts;
    private TextScript attrPanelScripts;
    private TextScript itemInfoScripts;

    /// <summary>
    /// Cache of built skill descriptions, keyed by SkillID * 10 + level. For example, skill 5012 at
    /// level 3 is stored under 50123. It is created lazily by GetSkillDescribe and
    /// SetSkillDescribe.
    /// </summary>
    private Dictionary<int, StringBuilder> skillDescribe;

    [HideInInspector]
    public HorizontalTouchSlidePanel weaponShowcasePanel, skillShowcasePanel, itemShowcasePanel, innateShowcasePanel;

    /// <summary>
    /// Board with five skill slots. Slots 0 and 1 take skills whose SkillType is not 1, and slots 2
    /// to 4 take type 1 skills (see EquipSkill).
    /// </summary>
    private PackageBoard skillPackageBoard;

    /// <summary>
    /// Board with two item slots, matching PlayerStoreData.itemPackage[0] and [1].
    /// </summary>
    private PackageBoard itemPackageBoard;

    public AudioClip adiWeaponUpgrade, adiSuitup, adiPurchase,adiExit;
    /// <summary>
    /// Animation state for drawSkillIndication. timeCounter grows by 0.01 on each call, and
    /// xDisplacement is derived from it.
    /// </summary>
    private float xDisplacement = 0;
    private float timeCounter = 0;
    #region Utility

    /// <summary>
    /// The category last reported through gamePointHandle. OnGUI compares it with category so each
    /// switch is reported once.
    /// </summary>
    public ShopCategory gamPointCategory = ShopCategory.Weapon;
    private void Awake()
    {
        System.GC.Collect();
        Debug.Log("钱实例为空~");
        // This reference is stored globally. The QUICKLEVEL branch of OnInfoBoardYes checks it for
        // null before calling the payment routine.
        GameData.moneyPurchasePanel = GetComponent<MoneyPurchasePanel>();

        if (GameData.moneyPurchasePanel != null)
        {
        }

        // If no main player exists yet, one is created and then fetched again with the other
        // argument, so player refers to a live model before it is placed.
        player = CommonFunction.getMainPlayer(false);
        if (!player)
        {
            SceneTalkUtils.createMainRole(false, 0, 0);
            player = CommonFunction.getMainPlayer(true);
        }
        // Puts the model on the anchor with zero rotation. After this, Update adds drag rotation
        // on top.
        player.transform.position = playerPosition.position;
        player.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    /// <summary>
    /// Sets the model scale from the selected character id: id 1 gets 0.8 on every axis, ids 2 to 4
    /// get 1, and any other id keeps its current scale.
    /// </summary>
    void setHeroLocalScale(GameObject player)
    {
        switch (PlayerStoreData.Instance.selectedCharID)
        {
            case 1:
                player.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 2:
                player.transform.localScale = new Vector3(1, 1, 1f);
                break;
            case 3:
                player.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            case 4:
                player.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
        }
    }
    /// <summary>
    /// Order matters here. Selection ids and styles are set first, then the text tables load, and
    /// only then does LoadShowCases build the panels that receive this object as commonData. After
    /// that come the two boards and the category override from GameData.
    /// </summary>
    void Start()
    {
        // Weapon data and skill data are both looked up by the selected character. The skill table
        // is indexed by SelectedChar.charID here and by selectedCharID in LoadShowCases.
        characterWeaponData = StaticGameData.GetCharacterWeaponData(PlayerStoreData.Instance.selectedCharID);
        selectedGunID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;
        // A temporary value. LoadShowCases replaces it with the first item in
        // StaticGameData.ItemList, or with a requested default item.
        selectedItemID = 2001;
        // Starts on the character's first skill, so the skill info board has something to show
        // before the player picks one.
        selectedSkillID = StaticGameData.CharSkillData[PlayerStoreData.Instance.SelectedChar.charID][0].SkillID;

        // Only when a main player is found does it take the CharacterStatus and start the idle
        // animation clip by name.
        GameObject obj = CommonFunction.getMainPlayer(true);
        if (obj)
        {
            charStatus = obj.GetComponent<CharacterStatus>();
            obj.animation.Play(obj.GetComponent<PlayerAnimation>().idle.name);
        }

        // Each style is copied from the skin with new GUIStyle(...), so later edits to padding,
        // font size or color change only the copy, not the skin. Padding and font sizes then pass
        // through CsGUI.CY.
        buyItemStyle = new GUIStyle(mySkin.GetStyle("btnBuyItemOrange"));
        buyItemStyle.padding.top = (int)CsGUI.CY(buyItemStyle.padding.top);
        buyItemStyle.fontSize = (int)CsGUI.CY(buyItemStyle.fontSize);
        buyItemStyle.alignment = TextAnchor.MiddleCenter;

        buyItemStyleOrange = new GUIStyle(mySkin.GetStyle("btnBuyItemOrange"));
        buyItemStyleOrange.padding.top = (int)CsGUI.CY(buyItemStyleOrange.padding.top);
        buyItemStyleOrange.fontSize = (int)CsGUI.CY(buyItemStyleOrange.fontSize);

        buyItemStyleBlue = new GUIStyle(mySkin.GetStyle("btnBuyItemBlue"));
        buyItemStyleBlue.padding.top = (int)CsGUI.CY(buyItemStyleBlue.padding.top);
        buyItemStyleBlue.fontSize = (int)CsGUI.CY(buyItemStyleBlue.fontSize);

        buyItemIgnoreLevelStyle = new GUIStyle(mySkin.GetStyle("newBtnBuyOrange"));
        buyItemIgnoreLevelStyle.padding.top = (int)CsGUI.CY(buyItemIgnoreLevelStyle.padding.top);
        // These three button styles use a fixed 25 passed through CsGUI.CY, not the skin's own
        // font size.
        buyItemIgnoreLevelStyle.fontSize = (int)CsGUI.CY(25);
        buyItemIgnoreLevelStyle.alignment = TextAnchor.MiddleCenter;

        newBuyItemBlueStyle = new GUIStyle(mySkin.GetStyle("newBtnBuyBlue"));
        newBuyItemBlueStyle.padding.top = (int)CsGUI.CY(newBuyItemBlueStyle.padding.top);
        newBuyItemBlueStyle.fontSize = (int)CsGUI.CY(25);
        newBuyItemBlueStyle.alignment = TextAnchor.MiddleCenter;
        
        newBuyItemOrangeStyle = new GUIStyle(mySkin.GetStyle("newBtnBuyOrange"));
        newBuyItemOrangeStyle.padding.top = (int)CsGUI.CY(newBuyItemOrangeStyle.padding.top);
        newBuyItemOrangeStyle.fontSize = (int)CsGUI.CY(25);
        newBuyItemOrangeStyle.alignment = TextAnchor.MiddleCenter;

        speedLevelUpStyle = new GUIStyle(mySkin.GetStyle("SpeedUpLevel"));
        speedLevelUpStyle.padding.top = (int)CsGUI.CY(speedLevelUpStyle.padding.top);

        operateItemStyle = new GUIStyle(mySkin.GetStyle("btnBuyItemBlue"));
        operateItemStyle.padding.top = (int)CsGUI.CY(operateItemStyle.padding.top);
        operateItemStyle.fontSize = (int)CsGUI.CY(operateItemStyle.fontSize);
        operateItemStyle.alignment = TextAnchor.MiddleCenter;

        newOperateItemStyle = new GUIStyle(mySkin.GetStyle("btnItemXieXia"));
        newOperateItemStyle.padding.top = (int)CsGUI.CY(newOperateItemStyle.padding.top);
        newOperateItemStyle.fontSize = (int)CsGUI.CY(newOperateItemStyle.fontSize);
        newOperateItemStyle.alignment = TextAnchor.MiddleCenter;

        operateItemStyleL = new GUIStyle(mySkin.GetStyle("btnBuyItemOrangeL"));
        operateItemStyleL.padding.top = (int)CsGUI.CY(operateItemStyleL.padding.top);
        operateItemStyleL.fontSize = (int)CsGUI.CY(operateItemStyleL.fontSize);
        operateItemStyleL.alignment = TextAnchor.MiddleCenter;

        goldPriceStyle = new GUIStyle(mySkin.GetStyle("labGoldPrice"));
        goldPriceStyle.fontSize = (int)CsGUI.CY(goldPriceStyle.fontSize);

        diamondPriceStyle = new GUIStyle(mySkin.GetStyle("labDiamondPrice"));
        diamondPriceStyle.fontSize = (int)CsGUI.CY(diamondPriceStyle.fontSize);

        gunInfoStyle = new GUIStyle(mySkin.GetStyle("labGunInfo"));
        gunInfoStyle.fontSize = (int)CsGUI.CY(gunInfoStyle.fontSize);

        skillInfoStyle = new GUIStyle(mySkin.GetStyle("labSkillInfo"));
        // skillInfoStyle is shared by every info section. DrawInfoBoard and drawSkillIndication
        // change its size and color on each draw, so this starting value only lasts until the
        // first OnGUI call.
        skillInfoStyle.fontSize = (int)CsGUI.CY(20);

        skillLevelStyle = new GUIStyle(mySkin.GetStyle("labSkillLevel"));
        skillLevelStyle.fontSize = (int)CsGUI.CY(skillLevelStyle.fontSize);

        skillNameStyle = new GUIStyle(mySkin.GetStyle("labSkillName"));
        skillNameStyle.fontSize = (int)CsGUI.CY(skillNameStyle.fontSize);

        // A plain style with no skin base. It is used for the innate info text and the attribute
        // lines, both of which set their own size and color before drawing.
        innateTextStyle = new GUIStyle();
        innateTextStyle.font = mySkin.font;
        innateTextStyle.fontSize = (int)CsGUI.CY(35);
        innateTextStyle.fontStyle = FontStyle.Bold;
        innateTextStyle.normal.textColor = Color.green;

        infoMessageStyle = new GUIStyle();
        infoMessageStyle.font = mySkin.font;
        infoMessageStyle.fontSize = (int)CsGUI.CY(30);
        infoMessageStyle.normal.textColor = Color.white;
        infoMessageStyle.alignment = TextAnchor.MiddleCenter;
        infoMessageStyle.fontStyle = FontStyle.Bold;
        infoMessageStyle.richText = true;
        infoMessageStyle.wordWrap = true;

        canUseAlterStyle = new GUIStyle(mySkin.GetStyle("labCanUse"));
        canUseAlterStyle.fontSize = (int)CsGUI.CY(canUseAlterStyle.fontSize);

        optionStyle = new GUIStyle(topMenuSkin.GetStyle("btnOption"));
        optionStyle.padding.top = (int)CsGUI.CY(optionStyle.padding.top);
        optionStyle.padding.bottom = (int)CsGUI.CY(optionStyle.padding.bottom);

        numberBgStyle = new GUIStyle(topMenuSkin.GetStyle("labNumber"));
        numberBgStyle.fontSize = (int)CsGUI.CY(35);
        numberBgStyle.padding.top = (int)CsGUI.CY(numberBgStyle.padding.top);
        numberBgStyle.padding.right = (int)CsGUI.CY(numberBgStyle.padding.right);

        gradeNumStyle = new GUIStyle();
        gradeNumStyle.font = mySkin.font;
        gradeNumStyle.fontStyle = FontStyle.Bold;
        gradeNumStyle.fontSize = (int)CsGUI.CY(35);
        // The padding is copied from numberBgStyle, set just above, and that value has already
        // passed through CsGUI.CY once.
        gradeNumStyle.padding.top = (int)CsGUI.CY(numberBgStyle.padding.top);
        gradeNumStyle.padding.right = (int)CsGUI.CY(numberBgStyle.padding.right);
        gradeNumStyle.normal.textColor = Color.white;

        levelNumStyle = new GUIStyle(topMenuSkin.GetStyle("labLevelNum"));
        levelNumStyle.fontSize = (int)CsGUI.CY(levelNumStyle.fontSize);

        // A fixed size of 20 and a light blue color made from RGB bytes 0x69, 0xdd and 0xff
        // divided by 255. fastLevelUp changes the size again each frame.
        levelNumStyleClone = new GUIStyle(topMenuSkin.GetStyle("labLevelNum"));
        levelNumStyleClone.fontSize = 20;
        levelNumStyleClone.normal.textColor = new Color(0x69 / 255f, 0xdd / 255f, 1, 1);

        // Three scene text tables: "Shop" for general labels, "AttrPanel" for attribute names and
        // "ItemDescribe" for the descriptions of items with ids below 2100.
        scripts = StaticGameScripts.GetSceneScript("Shop");
        attrPanelScripts = StaticGameScripts.GetSceneScript("AttrPanel");
        itemInfoScripts = StaticGameScripts.GetSceneScript("ItemDescribe");

        // Also sets category from the scene info's default category and may replace selectedGunID
        // and selectedItemID.
        LoadShowCases();

        // Add slots for the player
        Vector2[] rect = new Vector2[]
        {
            new Vector2(CsGUI.CX(240), CsGUI.CY(154)),
            new Vector2(CsGUI.CX(105), CsGUI.CY(154)),
            new Vector2(CsGUI.CX(268), CsGUI.CY(267)),
            new Vector2(CsGUI.CX(175), CsGUI.CY(320)),
            new Vector2(CsGUI.CX(96), CsGUI.CY(411))
        };

        // The five vectors above are the slot positions for the skill board, in slot order.
        skillPackageBoard = new PackageBoard(rect);
        skillPackageBoard.commonData = this;
        // Both early slots are passed to LockPlace. The same is done for the two item slots below.
        skillPackageBoard.LockPlace(0);
        skillPackageBoard.LockPlace(1);

        // Only stored skill ids above 5000 are put on the board. An id of 0 or any value up to
        // 5000 leaves that slot empty.
        for (int i = 0; i < 5; ++i)
        {
            if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i] <= 5000)
                continue;
            skillPackageBoard.AddItem(new DragableSkill(StaticGameData.GetSkillData(PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[i]),true), i);
        }


        // Two item slot positions, one above the other, for itemPackage[0] and itemPackage[1].
        Vector2[] screenItemVec = new Vector2[2];
        screenItemVec[0] = new Vector2(CsGUI.CX(190), CsGUI.CY(220));
        screenItemVec[1] = new Vector2(CsGUI.CX(190), CsGUI.CY(400));
        itemPackageBoard = new PackageBoard(screenItemVec);
        itemPackageBoard.commonData = this;
        itemPackageBoard.LockPlace(0);
        itemPackageBoard.LockPlace(1);
        // The item pack is refreshed before it is read, so the board is filled from current data.
        PlayerStoreData.Instance.RefreshItemPack();
        // Only ids above 1000 count as an equipped item. Lower values leave the slot empty.
        for (int i = 0; i < 2; ++i)
        {
            if (PlayerStoreData.Instance.itemPackage[i] > 1000)
            {
                itemPackageBoard.AddItem(new DragableEquipment(StaticGameData.GetItem(PlayerStoreData.Instance.itemPackage[i])), i);
            }
        }
        // Lets the guide system react to entering the shop after the panels and boards exist.
        GuideManager.Instance.OnEnterShop();

        // A category set through GameData.categoryGlobal wins over the one from LoadShowCases. It
        // is used once and reset to Null. gamPointCategory is matched to it, so OnGUI does not
        // report this opening category as a user switch.
        if (GameData.categoryGlobal != ShopCategory.Null)
        {
            category = GameData.categoryGlobal;
            gamPointCategory = category;
            GameData.categoryGlobal = ShopCategory.Null;
        }
    }

    /// <summary>
    /// Registers this instance as the global shop reference while enabled. OnDisable clears it.
    /// </summary>
    private void OnEnable()
    {
        GameData.shopGUI = this;
    }

    void OnDisable()
    {
        GameData.shopGUI = null;
    }

    /// <summary>
    /// Builds the four showcase panels. Entries are paired two per page. Weapons are filtered to
    /// the guns the player can use, and the weapon and item panels open on the page that holds the
    /// selected entry. It also consumes a one-time default weapon or item id from GlobalData's shop
    /// scene info.
    /// </summary>
    private void LoadShowCases()
    {
        List<ITouchSlidePanelView> panelContent = new List<ITouchSlidePanelView>();
        int selectIndex = 0;

        // By default, the page with the currently equipped gun is selected.
        int weaponID = PlayerStoreData.Instance.SelectedChar.outfit.currentGunID;

        // Needs a GameObject named "GlobalData" with a GlobalPlayerInfo component. The same lookup
        // is done again at the end of this method and in DrawTopMenu and OnInfoBoardYes.
        GlobalPlayerInfo globalInfo = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>();
        // A requested weapon id is reset to 0 once read, so later loads do not reuse it. The model
        // switches to that gun only if the player can use it, but selectedGunID is set in both
        // cases.
        if (globalInfo.shopSceneInfo.defaultCategory == ShopCategory.Weapon && globalInfo.shopSceneInfo.defaultItemID != 0)
        {
            weaponID = globalInfo.shopSceneInfo.defaultItemID;
            globalInfo.shopSceneInfo.defaultItemID = 0;
            if (PlayerStoreData.Instance.CanUseGun(weaponID))
            {
                ChangeGun(StaticGameData.GetWeaponData(weaponID));
            }
            selectedGunID = weaponID;
        }

        // w1 and w2 collect usable guns until a pair is complete. Then the pair becomes one page
        // and both are cleared.
        GunShowcaseView showcase = null;
        WeaponData w1 = null, w2 = null;
        // Example: usable guns A, B, C, D, E with D selected. Pages become (A,B), (C,D), (E). When
        // D is reached, one page already exists, so selectIndex becomes 1, the page D is about to
        // complete.
        for (int i = 0; i < StaticGameData.WeaponDataList.Count; ++i)
        {
            // When the selected id is at this or the next position in the full list, selectIndex
            // goes back to 0. If the gun is usable, the check below then sets it to the page being
            // filled.
            if (weaponID == StaticGameData.WeaponDataList[i].id || (i + 1 < StaticGameData.WeaponDataList.Count && weaponID == StaticGameData.WeaponDataList[i + 1].id))
            {
                selectIndex = 0;
            }
            bool canUseGun = PlayerStoreData.Instance.CanUseGun(StaticGameData.WeaponDataList[i].id);
            if (!canUseGun)
                continue;
            // panelContent.Count is the index of the page still being filled, because a page is
            // only added once its second gun arrives.
            if (weaponID == StaticGameData.WeaponDataList[i].id)
            {
                selectIndex = panelContent.Count;
            }
            if (w1 == null)
            {
                w1 = StaticGameData.WeaponDataList[i];
            }
            else if (w2 == null)
            {
                w2 = StaticGameData.WeaponDataList[i];
            }
            if (w1 != null && w2 != null)
            {
                showcase = new GunShowcaseView(w1, w2);
                w1 = null;
                w2 = null;
                showcase.commonData = this;
                panelContent.Add(showcase);
            }
        }
        // With an odd number of usable guns, the last one gets a page of its own.
        if (w1 != null)
        {
            showcase = new GunShowcaseView(w1);
            showcase.commonData = this;
            panelContent.Add(showcase);
        }

        // Every entry built above is a GunShowcaseView, so this cast holds for every element.
        foreach (GunShowcaseView content in panelContent)
        {
            content.LoadTexture();
        }

        weaponShowcasePanel = new HorizontalTouchSlidePanel(CsGUI.CRect(388, 179, 636, 550, UIRelative.AllRelative), panelContent, 0, 300);
        // If the selected gun is on the last page, the panel opens one page earlier. For example,
        // with 4 pages and the gun on page 3, CurrentIndex is 2; a single page stays at 0.
        if (selectIndex > 0 && selectIndex == (panelContent.Count - 1))
        {
            selectIndex = panelContent.Count - 2;
        }
        // selectIndex is still 0 if the selected gun was not found among the usable guns, so the
        // panel opens on the first page.
        weaponShowcasePanel.CurrentIndex = selectIndex;

        panelContent = new List<ITouchSlidePanelView>();
        // Skills are not filtered. Every skill of the selected character gets a slot. Example:
        // five skills give pages (0,1), (2,3), (4).
        List<SkillData> skillList = StaticGameData.CharSkillData[PlayerStoreData.Instance.selectedCharID];

        for (int i = 0; i < skillList.Count; i += 2)
        {
            SkillShowcaseView skillPanel = null;

            // Count - i > 1 means at least two skills remain, so a full page can be made.
            if (skillList.Count - i > 1)
            {
                skillPanel = new SkillShowcaseView(skillList[i], skillList[i + 1]);
            }
            else
            {
                skillPanel = new SkillShowcaseView(skillList[i]);
            }
            skillPanel.commonData = this;
            skillPanel.LoadTexture();
            panelContent.Add(skillPanel);
        }

        skillShowcasePanel = new HorizontalTouchSlidePanel(CsGUI.CRect(388, 179, 636, 550, UIRelative.AllRelative), panelContent, 0, 300);

        // Items are paged the same way. The list must have at least one entry, because its first
        // id becomes the default selection.
        panelContent = new List<ITouchSlidePanelView>();
        List<ItemData> itemList = StaticGameData.ItemList;
        // This replaces the 2001 set in Start. A requested Package default id then replaces it
        // once and is reset to 0.
        this.selectedItemID = itemList[0].ItemID;
        if (globalInfo.shopSceneInfo.defaultCategory == ShopCategory.Package && globalInfo.shopSceneInfo.defaultItemID != 0)
        {
            this.selectedItemID = globalInfo.shopSceneInfo.defaultItemID;
            globalInfo.shopSceneInfo.defaultItemID = 0;
        }
        selectIndex = 0;

        for (int i = 0; i < itemList.Count; i += 2)
        {
            // i / 2 is the page index of a pair. For example, a selected item at list position 5
            // is found when i is 4 and gives page 2.
            if (selectedItemID == itemList[i].ItemID || (i + 1 < itemList.Count && selectedItemID == itemList[i + 1].ItemID))
            {
                selectIndex = i / 2;
            }
            ItemShowcaseView itemPanel = null;
            if (itemList.Count - i > 1)
            {
                itemPanel = new ItemShowcaseView(itemList[i], itemList[i + 1]);
            }
            else
            {
                itemPanel = new ItemShowcaseView(itemList[i]);
            }
            itemPanel.commonData = this;
            itemPanel.LoadTexture();
            panelContent.Add(itemPanel);
        }

        itemShowcasePanel = new HorizontalTouchSlidePanel(CsGUI.CRect(388, 179, 636, 550, UIRelative.AllRelative), panelContent, 0, 300);
        itemShowcasePanel.CurrentIndex = selectIndex;

        panelContent = new List<ITouchSlidePanelView>();
        PlayerStoreData playerdata = PlayerStoreData.Instance;
        List<int> innateList = StaticGameData.InnateList;

        // The first innate is selected by default. This list must not be empty either.
        selectedInnateID = innateList[0];

        for (int i = 0; i < innateList.Count; i += 2)
        {
            InnateShowcaseView innatePanel = null;

            if (innateList.Count - i > 1)
            {
                // Each innate is shown with its data at the player's current level for that
                // innate.
                innatePanel = new InnateShowcaseView(StaticGameData.GetInnate(innateList[i], playerdata.GetInnateLvl(innateList[i])), StaticGameData.GetInnate(innateList[i + 1], playerdata.GetInnateLvl(innateList[i + 1])));
            }
            else
            {
                innatePanel = new InnateShowcaseView(StaticGameData.GetInnate(innateList[i], playerdata.GetInnateLvl(innateList[i])));
            }
            innatePanel.commonData = this;
            innatePanel.LoadTexture();
            panelContent.Add(innatePanel);
        }

        innateShowcasePanel = new HorizontalTouchSlidePanel(CsGUI.CRect(388, 179, 636, 550, UIRelative.AllRelative), panelContent, 0, 300);

        // The default category is read here but not reset. Start may still replace it with
        // GameData.categoryGlobal.
        category = GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>().shopSceneInfo.defaultCategory;
    }

    /// <summary>
    /// Turns the preview model while a drag is running, using only horizontal pointer motion.
    /// </summary>
    void Update()
    {
        if (rotateModel)
        {
            // The angle in degrees is lastPosX minus the current x. Moving the pointer 10 pixels
            // to the right gives a -10 degree turn about the up axis. The same turn is applied to
            // the anchor so both stay in step.
            Quaternion rot = Quaternion.AngleAxis(-Input.mousePosition.x + lastPosX, Vector3.up);
            player.transform.rotation *= rot;
            playerPosition.rotation *= rot;

            lastPosX = Input.mousePosition.x;
            // Dragging ends on button release or as soon as the pointer leaves the preview area. A
            // new drag only starts with a press inside that area. The mouse's y counts from the
            // bottom, the GUI rect's from the top.
            if (Input.GetMouseButtonUp(0) || !CsGUI.CRect(0, 130, 280, 500, UIRelative.AllRelative).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                rotateModel = false;
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            // The drag starts only if the press lands inside the preview area, using the same
            // flipped y as the release check above.
            if (CsGUI.CRect(0, 130, 280, 500, UIRelative.AllRelative).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                lastPosX = Input.mousePosition.x;
                rotateModel = true;
            }
        }
    }

    /// <summary>
    /// Draw order sets what appears on top: background, the left panel for the category, tabs, info
    /// board, frame, showcase window, page dots, and last the top menu. When category is Null, no
    /// left panel or page dots are drawn.
    /// </summary>
    void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.depth = 20;

        GUI.DrawTexture(CsGUI.CRect(-3, 0, 1100, 872, UIRelative.AllRelative), botoomBg);
        GUI.DrawTexture(CsGUI.CRect(-3, 70, 370, 430, UIRelative.AllRelative), innateAttrBg);
        // Weapon and Innate show the wardrobe render texture and the fast level-up button. Skill
        // shows the skill board. Package shows the item board and its unload buttons.
        switch (category)
        {
            case ShopCategory.Weapon:
                {
                    GUI.DrawTexture(new Rect(-CsGUI.CX(55), CsGUI.CY(20), CsGUI.CX(490), CsGUI.CY(490)), wardrobeTex, ScaleMode.ScaleAndCrop, false, 1);

                    fastLevelUp();
                }
                break;
            case ShopCategory.Skill:
                {
                    skillPackageBoard.Draw(new Rect(CsGUI.CX(5), CsGUI.CY(79), CsGUI.CX(350), CsGUI.CY(420)));
                }
                break;
            case ShopCategory.Package:
                {
                    itemPackageBoard.Draw(new Rect(CsGUI.CX(5), CsGUI.CY(79), CsGUI.CX(350), CsGUI.CY(420)));
                    isShowXieXiaBtn();
                }
                break;
            case ShopCategory.Innate:
                {
                    GUI.DrawTexture(new Rect(-CsGUI.CX(55), CsGUI.CY(20), CsGUI.CX(490), CsGUI.CY(490)), wardrobeTex, ScaleMode.ScaleAndCrop, false, 1);
                    fastLevelUp();
                }
                break;

        }
        // Tab clicks inside CategorySelection change category during this call. The info board and
        // window drawn after it already use the new value.
        CategorySelection();

        DrawInfoBoard();

        GUI.DrawTexture(CsGUI.CRect(305, 142, 885, 634, UIRelative.AllRelative), leftFrame);


        // The window id is (int)category, so DrawShowCase gets 1 to 4 for Weapon to Innate.
        GUI.Window((int)category, CsGUI.CRect(400, 179, 642, 550, UIRelative.AllRelative), DrawShowCase, string.Empty, "wndShowcase");

        switch (category)
        {
            case ShopCategory.Weapon:
                DrawPageIcon(weaponShowcasePanel);
                break;
            case ShopCategory.Skill:
                DrawPageIcon(skillShowcasePanel);
                break;
            case ShopCategory.Package:
                DrawPageIcon(itemShowcasePanel);
                break;
            case ShopCategory.Innate:
                DrawPageIcon(innateShowcasePanel);
                break;
        }


        // Sends one game-point event per category change, whether the change came from a tab, an
        // info board or Start.
        if (gamPointCategory != category) {
            gamPointCategory = category;
            switch (gamPointCategory)
            {
                case ShopCategory.Weapon:
                    CommonFunction.gamePointHandle(GamePointState.WEAPON_COUNT);
                    break;
                case ShopCategory.Skill:
                    CommonFunction.gamePointHandle(GamePointState.SKILL_COUNT);
                    break;
                case ShopCategory.Package:
                    CommonFunction.gamePointHandle(GamePointState.PROP_COUNT);
                    break;
                case ShopCategory.Innate:
                    CommonFunction.gamePointHandle(GamePointState.INNATE_COUNT);
                    break;
            }
        }
        
        DrawTopMenu();
    }
    /// <summary>
    /// Shows the package hint text and an arrow. The arrow swings horizontally and points at the
    /// lower slot when getPlaceCount() is true, otherwise at the upper slot.
    /// </summary>
    void drawSkillIndication()
    {
        skillInfoStyle.fontSize = (int)CsGUI.CY(25);
        GUI.Label(CsGUI.CRect(30, 100, 300, 150, UIRelative.AllRelative),StaticGameScripts.GetSceneScript("Shop").GetScript("PackageDesc"),skillInfoStyle);

        // The step is per call, not per second, so the swing speed depends on how often OnGUI
        // runs.
        timeCounter += 0.01f;
        // (cos(6t) - 1) * 20 runs from 0 to -40. At t = 0 it is 0, and when 6t equals pi it is
        // -40, so the arrow only moves left of x = 40.
        xDisplacement = (Mathf.Cos(timeCounter * 6) - 1) * 20;
        if (itemPackageBoard.getPlaceCount())
        {
            GUI.DrawTexture(CsGUI.CRect(40 + xDisplacement, 360, 95, 83, UIRelative.AllRelative), skillIndicationLight);
        }
        else
        {
            GUI.DrawTexture(CsGUI.CRect(40 + xDisplacement, 180, 95, 83, UIRelative.AllRelative), skillIndicationLight);
        }
    }
    /// <summary>
    /// Draws one unload button for each item slot whose stored id is above 1000. Each button passes
    /// that slot's id to UnloadItem.
    /// </summary>
    void isShowXieXiaBtn()
    {
        if (PlayerStoreData.Instance.itemPackage[0] > 1000)
        {
            if (GUI.Button(CsGUI.CRect(32, 190, 100, 60, UIRelative.AllRelative), string.Empty, newOperateItemStyle))
            {
                UnloadItem(PlayerStoreData.Instance.itemPackage[0]);
                Debug.Log("卸下按钮点击1");
            }
        }
        if (PlayerStoreData.Instance.itemPackage[1] > 1000)
        {
            if (GUI.Button(CsGUI.CRect(32, 370, 100, 60, UIRelative.AllRelative), string.Empty, newOperateItemStyle))
            {
                Debug.Log("卸下按钮点击2");
                UnloadItem(PlayerStoreData.Instance.itemPackage[1]);
            }
        }
    }
    /// <summary>
    /// Shows the player level and the diamond price for the current level, and handles the quick
    /// level-up button. At max level the press only shows a message.
    /// </summary>
    void fastLevelUp()
    {
        // The clone style's size is set each frame before drawing, since it is shared with nothing
        // else.
        levelNumStyleClone.fontSize = (int)CsGUI.CY(30);
        GUI.Label(CsGUI.CRect(5, 445, 100, 50, UIRelative.AllRelative), "Lv" + PlayerStoreData.Instance.Level, levelNumStyleClone);
        GUI.DrawTexture(CsGUI.CRect(150, 400, 45, 45, UIRelative.AllRelative), diamondIcon);
        GUI.Label(CsGUI.CRect(166, 397, 100, 50, UIRelative.AllRelative), "" + StaticGameData.GetLevelDiamond(PlayerStoreData.Instance.Level), levelNumStyleClone);
        if (GUI.Button(CsGUI.CRect(100, 440, 196, 63, UIRelative.AllRelative), string.Empty, speedLevelUpStyle))
        {
            // The max-level check comes before any currency check, so no purchase panel opens at
            // max level.
            if (PlayerStoreData.Instance.Level == CsConst.MaxLevel)
            {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("MaxLevel"));
                return;
            }

            // 判断玩家是否有足够钻石
            // 钻石不足~~弹出支付面板
            // 钻石足够~~快速升级
            if (PlayerStoreData.Instance.fastLevelNeedDiamond())
            {
                // fastLevel() is tried only when fastLevelNeedDiamond() returns true. Diamonds are
                // taken only if fastLevel() then reports success.
                if (PlayerStoreData.Instance.fastLevel())
                {
                    // Level is read after fastLevel() returns, so the price taken is
                    // GetLevelDiamond for the level at that moment.
                    PlayerStoreData.Instance.Diamond -= StaticGameData.GetLevelDiamond(PlayerStoreData.Instance.Level);
                    PlayerStoreData.Instance.SaveData();
                    CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("FastLevelUp"));
                }
            }
            else
            {
                // 弹出支付面板~~~
                GameData.buyTypeGlobal = BuyType.UpLevelQuick;
                CommonFunction.showMoneyPurchasePanel(true);
            }
        }
    }

    /// <summary>
    /// Draws the exit button, the gold and diamond totals with their buy buttons, and the
    /// experience bar. It switches GUI.skin to topMenuSkin while drawing and restores mySkin at the
    /// end.
    /// </summary>
    void DrawTopMenu()
    {
        GUI.skin = topMenuSkin;
        // The exit button returns to the scene stored in lastLevelName.
        if (GUI.Button(CsGUI.CRect(5, 5, 68, 69, UIRelative.AllRelative), string.Empty, optionStyle))
        {
            GameData.CurrentSenceMapID = 201;
            PlayButtonSound(adiExit);
            GuideManager.Instance.OnExitShop();
            // If a different gun is only being previewed, the model goes back to the equipped gun
            // first, so the model carries the equipped gun out of the shop.
            if (selectedGunID != PlayerStoreData.Instance.SelectedChar.outfit.currentGunID)
            {
                ChangeGun(StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID));
            }
            GetComponent<UISceneLoadingMask>().Show(null);
            // lastLevelName is read for the load before it is overwritten with "Shop" below.
            // Reversing these two steps would load the shop again.
            SceneTools.LoadLevelAsync(GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>().lastLevelName);
            System.GC.Collect();
            GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>().lastLevelName = "Shop";

        }
        // N0 adds group separators and no decimals, for example 1234567 becomes "1,234,567" under
        // an English culture.
        GUI.Label(CsGUI.CRect(125, 3, 213, 52, UIRelative.AllRelative), PlayerStoreData.Instance.Gold.ToString("N0"), numberBgStyle);
        GUI.DrawTexture(CsGUI.CRect(100, 0, 55, 58, UIRelative.AllRelative), goldIcon);
        GUI.Label(CsGUI.CRect(410, 3, 213, 52, UIRelative.AllRelative), PlayerStoreData.Instance.Diamond.ToString("N0"), numberBgStyle);
        GUI.DrawTexture(CsGUI.CRect(380, 0, 61, 59, UIRelative.AllRelative), diamondIcon);

        // The fill fraction is Exp divided by the experience needed for the current level, or 1 at
        // max level. Example: 300 of 1200 gives 0.25, a bar of 42.5 layout units and the label
        // "25%".
        float expPercent = PlayerStoreData.Instance.Level == CsConst.MaxLevel ? 1f : (float)PlayerStoreData.Instance.Exp / StaticGameData.GetLevelExp(PlayerStoreData.Instance.Level);
        float dif=expPercent * 170;
        // Caps the bar at its full width of 170 when Exp goes over the level requirement.
        dif =dif>=170?170:dif;
        GUI.DrawTexture(CsGUI.CRect(722, 11, dif, 35, UIRelative.AllRelative), expBar, ScaleMode.StretchToFill);
        GUI.DrawTexture(CsGUI.CRect(722 + dif, 11, 6, 35, UIRelative.AllRelative), expBarEnd);

        GUI.Label(CsGUI.CRect(690, 3, 213, 52, UIRelative.AllRelative), string.Empty, numberBgStyle);
        GUI.DrawTexture(CsGUI.CRect(668, 6, 65, 56, UIRelative.AllRelative), gradeIcon);
        GUI.Label(CsGUI.CRect(688, 17, 20, 15, UIRelative.AllRelative), PlayerStoreData.Instance.Level.ToString(), levelNumStyle);
        GUI.Label(CsGUI.CRect(770, 3, 50, 52, UIRelative.AllRelative),  PlayerStoreData.Instance.Level==CsConst.MaxLevel?"Max":((int)(expPercent * 100)).ToString() + "%", gradeNumStyle);

        // Both the buy icon and the invisible label-styled button over the gold total open the
        // gold purchase panel. Because of ||, the second button is skipped on a frame when the
        // first returns true.
        if (GUI.Button(CsGUI.CRect(312, 0, 55, 55, UIRelative.AllRelative), string.Empty, "btnBuy") || GUI.Button(CsGUI.CRect(125, 3, 213, 52, UIRelative.AllRelative), string.Empty, "Label"))
        {
            CommonFunction.gamePointHandle(GamePointState.CLICK_GOLD_COUNT);
            GetComponent<MoneyPurchasePanel>().ShowBuyGold();
            CanSlide(false);
        }

        if (GUI.Button(CsGUI.CRect(598, 0, 55, 55, UIRelative.AllRelative), string.Empty, "btnBuy") || GUI.Button(CsGUI.CRect(410, 3, 213, 52, UIRelative.AllRelative), string.Empty, "Label"))
        {
            CommonFunction.gamePointHandle(GamePointState.CLICK_DIAMOND_COUNT);
            GetComponent<MoneyPurchasePanel>().ShowBuyDiamond();
            CanSlide(false);
        }

        if (GUI.Button(CsGUI.CRect(690, 3, 213, 52, UIRelative.AllRelative), string.Empty, "Label"))
        {
        }

        GUI.skin = mySkin;
    }

    /// <summary>
    /// Fills the info board for the current category: weapon power compared with the equipped gun,
    /// skill text for this and the next level, the item description, or the innate details.
    /// </summary>
    void DrawInfoBoard()
    {
        GUI.DrawTexture(CsGUI.CRect(-10, 490, 400, 290, UIRelative.AllRelative), infoBg);

        // Every case sets skillInfoStyle's size and color before drawing, because the style is
        // shared and keeps whatever the previous draw left.
        switch (category)
        {
            case ShopCategory.Weapon:
                {
                    skillInfoStyle.fontSize = (int)CsGUI.CY(30);
                    WeaponData weaponData = StaticGameData.GetWeaponData(selectedGunID);
                    GUI.Label(CsGUI.CRect(40, 550, 300, 45, UIRelative.AllRelative), weaponData.WeaponName + ": ", skillInfoStyle);

                    int currentGradeLevel = 0;
                    // The power of the equipped gun at its owned grade. This is the baseline for
                    // the green and red colors. GetGun must return data for the equipped gun.
                    int currentGunPower = StaticGameData.GetWeaponData(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).power[PlayerStoreData.Instance.GetGun(PlayerStoreData.Instance.SelectedChar.outfit.currentGunID).grade];

                    // For a gun the player does not own, charArm is null and grade 0 is shown.
                    CharacterArmData charArm = PlayerStoreData.Instance.GetGun(selectedGunID);
                    if (charArm != null)
                    {
                        currentGradeLevel = charArm.grade;
                    }

                    skillInfoStyle.fontSize = (int)CsGUI.CY(30);
                    skillInfoStyle.normal.textColor = Color.white;
                    GUI.Label(CsGUI.CRect(40, 660, 230, 45, UIRelative.AllRelative), scripts.GetScript("GunPower") + ": ", skillInfoStyle);

                    // Green means the selected gun at this grade beats the equipped gun, red means
                    // it is weaker, and white, set above, means equal.
                    if (currentGunPower < weaponData.power[currentGradeLevel])
                    {
                        skillInfoStyle.normal.textColor = Color.green;
                    }
                    else if (currentGunPower > weaponData.power[currentGradeLevel])
                    {
                        skillInfoStyle.normal.textColor = Color.red;
                    }
                    GUI.Label(CsGUI.CRect(150, 660, 150, 45, UIRelative.AllRelative), weaponData.power[currentGradeLevel].ToString(), skillInfoStyle);
                    // The next grade is shown only for owned guns below grade 6, so power has to
                    // hold grades 0 to 6. Example: owned at grade 2, the next line shows power[3].
                    if (charArm != null && currentGradeLevel + 1 < 7)
                    {
                        skillInfoStyle.normal.textColor = Color.white;
                        GUI.Label(CsGUI.CRect(40, 700, 230, 30, UIRelative.AllRelative), scripts.GetScript("NextLevel") + ": ", skillInfoStyle);

                        if (currentGunPower < weaponData.power[currentGradeLevel + 1])
                        {
                            skillInfoStyle.normal.textColor = Color.green;
                        }
                        else if (currentGunPower > weaponData.power[currentGradeLevel + 1])
                        {
                            skillInfoStyle.normal.textColor = Color.red;
                        }
                        GUI.Label(CsGUI.CRect(150, 700, 150, 45, UIRelative.AllRelative), weaponData.power[currentGradeLevel + 1].ToString(), skillInfoStyle);
                    }

                    // The white set here is replaced at once by yellow, which is the color used
                    // for the weapon description.
                    skillInfoStyle.normal.textColor = Color.white;
                    skillInfoStyle.fontSize = (int)CsGUI.CY(25);

                    skillInfoStyle.normal.textColor = Color.yellow;
                    GUI.Label(CsGUI.CRect(40, 590, 260, 70, UIRelative.AllRelative), weaponData.WeaponDescribe, skillInfoStyle);
                    break;
                }
            // Shows the skill at its current level, or level 1 if the character has not learned
            // it. A second block for level + 1 is shown while that is below MaxSkillLv.
            case ShopCategory.Skill:
                {
                    skillInfoStyle.fontSize = (int)CsGUI.CY(20);
                    SkillData skillData = StaticGameData.GetSkillData(selectedSkillID);
                    if (StaticGameData.GetSkillData(selectedSkillID) != null)
                    {
                        skillInfoStyle.normal.textColor = Color.green;
                        CharacterSkillData charSkill = PlayerStoreData.Instance.SelectedChar.GetSkill(selectedSkillID);
                        int currentLevel = charSkill != null ? charSkill.skillLevel : 1;
                        GUI.Label(CsGUI.CRect(50, 530, 200, 25, UIRelative.AllRelative), StaticGameData.GetSkillData(selectedSkillID).SkillName + " " + currentLevel, skillInfoStyle);
                        skillInfoStyle.normal.textColor = Color.white;
                        GUI.Label(CsGUI.CRect(50, 555, 270, 75, UIRelative.AllRelative), GetSkillDescribe(skillData, currentLevel), skillInfoStyle);

                        // At MaxSkillLv only the current level block is drawn.
                        if (currentLevel < skillData.MaxSkillLv)
                        {
                            skillInfoStyle.normal.textColor = Color.green;
                            GUI.Label(CsGUI.CRect(50, 630, 200, 25, UIRelative.AllRelative), StaticGameData.GetSkillData(selectedSkillID).SkillName + " " + (currentLevel + 1), skillInfoStyle);
                            skillInfoStyle.normal.textColor = Color.white;
                            GUI.Label(CsGUI.CRect(50, 655, 260, 75, UIRelative.AllRelative), GetSkillDescribe(skillData, currentLevel + 1), skillInfoStyle);
                        }
                    }
                    break;
                }
            case ShopCategory.Package:
                {
                    skillInfoStyle.fontSize = (int)CsGUI.CY(20);
                    // Items with ids below 2100 take their text from the ItemDescribe table under
                    // "Des" plus the id, for example "Des2006". Other ids use the pack's Describe
                    // field.
                    if (selectedItemID < 2100)
                    {
                        GUI.Label(CsGUI.CRect(40,550, 260, 280,UIRelative.AllRelative), itemInfoScripts.GetScript("Des"+selectedItemID),skillInfoStyle);
                    }
                    else
                    {
                        GUI.Label(CsGUI.CRect(40, 550, 260, 280, UIRelative.AllRelative), StaticGameData.ItemPackMap[selectedItemID].Describe, skillInfoStyle);
                    }
                    break;
                }
            // A green header and a white body are drawn in the same area. The body starts with
            // newlines so its lines fall below the header's lines.
            case ShopCategory.Innate:
                {
                    if (selectedInnateID > 0)
                    {
                        PlayerStoreData data = PlayerStoreData.Instance;
                        // Innate level 0 means not learned yet. The next-level data then describes
                        // the first level, and the header shows level 1.
                        bool isAvailableInnate = data.GetInnateLvl(selectedInnateID) == 0;
                        // When the current and next level are equal, no higher level exists. That
                        // case, like the unlearned one, shows only one description and no "next
                        // level" label.
                        bool isFullLevel = data.GetInnateLvl(selectedInnateID) == data.GetNextInnateLvl(selectedInnateID);
                        InnateData currentInnate = StaticGameData.GetInnate(selectedInnateID, data.GetInnateLvl(selectedInnateID));
                        InnateData nextInnate = StaticGameData.GetInnate(selectedInnateID, data.GetNextInnateLvl(selectedInnateID));
                        int currentLv = isAvailableInnate ? 1 : currentInnate.InnateLV;
                        innateTextStyle.fontSize = (int)CsGUI.CY(20);
                        innateTextStyle.normal.textColor = Color.green;
                        GUI.Label(CsGUI.CRect(45, 535, 260, 280, UIRelative.AllRelative), nextInnate.InnateName + " " + currentLv + " (" + data.heroNickName + ")\n\n" + (isAvailableInnate || isFullLevel ? string.Empty : (scripts.GetScript("NextLevel") + "\n\n")) + scripts.GetScript("InnateReq"), innateTextStyle);
                        innateTextStyle.normal.textColor = Color.white;
                        if (isAvailableInnate || isFullLevel)
                        {
                            GUI.Label(CsGUI.CRect(45, 535, 300, 280, UIRelative.AllRelative), "\n" + nextInnate.InnateDes + "\n\n" + scripts.GetScript("InnateCharLvl") + " : " + nextInnate.NeedCharLV + "\n" + scripts.GetScript("InnateReqGold") + " : " + nextInnate.Gold + "\n" + scripts.GetScript("InnateCD") + " : " + CsUtil.GetFullStrBySeconds(nextInnate.InnateCDTime), innateTextStyle);
                        }
                        else
                        {
                            GUI.Label(CsGUI.CRect(45, 535, 260, 280, UIRelative.AllRelative), "\n" + currentInnate.InnateDes + "\n\n" + nextInnate.InnateDes + "\n\n" + scripts.GetScript("InnateCharLvl") + " : " + nextInnate.NeedCharLV + "\n" + scripts.GetScript("InnateReqGold") + " : " + nextInnate.Gold + "\n" + scripts.GetScript("InnateCD") + " : " + CsUtil.GetFullStrBySeconds(nextInnate.InnateCDTime), innateTextStyle);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Returns the cached description for a skill level, building it through SetSkillDescribe on
    /// the first request. Later calls return text from the same builder.
    /// </summary>
    private string GetSkillDescribe(SkillData skillData, int level)
    {
        if (skillDescribe == null)
        {
            skillDescribe = new Dictionary<int, StringBuilder>();
        }
        // The key packs id and level into one int, matching the one SetSkillDescribe writes.
        if (!skillDescribe.ContainsKey(skillData.SkillID * 10 + level))
        {
            SetSkillDescribe(skillData, level);
        }

        return skillDescribe[skillData.SkillID * 10 + level].ToString();
    }

    /// <summary>
    /// Builds the description text for one skill level and stores it, replacing any entry already
    /// under the same key.
    /// </summary>
    private void SetSkillDescribe(SkillData skillData, int level)
    {
        if (skillDescribe == null)
        {
            skillDescribe = new Dictionary<int, StringBuilder>();
        }
        if (skillDescribe.ContainsKey(skillData.SkillID * 10 + level))
        {
            skillDescribe.Remove(skillData.SkillID * 10 + level);
        }
        StringBuilder str = new StringBuilder();
        // Only skills with a SkillType other than 0 get a cooldown line: text entry 9, " : ", the
        // value from GetCdTime(level) and "s". The level description always follows after a
        // newline.
        if (skillData.SkillType != 0)
        {
            str.Append(scripts.GetScript(9) + " : " + skillData.GetCdTime(level) + "s");
        }
        str.Append("\n" + StaticGameData.GetSkillData(skillData.SkillID).GetDescribe(level));
        skillDescribe.Add(skillData.SkillID * 10 + level, str);
    }

    /// <summary>
    /// Draws six attribute lines. Each is the AttrPanel text at index i followed by the value that
    /// InnateManager gives for CharAttr i + 1.
    /// </summary>
    private void DrawCharAttribute()
    {
        innateTextStyle.normal.textColor = Color.white;
        innateTextStyle.fontSize = (int)CsGUI.CY(35);
        Rect pos = attributePos;
        for (int i = 0; i < attributeStr.Length; ++i)
        {
            // Text indexes 0 to 5 match CharAttr values 1 to 6, so the enum has to number these
            // attributes from 1 upward.
            attributeStr[i] = attrPanelScripts.GetScript(i) + InnateManager.GetAttrStrById((CharAttr)(i + 1));
            pos.y += attributeHeight;
            GUI.Label(pos, attributeStr[i], innateTextStyle);
        }
    }

    /// <summary>
    /// Draws the category tabs and the diamond shortcut in the first tab position. A tab click sets
    /// category. The highlight for the selected tab is drawn after the loop so it sits on top.
    /// </summary>
    private void CategorySelection()
    {
        // The loop runs from 4 down to 0, so lower-index tabs are drawn later and overlap the ones
        // to their right.
        for (int i = 4; i >= 0; --i)
        {
            if((int)category != i)
                GUI.DrawTexture(CsGUI.CRect(360 + i * 125,94, 128, 59, UIRelative.AllRelative),disableTag);
            
            if (i != 0)
            {
                // A toggle reports true every frame while its tab is selected. The extra
                // (int)category != i check makes a click change category and call the guide hook
                // only when it picks a different tab.
                if (GUI.Toggle(CsGUI.CRect(380 + i * 123, 88, 123, 64, UIRelative.AllRelative), (int)category == i, string.Empty, "noneToggle") && (int)category != i)
                {
                    category = (ShopCategory)i;

					GuideManager.Instance.OnSelectShopCategory();
                }
                GUI.DrawTexture(CsGUI.CRect(389 + i * 126, 109, 64, 32, UIRelative.AllRelative), normalCategoryIcons[i]);
            }
            else
            {
                GUI.Label(CsGUI.CRect(380 + i * 123, 88, 123, 64, UIRelative.AllRelative), string.Empty, "noneToggle");
            }
        }

           // Example: with Skill (2) selected, the highlight tag is drawn at x 360 + 2 * 125 =
           // 610.
           GUI.DrawTexture(CsGUI.CRect(360 + (int)category * 125, 89, 130, 77, UIRelative.AllRelative), enableTag);
           GUI.DrawTexture(CsGUI.CRect(377 + (int)category * 126, 104, 90, 45, UIRelative.AllRelative), onNormalCategoryIcons[(int)category]);
           GUI.DrawTexture(CsGUI.CRect(390, 109, 64, 32, UIRelative.AllRelative), diamondCategoryIcon);
           
           // The first tab position holds no category. Its invisible button opens the diamond
           // purchase panel and stops the current panel from sliding.
           if (GUI.Button(CsGUI.CRect(380, 93, 85, 63, UIRelative.AllRelative), string.Empty, "Label"))
           {
               CommonFunction.gamePointHandle(GamePointState.SHOP_DIAMOND_COUNT);
               GetComponent<MoneyPurchasePanel>().ShowBuyDiamond();
               CanSlide(false);
           }
    }

    /// <summary>
    /// Window callback. The id is the category value passed to GUI.Window, so each case draws that
    /// category's panel. Id 0 (Null) draws nothing.
    /// </summary>
    private void DrawShowCase(int i)
    {
        switch (i)
        {
            case 1:
                weaponShowcasePanel.OnDraw();
                break;
            case 2:
                skillShowcasePanel.OnDraw();
                break;
            case 3:
                itemShowcasePanel.OnDraw();
                break;
            case 4:
                innateShowcasePanel.OnDraw();
                break;
        }
    }

    /// <summary>
    /// Draws one dot per page and highlights the current page. The row starts at 670 minus half of
    /// 55 per page.
    /// </summary>
    private void DrawPageIcon(HorizontalTouchSlidePanel panel)
    {
        // Example: 4 pages give beginPos 670 - 110 = 560, with dots at 560, 615, 670 and 725.
        float beginPos = 670 - 55 * panel.TotalPage * 0.5f;
        for (int i = 0; i < panel.TotalPage; ++i)
        {
            GUI.DrawTexture(CsGUI.CRect(beginPos + i * 55, 726, 22, 22, UIRelative.AllRelative), i == panel.CurrentPage ? enablePageIcon : disablePageIcon);
        }
    }
    #endregion

    #region GUI Functions
    /// <summary>
    /// Puts a new gun on the preview model. It compares the new gun's type with the gun in
    /// selectedGunID, so callers update selectedGunID after this call, as BuyGun does.
    /// </summary>
    public void ChangeGun(WeaponData weaponData)
    {
        // For the same weapon type, CharacterModelManager swaps the gun on the existing model.
        // player is reassigned because the call returns the model to keep using.
        if (StaticGameData.GetWeaponData(selectedGunID).weaponType == weaponData.weaponType)
        {  // 切换同类型的枪
            player = CharacterModelManager.ChangeSameTypeGun(player, weaponData);
        }
        else
        {
            // A different type needs another prefab, named from the character name and the weapon
            // type joined by "-". The old model is destroyed first.
            string prefabName = PlayerStoreData.Instance.SelectedChar.charName + "-" + weaponData.weaponType;

            Destroy(player);
            player = CharacterModelManager.CreateNewCharacter(prefabName, weaponData);
            player.transform.position = playerPosition.position;
            // The new model copies the anchor's rotation, so a drag angle from Update is kept.
            // DontDestroyOnLoad keeps it alive after leaving the shop.
            player.transform.rotation = playerPosition.rotation;
            DontDestroyOnLoad(player);
        }
        // Plays the second AudioSource on the first gun transform, so that transform needs at
        // least two AudioSource components.
        player.GetComponent<Weapon>().gunTransforms[0].GetComponents<AudioSource>()[1].Play();
        SinglePlayerController controller = player.GetComponent<SinglePlayerController>();
        // Adds the controller when the model has none, so playTryOutGun can always run.
        if(controller==null)
        {
            controller = player.AddComponent<SinglePlayerController>();
        }
        if (controller != null)
        {
            controller.playTryOutGun(weaponData.id);
        }
    }

    /// <summary>
    /// Buys with gold when payType is 0, and with diamonds for any other value. On success the gun
    /// is bought, put on the model, equipped and saved. If funds are short, the matching purchase
    /// panel opens instead.
    /// </summary>
    public void BuyGun(WeaponData weaponData)
    {
        GuideManager.Instance.OnBuyGun();
        // Price is checked against the balance, but at least 1 is always taken, through Mathf.Max.
        if (weaponData.payType == 0)
        {
            if (PlayerStoreData.Instance.Gold >= weaponData.Price)
            {
                CommonFunction.gamePointHandle(GamePointState.BUY_GUN_COUNT, PlayerStoreData.Instance.heroNickName + "购买武器" + weaponData.WeaponName + "#花费金币" + weaponData.Price);
                PlayButtonSound(adiPurchase);
                PlayerStoreData.Instance.Gold -= Mathf.Max(1, weaponData.Price);
                // PlayerStoreData.BuyGun runs before ChangeGun, and selectedGunID is updated after
                // it, because ChangeGun compares against the previously selected gun's type.
                PlayerStoreData.Instance.BuyGun(weaponData.id);
                ChangeGun(weaponData);
                selectedGunID = weaponData.id;
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;
                Counter.OnGetWeapon();
                MobclickAgent.OnBuyWeapon(weaponData.id, weaponData.WeaponName, weaponData.weaponType);
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
                PlayerStoreData.Instance.SaveData();
            }
            else
            {
                ShowNotEnoughMoneyBroad(true);
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= weaponData.Price)
            {
                CommonFunction.gamePointHandle(GamePointState.BUY_GUN_COUNT, PlayerStoreData.Instance.heroNickName + "购买武器" + weaponData.WeaponName + "#花费钻石" + weaponData.Price);
                PlayButtonSound(adiPurchase);
                PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponData.Price);
                PlayerStoreData.Instance.BuyGun(weaponData.id);
                ChangeGun(weaponData);
                selectedGunID = weaponData.id;
                PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
                Counter.OnGetWeapon();
                MobclickAgent.OnBuyWeapon(weaponData.id, weaponData.WeaponName, weaponData.weaponType);
                PlayerStoreData.Instance.SaveData();
            }
            else
            {
                ShowNotEnoughMoneyBroad(false);
            }
        }
    }


    /// <summary>
    /// Buys a gun at its ignoreLvPrice, always in diamonds. The success path matches the diamond
    /// branch of BuyGun.
    /// </summary>
    public void buyGunIgnoreLevel(WeaponData weaponData)
    {
        GuideManager.Instance.OnBuyGun();
        if (PlayerStoreData.Instance.Diamond >= weaponData.ignoreLvPrice)
        {
            CommonFunction.gamePointHandle(GamePointState.BUY_GUN_COUNT, PlayerStoreData.Instance.heroNickName + "快速购买武器" + weaponData.WeaponName + "#花费钻石" + weaponData.ignoreLvPrice);
            PlayButtonSound(adiPurchase);
            PlayerStoreData.Instance.Diamond -= Mathf.Max(1, weaponData.ignoreLvPrice);
            PlayerStoreData.Instance.BuyGun(weaponData.id);
            ChangeGun(weaponData);
            selectedGunID = weaponData.id;
            PlayerStoreData.Instance.SelectedChar.outfit.currentGunID = weaponData.id;
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
            Counter.OnGetWeapon();
            MobclickAgent.OnBuyWeapon(weaponData.id, weaponData.WeaponName, weaponData.weaponType);
            PlayerStoreData.Instance.SaveData();
        }
        else
        {
            ShowNotEnoughMoneyBroad(false);
        }
    }

    /// <summary>
    /// Puts a skill on the skill board. Type 1 skills go to the first free slot among 2 to 4, and
    /// all other types to the first free slot among 0 and 1. A slot counts as free when its stored
    /// id is below 5000.
    /// </summary>
    public void EquipSkill(int skillID)
    {
        PlayButtonSound(adiSuitup);
        selectedSkillID = skillID;
        SkillData data = StaticGameData.GetSkillData(skillID);
        DragableSkill skill = new DragableSkill(data, data.SkillType == 1);
        int slot = 0;
        // Example: currentSkill [5001, 0, 5101, 5102, 0] with a type 1 skill. Slots 2 and 3 hold
        // ids above 5000, so slot 4 is used.
        if (data.SkillType == 1)
        {
            slot = 2;
            for (; slot < 5; ++slot)
            {
                if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[slot] < 5000)
                    break;
            }
        }
        else
        {
            slot = 0;
            for (; slot < 2; ++slot)
            {
                if (PlayerStoreData.Instance.SelectedChar.outfit.currentSkill[slot] < 5000)
                    break;
            }
        }
        skillPackageBoard.AddItem(skill, slot);
    }

    /// <summary>
    /// Raises a skill to level and returns true when it was paid for and applied, or false after
    /// opening the purchase panel. UseGold(level) decides whether the price is in gold or diamonds.
    /// </summary>
    public bool UpgradeSkill(SkillData skillData, int level)
    {
        GuideManager.Instance.OnTryUpgradeSkill();
        selectedSkillID = skillData.SkillID;
        // The price is read from GetUpgradePrice(level) for both currencies, and at least 1 is
        // always taken.
        if (skillData.UseGold(level))
        {
            if (PlayerStoreData.Instance.Gold >= skillData.GetUpgradePrice(level))
            {
                int price = Mathf.Max(1, skillData.GetUpgradePrice(level));
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, price + "#升级技能" + skillData.SkillName + "#金币");
                PlayerStoreData.Instance.Gold -= price;
                PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, level);
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
                PlayerStoreData.Instance.SaveData();
                return true;
            }
            else
            {
                ShowNotEnoughMoneyBroad(true);
                return false;
            }
        }
        else
        {
            if (PlayerStoreData.Instance.Diamond >= skillData.GetUpgradePrice(level))
            {
                int price = Mathf.Max(1, skillData.GetUpgradePrice(level));
                CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, price + "#升级技能" + skillData.SkillName + "#钻石");
                PlayerStoreData.Instance.Diamond -= price;
                PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, level);
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
                PlayerStoreData.Instance.SaveData();
                return true;
            }
            else
            {
                ShowNotEnoughMoneyBroad(false);
                return false;
            }
        }
    }

    /// <summary>
    /// Same as UpgradeSkill, but always in diamonds and priced by GetBuyIgnoreLv(level).
    /// </summary>
    public bool UpgradeSkillIgnore(SkillData skillData, int level)
    {
        GuideManager.Instance.OnTryUpgradeSkill();
        selectedSkillID = skillData.SkillID;
        if (PlayerStoreData.Instance.Diamond >= skillData.GetBuyIgnoreLv(level))
        {
            int price = Mathf.Max(1, skillData.GetBuyIgnoreLv(level));
            CommonFunction.gamePointHandle(GamePointState.CONSUME_RECORD_LIST, price + "#跳过等级升级技能" + skillData.SkillName + "#钻石");
            PlayerStoreData.Instance.Diamond -= price;
            PlayerStoreData.Instance.SelectedChar.UpgradeSkill(skillData.SkillID, level);
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("BuyItemSuccess"));
            PlayerStoreData.Instance.SaveData();
            return true;
        }
        else
        {
            ShowNotEnoughMoneyBroad(false);
            return false;
        }
    }

    /// <summary>
    /// Puts an item in the first slot whose stored id is below 1000. When both slots hold items, it
    /// shows the full-pack board and returns before any sound, selection change or board change.
    /// </summary>
    public void EquipItem(int itemID)
    {
        int slot = 0;
        for (; slot < 2; ++slot)
        {
            if (PlayerStoreData.Instance.itemPackage[slot] < 1000)
                break;
        }
        // The loop leaves slot at 2 only when neither slot was free.
        if (slot >= 2)
        {
            FullItemPackTiShi();
            return;
        }
        PlayButtonSound(adiSuitup);
        selectedItemID = itemID;
        ItemData data = StaticGameData.GetItem(itemID);
        DragableEquipment item = new DragableEquipment(data);
        itemPackageBoard.AddItem(item, slot);
    }

    /// <summary>
    /// Clears the first slot that holds itemID, both in PlayerStoreData and on the board. If the
    /// same id sits in both slots, only slot 0 is cleared.
    /// </summary>
    public void UnloadItem(int itemID)
    {
        for (int i = 0; i < 2; ++i)
        {
            if (PlayerStoreData.Instance.itemPackage[i] == itemID)
            {
                PlayerStoreData.Instance.itemPackage[i] = 0;
                itemPackageBoard.RemoveItem(i);
                break;
            }
        }
    }

    /// <summary>
    /// Opens the board that draws ShowNeedCheess. Confirming it goes through the
    /// ITEM_RECOMMENDCHEESS branch of OnInfoBoardYes.
    /// </summary>
    public void NotReachLevelAquire()
    {
        GetComponent<CommonInfoBroad>().ShowInfoBroad(Board.ITEM_RECOMMENDCHEESS, ShowNeedCheess, scripts.GetScript("Buy"), scripts.GetScript("Back"));
    }

    /// <summary>
    /// Stores the recommended character, then opens the switch board. Confirming it loads the hero
    /// select scene with that character preset.
    /// </summary>
    public void OnUseInvalideGun(int recommendCharID)
    {
        Debug.Log("切换武器~~~~~~~~");
        this.recommendWeaponCharID = recommendCharID;
        GetComponent<CommonInfoBroad>().ShowInfoBroad(Board.SWITCH_CHARACTER, ShowSwitchCharacter, scripts.GetScript("Switch"), scripts.GetScript("Back"));
    }

    /// <summary>
    /// Opens the pack-gained message with only an OK button and freezes the current panel.
    /// OnInfoBoardYes unfreezes it for PURCHASE_PACK.
    /// </summary>
    public void PurchaseItemPack()
    {
        GetComponent<CommonInfoBroad>().ShowInfoBroad(Board.PURCHASE_PACK, ShowPurchaseItemPack, scripts.GetScript("OK"), null);
        CanSlide(false);
    }

    /// <summary>
    /// Opens the full-pack message and freezes the current panel. OnInfoBoardYes unfreezes it for
    /// ITEM_FULL_TISHI.
    /// </summary>
    public void FullItemPackTiShi()
    {
        GetComponent<CommonInfoBroad>().ShowInfoBroad(Board.ITEM_FULL_TISHI, ShowFullItemPack, scripts.GetScript("OK"), null);
        CanSlide(false);
    }

    /// <summary>
    /// 信息版面确定处理
    /// </summary>
    /// <param name="boardID"></param>
    private void OnInfoBoardYes(Board boardID)
    {
        // Handles the confirm button for each board id. Gold and diamond boards open the matching
        // purchase screen. The recommend board switches to the Package tab with item 2006 and
        // panel page 1. The switch board stores the character and loads "SelectHero". The two
        // message boards turn sliding back on.
        if (boardID == Board.NO_GOLD)
        {
            MoneyPurchasePanel purchase = GetComponent<MoneyPurchasePanel>();
            purchase.ShowBuyGold();
        }
        else if (boardID == Board.NEED_DIAMOND)
        {
            MoneyPurchasePanel purchase = GetComponent<MoneyPurchasePanel>();
            purchase.ShowBuyDiamond();
        }
        else if (boardID == Board.NEED_DIAMOND_TO_BUY_GOLD)
        {
            // This board hid the purchase panel in OnNotEnoughDiamond, so confirming opens diamond
            // purchase and shows the panel again.
            MoneyPurchasePanel purchase = GetComponent<MoneyPurchasePanel>();
            purchase.ShowBuyDiamond();
            purchase.SetActive(true);
        }
        else if (boardID == Board.INNATE_REQDIAMOND)
        {
            // Removing the innate cooldown needs InnateManager.DiamondToRemoveCD diamonds. With
            // fewer, the diamond purchase path opens instead.
            PlayerStoreData data = PlayerStoreData.Instance;
            if (data.Diamond < InnateManager.DiamondToRemoveCD)
            {
                ShowNotEnoughMoneyBroad(false);
            }
            else
            {
                InnateManager.RemoveCD();
                GuideManager.Instance.OnEnsureCancelInnateCD();
            }
        }
        else if (boardID == Board.ITEM_RECOMMENDCHEESS)
        {
            // Jumps straight to the item shown on the board by setting category, the selected id
            // and the page index together.
            category = ShopCategory.Package;
            this.selectedItemID = 2006;
            itemShowcasePanel.CurrentIndex = 1;
        }
        else if (boardID == Board.SWITCH_CHARACTER)
        {
            // The recommended character id is passed to the next scene through GlobalData before
            // the hero select scene loads.
            GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>().selectCharSceneInfo.defaultCharID = recommendWeaponCharID;
            SceneTools.LoadLevel("SelectHero");
        }
        else if (boardID == Board.PURCHASE_PACK)
        {
            // The PURCHASE_PACK and ITEM_FULL_TISHI boards froze sliding when they opened, so
            // confirming turns it back on.
            CanSlide(true);
        }
        else if (boardID == Board.QUICKLEVEL)
        {
            Debug.Log("还未接入支付哦~");

            if (GameData.moneyPurchasePanel != null)
            {
                Debug.Log("快速升级调用支付接口~");
                CommonFunction.zhiFuOther(GameConstants.levelUpQuickID);
            }
        }
        else if (boardID == Board.ITEM_FULL_TISHI)
        {
            CanSlide(true);
        }
    }

    /// <summary>
    /// Handles the back button. Sliding comes back only when the purchase panel component is
    /// disabled, so a purchase panel still showing keeps the showcase frozen.
    /// </summary>
    private void OnInfoBoardBack(Board id)
    {
        if (!GetComponent<MoneyPurchasePanel>().enabled)
        {
            CanSlide(true);
        }
        // Backing out of the switch board clears the stored recommendation both here and in
        // GlobalData.
        if (id == Board.SWITCH_CHARACTER)
        {
            this.recommendWeaponCharID = 0;
            GameObject.Find("GlobalData").GetComponent<GlobalPlayerInfo>().selectCharSceneInfo.defaultCharID = 0;
        }
        else if (id == Board.NEED_DIAMOND_TO_BUY_GOLD)
        {
            GetComponent<MoneyPurchasePanel>().SetActive(true);
        }
    }

    /// <summary>
    /// Freezes the current panel and opens the purchase panel for the missing currency. The flag
    /// passed on is the opposite of isGold: false for gold and true for diamonds, the same value
    /// fastLevelUp passes when diamonds are short.
    /// </summary>
    public void ShowNotEnoughMoneyBroad(bool isGold)
    {
        GameData.buyTypeGlobal = BuyType.ShopGuiBuyMoney;
        CanSlide(false);
        if (isGold)
        {
            CommonFunction.showMoneyPurchasePanel(false);
        }
        else
        {
            CommonFunction.showMoneyPurchasePanel(true);
        }
    }
    #endregion

    #region Show Board Message
    /// <summary>
    /// This and the Show methods that follow are draw callbacks given to CommonInfoBroad. Each
    /// draws its message in the same centered rect with infoMessageStyle.
    /// </summary>
    private void ShowSwitchCharacter()
    {
        GUI.Label(CsGUI.CRect(245, 250, 525, 175, UIRelative.AllRelative), scripts.GetScript("SwitchCharacter"), infoMessageStyle);
    }

    private void ShowNeedDiamond()
    {
        GUI.Label(CsGUI.CRect(245, 250, 525, 175, UIRelative.AllRelative), scripts.GetScript("NoDiamond"), infoMessageStyle);
    }

    private void ShowQuickLevelSDK()
    {
        GUI.Label(CsGUI.CRect(245, 250, 525, 175, UIRelative.AllRelative), scripts.GetScript("QuickLevelSDK"), infoMessageStyle);
    }

    private void ShowNeedGold()
    {
        GUI.Label(CsGUI.CRect(245, 250, 525, 175, UIRelative.AllRelative), scripts.GetScript("NoGold"), infoMessageStyle);
    }

    private void ShowNeedCheess()
    {
        GUI.Label(CsGUI.CRect(245, 250, 525, 175, UIRelative.AllRelative), scripts.GetScript("NoLevel"), infoMessageStyle);
        // The texture is loaded with Resources.Load every time the board is drawn, which happens
        // on every GUI event while it is open.
        GUI.DrawTexture(CsGUI.CRect(680f, 340f, 100f, 100f, UIRelative.AllRelative), Resources.Load("Texture/Item/bg_2006") as Texture2D);
    }

    private void ShowPurchaseItemPack()
    {
        GUI.Label(CsGUI.CRect(245, 265, 525, 175, UIRelative.AllRelative), scripts.GetScript("GainPack") + StaticGameData.ItemPackMap[selectedItemID].Describe, infoMessageStyle);
    }

    private void ShowFullItemPack()
    {
        GUI.Label(CsGUI.CRect(245, 265, 525, 175, UIRelative.AllRelative), scripts.GetScript("FullItemPackage"), infoMessageStyle);
    }

    /// <summary>
    /// Shows the "need diamond" board over the purchase panel and hides that panel until the board
    /// is confirmed or closed.
    /// </summary>
    private void OnNotEnoughDiamond()
    {
        GetComponent<CommonInfoBroad>().ShowInfoBroad(Board.NEED_DIAMOND_TO_BUY_GOLD, ShowNeedDiamond, scripts.GetScript("Buy"), scripts.GetScript("Back"));
        GetComponent<MoneyPurchasePanel>().SetActive(false);
        CanSlide(false);
    }

    /// <summary>
    /// Turns sliding back on for the current category's panel when the purchase panel closes.
    /// </summary>
    private void OnPurchasePanelClose()
    {
        CanSlide(true);
    }
    #endregion

    #region Some Gui Panel Setting
    /// <summary>
    /// Turns touch sliding on or off for the current category's panel only. Panels of other
    /// categories keep their state, and Null changes nothing.
    /// </summary>
    public void CanSlide(bool canSlide)
    {
        switch (category)
        {
            case ShopCategory.Weapon:
                weaponShowcasePanel.Active = canSlide;
                break;
            case ShopCategory.Skill:
                skillShowcasePanel.Active = canSlide;
                break;
            case ShopCategory.Package:
                itemShowcasePanel.Active = canSlide;
                break;
            case ShopCategory.Innate:
                innateShowcasePanel.Active = canSlide;
                break;
        }
    }

    /// <summary>
    /// Plays the clip once through the SoundFXController on this GameObject.
    /// </summary>
    public void PlayButtonSound(AudioClip clip)
    {
        GetComponent<SoundFXController>().PlayOneShot(clip, 0);
    }
    #endregion
}

/// <summary>
/// The values Null = 0 to Innate = 4 are used directly as window ids and as icon array indexes.
/// Null in GameData.categoryGlobal means no category was requested.
/// </summary>
public enum ShopCategory
{
    Null, Weapon, Skill, Package,Innate
}
