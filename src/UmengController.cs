/*
 * Wraps the Umeng game analytics agent on Android. The agent class and the current activity are
 * looked up once, on first use of Agent or Context, through a nested holder class. Each wrapper
 * calls a static agent method by name, passing the activity first. InitUmeng sets channel, which
 * the two-argument onResume is given by EasySDK.
 */
using UnityEngine;

public class UmengController {

	private static class SingletonHolder{
		public static AndroidJavaClass instance_mobclick;
		public static AndroidJavaObject instance_context;

		/// <summary>
		/// A static constructor runs once, on first access to the holder, so the Java lookups
		/// happen lazily and a single time.
		/// </summary>
		static SingletonHolder(){
			instance_mobclick = new AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
			UMGameAnalyticsLibForAndroid.UMGameAnalyticsTool.Init(instance_mobclick);
			// The using block disposes only the UnityPlayer class reference; the activity object
			// it returned is kept in instance_context.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				instance_context = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}

	public static string channel = null; 

	protected static AndroidJavaClass Agent{
		get{
			return SingletonHolder.instance_mobclick;
		}
	}

	protected static AndroidJavaObject Context{
		get{
			return SingletonHolder.instance_context;
		}
	}

	public static void InitUmeng(string appkey)
	{
		

		channel = "91";
		UMGameAgentInit();
		
		// Right after init, a level named Game is reported as started.
		Agent.CallStatic("startLevel", new object[] { "Game" });
	}
	
	public static void UmengFeedBack()
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject obj = pluginClass.GetStatic<AndroidJavaObject>("currentActivity");
		obj.Call("ShowFeedback");
	}

	//----------------------------common.android 接口----------------------------
	public static void UMGameAgentInit()
	{
		// The agent's init receives the activity as its context.
		Agent.CallStatic("init", new object[] { Context });
	}

	public static void onResume()
	{
		Agent.CallStatic("onResume", new object[] { Context });
	}

	public static void onResume(string appkey, string channelId)
	{
		Agent.CallStatic("onResume", new object[] { Context, appkey, channelId });
	}

	public static void onPause()
	{
		Agent.CallStatic("onPause", new object[] { Context });
	}

	public static void onKillProcess()
	{
		Agent.CallStatic("onKillProcess", new object[] { Context });
	}
}
