using System.Collections;
using UnityEngine;

/// <summary>
/// Warns when the device has no network.
/// </summary>
public class CheckNetwork
{
    public static readonly CheckNetwork Instance = new CheckNetwork();

    public IEnumerator Check()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogWarning("No network");
        }
        yield return null;
    }
}
