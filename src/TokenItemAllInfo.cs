using UnityEngine;

/// <summary>
/// One item of the token panel: Id 1-4 the diamond packs, 5 and up the gold packs.
/// </summary>
public class TokenItemAllInfo : MonoBehaviour
{
    public int Id;
}
