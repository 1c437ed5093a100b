/*
 * Builds and registers the function panel prefabs under "FunctionPanel/" paths. Local helpers add
 * a "Handler" child with AllFunctionBtnClick, a close button under a new "Frame" child, and a
 * "Tabs/TabHandler" object whose EventHandleFunction gets one button per tab, each sending its own
 * name. Most buttons message their panel's handler object; the first charge panel's buttons
 * message their own parent and the name button messages the panel root. The last three names are
 * registered as bare objects.
 */
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The FunctionPanel prefabs of the sign-in, first charge, gift task, achievement, ranking, name, about, token
    /// and the plain panels; buttons send their handler through UIButtonMessage.</summary>
    static void FunctionPanels()
    {
        // Returns the component, so callers reach its fields directly; callers that need the
        // object take .gameObject.
        AllFunctionBtnClick Handler(GameObject root)
        {
            return Scenes.AddChild(root, "Handler").AddComponent<AllFunctionBtnClick>();
        }
        // A close button two levels below the root, on the handler that closes.
        void Close(GameObject root, string name, GameObject target, string function)
        {
            // The button lands at root/Frame/name, and each call adds a new Frame child.
            Scenes.AddButton(Scenes.AddChild(root, "Frame"), name, target, function);
        }
        // The tab switch: an in-prefab EventHandleFunction copy, as the first commit's Show*Panel handlers expect.
        void Tabs(GameObject root, params string[] tabs)
        {
            // Each tab button sends its own name to tabHandler, so EventHandleFunction there
            // receives a method of that exact name.
            GameObject tabHandler = Scenes.AddChild(Scenes.AddChild(root, "Tabs"), "TabHandler");
            tabHandler.AddComponent<EventHandleFunction>();
            foreach (string tab in tabs) Scenes.AddButton(tabHandler, tab, tabHandler, tab);
        }

        var sign = new GameObject("MasterSignPanel");
        AllFunctionBtnClick signClick = Handler(sign);
        signClick.loginStr = Scenes.AddChild(sign, "Title").AddComponent<UILabel>();
        Scenes.AddButton(Scenes.AddChild(sign, "Shell"), "btn_Login", signClick.gameObject, "LoginClick");
        GameObject everyDayGain = Scenes.AddChild(sign, "EveryDayGain_old");
        var login = everyDayGain.AddComponent<LoginGiftManager>();
        login.itemGift = Scenes.AddChild(everyDayGain, "ItemGift");
        login.everyDay = Scenes.AddChild(everyDayGain, "EveryDay");
        // Only itemGift of the two children stays active, and ShowType starts as "Gift".
        login.everyDay.SetActive(false);
        login.ShowType = "Gift";
        GameObject firstOld = Scenes.AddChild(sign, "FirstChong_old");
        firstOld.AddComponent<FirstChongZhiPanel>();
        Scenes.AddButton(firstOld, "btn_AwardOld", signClick.gameObject, "AwardFirstGiftBag");
        // The old first charge part is deactivated after its button is added, so GameObject.Find,
        // which Host.Send uses, cannot reach btn_AwardOld until the part is activated.
        firstOld.SetActive(false);
        signClick.EveryDayGain = everyDayGain;
        signClick.FirstChongZhiPanel = firstOld;
        Scenes.AddButton(sign, "btn_FirstOld", signClick.gameObject, "FirstChouzhiOld");
        Scenes.AddButton(sign, "btn_FirstChongZhi", signClick.gameObject, "FirstChongZhi");
        Scenes.AddButton(sign, "btn_CloseSign", signClick.gameObject, "CloseSignPanel");
        Resources.Add("FunctionPanel/MasterSignPanel", sign);

        var first = new GameObject("FirstChongZhiPanel");
        GameObject firstChong = Scenes.AddChild(first, "FirstChong_old");
        firstChong.AddComponent<FirstChongZhiPanel>();
        // The buttons below target this same object, so SendMessage reaches both
        // AllFunctionBtnClick and FirstChongZhiPanel here.
        firstChong.AddComponent<AllFunctionBtnClick>();
        Scenes.AddButton(firstChong, "btn_Award", firstChong, "AwardFirstGiftBag");
        Scenes.AddButton(firstChong, "btn_ChongZhi", firstChong, "ChongZhiClick");
        Scenes.AddButton(firstChong, "btn_CloseFirst", firstChong, "CloseFirstPanel");
        Resources.Add("FunctionPanel/FirstChongZhiPanel", first);

        var gift = new GameObject("GiftTaskPanel");
        gift.AddComponent<GiftTaskPanelCenter>();
        GameObject giftClick = Handler(gift).gameObject;
        // The recharge button sits one level down under RechageGift but still messages the gift
        // handler.
        Scenes.AddButton(Scenes.AddChild(gift, "RechageGift"), "btn_Recharge", giftClick, "ChongZhiClick");
        Close(gift, "btn_CloseGift", giftClick, "AchievementClosePanel");
        // Each panel's tabs name the other three panels and never itself; here they are
        // achievement, rank and daily task.
        Tabs(gift, "ShowAchievementPanel", "ShowRankPanel", "ShowDailyTaskPanel");
        Resources.Add("FunctionPanel/GiftTaskPanel", gift);

        var achieve = new GameObject("AchievementPanel");
        var center = achieve.AddComponent<AchievePanelCenter>();
        // There are only two row labels, whatever the achievement count, and paging goes through
        // btn_PrePage and btn_NextPage on the handler.
        center.rows = new[] { Scenes.AddChild(achieve, "Row0").AddComponent<UILabel>(), Scenes.AddChild(achieve, "Row1").AddComponent<UILabel>() };
        GameObject achieveClick = Handler(achieve).gameObject;
        Scenes.AddButton(achieve, "btn_PrePage", achieveClick, "achievePrePage");
        Scenes.AddButton(achieve, "btn_NextPage", achieveClick, "achieveNextPage");
        Close(achieve, "btn_CloseAchieve", achieveClick, "AchievementClosePanel");
        Tabs(achieve, "ShowRankPanel", "ShowDailyTaskPanel", "ShowGiftTaskPanel");
        Resources.Add("FunctionPanel/AchievementPanel", achieve);

        var rank = new GameObject("RankingListPanel");
        var ranking = rank.AddComponent<RankingListPanelCenter>();
        ranking.rows = new UILabel[10];
        for (int i = 0; i < ranking.rows.Length; i++) ranking.rows[i] = Scenes.AddChild(rank, "Rank" + i).AddComponent<UILabel>();
        Close(rank, "btn_CloseRank", Handler(rank).gameObject, "RankingListClosePanel");
        Tabs(rank, "ShowAchievementPanel", "ShowDailyTaskPanel", "ShowGiftTaskPanel");
        Resources.Add("FunctionPanel/RankingListPanel", rank);

        var about = new GameObject("AboutUsPanel");
        foreach (string label in new[] { "AboutUsStr_Title", "Contents", "ContentsTitle" }) Scenes.AddChild(about, label).AddComponent<UILabel>();
        AllFunctionBtnClick aboutClick = Handler(about);
        aboutClick.AboutUsPanel = about;
        aboutClick.btnHelpButton = Scenes.AddButton(about, "btn_Help", aboutClick.gameObject, "HelpClick");
        aboutClick.btnGoAboutButton = Scenes.AddButton(about, "btn_GoAbout", aboutClick.gameObject, "GoAboutClick");
        Close(about, "btn_CloseAbout", aboutClick.gameObject, "AboutUsClosePanel");
        Resources.Add("FunctionPanel/AboutUsPanel", about);

        var token = new GameObject("ConversionPanel");
        AllFunctionBtnClick tokenClick = Handler(token);
        GameObject buyToken = Scenes.AddChild(token, "BuyTokenPrefab");
        buyToken.AddComponent<ShowBuyTokenPanel>();
        tokenClick.TokenView = Scenes.AddChild(buyToken, "TokenView");
        tokenClick.TokenView.AddComponent<UIDraggablePanel>();
        // Ids run from 1 to 9. Each TokenItemAllInfo gets its id, and its button "btn_Token<id>"
        // messages the shared handler, so every item sends the same ClickBuyTokenItem.
        for (int id = 1; id <= 9; id++)
        {
            GameObject item = Scenes.AddChild(tokenClick.TokenView, "Token" + id);
            item.AddComponent<TokenItemAllInfo>().Id = id;
            Scenes.AddButton(item, "btn_Token" + id, tokenClick.gameObject, "ClickBuyTokenItem");
        }
        // SendMessage matches names exactly, so these strings must equal the method names on the
        // handler's AllFunctionBtnClick.
        Scenes.AddButton(token, "btn_Left", tokenClick.gameObject, "BuyTokenClickLift");
        Scenes.AddButton(token, "btn_Right", tokenClick.gameObject, "BuyTokenClickRight");
        Close(token, "btn_CloseToken", tokenClick.gameObject, "ClickClosePanel");
        Resources.Add("FunctionPanel/ConversionPanel", token);

        var oneJiao = new GameObject("OneJiaoGiftPack");
        oneJiao.AddComponent<YiJiaoRecharge>();
        Resources.Add("FunctionPanel/OneJiaoGiftPack", oneJiao);
        var name = new GameObject("PlayerNamePanel");
        var namePanel = name.AddComponent<PlayerNamePanelCenter>();
        namePanel.nameInput = Scenes.AddChild(name, "NameInput").AddComponent<UIInput>();
        // The name button messages the panel root, where PlayerNamePanelCenter sits, rather than a
        // Handler child.
        Scenes.AddButton(name, "btn_SureName", name, "SureNameClick");
        Resources.Add("FunctionPanel/PlayerNamePanel", name);
        // These three panels get no components, so a load gives an empty object of that name.
        foreach (string plain in new[] { "SettingPanel", "DuiHuanMaPanel", "NetTishiPanel" })
            Resources.Add("FunctionPanel/" + plain, new GameObject(plain));
    }
}
