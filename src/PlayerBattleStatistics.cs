using UnityEngine;

/// <summary>
/// A hero's battle figures: the diamond price of one revive.
/// </summary>
public class PlayerBattleStatistics : MonoBehaviour
{
    public int ResurrectionDiamond = CsConst.BASE_RESURRECTION_COST;
}
