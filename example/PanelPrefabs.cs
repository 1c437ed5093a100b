using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The FunctionPanel prefabs of the sign-in, first charge, gift task, achievement, ranking, about, token and
    /// the plain panels; buttons send their handler through UIButtonMessage.</summary>
    static void FunctionPanels()
    {
        GameObject Under(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
        GameObject Button(GameObject parent, string name, GameObject target, string function)
        {
            var message = Under(parent, name).AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
            return message.gameObject;
        }
        AllFunctionBtnClick Handler(GameObject root)
        {
            return Under(root, "Handler").AddComponent<AllFunctionBtnClick>();
        }
        // A close button two levels below the root, on the handler that closes.
        void Close(GameObject root, string name, GameObject target, string function)
        {
            Button(Under(root, "Frame"), name, target, function);
        }
        // The tab switch: an in-prefab EventHandleFunction copy, as the first commit's Show*Panel handlers expect.
        void Tabs(GameObject root, params string[] tabs)
        {
            GameObject tabHandler = Under(Under(root, "Tabs"), "TabHandler");
            tabHandler.AddComponent<EventHandleFunction>();
            foreach (string tab in tabs) Button(tabHandler, tab, tabHandler, tab);
        }

        var sign = new GameObject("MasterSignPanel");
        AllFunctionBtnClick signClick = Handler(sign);
        signClick.loginStr = Under(sign, "Title").AddComponent<UILabel>();
        Button(Under(sign, "Shell"), "btn_Login", signClick.gameObject, "LoginClick");
        GameObject everyDayGain = Under(sign, "EveryDayGain_old");
        var login = everyDayGain.AddComponent<LoginGiftManager>();
        login.itemGift = Under(everyDayGain, "ItemGift");
        login.everyDay = Under(everyDayGain, "EveryDay");
        login.everyDay.SetActive(false);
        login.ShowType = "Gift";
        GameObject firstOld = Under(sign, "FirstChong_old");
        firstOld.AddComponent<FirstChongZhiPanel>();
        Button(firstOld, "btn_AwardOld", signClick.gameObject, "AwardFirstGiftBag");
        firstOld.SetActive(false);
        signClick.EveryDayGain = everyDayGain;
        signClick.FirstChongZhiPanel = firstOld;
        Button(sign, "btn_FirstOld", signClick.gameObject, "FirstChouzhiOld");
        Button(sign, "btn_FirstChongZhi", signClick.gameObject, "FirstChongZhi");
        Button(sign, "btn_CloseSign", signClick.gameObject, "CloseSignPanel");
        Resources.Add("FunctionPanel/MasterSignPanel", sign);

        var first = new GameObject("FirstChongZhiPanel");
        GameObject firstChong = Under(first, "FirstChong_old");
        firstChong.AddComponent<FirstChongZhiPanel>();
        firstChong.AddComponent<AllFunctionBtnClick>();
        Button(firstChong, "btn_Award", firstChong, "AwardFirstGiftBag");
        Button(firstChong, "btn_ChongZhi", firstChong, "ChongZhiClick");
        Button(firstChong, "btn_CloseFirst", firstChong, "CloseFirstPanel");
        Resources.Add("FunctionPanel/FirstChongZhiPanel", first);

        var gift = new GameObject("GiftTaskPanel");
        gift.AddComponent<GiftTaskPanelCenter>();
        GameObject giftClick = Handler(gift).gameObject;
        Button(Under(gift, "RechageGift"), "btn_Recharge", giftClick, "ChongZhiClick");
        Close(gift, "btn_CloseGift", giftClick, "AchievementClosePanel");
        Tabs(gift, "ShowAchievementPanel", "ShowRankPanel", "ShowDailyTaskPanel");
        Resources.Add("FunctionPanel/GiftTaskPanel", gift);

        var achieve = new GameObject("AchievementPanel");
        var center = achieve.AddComponent<AchievePanelCenter>();
        center.rows = new[] { Under(achieve, "Row0").AddComponent<UILabel>(), Under(achieve, "Row1").AddComponent<UILabel>() };
        GameObject achieveClick = Handler(achieve).gameObject;
        Button(achieve, "btn_PrePage", achieveClick, "achievePrePage");
        Button(achieve, "btn_NextPage", achieveClick, "achieveNextPage");
        Close(achieve, "btn_CloseAchieve", achieveClick, "AchievementClosePanel");
        Tabs(achieve, "ShowRankPanel", "ShowDailyTaskPanel", "ShowGiftTaskPanel");
        Resources.Add("FunctionPanel/AchievementPanel", achieve);

        var rank = new GameObject("RankingListPanel");
        Close(rank, "btn_CloseRank", Handler(rank).gameObject, "RankingListClosePanel");
        Tabs(rank, "ShowAchievementPanel", "ShowDailyTaskPanel", "ShowGiftTaskPanel");
        Resources.Add("FunctionPanel/RankingListPanel", rank);

        var about = new GameObject("AboutUsPanel");
        foreach (string label in new[] { "AboutUsStr_Title", "Contents", "ContentsTitle" }) Under(about, label).AddComponent<UILabel>();
        AllFunctionBtnClick aboutClick = Handler(about);
        aboutClick.AboutUsPanel = about;
        aboutClick.btnHelpButton = Button(about, "btn_Help", aboutClick.gameObject, "HelpClick");
        aboutClick.btnGoAboutButton = Button(about, "btn_GoAbout", aboutClick.gameObject, "GoAboutClick");
        Close(about, "btn_CloseAbout", aboutClick.gameObject, "AboutUsClosePanel");
        Resources.Add("FunctionPanel/AboutUsPanel", about);

        var token = new GameObject("ConversionPanel");
        AllFunctionBtnClick tokenClick = Handler(token);
        GameObject buyToken = Under(token, "BuyTokenPrefab");
        buyToken.AddComponent<ShowBuyTokenPanel>();
        tokenClick.TokenView = Under(buyToken, "TokenView");
        tokenClick.TokenView.AddComponent<UIDraggablePanel>();
        for (int id = 1; id <= 9; id++)
        {
            GameObject item = Under(tokenClick.TokenView, "Token" + id);
            item.AddComponent<TokenItemAllInfo>().Id = id;
            Button(item, "btn_Token" + id, tokenClick.gameObject, "ClickBuyTokenItem");
        }
        Button(token, "btn_Left", tokenClick.gameObject, "BuyTokenClickLift");
        Button(token, "btn_Right", tokenClick.gameObject, "BuyTokenClickRight");
        Close(token, "btn_CloseToken", tokenClick.gameObject, "ClickClosePanel");
        Resources.Add("FunctionPanel/ConversionPanel", token);

        var oneJiao = new GameObject("OneJiaoGiftPack");
        oneJiao.AddComponent<YiJiaoRecharge>();
        Resources.Add("FunctionPanel/OneJiaoGiftPack", oneJiao);
        foreach (string plain in new[] { "SettingPanel", "DuiHuanMaPanel", "PlayerNamePanel", "NetTishiPanel" })
            Resources.Add("FunctionPanel/" + plain, new GameObject(plain));
    }
}
