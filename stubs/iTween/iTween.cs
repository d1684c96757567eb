/*
 * Stand-in for the iTween tweening script: each call adds an iTween component to the object, which
 * moves, scales or turns it over the game's (simulated) time in Update and, at the end, sends the
 * "oncomplete" message to "oncompletetarget" (the object itself by default) with "oncompleteparams".
 * Loop and ping-pong tweens keep going until Stop. Hash keys are read without regard to case.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        spring,
        easeOutExpo,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    enum Kind
    {
        Move,
        Scale,
        Rotate,
        ShakeRotation,
    }

    Kind mKind;
    Hashtable mArgs;
    float mTime = 1f;
    float mDelay = 0f;
    EaseType mEase = EaseType.easeOutExpo;
    LoopType mLoop = LoopType.none;
    bool mIgnoreTimeScale = false;
    bool mIsLocal = false;
    bool mOrientToPath = false;
    bool mStopped = false;

    float mPercent = 0f;
    bool mReverse = false;

    Vector3[] mPath;
    Vector3 mFrom;
    Vector3 mTo;

    /// <summary>
    /// A Hashtable of the key/value pairs given one after the other.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        // An odd trailing argument is dropped silently here. iTween itself logs an error and
        // returns null when the count is odd.
        Hashtable ht = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) ht[args[i]] = args[i + 1];
        return ht;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, false);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, true);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, false);
    }

    public static void ScaleBy(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), Kind.Scale, true);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, false);
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate, true);
    }

    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ShakeRotation, true);
    }

    /// <summary>
    /// Stops every tween of the object where it is.
    /// </summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.mStopped = true;
            Destroy(tween);
        }
    }

    /// <summary>
    /// Draws a line through the points in the editor; nothing is drawn here.
    /// </summary>
    public static void DrawLine(Vector3[] line, Color color)
    {
    }

    /// <summary>
    /// Draws the curved path through the points in the editor; nothing is drawn here.
    /// </summary>
    public static void DrawPath(Vector3[] path, Color color)
    {
    }

    /// <summary>
    /// The point at t (0 to 1) on the smooth curve that runs through every point of the path.
    /// </summary>
    public static Vector3 Interp_2(Vector3[] path, float t)
    {
        int n = path.Length;
        if (n == 1) return path[0];

        int segments = n - 1;
        float u = Mathf.Clamp01(t) * segments;
        int i = Math.Min((int)Math.Floor(u), segments - 1);
        u -= i;

        Vector3 p0 = path[Math.Max(i - 1, 0)];
        Vector3 p1 = path[i];
        Vector3 p2 = path[i + 1];
        Vector3 p3 = path[Math.Min(i + 2, n - 1)];

        return 0.5f * ((2f * p1) + (-p0 + p2) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) +
            (-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u));
    }

    static void Launch(GameObject target, Hashtable args, Kind kind, bool by)
    {
        if (target == null) return;

        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry e in args) lower[e.Key.ToString().ToLower()] = e.Value;

        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = lower;
        tween.Setup(by);
    }

    static float ToFloat(object value)
    {
        return Convert.ToSingle(value);
    }

    void Setup(bool by)
    {
        if (mArgs.Contains("time")) mTime = ToFloat(mArgs["time"]);
        if (mArgs.Contains("delay")) mDelay = ToFloat(mArgs["delay"]);
        if (mArgs.Contains("easetype")) mEase = (EaseType)mArgs["easetype"];
        if (mArgs.Contains("looptype")) mLoop = (LoopType)mArgs["looptype"];
        if (mArgs.Contains("ignoretimescale")) mIgnoreTimeScale = (bool)mArgs["ignoretimescale"];
        if (mArgs.Contains("islocal")) mIsLocal = (bool)mArgs["islocal"];
        if (mArgs.Contains("orienttopath")) mOrientToPath = (bool)mArgs["orienttopath"];

        switch (mKind)
        {
            case Kind.Move:
                mFrom = Position();
                if (mArgs.Contains("path"))
                {
                    Vector3[] points = ToPoints(mArgs["path"]);
                    bool moveToPath = !mArgs.Contains("movetopath") || (bool)mArgs["movetopath"];
                    if (moveToPath)
                    {
                        mPath = new Vector3[points.Length + 1];
                        mPath[0] = mFrom;
                        points.CopyTo(mPath, 1);
                    }
                    else
                    {
                        mPath = points;
                    }
                    mTo = mPath[mPath.Length - 1];
                }
                else if (by)
                {
                    mTo = mFrom + Amount(Vector3.zero);
                }
                else
                {
                    mTo = Target("position", mFrom);
                }
                if (mArgs.Contains("speed")) mTime = Length() / ToFloat(mArgs["speed"]);
                break;

            case Kind.Scale:
                mFrom = transform.localScale;
                mTo = by ? Vector3.Scale(mFrom, Amount(Vector3.one)) : Target("scale", mFrom);
                break;

            case Kind.Rotate:
                mFrom = mIsLocal ? transform.localRotation.eulerAngles : transform.eulerAngles;
                if (by)
                {
                    mTo = mFrom + Amount(Vector3.zero) * 360f;
                }
                else
                {
                    mTo = Target("rotation", mFrom);
                    mTo = new Vector3(Closest(mFrom.x, mTo.x), Closest(mFrom.y, mTo.y), Closest(mFrom.z, mTo.z));
                }
                break;

            case Kind.ShakeRotation:
                mFrom = transform.localRotation.eulerAngles;
                mTo = Amount(Vector3.zero);
                break;
        }
    }

    static Vector3[] ToPoints(object path)
    {
        Transform[] transforms = path as Transform[];
        if (transforms == null) return (Vector3[])path;

        Vector3[] points = new Vector3[transforms.Length];
        for (int i = 0; i < transforms.Length; ++i) points[i] = transforms[i].position;
        return points;
    }

    /// <summary>
    /// The "amount" argument, or the x/y/z arguments over the start value.
    /// </summary>
    Vector3 Amount(Vector3 start)
    {
        if (mArgs.Contains("amount")) return (Vector3)mArgs["amount"];
        Vector3 v = start;
        if (mArgs.Contains("x")) v.x = ToFloat(mArgs["x"]);
        if (mArgs.Contains("y")) v.y = ToFloat(mArgs["y"]);
        if (mArgs.Contains("z")) v.z = ToFloat(mArgs["z"]);
        return v;
    }

    /// <summary>
    /// The end value given by that key (a Vector3 or a Transform), or by x/y/z over the start value.
    /// </summary>
    Vector3 Target(string key, Vector3 start)
    {
        if (mArgs.Contains(key))
        {
            object value = mArgs[key];
            Transform t = value as Transform;
            if (t == null) return (Vector3)value;
            if (key == "scale") return t.localScale;
            if (key == "rotation") return mIsLocal ? t.localRotation.eulerAngles : t.eulerAngles;
            return mIsLocal ? t.localPosition : t.position;
        }
        return Amount(start);
    }

    /// <summary>
    /// The angle equal to "to" that lies nearest to "from" (the shorter way round).
    /// </summary>
    static float Closest(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return from + d;
    }

    float Length()
    {
        if (mPath == null) return Vector3.Distance(mFrom, mTo);
        float length = 0f;
        for (int i = 1; i < mPath.Length; ++i) length += Vector3.Distance(mPath[i - 1], mPath[i]);
        return length;
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            // iTween's own spring ease follows a different curve, so positions part-way through a
            // run differ here, though both end on the target value.
            case EaseType.spring:
                // Overshoots the end and settles on it.
                return t >= 1f ? 1f : 1f - (float)(Math.Exp(-6.0 * t) * Math.Cos(7.5 * t));
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            default:
                return t;
        }
    }

    void Update()
    {
        if (mStopped) return;

        float delta = mIgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

        if (mDelay > 0f)
        {
            mDelay -= delta;
            if (mDelay > 0f) return;
            delta = -mDelay;
            mDelay = 0f;
        }

        float step = mTime > 0f ? delta / mTime : 1f;
        mPercent += mReverse ? -step : step;

        if (mPercent < 1f && mPercent > 0f)
        {
            Apply(mPercent);
            return;
        }

        switch (mLoop)
        {
            case LoopType.loop:
                Apply(1f);
                mPercent -= Mathf.Floor(mPercent);
                break;
            case LoopType.pingPong:
                mPercent = Mathf.Clamp01(mPercent);
                Apply(mPercent);
                mReverse = mPercent >= 1f;
                break;
            default:
                Apply(1f);
                mStopped = true;
                Destroy(this);
                Complete();
                break;
        }
    }

    void Apply(float percent)
    {
        float t = Ease(mEase, percent);

        switch (mKind)
        {
            case Kind.Move:
                Vector3 pos = mPath != null ? Interp_2(mPath, t) : mFrom + (mTo - mFrom) * t;
                if (mOrientToPath && mPath != null && pos != Position()) transform.LookAt(pos);
                if (mIsLocal) transform.localPosition = pos;
                else transform.position = pos;
                break;

            case Kind.Scale:
                transform.localScale = mFrom + (mTo - mFrom) * t;
                break;

            case Kind.Rotate:
                Vector3 angles = mFrom + (mTo - mFrom) * t;
                if (mIsLocal) transform.localRotation = Quaternion.Euler(angles);
                else transform.eulerAngles = angles;
                break;

            case Kind.ShakeRotation:
                // A random turn within the amount, dying out towards the end of the run.
                float left = 1f - percent;
                transform.localRotation = Quaternion.Euler(mFrom + new Vector3(
                    UnityEngine.Random.Range(-mTo.x, mTo.x) * left,
                    UnityEngine.Random.Range(-mTo.y, mTo.y) * left,
                    UnityEngine.Random.Range(-mTo.z, mTo.z) * left));
                break;
        }
    }

    Vector3 Position()
    {
        return mIsLocal ? transform.localPosition : transform.position;
    }

    void Complete()
    {
        // Only the completion message is sent here. iTween also sends the onstart and onupdate
        // messages, which this stub ignores.
        if (!mArgs.Contains("oncomplete")) return;

        string method = mArgs["oncomplete"] as string;
        GameObject target = mArgs.Contains("oncompletetarget") ? mArgs["oncompletetarget"] as GameObject : gameObject;
        if (string.IsNullOrEmpty(method) || target == null) return;

        if (mArgs.Contains("oncompleteparams"))
            target.SendMessage(method, mArgs["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }
}
