/*
 * Values the running game shares: the cameras, the main light, the cached character node and the
 * picture quality, which is kept with the save data and applied when set.
 */
using UnityEngine;

public static class RuntimeGlobalValue
{
    public enum QualityLevel
    {
        Low = 0,
        Normal = 1,
        High = 2
    }

    public static UICamera MainUICamera;
    public static GameObject GlbDirLit;

    public static GameObject FollowCameraObj;
    public static FollowCameraBase FollowCamera;

    public static GameObject CharacterBaseNodeObj;

    public static QualityLevel QALevel
    {
        get
        {
            return (QualityLevel)SaveDataManager.QualityLevel;
        }
        set
        {
            SaveDataManager.QualityLevel = (int)value;
            QualitySettings.SetQualityLevel((int)value);
        }
    }

    //UI input off while a scene loads
    public static void DisableInputEvent(bool disable)
    {
        if (MainUICamera != null)
        {
            MainUICamera.enabled = !disable;
        }
    }
}
