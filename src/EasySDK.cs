/*
 * Links the game to native share, feedback and analytics plugins, and rewrites the native plugin
 * config files. One EasySDK component persists across scene loads. Its Start initializes analytics
 * and the share plugin, and its pause and quit events are forwarded to UmengController. The static
 * Call methods forward to that instance. SDKUtil reads the Android manifest and an iOS header line
 * by line, replaces lines that carry known keys with the inspector values, and writes the whole
 * text back.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;

/// <summary>
/// The inspector values below feed both the runtime setup in Start and the file rewriting in
/// SSWSdkConfig.
/// </summary>
public class EasySDK : MonoBehaviour {
	//--------------------------------此行上方请不要修改----------------------//
	public string umengAppKey = "YOUR_UMENG_APP_KEY";
	public bool shareUseQQ = true;
	public bool shareUseWeixin = true;
	public bool shareUseWeibo = true;
	public Texture2D shareimg;

	public string weixinAppId = "YOUR_WEIXIN_APP_ID";
	public string weixinAppSecret = "YOUR_WEIXIN_APP_SECRET";
	
	public string qqAppId = "YOUR_QQ_APP_ID";
	public string qqAppSecret = "YOUR_QQ_APP_SECRET";

	public string shareTitle = "分享标题";
	/// <summary>
	/// Because this field is private, it only sets the default text given to the share plugin in
	/// Start; CallShare passes its own text.
	/// </summary>
	private string shareContent = "分享内容";
	public string shareUrl = "http://www.game-site.example";	//IOS的RL需要到工程的Info.plist设置

	private string adsMogoKey = "YOUR_ADSMOGO_KEY";
	//--------------------------------此行下方请不要修改----------------------//

#region android
	[DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);
	
	/// <summary>
	/// "__Internal" binds these externs to functions statically linked into the player rather than
	/// to a separate library.
	/// </summary>
	[DllImport ("__Internal")]
	public static extern void _umengFeedBack();
	
	[DllImport ("__Internal")]
	public static extern void _initAds(int adsPoint);
	
	[DllImport ("__Internal")]
	public static extern void _showAds();
	
	[DllImport ("__Internal")]
	public static extern void _hideAds();
	
	[DllImport ("__Internal")]
	public static extern void _purchases(string productID);
#endregion

	private static EasySDK instance;
	/// <summary>
	/// Looks for an existing EasySDK in the scene, or creates a new GameObject carrying one, so the
	/// getter always returns a component.
	/// </summary>
	public static EasySDK Instance
	{
		get
		{
			
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if(instance == null)
				{
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}
	
	void Awake()
	{
		Debug.Log("awake+++++++EasySDK");
		// The first EasySDK to wake survives scene loads, and any later copy destroys its own
		// GameObject, so only one instance stays in use.
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			if(instance != this)
			{
				Destroy(gameObject);
				return;
			}
		}
	}
	
	void Start () {
		// Analytics is initialized first, so the onResume call here already sees the channel that
		// InitUmeng sets.
		UmengController.InitUmeng(umengAppKey);
		UmengController.onResume(umengAppKey,UmengController.channel);
		SocialSdkController.InitSocial(umengAppKey,shareTitle,shareContent,shareUrl,shareUseQQ,shareUseWeixin,shareUseWeibo);
	}

	/// <summary>
	/// Follows the pause flag of each event, so an extra event at launch reports the same state again.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus){
			UmengController.onPause();
		}else{
			UmengController.onResume(umengAppKey,UmengController.channel);
		}
	}

	void OnApplicationQuit()
	{
		UmengController.onKillProcess();
	}

	void UmengShare(string shareContent)
	{
		SocialSdkController.OpenShare(shareContent);
	}

	void UmengShare(string shareContent,string shareTitle)
	{
		SocialSdkController.OpenShare(shareContent, shareTitle);
	}

	void UmengFeedBack()
	{
		UmengController.UmengFeedBack();
	}

	/// <summary>
	/// These read the instance field directly rather than Instance, so an EasySDK must have run
	/// Awake before they are called.
	/// </summary>
	public static void CallShare(string shareContent)
	{
		instance.UmengShare(shareContent);
	}
	
	public static void CallShare(string shareContent,string shareTitle)
	{
		instance.UmengShare(shareContent, shareTitle);
	}
	
	public static void CallFeedBack()
	{
		instance.UmengFeedBack();
	}

	public static void CallInitAds(int adsPoint)
	{
	}
	
	public static void CallShowAds()
	{
	}
	
	public static void CallHideAds()
	{
	}
	
	public static void CallPurchases(string productID)
	{
	}

	/// <summary>
	/// Rewrites both platforms' config files in place from the inspector values; orientationStr
	/// affects only the Android manifest.
	/// </summary>
	public void SSWSdkConfig(string orientationStr)
	{
		SDKUtil.AndriodConfig(shareimg,umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,orientationStr);
		SDKUtil.IOSConfig(umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,shareTitle,shareUrl,adsMogoKey);
	}

	public void ShareCallBack()
	{
		Debug.Log("UnityShareCallBack");
	}

	public void PaySuccess(string productID)
	{
		Debug.Log("PaySuccess-" + productID);
	}
}

/// <summary>
/// File helpers for SSWSdkConfig: each config file is read fully into a string and then overwritten
/// with the edited text.
/// </summary>
public class SDKUtil
{
	public static void AndriodConfig(Texture2D shareimg, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string orientationStr)
	{
		// The path is built from Application.dataPath, which in the editor is the project's Assets
		// folder.
		string andriodFilePath = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
		saveFile(andriodFilePath, readAndriodFile(andriodFilePath, umengAppKey ,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,orientationStr));

		if(shareimg != null)
		{
			string shareimgpath = Application.dataPath + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg";
			// EncodeToPNG needs a texture marked readable, which is what the error in the else
			// branch asks for.
			byte[] png = shareimg.EncodeToPNG();
			BinaryWriter writer = new BinaryWriter(new FileStream(shareimgpath, FileMode.Create));
			writer.Write(png);
			writer.Flush ();
			writer.Close();
			Debug.Log("commit succuss");
		}
		else
		{	
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
	}

	public static void IOSConfig(string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
	{
		string iosFilePath = Application.dataPath + "/Plugins/iOS/MyParameters.h";
		saveFile(iosFilePath, readIOSFile(iosFilePath, umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,shareTitle,shareUrl,adsMogoKey));
	}

	public static string readAndriodFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string orientationStr)
	{
		StreamReader sr = System.IO.File.OpenText(path); 
		
		string tmpStr = string.Empty;
		string line;
		while ((line = sr.ReadLine()) != null)
		{
			// Matching is by substring within a single line, so each key must sit on its own line
			// next to meta-data. A replaced line loses its indentation and any other attributes it
			// held.
			if(line.Contains("UMENG_APPKEY") && line.Contains("meta-data")){
				line = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"" + umengAppKey + "\"/>";
			}
			
			if(line.Contains("weixinAppID") && line.Contains("meta-data")){
				line = "<meta-data android:name=\"weixinAppID\" android:value=\"" + weixinAppId + "\"/>";
			}
			
			if(line.Contains("weixinAppSecret") && line.Contains("meta-data")){
				line = "<meta-data android:name=\"weixinAppSecret\" android:value=\"" + weixinAppSecret + "\"/>";
			}
			
			// For the QQ keys, a null value leaves the line untouched. The other keys are replaced
			// even when null, and null concatenates as an empty string.
			if(line.Contains("qqAppID") && line.Contains("meta-data") && qqAppId != null ){
				line = "<meta-data android:name=\"qqAppID\" android:value=\"" + qqAppId + "\"/>";
			}
			
			if(line.Contains("qqAppSecret") && line.Contains("meta-data") && qqAppSecret != null){
				line = "<meta-data android:name=\"qqAppSecret\" android:value=\"" + qqAppSecret + "\"/>";
			}

			// Values containing Landscape or AutoRotation become landscape, and Portrait then
			// takes over if present. For example, LandscapeLeft gives landscape,
			// PortraitUpsideDown gives portrait, and any other value is written unchanged.
			if(line.Contains("android:screenOrientation")){
				if(orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation")){
					orientationStr = "landscape";
				}

				if(orientationStr.Contains("Portrait")){
					orientationStr = "portrait";
				}
				line = "android:screenOrientation=\"" + orientationStr +"\"";
			}
			
			// ReadLine strips line endings, so the file is written back with \n after every line,
			// including the last.
			tmpStr += line + "\n";
		}
		sr.Close();
		sr.Dispose();
		return tmpStr;
	}

	public static string readIOSFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
	{
		string txt = string.Empty;
		StreamReader sr = System.IO.File.OpenText(path); 
		string line;
		while ((line = sr.ReadLine()) != null)
		{
			
			// Unlike the Android pass, a null or empty value leaves the header line as it was.
			if(line.Contains("*umengAppKey")  && umengAppKey != null && umengAppKey != string.Empty){
				line = "NSString *umengAppKey = @" + "\"" + umengAppKey + "\";";
			}
			
			if(line.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty){
				line = "NSString *weixinAppId = @" + "\"" + weixinAppId + "\";";
			}
			
			if(line.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty){
				line = "NSString *weixinAppSecret = @" + "\"" + weixinAppSecret + "\";";
			}
			
			if(line.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty){
				line = "NSString *qqAppId = @" + "\"" + qqAppId + "\";";
			}
			
			if(line.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty){
				line = "NSString *qqAppSecret = @" + "\"" + qqAppSecret + "\";";
			}

			if(line.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty){
				line = "NSString *shareTitle = @" + "\"" + shareTitle + "\";";
			}
			
			if(line.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty){
				line = "NSString *shareUrl = @" + "\"" + shareUrl + "\";";
			}

			// The search text spells adsMogokey with a lowercase k, so the header line must use
			// that spelling to be replaced.
			if(line.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty){
				line = "NSString *adsMogokey = @" + "\"" + adsMogoKey + "\";";
			}
			txt += line + "\n";
		}
		sr.Close();
		sr.Dispose();
		return txt;

	}

	public static void saveFile(string path, string text)
	{
		// FileMode.Create truncates any existing file, so afterwards it holds exactly text.
		StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
		writer.Write(text);
		writer.Flush();
		writer.Close();
	}
}
