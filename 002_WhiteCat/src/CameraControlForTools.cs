/*
 * Plays one scripted camera move relative to a LevelItem: a zoom along the view direction, a
 * position or angle offset, or a move along a point path. Each move is eased in over fadeTime,
 * held for duration and eased back over revertTime. FixCamera must run before Start reads
 * _paramCam. The Start coroutine advances state on timers, Update passes each frame to the handler
 * for the camera mode, and a handler turns each Start state into Fade or Revert once it has set
 * its endpoints. Handlers write only the static _initPos and _initRot, which LateUpdate applies
 * every frame.
 */
using GameCommon;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WhiteCat;

public class CameraControlForTools : MonoBehaviour
{
    public enum CameraMoveState
    {
        Delay,
        StartFade,
        Fade,
        StartDuration,
        Duration,
        StartRevert,
        Revert
    }

    private IIParam_Camera _paramCam;
    private IIParam_Move _paramMov;

    /// <summary>
    /// Endpoints of the current leg; they are swapped at StartRevert so the revert runs from the
    /// reached value back to the start.
    /// </summary>
    private Vector3 fromV;
    private Vector3 toV;

    private CameraMoveState state;
    /// <summary>
    /// Progress of the current leg, grown by deltaTime over the leg's time and clamped to 0..1
    /// before easing; a zero time gives infinity, which clamps to 1 and jumps straight to the end.
    /// </summary>
    private float percent;
    private Vector3[] points;

    /// <summary>
    /// Shared by all instances: _initPos is the camera offset in lookAtTarget's local space and
    /// _initRot the camera's world Euler angles.
    /// </summary>
    public static Vector3 _initPos;
    public static Vector3 _initRot;
    public static Transform lookAtTarget;

    #region 工具函数
    /// <summary>
    /// (int)iic.method indexes this array, so the order here decides which curve each method value
    /// selects; every revert uses entry 0, Linear.
    /// </summary>
    public static Func<float, float>[] _interpolates =
    {
        Interpolation.Linear,
        Interpolation.Square,
        Interpolation.Random,
        Interpolation.EaseIn,
        Interpolation.EaseOut,
        Interpolation.EaseInEaseOut,
        Interpolation.EaseInStrong,
        Interpolation.EaseOutStrong,
        Interpolation.EaseInEaseOutStrong,
        Interpolation.BackInEaseOut,
        Interpolation.EaseInBackOut,
        Interpolation.BackInBackOut,
        Interpolation.Triangle,
        Interpolation.Parabolic,
        Interpolation.Bell,
        Interpolation.Sine
    };
    #endregion

    /// <summary>
    /// Example: delay 1, fadeTime 2, duration 3 and revertTime 2 start the ease at 1s, hold from
    /// 3s, revert from 6s and remove the component one frame after 8s; between these points values
    /// stay at what the last frame wrote.
    /// </summary>
    private IEnumerator Start()
    {
        state = CameraMoveState.Delay;
        yield return new WaitForSeconds(_paramCam.delay);

        state = CameraMoveState.StartFade;
        yield return new WaitForSeconds(_paramCam.fadeTime);

        state = CameraMoveState.StartDuration;
        yield return new WaitForSeconds(_paramCam.duration);

        state = CameraMoveState.StartRevert;
        yield return new WaitForSeconds(_paramCam.revertTime);

        yield return null;
        Destroy(this);
    }

    private void Update()
    {
        // During the delay no handler runs, but LateUpdate already holds the camera at its fixed
        // offset.
        if (state == CameraMoveState.Delay)
        {
            return;
        }

        switch (_paramCam.cameraMode)
        {
            case IIParam_Camera.CameraMode.ZoomIn:
            case IIParam_Camera.CameraMode.ZoomOut:
                OnZoom(_paramCam);
                break;

            case IIParam_Camera.CameraMode.ChangePostion:
                OnChangePostion(_paramCam);
                break;

            case IIParam_Camera.CameraMode.ChangeAngle:
                OnChangeAngle(_paramCam);
                break;

            case IIParam_Camera.CameraMode.PathMove:
                if (_paramMov == null)
                {
                    break;
                }
                OnPathMove(_paramMov, _paramCam);
                break;
        }
    }

    private void OnZoom(IIParam_Camera iic)
    {
        if (state == CameraMoveState.StartFade)
        {
            fromV = _initPos;
            // Example: _initRot (0,90,0) and zoomDis 2 turn (0,0,2) into (2,0,0), so ZoomIn adds 2
            // along the camera's forward axis and ZoomOut subtracts it.
            var direction = iic.cameraMode == IIParam_Camera.CameraMode.ZoomIn ? 1 : -1;
            toV = Quaternion.Euler(_initRot) * new Vector3(0, 0, iic.zoomDis) * direction + _initPos;
            percent = 0;
            state = CameraMoveState.Fade;
        }

        if (state == CameraMoveState.Fade)
        {
            percent += Time.deltaTime / iic.fadeTime;
            _initPos = Vector3.Lerp(fromV,toV, _interpolates[(int)iic.method].Invoke(Mathf.Clamp01(percent)));
        }

        if (state == CameraMoveState.StartRevert)
        {
            // With no revert time the value snaps back to the start; state stays StartRevert, so
            // this repeats each frame until the component is removed.
            if (_paramCam.revertTime == 0)
            {
                _initPos = fromV;
                return;
            }

            var tV = fromV;
            fromV = toV;
            toV = tV;

            percent = 0;
            state = CameraMoveState.Revert;
        }

        if (state == CameraMoveState.Revert)
        {
            percent += Time.deltaTime / iic.revertTime;
            _initPos = Vector3.Lerp(fromV, toV, _interpolates[0].Invoke(Mathf.Clamp01(percent)));
        }
    }

    private void OnChangePostion(IIParam_Camera iic)
    {
        if (state == CameraMoveState.StartFade)
        {
            fromV = _initPos;
            // targetPos is an offset added to the current position, not an absolute point.
            toV = _initPos + LevelItem.ToUnityVector3(iic.targetPos);
            percent = 0;
            state = CameraMoveState.Fade;
        }

        if (state == CameraMoveState.Fade)
        {
            percent += Time.deltaTime / iic.fadeTime;
            _initPos = Vector3.Lerp(fromV, toV, _interpolates[(int)iic.method].Invoke(Mathf.Clamp01(percent)));
        }

        if (state == CameraMoveState.StartRevert)
        {
            if (_paramCam.revertTime == 0)
            {
                _initPos = fromV;
                return;
            }

            var tV = fromV;
            fromV = toV;
            toV = tV;

            percent = 0;
            state = CameraMoveState.Revert;
        }

        if (state == CameraMoveState.Revert)
        {
            percent += Time.deltaTime / iic.revertTime;
            _initPos = Vector3.Lerp(fromV, toV, _interpolates[0].Invoke(Mathf.Clamp01(percent)));
        }
    }

    private void OnChangeAngle(IIParam_Camera iic)
    {
        if (state == CameraMoveState.StartFade)
        {
            fromV = _initRot;
            toV = _initRot + LevelItem.ToUnityVector3(iic.targetRot);
            percent = 0;
            state = CameraMoveState.Fade;
        }

        if (state == CameraMoveState.Fade)
        {
            percent += Time.deltaTime / iic.fadeTime;
            _initRot = Vector3.Lerp(fromV, toV, _interpolates[(int)iic.method].Invoke(Mathf.Clamp01(percent)));
        }

        if (state == CameraMoveState.StartRevert)
        {
            if (_paramCam.revertTime == 0)
            {
                _initRot = fromV;
                return;
            }

            var tV = fromV;
            fromV = toV;
            toV = tV;

            percent = 0;
            state = CameraMoveState.Revert;
        }

        if (state == CameraMoveState.Revert)
        {
            percent += Time.deltaTime / iic.revertTime;
            _initRot = Vector3.Lerp(fromV, toV, _interpolates[0].Invoke(Mathf.Clamp01(percent)));
        }
    }

    private void OnPathMove(IIParam_Move iim, IIParam_Camera iic)
    {
        if (state == CameraMoveState.StartFade)
        {
            var list = new List<Vector3>(Helper.ToUnityVector3List(iim.points));
            // If the path does not begin within 0.1 of the current offset, the current offset is
            // prepended so the move starts where the camera is.
            if (Vector3.Distance(_initPos, list[0]) > 0.1f)
            {
                list.Insert(0, _initPos);
            }
            points = list.ToArray();
            fromV = points[0];
            percent = 0;
            state = CameraMoveState.Fade;
        }

        if (state == CameraMoveState.Fade)
        {
            percent += Time.deltaTime / iic.fadeTime;
            _initPos = iTween.Interp_2(points, _interpolates[(int)iic.method].Invoke(Mathf.Clamp01(percent)));
        }

        if (state == CameraMoveState.StartRevert)
        {
            if (_paramCam.revertTime == 0)
            {
                _initPos = fromV;
                return;
            }
            var list = new List<Vector3>(points);
            // Reversing the points lets the same sampling run the path backwards.
            list.Reverse();
            points = list.ToArray();

            percent = 0;
            state = CameraMoveState.Revert;
        }

        if (state == CameraMoveState.Revert)
        {
            percent += Time.deltaTime / iic.revertTime;
            _initPos = iTween.Interp_2(points, _interpolates[0].Invoke(Mathf.Clamp01(percent)));
        }
    }

    public void FixCamera(Vector3 localPos, Vector3 localRot, LevelItem item)
    {
        Transform tsf = item.transform;

        _paramCam = item.InnerData.GetParam<IIParam_Camera>();
        _paramMov = item.InnerData.GetParam<IIParam_Move>();

        if (tsf == null)
        {
            return;
        }

        // Static, so the most recent FixCamera call sets the target for every instance.
        lookAtTarget = tsf;

        _initPos = localPos;
        _initRot = localRot;

        transform.position = lookAtTarget.TransformPoint(localPos);
        transform.eulerAngles = _initRot;
    }

    void LateUpdate()
    {
        // Runs after Update's handlers, so each frame the camera uses that frame's offsets and
        // follows the target's movement.
        transform.position = lookAtTarget.TransformPoint(_initPos);
        transform.eulerAngles = _initRot;

    }
}
