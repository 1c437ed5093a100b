/*
 * Registers the TishiPanel prefab, the NotEnoughTokenPanel prefab with a disabled, filled
 * MoneyPurchasePanel under "Board", and four voice clips "SelectRole1" to "SelectRole4".
 */
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>
    /// The no-network notice, the money panel two levels down in the not-enough-token panel, and the heroes' voices.
    /// </summary>
    static void HeroPanels()
    {
        GameObject tishi = new GameObject("TishiPanel");
        tishi.AddComponent<TishiPanelCenter>();
        Resources.Add("FunctionPanel/TishiPanel", tishi);

        GameObject token = new GameObject("NotEnoughTokenPanel");
        GameObject board = new GameObject("Board");
        board.transform.parent = token.transform;
        GameObject purchase = new GameObject("MoneyPurchasePanel");
        purchase.transform.parent = board.transform;
        MoneyPurchasePanel panel = purchase.AddComponent<MoneyPurchasePanel>();
        // Disabled like the panel Scenes.AddMoneyPurchasePanel builds; FillMoneyPurchasePanel then
        // gives it the skin and ten blank pack pictures.
        panel.enabled = false;
        Scenes.FillMoneyPurchasePanel(panel);
        Resources.Add("FunctionPanel/NotEnoughTokenPanel", token);

        // i runs from 1 to 4, giving one clip per path, from SelectRole1 to SelectRole4.
        for (int i = 1; i <= 4; i++)
        {
            Resources.Add("Sound/RoleTalk/SelectRole" + i, new AudioClip { name = "SelectRole" + i });
        }
    }
}
