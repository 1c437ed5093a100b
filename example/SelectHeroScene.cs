/*
 * Builds the hero-select and lucky-wheel scenes from plain objects. Both scenes first add the kept
 * GlobalData and the money purchase panel. Every button sends its tap message to the one
 * "EventHandle" object, whose EventHandleFunction receives it. Hero select also fills the
 * EnableSelectHero fields on "InPanel", adds a hidden warning board, a camera that turns the hero,
 * and one model for each stored hero.
 */
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Hero select: the handlers on "EventHandle", the hero panel "InPanel", the warning board, the camera that turns the hero,
    /// the four hero models and the hero pack buttons, with GlobalData and the money panel.
    /// </summary>
    static void SelectHero()
    {
        AddGlobalData();
        AddMoneyPurchasePanel();
        GameObject handler = new GameObject("EventHandle");
        handler.AddComponent<EventHandleFunction>();
        // The handler is captured here, so every button made through this helper sends its named
        // function to EventHandle rather than to itself.
        GameObject Button(GameObject parent, string name, string function)
        {
            return AddButton(parent, name, handler, function);
        }

        GameObject inPanel = new GameObject("InPanel");
        EnableSelectHero panel = inPanel.AddComponent<EnableSelectHero>();
        panel.heroName = AddChild(inPanel, "HeroName").AddComponent<UILabel>();
        panel.StarShowHero = new UISprite[4];
        for (int i = 0; i < 4; i++)
        {
            panel.StarShowHero[i] = AddChild(inPanel, "Star" + (i + 1)).AddComponent<UISprite>();
        }
        panel.achievePointOutIcon = AddChild(inPanel, "AchievePoint").AddComponent<UISprite>();
        panel.pointOutIcon = AddChild(inPanel, "TaskPoint").AddComponent<UISprite>();
        panel.unlockButton = Button(inPanel, "btn_UnLock", "UnLockClick");
        panel.startButton = Button(inPanel, "btn_Start", "StartClick");
        panel.attributeLabel = AddChild(inPanel, "Attribute").AddComponent<UILabel>();

        GameObject warn = new GameObject("WarnPanel");
        // The board is placed far off-screen, and its panel and collider start disabled, so it
        // stays hidden until something enables them.
        warn.transform.localPosition = new Vector3(0, 1500, -400);
        warn.AddComponent<UIPanel>().enabled = false;
        warn.AddComponent<BoxCollider>().enabled = false;
        WarnPanleCenter center = warn.AddComponent<WarnPanleCenter>();
        center.message = AddChild(warn, "Message").AddComponent<UILabel>();
        center.btnSure = Button(warn, "btn_Sure", "SureBtnClick");
        Button(warn, "btn_Close", "CloseBtnClick");

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<RotateHero>();

        GameObject heroes = new GameObject("Heroes");
        foreach (CharacterData hero in PlayerStoreData.Instance.charData)
        {
            // The prefab path joins the hero's model name with the weapon type of its equipped
            // gun, as in "Character/" + "Cohen" + "-" + that type; each clone goes under "Heroes".
            string model = CharacterModelManager.CharacterPrefabPath + hero.charName + "-" + StaticGameData.GetWeaponData(hero.outfit.currentGunID).weaponType;
            ((GameObject)Object.Instantiate(Resources.Load(model))).transform.parent = heroes.transform;
        }

        // Each pack button sits under its own root, named after its hero.
        Button(new GameObject("Slayer"), "btn_BuySlayer", "BuySlayerGiftPanel");
        Button(new GameObject("Lolita"), "btn_BuyLolita", "BuyLolitaGiftPanel");
        Button(new GameObject("Wenni"), "btn_BuyWenni", "BuyWenNiGiftPanel");
    }

    /// <summary>
    /// The lucky wheel, as far as these scripts go: its handlers on "EventHandle" (back, buy diamonds, buy gold).
    /// </summary>
    static void LuckyWheel()
    {
        AddGlobalData();
        AddMoneyPurchasePanel();
        // This scene gets only the handler object.
        new GameObject("EventHandle").AddComponent<EventHandleFunction>();
    }
}
