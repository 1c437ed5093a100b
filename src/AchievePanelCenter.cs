using GameSpace;
using UnityEngine;

/// <summary>
/// The achievement panel: the Counter achievements, one page of rows at a time.
/// </summary>
public class AchievePanelCenter : MonoBehaviour
{
    private static readonly string[] titles = { "获得武器", "升级武器", "解锁英雄" };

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
        if ((page + 1) * rows.Length < titles.Length)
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
        for (int i = 0; i < rows.Length; i++)
        {
            int a = page * rows.Length + i;
            rows[i].text = a < titles.Length ? titles[a] + " " + counts[a] : string.Empty;
        }
    }
}
