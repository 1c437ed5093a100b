/*
 * Composes the level select scene. After the shared global data and purchase panel, it makes
 * "eventHandle" with SelectLevelEventHandle, which every AddButton here targets. Around it come
 * the start, weapon try-out, item offer, not-enough-level and unlock windows, all placed at y
 * 1200, plus an inactive cheap-song panel. TaskStringAll and AllLevelTaskPanelhandler on
 * "StringOnTask" get those windows' labels, pictures and objects, and level objects 201 to 204
 * finish the scene.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Level select: the handlers "eventHandle" and "AllClickEvent", the offer and start windows (hidden at y 1200), the map
    /// unlock windows, the small-purchase offer (inactive), the buttons of maps 201 (open) to 204 (locked) and the purchase
    /// panel.
    /// </summary>
    static void SelectLevel()
    {
        // Only z differs between windows: -200 for the task windows, -300 for NotEnoughLevel, and
        // -185 for UnLockMap and OpenScenePanel.
        GameObject Hidden(string name, float z)
        {
            var go = new GameObject(name);
            go.transform.localPosition = new Vector3(0f, 1200f, z);
            return go;
        }
        // Returns labels in the order of names, so callers index them; for example, startLabels[0]
        // is Title and startLabels[1] is GunName.
        UILabel[] Labels(GameObject parent, params string[] names)
        {
            var labels = new UILabel[names.Length];
            for (int i = 0; i < names.Length; i++) labels[i] = AddChild(parent, names[i]).AddComponent<UILabel>();
            return labels;
        }
        UITexture[] Pictures(GameObject parent)
        {
            // Always returns two pictures, with ItemPic at index 0 and TokenPic at index 1.
            return new[] { AddChild(parent, "ItemPic").AddComponent<UITexture>(), AddChild(parent, "TokenPic").AddComponent<UITexture>() };
        }

        // AddGlobalData returns early when "GlobalData" already exists, so arriving from another
        // menu keeps the kept object.
        AddGlobalData();
        AddMoneyPurchasePanel();
        new GameObject("AllClickEvent").AddComponent<EventHandleFunction>();
        var handle = new GameObject("eventHandle");
        var se = handle.AddComponent<SelectLevelEventHandle>();
        se.TuGold = new Texture2D(32, 32) { name = "gold" };
        se.TuDiamond = new Texture2D(32, 32) { name = "diamond" };

        GameObject start = Hidden("LevelTaskPanel", -200f);
        AddButton(start, "btn_Start", handle, "LevelTaskStartClick");
        AddButton(start, "btn_ChangeGun", handle, "ChangeWUQIClick");
        AddButton(start, "btn_CloseStart", handle, "LevelTaskClose");
        // AddButton returns the button object, so AutoFireImage becomes a child of btn_AutoFire;
        // it starts inactive.
        se.autoFireImage = AddChild(AddButton(start, "btn_AutoFire", handle, "ImproveAutoFire"), "AutoFireImage");
        se.autoFireImage.SetActive(false);

        var strings = new GameObject("StringOnTask");
        var task = strings.AddComponent<TaskStringAll>();
        var starter = strings.AddComponent<AllLevelTaskPanelhandler>();
        // The start window's labels live under LevelTaskPanel, while the component that holds them
        // sits on StringOnTask.
        UILabel[] startLabels = Labels(start, "Title", "GunName");
        starter.titleLabel = startLabels[0];
        starter.gunLabel = startLabels[1];

        GameObject weapon = Hidden("LevelTaskMission1", -200f);
        task.mission1Labels = Labels(weapon, "BigTitle", "ItemName", "ItemDes", "ShaShang", "TokenCount");
        task.mission1Pictures = Pictures(weapon);
        task.weaponSureButton = AddButton(weapon, "btn_SureTry", handle, "LevelTaskClickOK").GetComponent<UIButtonMessage>();
        AddButton(weapon, "btn_CloseTry", handle, "LevelTask1Close");
        AddButton(AddChild(weapon, "BuyItemBox"), "btn_BuyItem", handle, "LevelTaskBuyItem");

        GameObject item = Hidden("LevelTaskMission2", -200f);
        GameObject startGame = AddButton(item, "btn_StartGame2", handle, "LevelTask2ClickOK");
        // mission2Labels holds five labels: the window's four, then the "Label" inside
        // btn_StartGame2 at index 4.
        task.mission2Labels = Labels(item, "BigTitle", "ItemName", "ItemDes", "TokenCount").Concat(Labels(startGame, "Label")).ToArray();
        task.mission2Pictures = Pictures(item);
        AddButton(item, "btn_LookItem", handle, "LevelTaskBuyItem2");
        AddButton(item, "btn_CloseItem", handle, "LevelTask2Close");

        task.unLockWindow = Hidden("NotEnoughLevel", -300f);
        AddButton(task.unLockWindow, "btn_WaitMin", handle, "WaitMin");
        AddButton(task.unLockWindow, "btn_Endless", handle, "UnlockEndlessMode");
        AddButton(task.unLockWindow, "btn_GoldNotEnough", handle, "GlodNotEnoughLevel");
        AddButton(task.unLockWindow, "btn_DiamondNotEnough", handle, "DiamondNotEnoughLevel");
        AddButton(task.unLockWindow, "btn_CloseNotEnough", handle, "CloseNotEnough");
        task.cheapSongPanel = new GameObject("CheapSongPanel");
        AddButton(task.cheapSongPanel, "btn_BuyCheapSong", handle, "CheapSongClick");
        AddButton(task.cheapSongPanel, "btn_CloseCheapSong", handle, "CheapSongClose");
        // cheapSongPanel starts inactive, so its buttons cannot be found by name until it is
        // activated.
        task.cheapSongPanel.SetActive(false);

        GameObject unlock = Hidden("UnLockMap", -185f);
        unlock.AddComponent<SaveData>();
        AddButton(unlock, "btn_SureUnlock", handle, "LevelTaskUnLockMapItem");
        AddButton(unlock, "btn_CancelUnlock", handle, "LevelTaskCancelUnLockMap");
        AddButton(Hidden("OpenScenePanel", -185f), "btn_CloseOpenScene", handle, "CloseUnLockWarn");

        // Maps 201 to 204 each get a LevelClick with its MapID and a "Lock" child as lockIcon; for
        // example, Level203 has MapID 203.
        for (int map = 201; map <= 204; map++)
        {
            var level = new GameObject("Level" + map).AddComponent<LevelClick>();
            level.MapID = map;
            level.lockIcon = AddChild(level.gameObject, "Lock");
        }
    }
}
