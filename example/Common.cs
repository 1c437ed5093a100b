using UnityEngine;

/// <summary>
/// Objects several scenes share.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// "GlobalData": GlobalPlayerInfo paying through Egame, kept across loads, with the pay agent's object "EgamePayAgent" under
    /// it. A scene loaded later finds both kept and adds nothing.
    /// </summary>
    public static void AddGlobalData()
    {
        if (GameObject.Find("GlobalData") != null)
        {
            return;
        }
        GameObject global = new GameObject("GlobalData");
        global.AddComponent<GlobalPlayerInfo>().payChannel = IAPPlugin.EgamePay;
        Object.DontDestroyOnLoad(global);
        new GameObject("EgamePayAgent").AddComponent<EgamePayAgent>().transform.parent = global.transform;
    }

    /// <summary>
    /// A disabled MoneyPurchasePanel with its skin and blank art, on host or else on a new root "MoneyPurchasePanel"; and what a
    /// menu scene shares: "FunctionPanelParent", the money bar "MoneyBar" with its "Money_NUM" and "DFI_NUM" labels, "GiftBack"
    /// with a UITexture child.
    /// </summary>
    public static MoneyPurchasePanel AddMoneyPurchasePanel(GameObject host = null)
    {
        new GameObject("FunctionPanelParent");
        MoneyBar bar = new GameObject("MoneyBar").AddComponent<MoneyBar>();
        bar.goldLabel = AddChild(bar.gameObject, "Money_NUM").AddComponent<UILabel>();
        bar.diamondLabel = AddChild(bar.gameObject, "DFI_NUM").AddComponent<UILabel>();
        new GameObject("GiftTexture").AddComponent<UITexture>().transform.parent = new GameObject("GiftBack").transform;
        MoneyPurchasePanel panel = (host ?? new GameObject("MoneyPurchasePanel")).AddComponent<MoneyPurchasePanel>();
        panel.enabled = false;
        FillMoneyPurchasePanel(panel);
        return panel;
    }

    /// <summary>
    /// The skin and the five diamond and five gold pack pictures the panel reads (blank).
    /// </summary>
    public static void FillMoneyPurchasePanel(MoneyPurchasePanel panel)
    {
        panel.panelSkin = new GUISkin();
        panel.texDiamondPack = new Texture2D[5];
        panel.texGoldPack = new Texture2D[5];
        for (int i = 0; i < 5; i++)
        {
            panel.texDiamondPack[i] = new Texture2D(120, 120) { name = "DiamondPack" + i };
            panel.texGoldPack[i] = new Texture2D(120, 120) { name = "GoldPack" + i };
        }
    }

    /// <summary>
    /// A new child object of that name.
    /// </summary>
    public static GameObject AddChild(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// A new child button whose tap sends function to target (to itself when target is null), as NGUI's UIButtonMessage does.
    /// </summary>
    public static GameObject AddButton(GameObject parent, string name, GameObject target, string function)
    {
        UIButtonMessage message = AddChild(parent, name).AddComponent<UIButtonMessage>();
        message.target = target;
        message.functionName = function;
        return message.gameObject;
    }
}
