// Stand-in for the Umeng analytics SDK's Unity agent: each event is logged.
using UnityEngine;

public static class MobclickAgent
{
    public static void OnBuyItemInShop(int itemID, string itemName)
    {
        Debug.Log("MobclickAgent.OnBuyItemInShop " + itemID + " " + itemName);
    }

    public static void OnPayDiamond(int diamonds)
    {
        Debug.Log("MobclickAgent.OnPayDiamond " + diamonds);
    }

    public static void OnBuyWeapon(int weaponID, string weaponName, int weaponType)
    {
        Debug.Log("MobclickAgent.OnBuyWeapon " + weaponID + " " + weaponName + " " + weaponType);
    }
}
