/*
 * Runs a full-screen shop panel for diamond and gold packs, drawn with Unity's immediate-mode GUI,
 * and sends each purchase to the payment channel named by GlobalPlayerInfo.Instance.payChannel.
 * Awake builds the styles, a sliding panel of ten showcase views and a hidden background collider.
 * Start hooks this panel's success, failure and cancel handlers onto that one channel's static
 * events, and OnDestroy removes them. OnAttemptBuyDiamond and OnAttemptBuyOther set
 * GameData.payFlag and GameData.currentCode, deactivate the slider and start the channel's
 * payment. Every callback then runs OnTransactionComplete, and most success callbacks call
 * DepositDiamond, which credits the item once. Popup and ShrinkIn animate boardRect, and OnGUI
 * blocks input while either one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;
using GameSpace;


/// <summary>
/// Public fields can be serialized by Unity, but Awake replaces the four GUIStyle fields whatever
/// they held. texDiamondPack and texGoldPack need at least five entries each, because Awake reads
/// indices 0 to 4 of both.
/// </summary>
public class MoneyPurchasePanel : MonoBehaviour {
    /// <summary>
    /// Set by OnAttemptBuyDiamond from its buyDiam argument.
    /// </summary>
    private bool buyDiamond;

    public GUISkin panelSkin;
    public Texture2D texPanelBg;
    public Texture2D texArrow;
    public Texture2D texBackIcon;
    public Texture2D texDiamondIcon;
    public Texture2D texGoldIcon;
    public Texture2D texPurchaseFrame;
    public Texture2D texPurchaseActiveFrame;
    public Texture2D[] texDiamondPack;
    public Texture2D[] texGoldPack;

    public GUIStyle gainStyle;
    public GUIStyle paidStyle;
    public GUIStyle purchaseButtonStyle;
    public GUIStyle buyButtonStyle;

    /// <summary>
    /// Assigned in Awake only for English or Chinese; for any other language it stays null.
    /// </summary>
    public CultureInfo country;
    /// <summary>
    /// True from the moment a ShowBuy method enables the panel until Popup finishes. While this or
    /// playShrinkAnimation is true, OnGUI draws only the mask and the board.
    /// </summary>
    private bool playPopupAnimation;
    /// <summary>
    /// Set while ShrinkIn closes the board. Popup clears it, and ShrinkIn stops early if a popup
    /// starts in the middle of it.
    /// </summary>
    private bool playShrinkAnimation;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    private Rect targetBoardRect;
    /// <summary>
    /// On-screen rectangle of the panel background. Popup and ShrinkIn move it between the
    /// collapsed rect (462, 50, 100, 0) and the open rect (45, 155, 934, 458).
    /// </summary>
    private Rect boardRect;
    /// <summary>
    /// Pack index 0 to 4 from the last OnAttemptBuyDiamond call. The payment message builders use
    /// it to index CsConst.CommodityMoneyCh and CommodityDiamondNum, and the MmSdkAgent success
    /// handler credits diamonds by it. OnAttemptBuyOther leaves it unchanged.
    /// </summary>
    private int commodityIndex = 0;
    /// <summary>
    /// Invisible 2048×2048 box collider on the NGUI layer, placed next to this panel under the same
    /// parent. OnEnable switches its collider on and OnDisable switches it off.
    /// </summary>
    private GameObject _moneyBGGo;

    protected BattleSceneManager sceneManager;
    private HorizontalTouchSlidePanel purchasePanel;

    /// <summary>
    /// Returns null when no object named BattleSceneManager exists. Otherwise it fetches and caches
    /// that object's BattleSceneManager component. The name lookup runs on every access, and a
    /// destroyed cached component tests false, so a replaced manager is fetched again.
    /// </summary>
    protected BattleSceneManager SceneManager {
        get {
            if (GameObject.Find("BattleSceneManager") == null) {
                return null;
            }
            if (!sceneManager)
                sceneManager = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>();
            return sceneManager;
        }
    }
    /// <summary>
    /// Claims GameData.moneyPurchasePanel only if no panel is registered yet, so the first instance
    /// keeps the slot.
    /// </summary>
    void Awake() {
        if (GameSpace.GameData.moneyPurchasePanel == null)
        {
            GameSpace.GameData.moneyPurchasePanel = this;
        }
        if (GlobalPlayerInfo.Instance.Language == ScriptLanguage.English) {
            country = new CultureInfo("en-US");
        } else if (GlobalPlayerInfo.Instance.Language == ScriptLanguage.Chinese) {
            country = new CultureInfo("zh-CN");
        }

        gainStyle = new GUIStyle();
        gainStyle.normal.textColor = Color.white;
        gainStyle.fontSize = (int)CsGUI.CY(35f);
        gainStyle.fontStyle = FontStyle.Bold;
        gainStyle.alignment = TextAnchor.MiddleCenter;
        paidStyle = new GUIStyle();
        paidStyle.normal.textColor = Color.white;
        paidStyle.fontSize = (int)CsGUI.CY(30f);
        paidStyle.fontStyle = FontStyle.Bold;
        paidStyle.alignment = TextAnchor.MiddleCenter;
        // The second textColor assignment overrides the first, so paid text is green, not white.
        paidStyle.normal.textColor = Color.green;

        purchaseButtonStyle = new GUIStyle();
        purchaseButtonStyle.normal.background = texPurchaseFrame;
        purchaseButtonStyle.active.background = texPurchaseActiveFrame;
        purchaseButtonStyle.padding = new RectOffset(0, 0, 0, 0);

        // Starts from the skin's btnShop style. panelSkin must be assigned before Awake, or
        // GetStyle is called on null.
        buyButtonStyle = new GUIStyle(panelSkin.GetStyle("btnShop"));
        // Only the top padding is rescaled; the other sides keep the skin's values.
        buyButtonStyle.padding.top = (int)CsGUI.CY(buyButtonStyle.padding.top);
        buyButtonStyle.fontSize = (int)CsGUI.CY(25f);
        buyButtonStyle.alignment = TextAnchor.MiddleCenter;

        // Prices of the five packs for the player's language. For a language other than Chinese or
        // English, all five stay 0.
        float[] moneyArray = new float[5];
        if (GlobalPlayerInfo.Instance.Language == ScriptLanguage.Chinese) {
            moneyArray[0] = CsConst.CommodityMoneyCh[0];
            moneyArray[1] = CsConst.CommodityMoneyCh[1];
            moneyArray[2] = CsConst.CommodityMoneyCh[2];
            moneyArray[3] = CsConst.CommodityMoneyCh[3];
            moneyArray[4] = CsConst.CommodityMoneyCh[4];
        } else if (GlobalPlayerInfo.Instance.Language == ScriptLanguage.English) {
            moneyArray[0] = CsConst.CommodityMoneyEn[0];
            moneyArray[1] = CsConst.CommodityMoneyEn[1];
            moneyArray[2] = CsConst.CommodityMoneyEn[2];
            moneyArray[3] = CsConst.CommodityMoneyEn[3];
            moneyArray[4] = CsConst.CommodityMoneyEn[4];
        }
        // Ten views in list order: diamond packs 0 to 4, then gold packs 0 to 4. Each gold view
        // gets the same price entry as the diamond view with the same pack number.
        List<ITouchSlidePanelView> viewList = new List<ITouchSlidePanelView>();
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texDiamondPack[0], moneyArray[0], 0, true));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texDiamondPack[1], moneyArray[1], 1, true));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texDiamondPack[2], moneyArray[2], 2, true));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texDiamondPack[3], moneyArray[3], 3, true));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texDiamondPack[4], moneyArray[4], 4, true));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texGoldPack[0], moneyArray[0], 0, false));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texGoldPack[1], moneyArray[1], 1, false));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texGoldPack[2], moneyArray[2], 2, false));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texGoldPack[3], moneyArray[3], 3, false));
        viewList.Add(new MoneyPurchaseShowcaseView(this,
            texGoldPack[4], moneyArray[4], 4, false));
        purchasePanel = new HorizontalTouchSlidePanel(
            CsGUI.CRect(100, 200, 730, 330, UIRelative.AllRelative),
            viewList, 0, 400);

        // The collider object sits at local z -100 with scale 2048×2048×1, under the panel's
        // parent rather than the panel itself. It starts disabled and waits for OnEnable.
        if (_moneyBGGo == null)
        {
            _moneyBGGo = new GameObject();
            _moneyBGGo.name = "MoneyColliderBG";
            _moneyBGGo.AddComponent<BoxCollider>();
            _moneyBGGo.layer = LayerMask.NameToLayer("NGUI");
            _moneyBGGo.transform.parent = transform.parent;
            _moneyBGGo.transform.localScale = new Vector3(2048,2048,1);
            _moneyBGGo.transform.localPosition = new Vector3(0,0,-100);
            _moneyBGGo.collider.enabled = false;
        }
    }

    /// <summary>
    /// Guards checkInitPayMethod, so each handler is added to a channel's static event at most
    /// once, even if the method is called again after Start.
    /// </summary>
    private bool _initPayMethod = false;

    void Start()
    {
        checkInitPayMethod();
    }
    /// <summary>
    /// Subscribes only to the agent that matches payChannel at call time. IAppPay, StoreKit, None
    /// and any other unlisted channel get no subscriptions. OnDestroy reads payChannel again, so
    /// subscribe and unsubscribe stay paired only while payChannel does not change.
    /// </summary>
    public void checkInitPayMethod()
    {
        if (_initPayMethod)
        {
            return;
        }
        _initPayMethod = true;
        Debug.Log("MoneyPurchasePanel checkInitPayMethod payChannel:" + GlobalPlayerInfo.Instance.payChannel);
        if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.NbPay)
        {
            NbSdkPayAgent.OnNbPaySuccess += NbSdkPayAgent_OnNbPaySuccess;
            NbSdkPayAgent.OnNbPayFaild += NbSdkPayAgent_OnNbPayFaild;
            NbSdkPayAgent.OnNbPayCancel += NbSdkPayAgent_OnNbPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.xiaomiPay)
        {
            XiaoMiPayAgent.OnXMPaySuccess += XiaoMiPayAgent_OnXMPaySuccess;
            XiaoMiPayAgent.OnXMPayFaild += XiaoMiPayAgent_OnXMPayFaild;
            XiaoMiPayAgent.OnXMPayCancel += XiaoMiPayAgent_OnXMPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.UnicomPay)
        {
            UnicomPayAgent.OnUnicomCancel += UnicomPayAgent_OnUnicomCancel;
            UnicomPayAgent.OnUnicomFaild += UnicomPayAgent_OnUnicomFaild;
            UnicomPayAgent.OnUnicomSuccess += UnicomPayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.Unicom3Pay)
        {
            Unicom3PayAgent.OnUnicomCancel += Unicom3PayAgent_OnUnicomCancel;
            Unicom3PayAgent.OnUnicomFaild += Unicom3PayAgent_OnUnicomFaild;
            Unicom3PayAgent.OnUnicomSuccess += Unicom3PayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.EgamePay)
        {
            Debug.Log("Init EgamePayAgent method!");
            EgamePayAgent.OnEgameCancel += EgamePayAgent_OnEgameCancel;
            EgamePayAgent.OnEgameFaild += EgamePayAgent_OnEgameFaild;
            EgamePayAgent.OnEgameSuccess += EgamePayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.Egame3Pay)
        {
            Debug.Log("Init Egame3PayAgent method!");
            Egame3PayAgent.OnEgameCancel += Egame3PayAgent_OnEgameCancel;
            Egame3PayAgent.OnEgameFaild += Egame3PayAgent_OnEgameFaild;
            Egame3PayAgent.OnEgameSuccess += Egame3PayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.MobileMMPay)
        {
            MobileMMPayAgent.OnMobileMMCancel += MobileMMPayAgent_OnMobileMMCancel;
            MobileMMPayAgent.OnMobileMMFaild += MobileMMPayAgent_OnMobileMMFaild;
            MobileMMPayAgent.OnMobileMMSuccess += MobileMMPayAgent_OnMobileMMSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.MobileJDPay)
        {
            MobileJDPayAgent.OnMobileJDCancel += MobileJDPayAgent_OnMobileJDCancel;
            MobileJDPayAgent.OnMobileJDFaild += MobileJDPayAgent_OnMobileJDFaild;
            MobileJDPayAgent.OnMobileJDSuccess += MobileJDPayAgent_OnMobileJDSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.AndriodAppPay)
        {
            // The AndriodAppPay channel uses MmSdkAgent. Its success handler credits diamonds
            // through GainDiamondByPay instead of DepositDiamond.
            MmSdkAgent.onMmFailure += MmSdkAgent_onMmFailure;
            MmSdkAgent.onMmSuccess += MmSdkAgent_onMmSuccess;
            MmSdkAgent.onMmPayCancel += MmSdkAgent_onMmPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.ThreehundredAndSixty)
        {
            ThreeSixZeroAgent.OnTSZPaySuccess += ThreeSixZeroAgent_OnTSZPaySuccess;
            ThreeSixZeroAgent.OnTSZPayFaild += ThreeSixZeroAgent_OnTSZPayFaild;
            ThreeSixZeroAgent.OnTSZPayCancel += ThreeSixZeroAgent_OnTSZPayCancel;
        }
    }

    /// <summary>
    /// Switches the background collider on. Also re-registers the panel if
    /// GameData.moneyPurchasePanel was cleared after Awake.
    /// </summary>
    void OnEnable()
    {
        if (_moneyBGGo != null && _moneyBGGo.collider != null)
        {
            _moneyBGGo.collider.enabled = true;
        }
        if (GameSpace.GameData.moneyPurchasePanel == null)
        {
            GameSpace.GameData.moneyPurchasePanel = this;
        }

        Debug.Log("MoneyPurchasePanel OnEnable, name:" + gameObject.name);
       
    }

    /// <summary>
    /// ShrinkIn finishes with enabled = false, which ends up here and switches the background
    /// collider off.
    /// </summary>
    private void OnDisable()
    {
        if (_moneyBGGo != null && _moneyBGGo.collider != null)
        {
            _moneyBGGo.collider.enabled = false;
        }

        Debug.Log("MoneyPurchasePanel OnDisable, name:" + gameObject.name);
    }

    // Dereg of all the listeners

    void OnDestroy() {
        Debug.Log("MoneyPurchasePanel OnDestroy payChannel:" + GlobalPlayerInfo.Instance.payChannel);

        // A static event keeps a delegate to this instance after the instance is destroyed. So the
        // same channel branch as in checkInitPayMethod removes each handler here.
        if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.NbPay)
        {
            NbSdkPayAgent.OnNbPaySuccess -= NbSdkPayAgent_OnNbPaySuccess;
            NbSdkPayAgent.OnNbPayFaild -= NbSdkPayAgent_OnNbPayFaild;
            NbSdkPayAgent.OnNbPayCancel -= NbSdkPayAgent_OnNbPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.xiaomiPay)
        {
            XiaoMiPayAgent.OnXMPaySuccess -= XiaoMiPayAgent_OnXMPaySuccess;
            XiaoMiPayAgent.OnXMPayFaild -= XiaoMiPayAgent_OnXMPayFaild;
            XiaoMiPayAgent.OnXMPayCancel -= XiaoMiPayAgent_OnXMPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.UnicomPay)
        {
            UnicomPayAgent.OnUnicomCancel -= UnicomPayAgent_OnUnicomCancel;
            UnicomPayAgent.OnUnicomFaild -= UnicomPayAgent_OnUnicomFaild;
            UnicomPayAgent.OnUnicomSuccess -= UnicomPayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.Unicom3Pay)
        {
            Unicom3PayAgent.OnUnicomCancel -= Unicom3PayAgent_OnUnicomCancel;
            Unicom3PayAgent.OnUnicomFaild -= Unicom3PayAgent_OnUnicomFaild;
            Unicom3PayAgent.OnUnicomSuccess -= Unicom3PayAgent_OnUnicomSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.EgamePay)
        {
            EgamePayAgent.OnEgameCancel -= EgamePayAgent_OnEgameCancel;
            EgamePayAgent.OnEgameFaild -= EgamePayAgent_OnEgameFaild;
            EgamePayAgent.OnEgameSuccess -= EgamePayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.Egame3Pay)
        {
            Egame3PayAgent.OnEgameCancel -= Egame3PayAgent_OnEgameCancel;
            Egame3PayAgent.OnEgameFaild -= Egame3PayAgent_OnEgameFaild;
            Egame3PayAgent.OnEgameSuccess -= Egame3PayAgent_OnEgameSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.MobileMMPay)
        {
            MobileMMPayAgent.OnMobileMMCancel -= MobileMMPayAgent_OnMobileMMCancel;
            MobileMMPayAgent.OnMobileMMFaild -= MobileMMPayAgent_OnMobileMMFaild;
            MobileMMPayAgent.OnMobileMMSuccess -= MobileMMPayAgent_OnMobileMMSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.MobileJDPay)
        {
            MobileJDPayAgent.OnMobileJDCancel -= MobileJDPayAgent_OnMobileJDCancel;
            MobileJDPayAgent.OnMobileJDFaild -= MobileJDPayAgent_OnMobileJDFaild;
            MobileJDPayAgent.OnMobileJDSuccess -= MobileJDPayAgent_OnMobileJDSuccess;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.AndriodAppPay)
        {
            MmSdkAgent.onMmFailure -= MmSdkAgent_onMmFailure;
            MmSdkAgent.onMmSuccess -= MmSdkAgent_onMmSuccess;
            MmSdkAgent.onMmPayCancel -= MmSdkAgent_onMmPayCancel;
        }
        else if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.ThreehundredAndSixty)
        {
            ThreeSixZeroAgent.OnTSZPaySuccess -= ThreeSixZeroAgent_OnTSZPaySuccess;
            ThreeSixZeroAgent.OnTSZPayFaild -= ThreeSixZeroAgent_OnTSZPayFaild;
            ThreeSixZeroAgent.OnTSZPayCancel -= ThreeSixZeroAgent_OnTSZPayCancel;
        }
    }

    /// <summary>
    /// Runs for each GUI event while the component is enabled. It draws at depth -10, darkens the
    /// whole screen with the btnMask style, then draws the board at boardRect.
    /// </summary>
    void OnGUI() {

        GUI.depth = -10;
        GUI.skin = panelSkin;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "btnMask");
        GUI.DrawTexture(boardRect, texPanelBg);
        // During either animation, only the mask and the board are drawn. A full-screen empty
        // button then takes the clicks, so the controls behind it get none.
        if(playPopupAnimation || playShrinkAnimation)
        {
            GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
            return;
        }
        float backIconX = 880;
        float backIconY =180;
        GUI.DrawTexture(CsGUI.CRect(backIconX, backIconY, 71, 70, UIRelative.AllRelative), texBackIcon);
        // The clickable area is 80×80, slightly larger than the 71×70 back icon drawn at the same
        // spot.
        if (GUI.Button(CsGUI.CRect(backIconX, backIconY, 80, 80, UIRelative.AllRelative), string.Empty, "Label")) {
            // Closing unpauses the battle if a BattleSceneManager exists and turns camera rotation
            // back on before ShrinkIn starts.
            if (SceneManager != null)
            {
                SceneManager.PauseGame(false, 0);
            }
            if (Camera.main != null && Camera.main.transform.GetComponent<RotateHero>() != null) {
                Camera.main.transform.GetComponent<RotateHero>().enabled = true;
            }
            StartCoroutine(ShrinkIn());
            // When the grandparent object is named NotEnoughTokenPanel(Clone), it is destroyed. If
            // the parent or grandparent is missing, the access throws and the catch only logs it.
            try {
                if (gameObject.transform.parent.parent.gameObject.name == "NotEnoughTokenPanel(Clone)") {
                    Destroy(gameObject.transform.parent.parent.gameObject);
                }
            } catch {
                Debug.Log("Destroy gameObject parent error, name:" + gameObject.name);
            }
        }

        // The slider draws inside a GUILayout area, so its layout positions are relative to this
        // rect.
        GUILayout.BeginArea(CsGUI.CRect(133f, 215, 755, 350, UIRelative.AllRelative));
        purchasePanel.OnDraw();
        GUILayout.EndArea();

        // The left arrow is greyed out at index 0 and the right arrow at index 4 or above.
        // GUI.enabled is set back to true after each arrow so later controls draw normally.
        if (purchasePanel.CurrentIndex == 0) {
            GUI.enabled = false;
        }
        GUI.Label(CsGUI.CRect(70, 355, 65, 40, UIRelative.AllRelative), string.Empty, "labArrow");
        GUI.enabled = true;
        if (purchasePanel.CurrentIndex >= 4) {
            GUI.enabled = false;
        }
        GUI.Label(CsGUI.CRect(955, 355, -65, 40, UIRelative.AllRelative), string.Empty, "labArrow");
        GUI.enabled = true;

        // Drawn last, this full-screen empty button takes any click that no earlier control used,
        // so touches do not pass through the panel.
        GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "Label");
    }

    /// <summary>
    /// Logs a game-point event and stops camera rotation. It enables the panel and starts Popup
    /// only when the panel is disabled; if the panel is already open, it just moves the slider to
    /// index 0.
    /// </summary>
    public void ShowBuyDiamond() {
        CommonFunction.gamePointHandle(GamePointState.CLICK_DIAMOND_COUNT);
        if (Camera.main != null && Camera.main.transform.GetComponent<RotateHero>() != null) {
            Camera.main.transform.GetComponent<RotateHero>().enabled = false;
        }
        if (!enabled) {
            this.enabled = true;
            this.playPopupAnimation = true;
            StartCoroutine(Popup());
        }
        purchasePanel.CurrentIndex = 0;
    }

    /// <summary>
    /// Works like ShowBuyDiamond but records a different game-point state and moves the slider to
    /// index 4.
    /// </summary>
    public void ShowBuyGold() {
        CommonFunction.gamePointHandle(GamePointState.CLICK_GOLD_COUNT);
        if (Camera.main != null && Camera.main.transform.GetComponent<RotateHero>() != null) {
            Camera.main.transform.GetComponent<RotateHero>().enabled = false;
        }
        if (!enabled) {
            this.enabled = true;
            this.playPopupAnimation = true;
            StartCoroutine(Popup());
        }
        purchasePanel.CurrentIndex = 4;
    }

    /// <summary>
    /// Works like ShowBuyGold but without the game-point call; the GameObject parameter is not
    /// used.
    /// </summary>
    void selectHeroBuyGold(GameObject btn) {
        if (Camera.main != null && Camera.main.transform.GetComponent<RotateHero>() != null) {
            Camera.main.transform.GetComponent<RotateHero>().enabled = false;
        }
        if (!enabled) {
            this.enabled = true;
            this.playPopupAnimation = true;
            StartCoroutine(Popup());
        }
        purchasePanel.CurrentIndex = 4;
    }

    /// <summary>
    /// Called with false when a payment starts and with true when it completes. Only on the
    /// StoreKit channel does it also show the WaitOne loading mask during the transaction and
    /// disable the mask afterwards. That case needs a UISceneLoadingMask on this object.
    /// </summary>
    void SetActiveOnTransaction(bool active) {
        SetActive(active);

        if (GlobalPlayerInfo.Instance.payChannel == IAPPlugin.StoreKit) {
            Debug.Log(active.ToString());
            if (!active) {
                GetComponent<UISceneLoadingMask>().Show(StaticGameScripts.GetSceneScript("MainMenu").GetScript("WaitOne"));
            } else {
                GetComponent<UISceneLoadingMask>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Only toggles the slider's Active flag; the component's own enabled state is untouched.
    /// </summary>
    public void SetActive(bool active) {
        purchasePanel.Active = active;
    }

    /// <summary>
    /// Returns at once if isMZandUnicom blocks the current platform and carrier. Otherwise it
    /// stores the pack choice, maps it to a charge ID with getPayID, records the ID in
    /// GameData.currentCode, deactivates the slider and starts the channel's payment.
    /// </summary>
    public void OnAttemptBuyDiamond(int commodityIndex, bool buyDiam) {
        if (this.isMZandUnicom()) {
            Debug.Log("平台是拇指玩~");
            return;
        } else {
            Debug.Log("平台不是拇指玩~");
        }

        // payFlag marks a payment in progress. DepositDiamond clears it, so a repeated success
        // callback credits the item only once.
        GameSpace.GameData.payFlag = true;
        this.buyDiamond = buyDiam;
        this.commodityIndex = commodityIndex;
        Debug.Log("支付信息:" + commodityIndex + "@" + buyDiam);
        string itemCode = getPayID(commodityIndex, buyDiam);
        GameSpace.GameData.currentCode = itemCode;

        SetActiveOnTransaction(false);
        switch (GlobalPlayerInfo.Instance.payChannel) {
            // IAppPay and None start no payment here, so the slider stays inactive until a
            // callback runs OnTransactionComplete.
            case IAPPlugin.IAppPay:
                break;
            // Makes no external payment. It calls purchaseSuccessful at once, which completes the
            // transaction and logs the call.
            case IAPPlugin.StoreKit:
                this.commodityIndex = commodityIndex;
                this.purchaseSuccessful(string.Empty, string.Empty, 1);
                break;
            case IAPPlugin.None:
                break;
            case IAPPlugin.AndriodAppPay:
                this.MmPayForDFI(itemCode);
                break;
            case IAPPlugin.NbPay:
                this.NbMobileMmPay(itemCode);
                break;
            case IAPPlugin.UnicomPay:
                //联通集中计费
                this.UnicomPayForDfi(itemCode);
                break;
            case IAPPlugin.Unicom3Pay:
                //联通集中计费
                this.Unicom3PayForDfi(itemCode);
                break;
            case IAPPlugin.EgamePay:
                //电信集中计费
                this.EgamePayForDfi(itemCode);
                break;
            case IAPPlugin.Egame3Pay:
                //电信集中计费
                this.Egame3PayForDfi(itemCode);
                break;
            case IAPPlugin.MobileMMPay:
                this.MobileMMPayForDfi(itemCode);
                break;
            case IAPPlugin.MobileJDPay:
                this.MobileJDPayForDfi(itemCode);
                break;
            case IAPPlugin.xiaomiPay:
                this.XiaoMiPayForDFI(itemCode);
                break;
            case IAPPlugin.ThreehundredAndSixty:
                this.ThreeSixZeroPayForDfi(itemCode);
                break;
        }
    }

    /// <summary>
    /// Builds a key of 1 for diamonds or 0 for gold, followed by the pack index, and looks it up
    /// with StaticGameData.GetChargeID under the channel's name. For example, diamond pack 3 gives
    /// "13" and gold pack 2 gives "02".
    /// </summary>
    private string getPayID(int commodityIndex, bool buyDiam) {
        Debug.Log("commodityIndex：" + commodityIndex + "         buyDiam:" + buyDiam);
        string result = commodityIndex.ToString();
        string resultStr = String.Empty;
        if (buyDiam) {
            result = "1" + result;
        } else {
            result = "0" + result;
        }

        resultStr = StaticGameData.GetChargeID(GlobalPlayerInfo.Instance.payChannel.ToString(), result);

        Debug.Log("支付id：" + resultStr);
        return resultStr;
    }

    /// <summary>
    /// Same flow as OnAttemptBuyDiamond, but for a charge ID that is already resolved. It leaves
    /// commodityIndex and buyDiamond unchanged. StoreKit, IAppPay and None start no payment.
    /// </summary>
    public void OnAttemptBuyOther(string payID) {
        if (this.isMZandUnicom()) {
            Debug.Log("平台是拇指玩~");
            return;
        } else {
            Debug.Log("平台不是拇指玩~");
        }

        GameSpace.GameData.payFlag = true;
        GameSpace.GameData.currentCode = payID;

        SetActiveOnTransaction(false);
        switch (GlobalPlayerInfo.Instance.payChannel) {
            case IAPPlugin.None:
            case IAPPlugin.StoreKit:
            case IAPPlugin.IAppPay:
                break;
            case IAPPlugin.AndriodAppPay:
                this.MmPayForDFI(payID);
                break;
            case IAPPlugin.NbPay:
                this.NbMobileMmPay(payID);
                break;
            case IAPPlugin.UnicomPay:
                //联通集中计费
                this.UnicomPayForDfi(payID);
                break;
            case IAPPlugin.Unicom3Pay:
                //联通集中计费
                this.Unicom3PayForDfi(payID);
                break;
            case IAPPlugin.EgamePay:
                //电信集中计费
                this.EgamePayForDfi(payID);
                break;
            case IAPPlugin.Egame3Pay:
                //电信集中计费
                this.Egame3PayForDfi(payID);
                break;
            case IAPPlugin.MobileMMPay:
                this.MobileMMPayForDfi(payID);
                break;
            case IAPPlugin.MobileJDPay:
                this.MobileJDPayForDfi(payID);
                break;
            case IAPPlugin.xiaomiPay:
                this.XiaoMiPayForDFI(payID);
                break;
            case IAPPlugin.ThreehundredAndSixty:
                this.ThreeSixZeroPayForDfi(payID);
                break;
        }
    }

    /// <summary>
    /// Filled by getDesc just before the Egame and Egame3 payment calls read it.
    /// </summary>
    private string itemDesc = string.Empty;

    /// <summary>
    /// Finds the item's position in the channel's charge list and uses that number as the key into
    /// the ShopDesc script table. The text gets a fixed "buy now" prefix and is stored in itemDesc.
    /// </summary>
    private void getDesc(string item) {
        int index = StaticGameData.GetChargeListIndex(GlobalPlayerInfo.Instance.payChannel.ToString(), item);
        itemDesc = "立即购买" + StaticGameScripts.GetSceneScript("ShopDesc").GetScript(index.ToString());
        Debug.Log("getDesc:" + itemDesc);
    }


    /// <summary>
    /// The message joins script-table text with the Chinese price and the diamond count at
    /// commodityIndex. An object named I91MobileAgent must exist, and IsBuyToken is set on its
    /// agent before the payment starts.
    /// </summary>
    private void NbMobileMmPay(string itemCode) {
        string cost = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay")
            + CsConst.CommodityMoneyCh[commodityIndex]
            + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI")
            + CsConst.CommodityDiamondNum[commodityIndex]
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().IsBuyToken = true;

        GameObject.Find("I91MobileAgent").GetComponent<NbSdkPayAgent>().PayMoneyBy91Sdk(itemCode, cost);
    }

    /// <summary>
    /// Builds the same price and diamond message as NbMobileMmPay. It needs an object named
    /// IMmAppPayAgent that has an MmSdkAgent.
    /// </summary>
    private void MmPayForDFI(string itemCode) {
        string cost = StaticGameScripts.GetSceneScript("Shop").GetScript("YouWillPay")
            + CsConst.CommodityMoneyCh[commodityIndex]
            + StaticGameScripts.GetSceneScript("Shop").GetScript("ToBuyDFI")
            + CsConst.CommodityDiamondNum[commodityIndex]
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        GameObject.Find("IMmAppPayAgent").GetComponent<MmSdkAgent>().PayMoneyByMMSdk(itemCode, cost);
    }
    /// <summary>
    /// Passes a name made of the "Buy" text, the diamond count at commodityIndex and the diamond
    /// unit word. The price is not included.
    /// </summary>
    private void UnicomPayForDfi(string itemCode) {
        string name = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy")
            + CsConst.CommodityDiamondNum[commodityIndex]
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        GameObject.Find("UnicomPayAgent").GetComponent<UnicomPayAgent>().PayMoneyByUnicomSdk(itemCode, name);
    }

    /// <summary>
    /// Same as UnicomPayForDfi, but looks up the object and agent for the Unicom3 channel.
    /// </summary>
    private void Unicom3PayForDfi(string itemCode) {
        string name = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy")
     + CsConst.CommodityDiamondNum[commodityIndex]
     + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");

        GameObject.Find("Unicom3PayAgent").GetComponent<Unicom3PayAgent>().PayMoneyByUnicomSdk(itemCode, name);
    }

    /// <summary>
    /// getDesc must run first, because it fills itemDesc, which the next call reads.
    /// </summary>
    private void EgamePayForDfi(string itemCode) {
        getDesc(itemCode);
        GameObject.Find("EgamePayAgent").GetComponent<EgamePayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    private void Egame3PayForDfi(string itemCode) {
        getDesc(itemCode);
        GameObject.Find("Egame3PayAgent").GetComponent<Egame3PayAgent>().PayMoneyByEgameSdk(itemCode, itemDesc);
    }

    /// <summary>
    /// Builds the same "Buy N diamonds" text as the Unicom path and passes it to this agent's
    /// PayMoneyByEgameSdk.
    /// </summary>
    private void MobileMMPayForDfi(string itemCode) {
        string cost = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy")
            + CsConst.CommodityDiamondNum[commodityIndex]
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        GameObject.Find("MobileMMPayAgent").GetComponent<MobileMMPayAgent>().PayMoneyByEgameSdk(itemCode, cost);
    }

    private void MobileJDPayForDfi(string itemCode) {
        string cost = StaticGameScripts.GetSceneScript("Shop").GetScript("Buy")
            + CsConst.CommodityDiamondNum[commodityIndex]
            + StaticGameScripts.GetSceneScript("SignPanel").GetScript("Diamonds");
        GameObject.Find("MobileJDPayAgent").GetComponent<MobileJDPayAgent>().PayMoneyByEgameSdk(itemCode, cost);
    }

    /// <summary>
    /// Passes only the item code; no description text is built.
    /// </summary>
    private void XiaoMiPayForDFI(string itemCode) {
        GameObject.Find("XiaoMiSDK").GetComponent<XiaoMiPayAgent>().PayMoneyByXiaoMiSDK(itemCode);
    }

    private void ThreeSixZeroPayForDfi(string payId) {
        GameObject.Find("IThreeSixZeroAgent").GetComponent<ThreeSixZeroAgent>().ThreeSixZeroPay(payId);
    }

    #region 联通成功的回调处理~
    /// <summary>
    /// Each success handler completes the transaction before crediting, so the slider is
    /// reactivated whatever happens while crediting. The credit itself reads GameData.currentCode.
    /// </summary>
    void UnicomPayAgent_OnUnicomSuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void UnicomPayAgent_OnUnicomFaild() {
        OnTransactionComplete();
    }

    void UnicomPayAgent_OnUnicomCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region 联通3.0成功的回调处理~
    void Unicom3PayAgent_OnUnicomSuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void Unicom3PayAgent_OnUnicomFaild() {
        OnTransactionComplete();
    }

    void Unicom3PayAgent_OnUnicomCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region 电信成功的回调处理~
    void EgamePayAgent_OnEgameSuccess() {
        Debug.Log("电信一键升级支付成功~");
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void EgamePayAgent_OnEgameFaild() {
        OnTransactionComplete();
    }

    void EgamePayAgent_OnEgameCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region 电信3.0成功的回调处理~
    void Egame3PayAgent_OnEgameSuccess() {
        Debug.Log("Egame3PayAgent_OnEgameSuccess~");
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void Egame3PayAgent_OnEgameFaild() {
        OnTransactionComplete();
    }

    void Egame3PayAgent_OnEgameCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region 移动基地成功的回调处理~
    void MobileMMPayAgent_OnMobileMMSuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void MobileMMPayAgent_OnMobileMMFaild() {
        OnTransactionComplete();
    }

    void MobileMMPayAgent_OnMobileMMCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region MobileJDPay成功的回调处理~
    void MobileJDPayAgent_OnMobileJDSuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void MobileJDPayAgent_OnMobileJDFaild() {
        OnTransactionComplete();
    }

    void MobileJDPayAgent_OnMobileJDCancel() {
        OnTransactionComplete();
    }
    #endregion

    #region ThreeSixZeroAgent成功的回调处理~
    void ThreeSixZeroAgent_OnTSZPayCancel() {
        OnTransactionComplete();
    }

    void ThreeSixZeroAgent_OnTSZPayFaild() {
        OnTransactionComplete();
    }

    void ThreeSixZeroAgent_OnTSZPaySuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }
    #endregion

    #region 小米的回调处理~
    void XiaoMiPayAgent_OnXMPayCancel() {
        OnTransactionComplete();
    }

    void XiaoMiPayAgent_OnXMPayFaild() {
        OnTransactionComplete();
    }

    void XiaoMiPayAgent_OnXMPaySuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }
    #endregion

    #region 91手机助手的回调处理~
    void NbSdkPayAgent_OnNbPaySuccess() {
        OnTransactionComplete();
        DepositDiamond(GameSpace.GameData.currentCode);
    }

    void NbSdkPayAgent_OnNbPayFaild() {
        OnTransactionComplete();
    }

    void NbSdkPayAgent_OnNbPayCancel() {
        OnTransactionComplete();
    }
    #endregion

    /// <summary>
    /// The three MmSdkAgent handlers follow the same shape as the other channels.
    /// </summary>
    void MmSdkAgent_onMmFailure() {
        OnTransactionComplete();
    }

    /// <summary>
    /// Credits by commodityIndex through GainDiamondByPay. This skips DepositDiamond and its
    /// payFlag check.
    /// </summary>
    void MmSdkAgent_onMmSuccess() {
        OnTransactionComplete();
        GainDiamondByPay(commodityIndex);
    }

    void MmSdkAgent_onMmPayCancel() {
        OnTransactionComplete();
    }

    /// <summary>
    /// Moves boardRect from the collapsed rect to the open rect by adding 0.015 per frame. After
    /// six frames t is 0.9; on the seventh the counter reaches 0.105 and the board snaps to the
    /// open rect. Then playPopupAnimation is cleared.
    /// </summary>
    IEnumerator Popup() {
        // Clears the shrink flag. A running ShrinkIn also stops once it sees playPopupAnimation
        // set by a ShowBuy method.
        playShrinkAnimation = false;
        float timeCounter = 0.0f;
        while (timeCounter < 0.1f) {
            timeCounter += 0.015f;
            if (timeCounter < 0.1f) {
                boardRect = CsGUI.LerpRect(CsGUI.CRect(462, 50, 100, 0, UIRelative.AllRelative),
                    CsGUI.CRect(45, 155, 934, 458f, UIRelative.AllRelative),
                    timeCounter / 0.1f);
            } else {
                boardRect = CsGUI.CRect(45, 155, 934, 458f, UIRelative.AllRelative);
            }

            yield return new WaitForEndOfFrame();
        }
        playPopupAnimation = false;
    }

    /// <summary>
    /// Lerps from the open rect to the collapsed rect in the same 0.015 steps. On the seventh frame
    /// t reaches 1.05 and is passed to CsGUI.LerpRect as it is. Then it sends OnPurchasePanelClose
    /// to this object, which is fine with no receiver, and disables the panel.
    /// </summary>
    IEnumerator ShrinkIn() {
        playShrinkAnimation = true;
        float timeCounter = 0.0f;
        while (timeCounter < 0.1f) {
            // If the panel is reopened mid-shrink, the coroutine stops without disabling anything,
            // so Popup alone controls boardRect.
            if (playPopupAnimation) {
                playShrinkAnimation = false;
                yield break;
            }
            timeCounter += 0.015f;
            boardRect = CsGUI.LerpRect(CsGUI.CRect(45, 155, 934, 458f, UIRelative.AllRelative),
                CsGUI.CRect(462, 50, 100, 0, UIRelative.AllRelative),
                timeCounter / 0.1f);
            yield return new WaitForEndOfFrame();
        }
        SendMessage("OnPurchasePanelClose", SendMessageOptions.DontRequireReceiver);
        enabled = false;
    }

    /// <summary>
    /// purchaseFailed and purchaseCancelled only complete the transaction and log the error text.
    /// </summary>
    void purchaseFailed(string error) {
        OnTransactionComplete();
        Debug.Log("purchase failed with error: " + error);
    }
    void purchaseCancelled(string error) {
        OnTransactionComplete();
        Debug.Log("purchase canceled with error: " + error);
    }
    /// <summary>
    /// Completes the transaction and logs the product identifier; it credits nothing itself.
    /// </summary>
    void purchaseSuccessful(string productIdentifier, string receipt, int quantity) {
        OnTransactionComplete();

        Debug.Log("purchaseSuccessful " + productIdentifier);
    }

    /// <summary>
    /// Credits by the code passed in, not by GameData.currentCode, but still goes through the
    /// payFlag check in DepositDiamond.
    /// </summary>
    private void OnIAppPaySuccess(string itemCode) {
        OnTransactionComplete();
        DepositDiamond(itemCode);
    }

    private void OnIAppPayFailed() {
        OnTransactionComplete();
    }

    private void OnIAppPayCanceled() {
        OnTransactionComplete();
    }

    private void OnIAppPayVerifyFailed() {
        OnTransactionComplete();
    }
    //根据状态给用户充值
    private void GainDiamondByPay(int commodityIndex) {

        // Credits the diamond count of pack commodityIndex from CsConst.CommodityDiamondNum.
        GainDiamondAfterPaidInToken(CsConst.CommodityDiamondNum[commodityIndex],
                                    commodityIndex);
    }

    /// <summary>
    /// Adds dfi diamonds, reports the amount to MobclickAgent and assigns it to CumulaRecharge,
    /// replacing the old value rather than adding to it.
    /// </summary>
    private void GainDiamondAfterPaidInToken(int dfi, int commodity) {
        PlayerStoreData.Instance.Diamond += dfi;

        MobclickAgent.OnPayDiamond(dfi);
        PlayerStoreData.Instance.CumulaRecharge = dfi;
        // Recharge gift 1 needs all three: the purchase is pack 1, its amount is greater than pack
        // 0's, and its AddUpGetPrizeStates entry is not yet set.
        if (dfi > CsConst.CommodityDiamondNum[0] &&
               !PlayerStoreData.Instance.AddUpGetPrizeStates[commodity] &&
               commodity == 1) {
            CommonFunction.getChongZhiGift(1);
        }

        // Gift 0 is given whenever neither PrizeHaveOrNo[0] nor AddUpGetPrizeStates[0] is set,
        // whatever was bought.
        if (!PlayerStoreData.Instance.PrizeHaveOrNo[0] &&
            !PlayerStoreData.Instance.AddUpGetPrizeStates[0]) {
            CommonFunction.getChongZhiGift(0);
        }

    }

    /// <summary>
    /// Works once per payment: the first call after an OnAttemptBuy method clears payFlag, and any
    /// later call returns at once. The channel's charge type for the code then picks the handler:
    /// type 1 is currency, types 2 to 6 are the other item kinds. Any other type credits nothing,
    /// but payFlag is still cleared.
    /// </summary>
    private void DepositDiamond(string itemCode) {
        //为避免购买完成后的重复执行
        if (!GameSpace.GameData.payFlag) {
            Debug.Log("已经支付过商品给玩家了~");
            return;
        } else {
            GameSpace.GameData.payFlag = false;
        }


        Debug.Log("itemCode:" + itemCode);
        int type = StaticGameData.GetChargeType(GlobalPlayerInfo.Instance.payChannel.ToString(), itemCode);
        switch (type) {
            case 1:
                this.payHuobi(itemCode);
                break;
            case 2:
                this.newPlayerPackage(itemCode);
                break;
            case 3:
                this.bornAgainImp(itemCode);
                break;
            case 4:
                this.levelUpQuickly(itemCode);
                break;
            case 5:
                this.slayerGiftPackage(itemCode);
                break;
            case 6:
                this.payPackage(itemCode);
                break;
        }
    }

    /// <summary>
    /// Runs the revive through overlayPanelGUI when one is registered; the price report runs either
    /// way.
    /// </summary>
    private void bornAgainImp(string code) {
        Debug.Log("复活code:" + code);

        if (GameData.overlayPanelGUI != null) {
            GameData.overlayPanelGUI.bornAgainHandle();
        }

        this.UMGamePoint(CsConst.bornAgainMoney);
    }

    /// <summary>
    /// GameData.eventHandleFunction must be set, or this call fails on null.
    /// </summary>
    private void slayerGiftPackage(string code) {
        Debug.Log("杀戮者礼包code:" + code);

        GameData.eventHandleFunction.giveSlayerGift();

        this.UMGamePoint(CsConst.slayerGiftMoney);
    }

    /// <summary>
    /// Calls PlayerStoreData.fastLevel and then reports the fixed levelUpQuicklyMoney price.
    /// </summary>
    private void levelUpQuickly(string code) {
        Debug.Log("一键升级code:" + code);

        PlayerStoreData.Instance.fastLevel();

        this.UMGamePoint(CsConst.levelUpQuicklyMoney);
    }

    /// <summary>
    /// Syncs item data through GameData.yiJiaoRecharge, then reports the fixed newGuideMoney price.
    /// </summary>
    private void newPlayerPackage(string code) {
        Debug.Log("新手备战礼包code:" + code);

        GameData.yiJiaoRecharge.YiJiaoSyncItemData();

        this.UMGamePoint(CsConst.newGuideMoney);
    }

    /// <summary>
    /// buyItemSuccess returns the price as text, which is parsed with double.Parse under the
    /// current culture. Text that is not a number throws before UMGamePoint runs.
    /// </summary>
    private void payPackage(string code) {
        Debug.Log("code:" + code);
        string money = GameData.loginGiftManager.buyItemSuccess(code);
        this.UMGamePoint(double.Parse(money));
    }

    //为玩家提供货币
    private void payHuobi(string code) {
        // Reads the charge's level data as two one-digit fields. The first is 1 for diamonds and
        // anything else for gold; the second is the pack index. For example, "13" credits
        // CommodityDiamondNum[3] diamonds and "02" credits CommodityGoldNum[2] gold. Data shorter
        // than two characters throws.
        string levelID = StaticGameData.GetChargeLevelData(GlobalPlayerInfo.Instance.payChannel.ToString(), code);
        int dfi = int.Parse(levelID.Substring(0, 1));
        int packID = int.Parse(levelID.Substring(1, 1));

        Debug.Log("payChannel:" + GlobalPlayerInfo.Instance.payChannel.ToString() + "        packID: " + packID);
        if (dfi == 1) {
            GainDiamondAfterPaid(CsConst.CommodityDiamondNum[packID], dfi);
        } else {
            GainDiamondAfterPaid(CsConst.CommodityGoldNum[packID], dfi);
        }

        // The reported price always comes from PayDiamondForGold at the pack index, for diamonds
        // and gold alike.
        this.UMGamePoint(CsConst.PayDiamondForGold[packID]);
    }

    /// <summary>
    /// Diamonds also go to MobclickAgent and CumulaRecharge; gold only changes Gold.
    /// </summary>
    private void GainDiamondAfterPaid(int money, int buyDiamondFlag) {
        if (buyDiamondFlag == 1) {
            PlayerStoreData.Instance.Diamond += money;

            MobclickAgent.OnPayDiamond(money);
            PlayerStoreData.Instance.CumulaRecharge = money;
        }
        else {
            PlayerStoreData.Instance.Gold += money;
        }

        Debug.Log("commodityIndex=" + commodityIndex);

        // The first-charge gift needs ShouChongGiftType 0, an amount other than gold pack 0's, and
        // at least pack 1's diamond count. Only a BUY_DAIL purchase marks the gift type and shows
        // the message.
        if (PlayerStoreData.Instance.ShouChongGiftType == 0 
            && money != CsConst.CommodityGoldNum[0] 
            && money >= CsConst.CommodityDiamondNum[1]) {
            Debug.Log("领取48充值礼包");
            if (GameSpace.GameData.buyTypeGlobal == GameSpace.BuyType.BUY_DAIL) {
                PlayerStoreData.Instance.ShouChongGiftType = 1;
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("MainMenu").GetScript("GetShouChong"));
            }
            
        }

        // Saves after crediting. For any purchase type other than BUY_DAIL, afterBuyMoney runs
        // next.
        PlayerStoreData.Instance.SaveData();
        Debug.Log("当前金币和钻石数量:" + PlayerStoreData.Instance.Gold + "@" + PlayerStoreData.Instance.Diamond);
        if (GameSpace.GameData.buyTypeGlobal != GameSpace.BuyType.BUY_DAIL) {
            CommonFunction.afterBuyMoney();
        }
    }

    #region 判断是否是拇指玩平台~
    /// <summary>
    /// Returns true and shows a lock message when the distribution platform in GameData.PTDesc does
    /// not allow payment on carrier code simiYYS. One platform blocks carrier 2, two platforms
    /// block carrier 3, and one blocks both. Every other combination returns false.
    /// </summary>
    private bool isMZandUnicom() {
        Debug.Log(GameSpace.GameData.PTDesc);
        if (GameSpace.GameData.PTDesc == "拇指玩" && GameSpace.GameData.simiYYS == 2) {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("UnicomPayLock"));
            return true;
        } else if (GameSpace.GameData.PTDesc == "金立游戏大厅" || GameSpace.GameData.PTDesc == "魅族") {
            if (GameSpace.GameData.simiYYS == 3) {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("EgamePayLock"));
                return true;
            }
        } else if (GameSpace.GameData.PTDesc == "历趣") {
            if (GameSpace.GameData.simiYYS == 2 || GameSpace.GameData.simiYYS == 3 ) {
                CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("Shop").GetScript("LiQuPayLock"));
                return true;
            }
        }
            return false;
    }
    #endregion

    #region 数米价格计费
    /// <summary>
    /// Calls UMGamePayMethod on the current Android activity with the price, GameData.currentCode
    /// parsed as a double, and currentOperators. currentCode must therefore be numeric, and the
    /// AndroidJavaClass bridge needs the Android player. Both Java handles are disposed by the
    /// using blocks.
    /// </summary>
    void UMGamePoint(double money) {
        Debug.Log("调用友盟计费接口:" + money);
        using (AndroidJavaClass jSUtils = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject AR_obj = jSUtils.GetStatic<AndroidJavaObject>("currentActivity")) {
                AR_obj.Call("UMGamePayMethod", new object[] { money, double.Parse(GameSpace.GameData.currentCode), GameSpace.GameData.currentOperators });
            }
        }
    }
    #endregion

    /// <summary>
    /// Common end for every payment outcome: reactivates the slider, hides the loading mask on
    /// StoreKit, then unlocks panels through CommonFunction.panelUnLock.
    /// </summary>
    void OnTransactionComplete() {
        SetActiveOnTransaction(true);
        CommonFunction.panelUnLock();
    }
}
