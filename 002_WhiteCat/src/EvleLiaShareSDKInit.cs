/*
 * Opens ShareSDK with an app key and registers each platform's key, secret and optional redirect
 * URI.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class EvleLiaShareSDKInit : MonoBehaviour {
	
	public void InitShareSDK(string appKey)
	{
        ShareSDK.setCallbackObjectName(this.gameObject.name);
        ShareSDK.open(appKey);
	}
	
	public void InitPlatform(string appKey, string appSecret, string uri, PlatformType type)
	{
		Hashtable config = new Hashtable();
		config.Add("app_key", appKey);
		config.Add("app_secret", appSecret);
		// A null, empty or whitespace-only URI leaves redirect_uri out of the config, and the
		// three-argument overload always takes this path.
		if (uri != null && !string.IsNullOrEmpty(uri.Trim()))
		{
			config.Add("redirect_uri", uri);
		}
		ShareSDK.setPlatformConfig(type, config);
	}
    public void InitPlatform(string appKey, string appSecret, PlatformType type)
    {
        InitPlatform(appKey, appSecret, null, type);
    }
}
