/*
 * The game's bridge to its Android side. The channel settings are read from the Java activity
 * (the values below stay while nothing answers: the signature is then checked), the analytics
 * events go to it, and purchases go to the pay SDK. The Java side answers on a later frame through
 * UnitySendMessage to this object ("JavaCommunication"): OnPurchaseResult("0") = paid, any other
 * result = not paid; OnExitResult("1") = quit.
 */
using System;
using UnityEngine;

public class JavaCommunication : MonoBehaviour
{
    //签名验证 (0 = 不验证)
    public static int SignatureVerify = 1;
    //运营商
    public static int OperatorId = (int)OperatorType.None;
    //天猫入口 (1 = 显示)
    public static int TmallEnable = 0;
    public static string CompanyName = "";
    //联网验证参数
    public static string Proid = "";
    public static string Chnid = "";
    public static string verid = "";
    public static string imei = "";
    public static string imsi = "";

    /// <summary>
    /// Finds the object named JavaCommunication or creates one kept across scene loads, then reuses
    /// its component or adds one; the name must stay as it is, since the answers are sent to that
    /// object.
    /// </summary>
    public static JavaCommunication Instance
    {
        get
        {
            if (_Instance == null)
            {
                GameObject obj = GameObject.Find(ObjectName);
                if (obj == null)
                {
                    obj = new GameObject(ObjectName);
                    DontDestroyOnLoad(obj);
                }
                _Instance = obj.GetComponent<JavaCommunication>();
                if (_Instance == null)
                    _Instance = obj.AddComponent<JavaCommunication>();
            }
            return _Instance;
        }
    }

    #region MonoBehaviour

    private void Awake()
    {
        try
        {
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _Activity = unity.GetStatic<AndroidJavaObject>("currentActivity");

            // Each getter keeps the current static value when the Java side returns null, empty
            // or, for the int ones, non-numeric text.
            SignatureVerify = GetJavaInt("getSignatureVerify", SignatureVerify);
            OperatorId = GetJavaInt("getOperatorId", OperatorId);
            TmallEnable = GetJavaInt("getTmallEnable", TmallEnable);
            CompanyName = GetJavaString("getCompanyName", CompanyName);
            Proid = GetJavaString("getProid", Proid);
            Chnid = GetJavaString("getChnid", Chnid);
            verid = GetJavaString("getVerid", verid);
            imei = GetJavaString("getImei", imei);
            imsi = GetJavaString("getImsi", imsi);
        }
        catch (Exception e)
        {
            // Any exception while reaching the activity or reading a value ends here; values read
            // before it stay, and a null _Activity turns every later Java call into a no-op.
            _Activity = null;
            Debuger.LogWarning("JavaCommunication: no Java side, " + e.Message);
        }
    }

    #endregion

    #region API

    public void InitSDK()
    {
        CallJava("initSDK");
    }

    //callback: 0 = 支付成功, 其他 = 支付失败
    public void Purchase(int payId, Action<int> callback = null)
    {
        // Only one purchase callback is held, so a second Purchase before the answer replaces the
        // first.
        _PurchaseCallback = callback;
        PaySDK.Pay(payId, ObjectName, "OnPurchaseResult");
    }

    //callback: "1" = 退出
    public void Exit(Action<string> callback)
    {
        _ExitCallback = callback;
        CallJava("exitGame");
    }

    //TalkingData 自定义事件
    public void OnTDEvent(string category, string action, string label)
    {
        CallJava("onTDEvent", category, action, label);
    }

    #endregion

    #region Java side answers (UnitySendMessage)

    private void OnPurchaseResult(string result)
    {
        Debuger.Log("JavaCommunication OnPurchaseResult = " + result);

        int code;
        // Text that is not a number becomes -1, which counts as not paid since only 0 means paid:
        // "0" gives 0, "fail" gives -1.
        if (!int.TryParse(result, out code))
        {
            code = -1;
        }

        // The callback is cleared before it runs, so each answer reaches it at most once, and a
        // callback that starts a new Purchase keeps its new one.
        Action<int> callback = _PurchaseCallback;
        _PurchaseCallback = null;
        if (callback != null)
        {
            callback(code);
        }
    }

    private void OnExitResult(string result)
    {
        // Cleared before the call in the same way, so one exit answer is delivered at most once.
        Action<string> callback = _ExitCallback;
        _ExitCallback = null;
        if (callback != null)
        {
            callback(result);
        }
    }

    #endregion

    private void CallJava(string method, params object[] args)
    {
        // Without an activity the call is dropped, so Exit's callback is then never answered.
        if (_Activity == null) return;
        _Activity.Call(method, args);
    }

    private string GetJavaString(string method, string defaultValue)
    {
        if (_Activity == null) return defaultValue;
        string value = _Activity.Call<string>(method);
        // An empty answer counts as none and falls back to the default.
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }

    private int GetJavaInt(string method, int defaultValue)
    {
        int value;
        // The string is read with a null default so a missing answer fails to parse: "2" gives 2,
        // an empty answer gives defaultValue.
        return int.TryParse(GetJavaString(method, null), out value) ? value : defaultValue;
    }

    //===========================================================================
    private const string ObjectName = "JavaCommunication";
    /// <summary>
    /// Cached by Instance after the first lookup.
    /// </summary>
    private static JavaCommunication _Instance;

    /// <summary>
    /// Set in Awake; null when Awake failed.
    /// </summary>
    private AndroidJavaObject _Activity;
    private Action<int> _PurchaseCallback;
    private Action<string> _ExitCallback;
}
