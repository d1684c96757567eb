/*
 * Samples jump arcs and draws them as gizmos, so level spacing can be measured against them.
 * SampleJump gives a point at time t from a forward speed and an upward speed, with separate
 * rising and falling gravity; the six-argument form can hold the peak for a while and records rise
 * time, fall time and peak height in public fields. The SampleJump_ variants use fixed parameters,
 * or inspector fields for the first arc in editorMode. OnDrawGizmos chains three arcs, each
 * starting where the previous one is sampled at jump2st or jump3st.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCommon;
public class MeasuringTool : MonoBehaviour
{
    //用时间计算比位移计算得到的轨迹更精确
    public float g_up = 19.6f;
    public float g_down = 19.6f;

    public float timeZ;

    public float upTime;
    public float downTime;
    public float topPoint;

    public bool editorMode;
    public float speed_up = 4.5f;
    public float speedZ = 3f;

    public int pointCount = 25;
    public float jump2st = 0.5f;
    public float jump3st = 0.5f;

    private static MeasuringTool _instanceObj;

    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Rises as a parabola under g1 until the vertical speed reaches zero, then falls from the peak
    /// under g2; vy 8 and g1 30 give a peak of 64 / 60 ≈ 1.07 at t ≈ 0.27, while z grows linearly
    /// at vz.
    /// </summary>
    public Vector3 SampleJump(float vz, float vy, float t, float g1, float g2)
    {
        Vector3 point = new Vector3();
        point.z = vz * t;
        float verticalSpeed = vy - g1 * t;
        float upDuration = vy / g1;
        float peakHeight = Mathf.Pow(vy, 2) / (2 * g1);
        if (verticalSpeed >= 0)
            point.y = vy * t - 0.5f * g1 * Mathf.Pow(t, 2);
        else
        {
            point.y = peakHeight - 0.5f * g2 * Mathf.Pow(t - upDuration, 2);
        }

        return point;
    }

    /// <summary>
    /// Holds the peak height for t2 seconds before falling, and every call overwrites upTime,
    /// downTime and topPoint.
    /// </summary>
    public Vector3 SampleJump(float vz, float vy, float t, float g1, float g2, float t2)
    {
        Vector3 point = new Vector3();
        point.z = vz * t;
        float upDuration = vy / g1;
        float peakHeight = Mathf.Pow(vy, 2) / (2 * g1);
        if (t < upDuration)
            point.y = vy * t - 0.5f * g1 * Mathf.Pow(t, 2);
        else if (t >= upDuration && t < upDuration + t2)
            point.y = peakHeight;
        else
            point.y = peakHeight - 0.5f * g2 * Mathf.Pow(t - upDuration - t2, 2);

        upTime = upDuration;
        // Fall time from the peak under g2, plus the hold; a peak of 1.07 with g2 20 gives about
        // 0.33 s plus t2.
        downTime = Mathf.Sqrt(2 * peakHeight / g2) + t2;
        topPoint = peakHeight;
        return point;
    }

    public Vector3 SampleJump_1(float t)
    {
        if (editorMode)
        {
            return SampleJump(speedZ, speed_up, t, g_up, g_down, timeZ);
        }
        else
        {
            return SampleJump(speedZ, 8, t, 30, 20);
        }
    }

    public Vector3 SampleJump_2(float t)
    {
        if (editorMode)
        {
            return SampleJump(speedZ, 8f, t, 30f, 20f);
        }
        else
        {
            return SampleJump(speedZ, 5.34f, t, 20, 20);
        }
    }

    public Vector3 SampleJump_3(float t)
    {
        if (editorMode)
        {
            return SampleJump(speedZ, 5.34f, t, 20, 20);
        }
        else
        {
            return SampleJump(speedZ, 5.34f, t, 20, 20);
        }
    }

    public Vector3 SampleJump_Monster(float t)
    {
        if (editorMode)
        {
            // In editorMode nothing is sampled for the monster arc, so its red line collapses to
            // the origin.
            return Vector3.zero;
        }
        else
        {
            return SampleJump(speedZ, 6.5f, t, 30, 20);
        }
    }

    void OnDrawGizmos()
    {
        List<Vector3> points = new List<Vector3>();
        Gizmos.matrix = transform.localToWorldMatrix;
        // Each arc uses pointCount samples 0.02 s apart, so the default of 25 covers 0 to 0.48 s.
        for (int i = 0; i < pointCount; i++)
        {
            points.Add(SampleJump_1(i * 0.02f));
        }

        iTween.DrawLine(points.ToArray(), Color.black);

        points.Clear();

        Vector3 p2 = SampleJump_1(jump2st);

        for (int i = 0; i < pointCount; i++)
        {
            points.Add(SampleJump_2(i * 0.02f) + p2);
        }

        iTween.DrawLine(points.ToArray(), Color.grey);

        points.Clear();

        Vector3 p3 = SampleJump_2(jump3st);

        for (int i = 0; i < pointCount; i++)
        {
            points.Add(SampleJump_3(i * 0.02f) + p2 + p3);
        }

        iTween.DrawLine(points.ToArray(), Color.white);
        points.Clear();

        for (int i = 0; i < pointCount; i++)
        {
            points.Add(SampleJump_Monster(i * 0.02f));
        }

        iTween.DrawLine(points.ToArray(), Color.red);
    }

    public static MeasuringTool InstanceObj
    {
        get
        {
            // Looks the tool up by object name on every read and instantiates the MeasuringTool
            // resource when none is found, refreshing the cached field each time.
            GameObject target = GameObject.Find("MeasuringTool_ForPath");
            if (target == null)
            {
                target = GameObject.Instantiate(Resources.Load<GameObject>("MeasuringTool")) as GameObject;
                target.name = "MeasuringTool_ForPath";
            }
            _instanceObj = target.GetComponent<MeasuringTool>();
            return _instanceObj;
        }
    }
}
