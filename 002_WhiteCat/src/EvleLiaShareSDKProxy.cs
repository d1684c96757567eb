/*
 * Links the init, authorize and share components on one GameObject. Awake caches them,
 * InitPlatforms opens ShareSDK and configures Sina Weibo, WeChat Timeline and QZone, and
 * SharePlatforms shows a share menu for those same three platforms. InitPlatforms must run before
 * anything is shared.
 */
using System;
using UnityEngine;
using cn.sharesdk.unity3d;

[RequireComponent(typeof(EvleLiaShareSDKInit))]
[RequireComponent(typeof(EvleLiaShareSDKAuthorize))]
[RequireComponent(typeof(EvleLiaShareSDKShareContent))]
public class EvleLiaShareSDKProxy : MonoBehaviour
{
	private const String ShareSDK_APPID   = "YOUR_SHARESDK_APP_KEY";
    private const String SinaWeibo_AppKey = "YOUR_SINAWEIBO_APP_KEY";
    private const String SinaWeibo_AppSecret = "YOUR_SINAWEIBO_APP_SECRET";
    private const String TencentWeibo_AppKey = "";
    private const String TencentWeibo_AppSecret = "";
    private const String TencentWeixin_AppKey = "YOUR_WECHAT_APP_ID";
    private const String TencentWeixin_AppSecret = "YOUR_WECHAT_APP_SECRET";
    private const String TencentQZone_AppKey = "YOUR_QZONE_APP_ID";
    private const String TencentQZone_AppSecret = "YOUR_QZONE_APP_KEY";

    private EvleLiaShareSDKInit  mSDKInit;
    private EvleLiaShareSDKAuthorize mSDKAuth;
    private EvleLiaShareSDKShareContent mSDKShare;
    private void Awake()
    {
        // The RequireComponent attributes make Unity add these components next to this one, so
        // these lookups have something to find.
        mSDKInit = this.GetComponent<EvleLiaShareSDKInit>();
        mSDKAuth = this.GetComponent<EvleLiaShareSDKAuthorize>();
        mSDKShare = this.GetComponent<EvleLiaShareSDKShareContent>();
    }

    public void InitPlatforms()
    {
        // The SDK is opened before any platform config is set, and each platform gets the same
        // redirect URI.
        mSDKInit.InitShareSDK(ShareSDK_APPID);
        mSDKInit.InitPlatform(SinaWeibo_AppKey, SinaWeibo_AppSecret, "http://www.studio.example/", PlatformType.SinaWeibo);
        mSDKInit.InitPlatform(TencentWeixin_AppKey, TencentWeixin_AppSecret, "http://www.studio.example/", PlatformType.WeChatTimeline); 
        mSDKInit.InitPlatform(TencentQZone_AppKey, TencentQZone_AppSecret, "http://www.studio.example/", PlatformType.QZone); 
    }

    public void SharePlatforms(string content, string imgpath, string web)
    {
        // This list matches the platforms configured in InitPlatforms.
        PlatformType[] types = {
            PlatformType.SinaWeibo,
            PlatformType.WeChatTimeline,
            PlatformType.QZone
        };
        this.mSDKShare.SharePlatforms(content, imgpath, web, types);
    }
}
