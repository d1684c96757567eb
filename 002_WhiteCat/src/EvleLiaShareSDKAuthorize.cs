/*
 * Requests ShareSDK authorization for a platform and remembers that platform, so later calls can
 * cancel or check authorization for it.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class EvleLiaShareSDKAuthorize : MonoBehaviour {
	
	private PlatformType mType = PlatformType.Any;
	public void Authorize(PlatformType type)
	{
		ShareSDK.authorize(type, CreateCallBack());
		// This is stored after the authorize request, so cancel and query act on the latest type;
		// before any Authorize call they use PlatformType.Any.
		this.mType = type;
	}
	
	public void CancelAuthorize()
	{
		ShareSDK.cancelAuthorie(this.mType);
	}

	public bool HasAuthorized()
	{
		return ShareSDK.hasAuthorized(this.mType);
	}
	
	private AuthResultEvent CreateCallBack()
	{
		AuthResultEvent handler = delegate(ResponseState state, PlatformType type, Hashtable error)
		{ 
			if (state == ResponseState.Success)
			{
			}
			else if (state == ResponseState.Fail)
			{
			}
			else if (state == ResponseState.Cancel)
			{
			}
		}; 
		return handler;
	}
}
