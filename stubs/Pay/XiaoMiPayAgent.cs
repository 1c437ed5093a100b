// Stand-in for the Xiaomi billing SDK's agent: a pay call logs and answers unpaid at once; a test may set answerPaid.
using System;
using UnityEngine;

public class XiaoMiPayAgent : MonoBehaviour
{
    /// <summary>Set by a test only: pay calls then answer paid.</summary>
    public static bool answerPaid;
    public static event Action OnXMPaySuccess, OnXMPayFaild, OnXMPayCancel;

    public void PayMoneyByXiaoMiSDK(string code)
    {
        Debug.Log("XiaoMiPayAgent.PayMoneyByXiaoMiSDK " + code + (answerPaid ? ": paid" : ": not paid"));
        (answerPaid ? OnXMPaySuccess : OnXMPayFaild)?.Invoke();
    }
}
