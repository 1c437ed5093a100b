// Stand-in for the China Unicom 3.0 billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class Unicom3PayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnUnicomSuccess, OnUnicomFaild, OnUnicomCancel;

    public void PayMoneyByUnicomSdk(string code, string name)
    {
        Debug.Log("Unicom3PayAgent.PayMoneyByUnicomSdk " + code + " " + name + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnUnicomSuccess : OnUnicomFaild)?.Invoke();
    }
}
