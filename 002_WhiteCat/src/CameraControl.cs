/*
 * Temporarily moves or turns the shared follow camera for a scene item and then brings it back.
 * Begin picks up the camera and the item's IIParam_Camera. The Start coroutine runs the phases:
 * wait delay, animate for duration, raise isRevert, wait one more second, then remove the
 * component. Update hands each frame to the handler for the configured mode. Each handler sets its
 * target and speed on its first call and saves the original value, then aims back at that value
 * once isRevert is raised.
 */
using UnityEngine;
using System.Collections;
using GameCommon;

///<summary>
/// 相机相关处理
///</summary>
public class CameraControl : MonoBehaviour 
{
    private FollowCamera_Normal _followCam;
    private IIParam_Camera _param;
    private float speed;
    private Vector3 toV;
    private bool prepared = false;

    private bool inUpdate = false;
	/// <summary>
	/// Must run in the same frame the component is added, before Start, because Start reads _param.
	/// The component removes itself when the global camera is not a FollowCamera_Normal or the item
	/// has no camera parameter.
	/// </summary>
	public void Begin (ScenceInteractItem item)
    {
        if (RuntimeGlobalValue.FollowCamera is FollowCamera_Normal)
        {
            _followCam = RuntimeGlobalValue.FollowCamera as FollowCamera_Normal;
            _param = item.InnerData.GetParam<IIParam_Camera>();
            if (_followCam == null || _param == null)
            {
                Destroy(this);
            }
        }
        else
        {
            Destroy(this);
        }
    }
    IEnumerator Start()
    {
        yield return new WaitForSeconds(_param.delay);
        inUpdate = true;
        yield return new WaitForSeconds(_param.duration);
        // Raised once; the next handler call consumes it and resets it. The one-second wait that
        // follows leaves room for the 0.5-second return.
        isRevert = true;
        yield return new WaitForSeconds(1.0f);
        Destroy(this);
    }

    private Vector3 savedValue;
    private bool isRevert = false;
    void Update()
    {
        if (inUpdate == false)
            return;
        if (_param.cameraMode == IIParam_Camera.CameraMode.ZoomIn || _param.cameraMode == IIParam_Camera.CameraMode.ZoomOut)
        {
            OnZoom(_param);
        }
        else if (_param.cameraMode == IIParam_Camera.CameraMode.ChangePostion)
        {
            OnChangePostion(_param);
        }
        else if (_param.cameraMode == IIParam_Camera.CameraMode.ChangeAngle)
        {
            OnChangeAngle(_param);
        }
    }
    void OnZoom(IIParam_Camera iic)
    {
        if (!prepared)
        {
            float direction = iic.cameraMode == IIParam_Camera.CameraMode.ZoomIn ? 1.0f : -1.0f;
            toV = Quaternion.Euler(_followCam._initRot) * new Vector3(0, 0, iic.zoomDis) * direction + _followCam._initPos;
            // The target lies zoomDis along the camera's initial forward axis, toward it for
            // ZoomIn and away for ZoomOut. Example: zoomDis 4 and fadeTime 2 give 2 units per
            // second. The return then uses 4 / 0.5 = 8 units per second, based on zoomDis rather
            // than on the distance actually covered.
            speed = iic.zoomDis / iic.fadeTime;
            prepared = true;
            savedValue = _followCam._initPos;
        }
        if (isRevert)
        {
            toV = savedValue;
            speed = iic.zoomDis / 0.5f;
            isRevert = false;
        }
        _followCam._initPos = Vector3.MoveTowards(_followCam._initPos, toV, Time.deltaTime * speed);
    }
    void OnChangePostion(IIParam_Camera iic)
    {
        if (!prepared)
        {
            toV = Helper.ToUnityVector3(iic.targetPos);
            speed = Vector3.Distance(_followCam._initPos, toV) / iic.fadeTime;
            prepared = true;
            savedValue = _followCam._initPos;
        }
        if (isRevert)
        {
            toV = savedValue;
            speed = Vector3.Distance(_followCam._initPos, toV) / 0.5f;
            isRevert = false;
        }
        _followCam._initPos = Vector3.MoveTowards(_followCam._initPos, toV , Time.deltaTime * speed);
    }
    void OnChangeAngle(IIParam_Camera iic)
    {
        if (!prepared)
        {
            toV = Helper.ToUnityVector3(iic.targetRot);
            speed = Vector3.Distance(_followCam._initRot, toV) / iic.fadeTime;
            prepared = true;
            savedValue = _followCam._initRot;
        }
        if (isRevert)
        {
            toV = savedValue;
            speed = Vector3.Distance(_followCam._initRot, toV) / 0.5f;
            isRevert = false;
        }
        _followCam._initRot = Vector3.MoveTowards(_followCam._initRot, toV, Time.deltaTime * speed);
    }
}
