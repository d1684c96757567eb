/*
 * Builds ShareSDK content hashtables and sends them either to one platform or through the SDK
 * share menu for several platforms. Every table starts from CreateBaseHashtable, and the share
 * methods then add their URL or image keys before passing a result callback.
 */
using System;
using cn.sharesdk.unity3d;

using UnityEngine;
using System.Collections;

public class EvleLiaShareSDKShareContent : MonoBehaviour {
    //ContentKey Names
    private const String KEY_TITLE = "title";
    private const String KEY_CONTENT = "content";
    private const String KEY_DESC = "description";
    private const String KEY_TYPE = "type";
    private const String KEY_IMAGE = "image";
    private const String KEY_MUSIC = "musicUrl";
    private const String KEY_SSO = "disableSSOWhenAuthorize";
    private const String KEY_URL = "url";
    private const String KEY_SITE_URL = "siteUrl";
    private const String KEY_SITE = "site";

    private const bool IsSSOAuthorize = false;


	/// <summary>
	/// Title and description are set empty. The SSO flag is stored as the text from bool.ToString,
	/// here "False", and the content type as its integer value in text, so every value in the table
	/// is a string.
	/// </summary>
	private Hashtable CreateBaseHashtable(string content, ContentType type) 
	{
		Hashtable content_base = new Hashtable();

		content_base[KEY_TITLE] = string.Empty;
        content_base[KEY_CONTENT] = content;
		content_base[KEY_DESC] = string.Empty;
		
        content_base[KEY_SSO] = (EvleLiaShareSDKShareContent.IsSSOAuthorize).ToString();
        content_base[KEY_TYPE] = Convert.ToString((int)type);
        return content_base;
    }

	/// <summary>
	/// Share the text.
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="type">Type.</param>
    public void ShareText(string content,PlatformType type)
    {
        Hashtable content_text = CreateBaseHashtable(content, ContentType.Text);

        ShareSDK.shareContent(type, content_text, CreateCallBack("TEXT"));

    }

	/// <summary>
	/// Shares the URL.
	/// </summary>
	/// <param name="content">Content.</param>
	/// <param name="url">URL.</param>
	/// <param name="type">Type.</param>
	public void ShareUrl(string content, string url,PlatformType type) {
        // News type, with url and siteUrl both set to the same link.
        Hashtable content_link = CreateBaseHashtable(content,  ContentType.News);
		content_link [KEY_URL] = url;
        content_link[KEY_SITE_URL] = url;
		ShareSDK.shareContent(type, content_link, CreateCallBack("URL"));
    }

	public void SharePlatforms(string content, string imgpath, string web, PlatformType[] types)
    {
        // The image path and web link are added to a Text-type base table before the menu is
        // shown.
        Hashtable content_base = CreateBaseHashtable(content, ContentType.Text);		
        content_base[KEY_IMAGE] = imgpath;
		content_base[KEY_URL] = web;
		
		// The position 0,0 and a left arrow are passed as the menu's placement arguments.
		ShareSDK.showShareMenu(types, content_base, 0, 0, MenuArrowDirection.Left, CreateCallBack("Platforms"));
    }
    
    private ShareResultEvent CreateCallBack(string flag)
    {
        ShareResultEvent handler = delegate(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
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
