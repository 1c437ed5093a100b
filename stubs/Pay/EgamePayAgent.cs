// Stand-in for the China Telecom Egame billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class EgamePayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnEgameSuccess, OnEgameFaild, OnEgameCancel;

    public void PayMoneyByEgameSdk(string code, string desc)
    {
        Debug.Log("EgamePayAgent.PayMoneyByEgameSdk " + code + " " + desc + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnEgameSuccess : OnEgameFaild)?.Invoke();
    }
}
