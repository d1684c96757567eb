/*
 * The 3D camera that follows a target. SetCamera_* put the camera of a mode on the current
 * follow camera object (RuntimeGlobalValue.FollowCameraObj), point it at the target and make it
 * RuntimeGlobalValue.FollowCamera; the endless run uses FollowCamera_Normal, travel, boss and
 * reward this plain one. With no lookAtTarget the camera stays where it is. FixCamera sets a
 * fixed offset and angle; targetTurboMode pulls the camera back while speeding.
 */
using UnityEngine;

public class FollowCameraBase : MonoBehaviour
{
    public Transform lookAtTarget;
    public bool targetTurboMode;

    /// <summary>
    /// 相对目标的位置和相机角度
    /// </summary>
    protected Vector3 offset = new Vector3(0f, 2.5f, -4.5f);
    protected Vector3 euler = new Vector3(15f, 0f, 0f);

    protected Transform cachedTransform;

    protected virtual void Awake()
    {
        cachedTransform = transform;
    }

    protected virtual void LateUpdate()
    {
        if (lookAtTarget == null)
            return;
        Vector3 pos = offset;
        if (targetTurboMode)
        {
            pos *= 1.3f;
        }
        cachedTransform.position = lookAtTarget.position + pos;
        cachedTransform.rotation = Quaternion.Euler(euler);
    }

    public void FixCamera(Vector3 offset, Vector3 euler, Transform target)
    {
        this.offset = offset;
        this.euler = euler;
        lookAtTarget = target;
    }

    public static void SetCamera_Normal(Transform target)
    {
        SetCamera<FollowCamera_Normal>(target);
    }

    public static void SetCamera_Travel(Transform target)
    {
        SetCamera<FollowCameraBase>(target);
    }

    public static void SetCamera_Boss(Transform target)
    {
        SetCamera<FollowCameraBase>(target);
    }

    public static void SetCamera_Reward(Transform target)
    {
        SetCamera<FollowCameraBase>(target);
    }

    private static void SetCamera<T>(Transform target) where T : FollowCameraBase
    {
        GameObject obj = RuntimeGlobalValue.FollowCameraObj;
        if (obj == null)
            return;

        FollowCameraBase cam = null;
        foreach (FollowCameraBase c in obj.GetComponents<FollowCameraBase>())
        {
            c.enabled = c.GetType() == typeof(T);
            if (c.enabled)
                cam = c;
        }
        if (cam == null)
        {
            cam = obj.AddComponent<T>();
        }
        cam.lookAtTarget = target;
        RuntimeGlobalValue.FollowCamera = cam;
    }
}
