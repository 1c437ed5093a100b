// Stand-in for the game's ranking server: keeps each player's best score and each device's name in memory.
using System.Collections.Generic;
using System.Linq;

public static class RankServer
{
    static readonly Dictionary<string, int> best = new Dictionary<string, int>();
    static readonly Dictionary<string, string> names = new Dictionary<string, string>();

    /// <summary>Registers the player's name under the device id.</summary>
    public static void RegisterName(string deviceId, string name)
    {
        names[deviceId] = name;
    }

    /// <summary>The name registered under the device id, empty if none.</summary>
    public static string GetName(string deviceId)
    {
        return names.TryGetValue(deviceId, out string name) ? name : string.Empty;
    }

    /// <summary>The player's best score, 0 if none was submitted.</summary>
    public static int GetBest(string name)
    {
        best.TryGetValue(name, out int score);
        return score;
    }

    /// <summary>Records a score; the player's best is kept.</summary>
    public static void Submit(string name, int score)
    {
        best[name] = System.Math.Max(GetBest(name), score);
    }

    /// <summary>The n best players, highest score first.</summary>
    public static List<KeyValuePair<string, int>> Top(int n)
    {
        return best.OrderByDescending(p => p.Value).Take(n).ToList();
    }
}
