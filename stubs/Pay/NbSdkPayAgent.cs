// Stand-in for the 91 Assistant billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class NbSdkPayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnNbPaySuccess, OnNbPayFaild, OnNbPayCancel;
    public bool IsBuyToken;

    public void PayMoneyBy91Sdk(string code, string desc)
    {
        Debug.Log("NbSdkPayAgent.PayMoneyBy91Sdk " + code + " " + desc + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnNbPaySuccess : OnNbPayFaild)?.Invoke();
    }
}
