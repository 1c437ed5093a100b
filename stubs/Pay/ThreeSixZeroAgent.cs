// Stand-in for the 360 billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class ThreeSixZeroAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnTSZPaySuccess, OnTSZPayFaild, OnTSZPayCancel;

    public void ThreeSixZeroPay(string payId)
    {
        Debug.Log("ThreeSixZeroAgent.ThreeSixZeroPay " + payId + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnTSZPaySuccess : OnTSZPayFaild)?.Invoke();
    }
}
