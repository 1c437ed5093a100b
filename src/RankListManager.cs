using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Talks to the ranking server: uploads the endless score and fetches the ranking list.
/// </summary>
public class RankListManager
{
    public static readonly RankListManager instance = new RankListManager();

    public int score;
    public string playerName;
    /// <summary>The last fetched ranking, best first.</summary>
    public List<KeyValuePair<string, int>> rankList = new List<KeyValuePair<string, int>>();

    private OverlayPanelGUI view;

    public void setView(OverlayPanelGUI view)
    {
        this.view = view;
    }

    /// <summary>
    /// Submits score under playerName and shows the player's best on the view.
    /// </summary>
    public void uploadScoreToServer()
    {
        int prev = RankServer.GetBest(playerName);
        RankServer.Submit(playerName, score);
        view.HighestScore = Mathf.Max(prev, score).ToString();
        view.IsRecord = score > prev;
    }

    public void QureyRankToServer()
    {
        rankList = RankServer.Top(10);
        Debug.Log("Ranking: " + string.Join(", ", rankList.ConvertAll(r => r.ToString()).ToArray()));
    }
}
