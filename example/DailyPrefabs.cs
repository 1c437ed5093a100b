/*
 * Builds and registers the daily sign-in and daily task panel prefabs. On the sign panel,
 * DailySignPanelCenter on "PanelOut" gets seven day buttons, a get button, five gift slots and two
 * reward pictures. On the task panel, DailyTaskPanelCenter gets one row per DailyTaskData.All
 * entry, each with labels, pictures, two reward buttons and three stars that share one picture.
 * Buttons made by the local helper also carry AllFunctionBtnClick, and their UIButtonMessage has
 * no target, so the handler goes to that same object.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>FunctionPanel/DailySignPanel and FunctionPanel/DailyTaskPanel.</summary>
    static void DailyPanels()
    {
        // Passes a null target, so the tap's message goes to the button itself, where
        // AllFunctionBtnClick is added to receive it.
        GameObject Button(GameObject parent, string name, string function)
        {
            GameObject button = Scenes.AddButton(parent, name, null, function);
            button.AddComponent<AllFunctionBtnClick>();
            return button;
        }

        var sign = new GameObject("DailySignPanel");
        GameObject panelOut = Scenes.AddChild(sign, "PanelOut"), days = Scenes.AddChild(panelOut, "DayBtns"), gifts = Scenes.AddChild(panelOut, "GiftInfos");
        var center = panelOut.AddComponent<DailySignPanelCenter>();
        center.AllDayBtns = new List<GameObject>();
        // Days run from 1 to 7, so the objects are "Day1" to "Day7" and AllDayBtns index 0 is
        // Day1.
        for (int d = 1; d <= 7; d++)
        {
            GameObject day = Button(days, "Day" + d, "WeekButtonClick");
            Scenes.AddChild(day, "Sprite").AddComponent<UISprite>();
            // The label text is the fixed string followed by the day number; day 3's label ends in
            // "3".
            Scenes.AddChild(day, "Label").AddComponent<UILabel>().text = "签到" + d;
            center.AllDayBtns.Add(day);
        }
        center.btnGet = Button(panelOut, "btnGet", "ReceiveDailyGain");
        // The get button has a collider, and Host.Send refuses a tap only when a collider exists
        // but is disabled.
        center.btnGet.AddComponent<BoxCollider>();
        Scenes.AddChild(center.btnGet, "Sprite").AddComponent<UISprite>();
        center.GiftInfos = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Scenes.AddChild(gifts, "Gift" + i);
            Scenes.AddChild(slot, "Count").AddComponent<UILabel>();
            Scenes.AddChild(slot, "Icon").AddComponent<UITexture>();
            center.GiftInfos.Add(slot);
        }
        center.GainGold = new Texture2D(64, 64) { name = "gold" };
        center.GainDFI = new Texture2D(64, 64) { name = "diamond" };
        var signItem = Scenes.AddChild(panelOut, "SignItem").AddComponent<DailySignItemCenter>();
        // This button targets the sign item's own object, so DailySignItemCenter receives
        // btnSignClick rather than the panel handler.
        signItem._btnSign = Scenes.AddButton(signItem.gameObject, "btnSign", signItem.gameObject, "btnSignClick").AddComponent<UIImageButton>();
        Button(sign, "btn_Close", "CloseSignPanel");
        Resources.Add("FunctionPanel/DailySignPanel", sign);

        var task = new GameObject("DailyTaskPanel");
        var rows = task.AddComponent<DailyTaskPanelCenter>();
        rows.rows = new List<DailyTaskItemCenter>();
        var starLight = new Texture2D(32, 32) { name = "starLight" };
        // The row count follows DailyTaskData.All, so an empty list gives a panel with no rows;
        // names start at "Task1".
        for (int i = 0; i < DailyTaskData.All.Count; i++)
        {
            GameObject row = Scenes.AddChild(task, "Task" + (i + 1));
            var item = row.AddComponent<DailyTaskItemCenter>();
            item.Title = Scenes.AddChild(row, "Title").AddComponent<UILabel>();
            item.Context1 = Scenes.AddChild(row, "Context1").AddComponent<UILabel>();
            item.DfiNum = Scenes.AddChild(row, "DfiNum").AddComponent<UILabel>();
            item.DoneTime = Scenes.AddChild(row, "DoneTime").AddComponent<UILabel>();
            item.MgreenLine = Scenes.AddChild(row, "MgreenLine").AddComponent<UITexture>();
            item.AchievePic = Scenes.AddChild(row, "AchievePic").AddComponent<UITexture>();
            item.FinishIcon = Scenes.AddChild(row, "FinishIcon").AddComponent<UITexture>();
            // FinishIcon is the only picture in the row that starts disabled.
            item.FinishIcon.enabled = false;
            item.DiamondIcon = Scenes.AddChild(row, "DiamondIcon").AddComponent<UITexture>();
            item.ButtonGetAhReward = Scenes.AddButton(row, "ButtonGetAhReward", row, "getDailyTaskReward").AddComponent<UIImageButton>();
            item.ButtonNotGetAhReward = Scenes.AddChild(row, "ButtonNotGetAhReward").AddComponent<UIImageButton>();
            item.notLight = Scenes.AddChild(row, "notLight");
            item.notLight.AddComponent<UITexture>();
            item.Stars = new List<UITexture>();
            for (int s = 0; s < 3; s++) item.Stars.Add(Scenes.AddChild(row, "Star" + s).AddComponent<UITexture>());
            // Every row shares the one starLight texture made before the loop.
            item.starLight = starLight;
            rows.rows.Add(item);
        }
        Button(Scenes.AddChild(task, "Frame"), "btn_CloseTask", "commonClosePanel");
        GameObject tabHandler = Scenes.AddChild(Scenes.AddChild(task, "Tabs"), "TabHandler");
        tabHandler.AddComponent<EventHandleFunction>();
        foreach (string tab in new[] { "ShowAchievementPanel", "ShowRankPanel", "ShowGiftTaskPanel" })
            Scenes.AddButton(tabHandler, tab, tabHandler, tab);
        Resources.Add("FunctionPanel/DailyTaskPanel", task);
    }
}
