// Stand-in for the Mobile Market (MM) in-app billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class MmSdkAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action onMmSuccess, onMmFailure, onMmPayCancel;

    public void PayMoneyByMMSdk(string code, string desc)
    {
        Debug.Log("MmSdkAgent.PayMoneyByMMSdk " + code + " " + desc + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? onMmSuccess : onMmFailure)?.Invoke();
    }
}
