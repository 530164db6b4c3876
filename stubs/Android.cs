// Stand-in for Unity's bridge to Java on Android (AndroidJavaClass, AndroidJavaObject). The Android
// player, and the Umeng analytics and share SDKs that it carries, are not rebuilt: every Call and
// CallStatic prints one line naming the class or the activity, the method and its arguments.
using System;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string javaName;

		internal AndroidJavaObject(string javaName) { this.javaName = javaName; }

		public void Call(string methodName, params object[] args) { Print(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }

		void Print(string methodName, object[] args)
		{
			Console.WriteLine("Android: " + javaName + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")");
		}

		public void Dispose() { }
		public override string ToString() { return javaName; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		/// <summary>A static field's object, such as UnityPlayer's currentActivity.</summary>
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(fieldName);
		}
	}
}

namespace UMGameAnalyticsLibForAndroid
{
	/// <summary>Stand-in for Umeng's game-analytics Unity plugin: nothing to set up without Android.</summary>
	public class UMGameAnalyticsTool
	{
		public static void Init(UnityEngine.AndroidJavaClass agent) { }
	}
}
