using System.Collections.Generic;
using GameSpace;
using UnityEngine;

/// <summary>
/// The daily task panel: one row a task of DailyTaskData.All, and the claim of a finished task's diamonds.
/// </summary>
public class DailyTaskPanelCenter : MonoBehaviour
{
    /// <summary>One row a task, in the table's order.</summary>
    public List<DailyTaskItemCenter> rows;

    void Start()
    {
        GameData.dailyTaskPanelCenter = this;
        for (int i = 0; i < rows.Count; i++)
        {
            DailyTaskData task = DailyTaskData.All[i];
            DailyTaskItemCenter row = rows[i];
            int progress = Mathf.Min(task.Progress, task.Target);
            row.data = task;
            row.Title.text = task.Title;
            row.DfiNum.text = task.Diamond.ToString();
            row.SettingShowWord(task.Title, task.Describe);
            row.SettingProgressBarWord(progress + "/" + task.Target, (float)progress / task.Target);
            row.ShowStar(task.Star);
            row.DailyTaskNotDone(task.Done);
            row.ButtonGetAhReward.gameObject.SetActive(task.Done);
            if (task.Claimed)
            {
                ShowClaimed(row);
            }
        }
    }

    /// <summary>
    /// Gives a done, unclaimed task's diamonds once and shows its row (btn's parent) as claimed.
    /// </summary>
    public void getDailyTaskRewardAPC(DailyTaskData data, GameObject btn)
    {
        if (!data.Done || data.Claimed)
        {
            return;
        }
        Debug.Log("Daily task " + data.id + " claimed: " + data.Diamond + " diamonds");
        PlayerStoreData.Instance.Diamond += data.Diamond;
        data.Claim();
        PlayerStoreData.Instance.SaveData();
        GameObject.Find("DFI_NUM").GetComponent<UILabel>().text = PlayerStoreData.Instance.Diamond.ToString();
        ShowClaimed(btn.transform.parent.GetComponent<DailyTaskItemCenter>());
    }

    private void ShowClaimed(DailyTaskItemCenter row)
    {
        row.ButtonGetAhReward.gameObject.SetActive(false);
        row.FinishIcon.enabled = true;
        row.DiamondIcon.enabled = false;
        row.DfiNum.enabled = false;
    }
}
