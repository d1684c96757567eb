/*
 * The endless run's camera. It sits at _initPos in the target's frame (turned by the side the
 * target runs to) with angles _initRot. Its height follows the target only while the target is
 * on the ground, or always while ForceSmoothY is on, and then smoothly, so jumps do not shake it.
 */
using UnityEngine;

public class FollowCamera_Normal : FollowCameraBase
{
    public Vector3 _initPos = new Vector3(0f, 2.5f, -4.5f);
    public Vector3 _initRot = new Vector3(15f, 0f, 0f);
    public bool ForceSmoothY = false;

    private float _pitch = 0f;
    private float _y;
    private bool _started = false;

    /// <summary>
    /// 高度跟随的快慢
    /// </summary>
    private const float smoothY = 5f;

    /// <summary>
    /// 转到角色的另一侧 0:正向 180:反向
    /// </summary>
    public void SwicthToOtherSide(float pitch)
    {
        _pitch = pitch;
    }

    protected override void LateUpdate()
    {
        if (lookAtTarget == null)
            return;

        Quaternion side = Quaternion.Euler(0f, _pitch, 0f);
        Vector3 pos = _initPos;
        if (targetTurboMode)
        {
            pos *= 1.3f;
        }
        Vector3 target = lookAtTarget.position + side * pos;

        CharacterController controller = lookAtTarget.GetComponent<CharacterController>();
        if (!_started)
        {
            _started = true;
            _y = target.y;
        }
        else if (ForceSmoothY || (controller != null && controller.isGrounded))
        {
            _y = Mathf.Lerp(_y, target.y, Mathf.Clamp01(Time.deltaTime * smoothY));
        }
        target.y = _y;

        cachedTransform.position = target;
        cachedTransform.rotation = side * Quaternion.Euler(_initRot);
    }
}
