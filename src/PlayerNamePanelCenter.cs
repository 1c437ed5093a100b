using GameSpace;
using UnityEngine;

/// <summary>
/// The name panel: the ranking nickname is typed into its field and confirmed.
/// </summary>
public class PlayerNamePanelCenter : MonoBehaviour
{
    public UIInput nameInput;

    /// <summary>
    /// Refuses an empty name; else stores and saves it as the nickname, registers it with the ranking server under this
    /// device's id and closes the panel.
    /// </summary>
    public void SureNameClick(GameObject btn)
    {
        if (nameInput.text == string.Empty)
        {
            CommonFunction.pushMessage(StaticGameScripts.GetSceneScript("RankingPanel").GetScript("EmptyName"));
            return;
        }
        PlayerStoreData.Instance.nickName = nameInput.text;
        PlayerStoreData.Instance.SaveData();
        RankServer.RegisterName(SystemInfo.deviceUniqueIdentifier, nameInput.text);
        Destroy(gameObject);
    }
}
