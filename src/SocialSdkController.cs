/*
 * Sends share setup and share requests to the current Android activity, calling its methods by
 * name.
 */
using UnityEngine;

public class SocialSdkController {

	public static void InitSocial(string umengAppKey, string title, string content, string url, bool useQQ, bool useWeixin, bool useWeibo)
	{
		// An object[] passed directly becomes the params array, so initShare receives seven
		// separate arguments in this order.
		object[] args = {umengAppKey, title, content, url, useQQ, useWeixin, useWeibo};
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("initShare", args);
	}

	public static void OpenShare(string shareContent, string shareTitle)
	{
		Debug.Log(shareTitle);
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("openShare",shareContent, shareTitle);
	}

	public static void OpenShare(string shareContent)
	{
		// The one-argument form sends an empty title rather than null.
		OpenShare(shareContent, string.Empty);
	}
}
