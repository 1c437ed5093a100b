using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ranking panel: a row (rank, name, best score) for each player of the last fetched ranking.
/// </summary>
public class RankingListPanelCenter : MonoBehaviour
{
    /// <summary>The row labels, best first.</summary>
    public UILabel[] rows;

    void Start()
    {
        List<KeyValuePair<string, int>> ranking = RankListManager.instance.rankList;
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].text = i < ranking.Count ? (i + 1) + " " + ranking[i].Key + " " + ranking[i].Value : string.Empty;
        }
    }
}
