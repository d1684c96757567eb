// Stand-in for the pay SDK's plug-in (the billing service behind JavaCommunication). No billing
// service is reachable here: every purchase is answered "not paid" (result "1") on a later frame,
// through UnitySendMessage to the object and method the game names, as the SDK's reply comes.
using System.Collections;
using UnityEngine;

public static class PaySDK
{
    public static void Pay(int payId, string gameObjectName, string methodName)
    {
        GameObject obj = new GameObject("PaySDK_Reply");
        PaySDKReply reply = obj.AddComponent<PaySDKReply>();
        reply.StartCoroutine(reply.Answer(gameObjectName, methodName, "1"));
    }
}

public class PaySDKReply : MonoBehaviour
{
    public IEnumerator Answer(string gameObjectName, string methodName, string result)
    {
        yield return null;

        GameObject target = GameObject.Find(gameObjectName);
        if (target != null)
        {
            target.SendMessage(methodName, result);
        }
        Destroy(gameObject);
    }
}
