// Stand-in for China Mobile's game base (JD) billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class MobileJDPayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnMobileJDSuccess, OnMobileJDFaild, OnMobileJDCancel;

    public void PayMoneyByEgameSdk(string code, string desc)
    {
        Debug.Log("MobileJDPayAgent.PayMoneyByEgameSdk " + code + " " + desc + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnMobileJDSuccess : OnMobileJDFaild)?.Invoke();
    }
}
