/*
 * Static wrappers that call score and ranking methods on the current Android activity through
 * Unity's Java bridge. Each call fetches currentActivity from UnityPlayer and invokes a method by
 * name. The activity must therefore define SSWInit, SSWUpdateScore and the SSWShowRank variants,
 * with parameter types matching those passed here.
 */
using UnityEngine;

public class SSWPlatform {

	public static void InitSSW(string appid, string secret)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("SSWInit",appid,secret);
	}

	public static void ReportScore(string score)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		// The score goes across as a string, and this wrapper disposes its Java references once
		// the call returns.
		obj.Call("SSWUpdateScore",score);
		obj.Dispose();
		pluginClass.Dispose();
	}

	public static void ShowRank()
	{

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("SSWShowRank");
	}

	public static void ShowRank(bool order)
	{

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("SSWShowRank",order);
	}

	public static void ShowRank(bool order, string mode)
	{

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("SSWShowRank",order,mode);
	}
}
