/*
 * Displays one daily task entry in the task list: its star rating, done or not-done look,
 * description and progress text. Claiming the reward is forwarded with the entry's data to the
 * daily task panel registered in GameData.
 */
using System.Collections.Generic;
using GameSpace;
using UnityEngine;

public class DailyTaskItemCenter : MonoBehaviour
{
    public UILabel Title;
    public UILabel Context1;

    public UILabel DfiNum;
    public UILabel DoneTime;
    public UITexture MgreenLine;
    public UITexture AchievePic;
    public UIImageButton ButtonGetAhReward;
    public UIImageButton ButtonNotGetAhReward;
    public GameObject notLight;

    public List<UITexture> Stars;
    public Texture starLight;
    public DailyTaskData data;
    public UITexture FinishIcon;
    public UITexture DiamondIcon;
    /// <summary>
    /// A rating of 1 hides every star. A rating of n lights stars 0 to n-2, so 3 lights two stars,
    /// and stars beyond that keep their current state.
    /// </summary>
    public void ShowStar(int starNum)
    {
        //Back gound
        for (var i = 0; i < Stars.Count; i++)
        {
            if (starNum == 1)
            {
                Stars[i].enabled = false;
            }
        }
        //light of stars
        for (var i = 0; i < Stars.Count; i++)
        {
            if (starNum == 1) { return; }
            if (i <= starNum - 2)
            {
                Stars[i].enabled = true;
                Stars[i].mainTexture = starLight;
            }

        }
    }
    /// <summary>
    /// A finished task shows the green line and hides the dim overlay and the not-claimable button;
    /// an unfinished one shows the reverse.
    /// </summary>
    public void DailyTaskNotDone(bool isDone)
    {

        notLight.GetComponent<UITexture>().enabled = !isDone;
        ButtonNotGetAhReward.gameObject.SetActive(!isDone);
        MgreenLine.enabled = isDone;

    }
    /// <summary>
    /// Only the second string is shown, wrapped to a line width of 280.
    /// </summary>
    public void SettingShowWord(string str1, string str2)
    {
        Context1.lineWidth = 280;
        Context1.multiLine = true;
        Context1.text = str2;
    }

    public void SettingProgressBarWord(string str, float width)
    {
        DoneTime.text = str;
       
        if (width <= 0) 
        {
            width = 0.1f;
        }
    }

    /// <summary>
    /// The button is passed along with the task data, so the panel can update the clicked button
    /// after the claim.
    /// </summary>
    public void getDailyTaskReward(GameObject btn)
    {
        Debug.Log("领取日常任务奖励");
        GameData.dailyTaskPanelCenter.getDailyTaskRewardAPC(data, btn);
    }
}
