/*
 * Captures Unity log output into a small shared list and shows it in a draggable on-screen window.
 * Awake turns Debuger logging on only in the editor. When debugIsOn is set, Awake also clears the
 * list and registers a callback that routes each message by type to the static Log, Error, Warning
 * or Exception method, which prefixes the message and appends it. OnGUI draws a toggle and, while
 * the toggle stays checked, a window that TrafficLogWindow fills with one label per stored
 * message.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogManager : MonoBehaviour
{

    public bool debugIsOn = false;

    private Vector2 scrollPos = Vector2.zero;

    private static Application.LogCallback logCallback = null;

    /// <summary>
    /// Static, so every instance and the static append methods share this one list.
    /// </summary>
    private static List<string> messageList = new List<string>();

    private Rect _WindowRect = new Rect(0, 0, 800, 400);

    void Awake()
    {
        if (Application.isEditor)
        {
            Debuger.EnableLog = true;
        }
        else
        {
            Debuger.EnableLog = false;
        }

        if (!debugIsOn)
            return;

        messageList.Clear();

        Application.LogCallback callback = delegate(string condition, string stackTrace, LogType type)
        {

            // Trimming before the append keeps at most seven entries: with 7 stored, the oldest is
            // dropped and the new message makes 7 again.
            if (messageList.Count > 6)
            {
                messageList.RemoveAt(0);
            }

            // A type that matches none of these branches is not stored, though the trim above has
            // already run.
            if (type == LogType.Log)
            {
                Log(condition + stackTrace);
            }
            else if (type == LogType.Error)
            {
                Error(condition + stackTrace);
            }
            else if (type == LogType.Warning)
            {
                Warning(condition + stackTrace);
            }
            else if (type == LogType.Exception)
            {
                Exception(condition + stackTrace);
            }
        };

        Application.RegisterLogCallback(callback);
    }

    public static void Log(string newString)
    {
        messageList.Add("[Log:]" + newString);
    }

    public static void Error(string newString)
    {
        messageList.Add("[Error:]" + newString);

    }

    public static void Warning(string newString)
    {
        messageList.Add("[Warning:]" + newString);
    }

    public static void Exception(string newString)
    {
        messageList.Add("[Exception:]" + newString);
    }

    void OnGUI()
    {
        if (!debugIsOn)
            return;

        GUI.skin.toggle.fontSize = 25;
        debugIsOn = GUILayout.Toggle(debugIsOn, "Log Switch ,GPU:" + SystemInfo.graphicsDeviceName);

        // Unchecking the toggle makes this check and the one at the top return early on later
        // frames. The toggle and the window are then no longer drawn, while the registered
        // callback keeps filling the list.
        if (!debugIsOn)
            return;
        // GUILayout.Window returns the rect after any drag, and storing it keeps the window where
        // it was moved.
        _WindowRect = GUILayout.Window(10, _WindowRect, TrafficLogWindow, "Log Window");
    }

    void TrafficLogWindow(int windowID)
    {
        GUI.skin.button.normal.textColor = Color.white;
        GUI.skin.label.normal.textColor = Color.white;
        GUI.depth = 0;
        scrollPos = GUILayout.BeginScrollView(scrollPos);
        for (int i = 0; i < messageList.Count; i++)
            GUILayout.Label(messageList[i]);

        GUILayout.EndScrollView();
        // Called after the labels so they get input first; the whole window area then acts as a
        // drag handle.
        GUI.DragWindow();
    }

}
