using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Level select: the handlers "eventHandle" and "AllClickEvent", the offer and start windows (hidden at y 1200), the map
    /// unlock windows, the buttons of maps 201 (open) to 204 (locked) and the purchase panel.
    /// </summary>
    static void SelectLevel()
    {
        GameObject Under(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }
        GameObject Hidden(string name, float z)
        {
            var go = new GameObject(name);
            go.transform.localPosition = new Vector3(0f, 1200f, z);
            return go;
        }
        UIButtonMessage Button(GameObject parent, string name, GameObject target, string function)
        {
            var message = Under(parent, name).AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
            return message;
        }
        UILabel[] Labels(GameObject parent, params string[] names)
        {
            var labels = new UILabel[names.Length];
            for (int i = 0; i < names.Length; i++) labels[i] = Under(parent, names[i]).AddComponent<UILabel>();
            return labels;
        }
        UITexture[] Pictures(GameObject parent)
        {
            return new[] { Under(parent, "ItemPic").AddComponent<UITexture>(), Under(parent, "TokenPic").AddComponent<UITexture>() };
        }

        AddGlobalData();
        AddMoneyPurchasePanel();
        new GameObject("AllClickEvent").AddComponent<EventHandleFunction>();
        var handle = new GameObject("eventHandle");
        var se = handle.AddComponent<SelectLevelEventHandle>();
        se.TuGold = new Texture2D(32, 32) { name = "gold" };
        se.TuDiamond = new Texture2D(32, 32) { name = "diamond" };

        GameObject start = Hidden("LevelTaskPanel", -200f);
        Button(start, "btn_Start", handle, "LevelTaskStartClick");
        Button(start, "btn_ChangeGun", handle, "ChangeWUQIClick");
        Button(start, "btn_CloseStart", handle, "LevelTaskClose");
        se.autoFireImage = Under(Button(start, "btn_AutoFire", handle, "ImproveAutoFire").gameObject, "AutoFireImage");
        se.autoFireImage.SetActive(false);

        var strings = new GameObject("StringOnTask");
        var task = strings.AddComponent<TaskStringAll>();
        var starter = strings.AddComponent<AllLevelTaskPanelhandler>();
        UILabel[] startLabels = Labels(start, "Title", "GunName");
        starter.titleLabel = startLabels[0];
        starter.gunLabel = startLabels[1];

        GameObject weapon = Hidden("LevelTaskMission1", -200f);
        task.mission1Labels = Labels(weapon, "BigTitle", "ItemName", "ItemDes", "ShaShang", "TokenCount");
        task.mission1Pictures = Pictures(weapon);
        task.weaponSureButton = Button(weapon, "btn_SureTry", handle, "LevelTaskClickOK");
        Button(weapon, "btn_CloseTry", handle, "LevelTask1Close");
        Button(Under(weapon, "BuyItemBox"), "btn_BuyItem", handle, "LevelTaskBuyItem");

        GameObject item = Hidden("LevelTaskMission2", -200f);
        GameObject startGame = Button(item, "btn_StartGame2", handle, "LevelTask2ClickOK").gameObject;
        task.mission2Labels = Labels(item, "BigTitle", "ItemName", "ItemDes", "TokenCount").Concat(Labels(startGame, "Label")).ToArray();
        task.mission2Pictures = Pictures(item);
        Button(item, "btn_LookItem", handle, "LevelTaskBuyItem2");
        Button(item, "btn_CloseItem", handle, "LevelTask2Close");

        task.unLockWindow = Hidden("NotEnoughLevel", -300f);
        Button(task.unLockWindow, "btn_WaitMin", handle, "WaitMin");
        Button(task.unLockWindow, "btn_Endless", handle, "UnlockEndlessMode");
        Button(task.unLockWindow, "btn_GoldNotEnough", handle, "GlodNotEnoughLevel");
        Button(task.unLockWindow, "btn_DiamondNotEnough", handle, "DiamondNotEnoughLevel");
        Button(task.unLockWindow, "btn_CloseNotEnough", handle, "CloseNotEnough");

        GameObject unlock = Hidden("UnLockMap", -185f);
        unlock.AddComponent<SaveData>();
        Button(unlock, "btn_SureUnlock", handle, "LevelTaskUnLockMapItem");
        Button(unlock, "btn_CancelUnlock", handle, "LevelTaskCancelUnLockMap");
        Button(Hidden("OpenScenePanel", -185f), "btn_CloseOpenScene", handle, "CloseUnLockWarn");

        for (int map = 201; map <= 204; map++)
        {
            var level = new GameObject("Level" + map).AddComponent<LevelClick>();
            level.MapID = map;
            level.lockIcon = Under(level.gameObject, "Lock");
        }
    }
}
