using UnityEngine;

/// <summary>
/// The beginner guide's hooks. Only the resurrection step is recorded; the others are logged.
/// </summary>
public class GuideManager
{
    public static readonly GuideManager Instance = new GuideManager();

    public void OnEnterShop() { Debug.Log("Guide OnEnterShop"); }
    public void OnExitShop() { Debug.Log("Guide OnExitShop"); }
    public void OnSelectShopCategory() { Debug.Log("Guide OnSelectShopCategory"); }
    public void OnBuyGun() { Debug.Log("Guide OnBuyGun"); }
    public void OnTryUpgradeSkill() { Debug.Log("Guide OnTryUpgradeSkill"); }
    public void OnEnsureCancelInnateCD() { Debug.Log("Guide OnEnsureCancelInnateCD"); }
    public void OnUpgradeGun() { Debug.Log("Guide OnUpgradeGun"); }
    public void OnLearnInnate() { Debug.Log("Guide OnLearnInnate"); }
    public void OnEquipItemInBattle() { Debug.Log("Guide OnEquipItemInBattle"); }

    /// <summary>
    /// Records once that the player met the resurrection step, so its price is shown from now on.
    /// </summary>
    public void OnResurrection()
    {
        if (!PlayerStoreData.Instance.guideIdentifierList.Contains(GuideIdentifier.UseResurrection))
        {
            PlayerStoreData.Instance.guideIdentifierList.Add(GuideIdentifier.UseResurrection);
            PlayerStoreData.Instance.SaveData();
        }
    }
}
