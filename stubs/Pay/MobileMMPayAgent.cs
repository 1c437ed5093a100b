// Stand-in for China Mobile's MM billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class MobileMMPayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnMobileMMSuccess, OnMobileMMFaild, OnMobileMMCancel;

    public void PayMoneyByEgameSdk(string code, string desc)
    {
        Debug.Log("MobileMMPayAgent.PayMoneyByEgameSdk " + code + " " + desc + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnMobileMMSuccess : OnMobileMMFaild)?.Invoke();
    }
}
