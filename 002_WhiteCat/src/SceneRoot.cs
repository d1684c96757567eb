/*
 * Marks a level's scene root, holds its references and settings, and outlines the level's length
 * in the editor view. The red rectangle runs Length units forward from the root and markWidth
 * units toward negative x, and the yellow one lies beside it from markWidth out to 30 units.
 * LevelMaker finds this component after a scene loads and parents new items to it.
 */
using UnityEngine;

public class SceneRoot : MonoBehaviour
{
    public string ResName = string.Empty;
    public string Background = string.Empty;
    public float Length;

    public Light Directional_light;

    public Camera Main_Camera;

    public Transform _endMark;

    public static bool openMesh = false;
    public object data;

    public int type;

    public Material SkyMaterial;

    /// <summary>
    /// Width of the red band; the yellow band spans from this value to 30, so with 15 the two bands
    /// are equal.
    /// </summary>
    public const float markWidth = 15;
    void OnDrawGizmos()
    {
        Vector3 lefttop = transform.position;
        Vector3 bottomright = lefttop + Vector3.forward * Length;

        Gizmos.color = Color.red;
        Vector3[] markLine = new Vector3[4];

        markLine[0] = lefttop;
        markLine[1] = bottomright;
        markLine[2] = new Vector3(bottomright.x - markWidth, bottomright.y, bottomright.z);
        markLine[3] = new Vector3(lefttop.x - markWidth, lefttop.y, lefttop.z);

        Gizmos.DrawLine(markLine[0], markLine[1]);
        Gizmos.DrawLine(markLine[1], markLine[2]);
        Gizmos.DrawLine(markLine[2], markLine[3]);
        Gizmos.DrawLine(markLine[3], markLine[0]);

        Gizmos.color = Color.yellow;
        markLine = new Vector3[4];
        markLine[0] = new Vector3(lefttop.x - markWidth, lefttop.y, lefttop.z);
        markLine[1] = new Vector3(bottomright.x - markWidth, bottomright.y, bottomright.z);
        markLine[2] = new Vector3(bottomright.x - 30, bottomright.y, bottomright.z);
        markLine[3] = new Vector3(lefttop.x - 30, lefttop.y, lefttop.z);

        Gizmos.DrawLine(markLine[0], markLine[1]);
        Gizmos.DrawLine(markLine[1], markLine[2]);
        Gizmos.DrawLine(markLine[2], markLine[3]);
        Gizmos.DrawLine(markLine[3], markLine[0]);
    }
}
