// Stand-in for Unity's Debug: messages go to stdout and to the handler given to Application.RegisterLogCallback.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static bool s_InCallback;

        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "" : "[" + type + "] ";
            Console.WriteLine(prefix + text);
            if (stackTrace != null)
                Console.WriteLine(stackTrace);
            Application.LogCallback handler = Application.s_LogCallback;
            if (handler == null || s_InCallback)
                return;
            s_InCallback = true;
            try
            {
                // Only exceptions carry a stack trace here, so other messages reach the handler
                // with an empty string. Unity passes the calling stack for ordinary logs too.
                handler(text, stackTrace ?? "", type);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Exception] in log callback: " + e.Message);
            }
            finally
            {
                s_InCallback = false;
            }
        }
    }
}
