/*
 * Wraps PlayerPrefs so every key is stored under the app id set by Init followed by an underscore,
 * keeping one game's keys in their own group. Every accessor first checks that Init has run. If it
 * has not, the accessor logs an error and stores nothing, and the getters return 0 or an empty
 * string instead of the stored or default value. DeleteAll and Save act on all PlayerPrefs, not
 * only the prefixed keys.
 */
using UnityEngine;
using System.Text;


/// <summary>
/// sswappid内部使用进行文件保存的key分组，一个游戏的所有key应该是一样的
/// </summary>
public class SSWPrefs
{
 
		/// <summary>
		/// Replaced by whatever Init is given; the accessors refuse to run before Init, so this
		/// starting value never reaches a key.
		/// </summary>
		public static string sswAppid = "10000";
		public static void Init(string sswAppid)
	{	
		SSWPrefs.sswAppid = sswAppid;
		hasInited = true;
	}


 	#region 添加接口
	/// <summary>
	/// Set once by Init and never cleared.
	/// </summary>
	private static bool hasInited = false;
	private static bool checkInit()
	{		
		if (!hasInited) {
		
			Debug.LogError("请先初始化随身玩id,在使用SSWPrefs之前先调用SSWPrefs.Init(\"sswappid\")");
			return false;
		}
		return true;
	}
		
		public static void SetInt(string key, int value)
		{
			if (!checkInit()) {
				return;
			} 
			PlayerPrefs.SetInt (sswAppid + "_" + key, value);
		}
		

	public static void SetFloat(string key, float value)
	{
		if (!checkInit()) {
			return;
		} 
			PlayerPrefs.SetFloat (sswAppid + "_" + key, value);
	}


	public static void SetString(string key, string value)
	{
		if (!checkInit()) {
			return;
		} 
			PlayerPrefs.SetString (sswAppid + "_" + key, value);
	}



	public static int GetInt(string key, int defaultValue)
	{
		if (!checkInit()) {
			return 0;
		} 
			return PlayerPrefs.GetInt (sswAppid + "_" + key, defaultValue
		                           );
	}


	/// <summary>
	/// Without a default, PlayerPrefs returns 0 for a missing key.
	/// </summary>
	public static int GetInt(string key)
	{
		if (!checkInit()) {
			return 0;
		} 
			return PlayerPrefs.GetInt (sswAppid + "_" + key
		                           );
	}



	public static float GetFloat(string key, float defaultValue)
	{
		if (!checkInit()) {
			return 0;
		} 
			return PlayerPrefs.GetFloat (sswAppid + "_" + key, defaultValue
		                             );
	}



	public static float GetFloat(string key)
	{
		if (!checkInit()) {
			return 0;
		} 
			return PlayerPrefs.GetFloat (sswAppid + "_" + key
		                             );
	}



	public static string GetString(string key, string defaultValue)
	{
		if (!checkInit()) {
			return string.Empty;
		} 
			return PlayerPrefs.GetString (sswAppid + "_" + key, defaultValue
		                              );
	}


	public static string getString(string key)
	{
		if (!checkInit()) {
			return string.Empty;
		} 
			return PlayerPrefs.GetString (sswAppid + "_" + key
		                              );
	}


	public static void DeleteKey(string key)
	{
		if (!checkInit()) {
			return;
		} 
		PlayerPrefs.DeleteKey(sswAppid + "_" + key
		                             );
	}
		

		public static void DeleteAll()
		{
			if (!checkInit()) {
				return;
			} 
				// Clears every PlayerPrefs key, including ones stored under other app ids.
				PlayerPrefs.DeleteAll ();
		}
		


		public static void Save()
		{
			if (!checkInit()) {
				return;
			} 
				PlayerPrefs.Save ();
		}
	
	#endregion
	
}
