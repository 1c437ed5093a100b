using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>FunctionPanel/DailySignPanel and FunctionPanel/DailyTaskPanel.</summary>
    static void DailyPanels()
    {
        GameObject Under(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
        void Wire(GameObject button, GameObject target, string function)
        {
            var message = button.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
        }
        GameObject Button(GameObject parent, string name, string function)
        {
            GameObject button = Under(parent, name);
            button.AddComponent<AllFunctionBtnClick>();
            Wire(button, button, function);
            return button;
        }

        var sign = new GameObject("DailySignPanel");
        GameObject panelOut = Under(sign, "PanelOut"), days = Under(panelOut, "DayBtns"), gifts = Under(panelOut, "GiftInfos");
        var center = panelOut.AddComponent<DailySignPanelCenter>();
        center.AllDayBtns = new List<GameObject>();
        for (int d = 1; d <= 7; d++)
        {
            GameObject day = Button(days, "Day" + d, "WeekButtonClick");
            Under(day, "Sprite").AddComponent<UISprite>();
            Under(day, "Label").AddComponent<UILabel>().text = "签到" + d;
            center.AllDayBtns.Add(day);
        }
        center.btnGet = Button(panelOut, "btnGet", "ReceiveDailyGain");
        center.btnGet.AddComponent<BoxCollider>();
        Under(center.btnGet, "Sprite").AddComponent<UISprite>();
        center.GiftInfos = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            GameObject slot = Under(gifts, "Gift" + i);
            Under(slot, "Count").AddComponent<UILabel>();
            Under(slot, "Icon").AddComponent<UITexture>();
            center.GiftInfos.Add(slot);
        }
        center.GainGold = new Texture2D(64, 64) { name = "gold" };
        center.GainDFI = new Texture2D(64, 64) { name = "diamond" };
        Button(sign, "btn_Close", "CloseSignPanel");
        Resources.Add("FunctionPanel/DailySignPanel", sign);

        var task = new GameObject("DailyTaskPanel");
        var rows = task.AddComponent<DailyTaskPanelCenter>();
        rows.rows = new List<DailyTaskItemCenter>();
        var starLight = new Texture2D(32, 32) { name = "starLight" };
        for (int i = 0; i < DailyTaskData.All.Count; i++)
        {
            GameObject row = Under(task, "Task" + (i + 1));
            var item = row.AddComponent<DailyTaskItemCenter>();
            item.Title = Under(row, "Title").AddComponent<UILabel>();
            item.Context1 = Under(row, "Context1").AddComponent<UILabel>();
            item.DfiNum = Under(row, "DfiNum").AddComponent<UILabel>();
            item.DoneTime = Under(row, "DoneTime").AddComponent<UILabel>();
            item.MgreenLine = Under(row, "MgreenLine").AddComponent<UITexture>();
            item.AchievePic = Under(row, "AchievePic").AddComponent<UITexture>();
            item.FinishIcon = Under(row, "FinishIcon").AddComponent<UITexture>();
            item.FinishIcon.enabled = false;
            item.DiamondIcon = Under(row, "DiamondIcon").AddComponent<UITexture>();
            item.ButtonGetAhReward = Under(row, "ButtonGetAhReward").AddComponent<UIImageButton>();
            Wire(item.ButtonGetAhReward.gameObject, row, "getDailyTaskReward");
            item.ButtonNotGetAhReward = Under(row, "ButtonNotGetAhReward").AddComponent<UIImageButton>();
            item.notLight = Under(row, "notLight");
            item.notLight.AddComponent<UITexture>();
            item.Stars = new List<UITexture>();
            for (int s = 0; s < 3; s++) item.Stars.Add(Under(row, "Star" + s).AddComponent<UITexture>());
            item.starLight = starLight;
            rows.rows.Add(item);
        }
        Button(Under(task, "Frame"), "btn_CloseTask", "commonClosePanel");
        GameObject tabHandler = Under(Under(task, "Tabs"), "TabHandler");
        tabHandler.AddComponent<EventHandleFunction>();
        foreach (string tab in new[] { "ShowAchievementPanel", "ShowRankPanel", "ShowGiftTaskPanel" })
            Wire(Under(tabHandler, tab), tabHandler, tab);
        Resources.Add("FunctionPanel/DailyTaskPanel", task);
    }
}
