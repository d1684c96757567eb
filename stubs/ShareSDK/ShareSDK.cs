/*
 * Stand-in for the ShareSDK plug-in's ShareSDK class and the PlatformType/ContentType enums (the
 * project's Unity3d_PluginAPI.cs holds the result states and callback signatures). No sign-in or
 * share platform can be reached here, so every authorization and share answers Fail through the
 * callback handed in, and nothing is authorized. The callbacks are passed as Delegate because their
 * types are declared in the game's own code.
 */
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Any,
        SinaWeibo,
        WeChatTimeline,
        QZone,
    }

    public enum ContentType
    {
        Text,
        News,
    }

    public class ShareSDK
    {
        public static void setCallbackObjectName(string objectName)
        {
        }

        public static void open(string appKey)
        {
        }

        public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
        {
        }

        /// <summary>
        /// Answers (Fail, type, error) through the AuthResultEvent handed in.
        /// </summary>
        public static void authorize(PlatformType type, Delegate resultHandler)
        {
            Fail(resultHandler, type);
        }

        public static void cancelAuthorie(PlatformType type)
        {
        }

        public static bool hasAuthorized(PlatformType type)
        {
            return false;
        }

        /// <summary>
        /// Answers (Fail, type, null, error, true) through the ShareResultEvent handed in.
        /// </summary>
        public static void shareContent(PlatformType type, Hashtable content, Delegate resultHandler)
        {
            Fail(resultHandler, type);
        }

        /// <summary>
        /// Answers Fail for the first platform through the ShareResultEvent handed in.
        /// </summary>
        public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y,
            Enum direction, Delegate resultHandler)
        {
            Fail(resultHandler, (types != null && types.Length > 0) ? types[0] : PlatformType.Any);
        }

        /// <summary>
        /// Calls the handler with the state Fail, the platform, the error table in the Hashtable
        /// argument after the platform, and true for "end".
        /// </summary>
        static void Fail(Delegate handler, PlatformType type)
        {
            if (handler == null) return;

            Hashtable error = new Hashtable();
            error["error_code"] = -1;
            error["error_msg"] = "No platform can be reached";

            System.Reflection.ParameterInfo[] ps = handler.Method.GetParameters();
            object[] args = new object[ps.Length];
            int errorAt = Array.FindLastIndex(ps, p => p.ParameterType == typeof(Hashtable));
            for (int i = 0; i < ps.Length; ++i)
            {
                Type pt = ps[i].ParameterType;
                if (pt.IsEnum && pt != typeof(PlatformType)) args[i] = Enum.Parse(pt, "Fail");
                else if (pt == typeof(PlatformType)) args[i] = type;
                else if (pt == typeof(bool)) args[i] = true;
                else if (pt == typeof(Hashtable)) args[i] = i == errorAt ? error : null;
            }
            handler.DynamicInvoke(args);
        }
    }
}
