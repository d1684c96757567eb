/*
 * Result states, menu arrow directions and callback signatures for the ShareSDK plugin; every
 * callback receives a response state and the platform, plus a payload as a Hashtable or ArrayList
 * and an error Hashtable.
 */
using System.Collections;
using cn.sharesdk.unity3d;

namespace cn.sharesdk.unity3d
{
    /**
     * 回复操作状态枚举
     */
    public enum ResponseState
    {
        /// <summary>
        /// 操作开始
        /// </summary>
        Begin = 0,
        /// <summary>
        /// 操作成功
        /// </summary>
        Success = 1,
        /// <summary>
        /// 操作失败
        /// </summary>
        Fail = 2,
        /// <summary>
        /// 操作取消
        /// </summary>
        Cancel = 3,
    }

    /// <summary>
    /// Each direction is a single bit, so directions combine with bitwise OR; Any is 1 | 2 | 4 | 8,
    /// which is 15.
    /// </summary>
    public enum MenuArrowDirection
    {
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,
        Any = Up | Down | Left | Right,

        /// <summary>
        /// Sets all 31 low bits, so it contains every direction bit, while staying a positive int.
        /// </summary>
        Unknown = 0x7fffffff
    }

    public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type,
                                 Hashtable userInfo, Hashtable error);

    public delegate void GetFriendsResultEvent(ResponseState state, PlatformType type,
                                 ArrayList users, Hashtable error);

    public delegate void AuthResultEvent(ResponseState state, PlatformType type,
                                 Hashtable error);

    public delegate void GetCredentialResultEvent(ResponseState state, PlatformType type,
                                 Hashtable credential, Hashtable error);

    /// <summary>
    /// The only callback that also receives a bool end flag.
    /// </summary>
    public delegate void ShareResultEvent(ResponseState state, PlatformType type,
                                 Hashtable shareInfo, Hashtable error, bool end);
}
