using GameSpace;
using UnityEngine;

/// <summary>
/// The achievement panel: the Counter achievements, one page of rows at a time.
/// </summary>
public class AchievePanelCenter : MonoBehaviour
{
    /// <summary>The achievements: guns gained, gun level-ups, heroes unlocked; titled 0-2 under "AchievementPanel" in GameScripts.xml.</summary>
    private const int achieveCount = 3;

    /// <summary>One page's row labels.</summary>
    public UILabel[] rows;
    private int page;

    void Start()
    {
        GameData.achievePanelCenter = this;
        ShowPage();
    }

    public void prePageButtonClick()
    {
        if (page > 0)
        {
            page--;
            ShowPage();
        }
    }

    public void nextPageButtonClick()
    {
        if ((page + 1) * rows.Length < achieveCount)
        {
            page++;
            ShowPage();
        }
    }

    private void ShowPage()
    {
        string heroes = PlayerPrefs.GetString(Counter.UnlockedCharsKey);
        int[] counts =
        {
            PlayerPrefs.GetInt(Counter.WeaponsKey),
            PlayerPrefs.GetInt(Counter.WeaponLevelUpsKey),
            heroes == "" ? 0 : heroes.Split(',').Length
        };
        TextScript titles = StaticGameScripts.GetSceneScript("AchievementPanel");
        for (int i = 0; i < rows.Length; i++)
        {
            int a = page * rows.Length + i;
            rows[i].text = a < achieveCount ? titles.GetScript(a) + " " + counts[a] : string.Empty;
        }
    }
}
