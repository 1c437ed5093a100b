using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The shop: GlobalData, the preview point and "Shop" with its screen, purchase panel, info board (disabled), button sounds
    /// and loading mask (disabled); blank skins, art and sounds. ShopGUI builds the hero model when none is kept.
    /// </summary>
    static void Shop()
    {
        AddGlobalData();
        GameObject shop = new GameObject("Shop");
        ShopGUI gui = shop.AddComponent<ShopGUI>();
        gui.playerPosition = new GameObject("PlayerPosition").transform;
        gui.playerPosition.position = new Vector3(-2, 0, 5);
        gui.mySkin = new GUISkin();
        gui.topMenuSkin = new GUISkin();
        // The inspector's art and sounds, each named after its field: the tab icons are arrays by category (0 to 4).
        foreach (FieldInfo f in typeof(ShopGUI).GetFields())
        {
            if (f.FieldType.IsAssignableFrom(typeof(Texture2D)))
                f.SetValue(gui, new Texture2D(64, 64) { name = f.Name });
            else if (f.FieldType == typeof(Texture2D[]))
                f.SetValue(gui, Enumerable.Range(0, 5).Select(i => new Texture2D(64, 64) { name = f.Name + i }).ToArray());
            else if (f.FieldType == typeof(AudioClip))
                f.SetValue(gui, new AudioClip { name = f.Name });
        }
        AddMoneyPurchasePanel(shop);
        CommonInfoBroad board = shop.AddComponent<CommonInfoBroad>();
        board.enabled = false;
        board.boardSkin = new GUISkin();
        board.boardBg = new Texture2D(590, 320) { name = "boardBg" };
        shop.AddComponent<SoundFXController>();
        shop.AddComponent<UISceneLoadingMask>().enabled = false;
    }
}
