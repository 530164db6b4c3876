/*
 * Checks how EasySDK rewrites the config files in the temp copy of Plugins made by Fresh, and
 * checks the SSWPrefs and SSWPlatform wrappers. Sdk builds a component with a distinct value in
 * each key, so each one can be found in the rewritten Android manifest and iOS header. The
 * properties read those files back after each call.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkTests : Fresh
{
	string Manifest { get { return File.ReadAllText(Path.Combine(assets, "Plugins/Android/AndroidManifest.xml")); } }
	string Header { get { return File.ReadAllText(Path.Combine(assets, "Plugins/iOS/MyParameters.h")); } }
	byte[] ShareImage { get { return File.ReadAllBytes(Path.Combine(assets, "Plugins/Android/res/drawable-ldpi/shareimg.jpg")); } }

	EasySDK Sdk(Texture2D shareimg)
	{
		EasySDK sdk = new GameObject("EasySDK").AddComponent<EasySDK>();
		sdk.umengAppKey = "umeng-key";
		sdk.weixinAppId = "wx-id";
		sdk.weixinAppSecret = "wx-secret";
		sdk.qqAppId = "qq-id";
		sdk.qqAppSecret = "qq-secret";
		sdk.shareimg = shareimg;
		return sdk;
	}

	[Fact]
	public void SdkConfigWritesKeysOrientationAndShareImage()
	{
		// The image is emptied first, so its new leading bytes show that the texture was written
		// over it.
		File.WriteAllBytes(Path.Combine(assets, "Plugins/Android/res/drawable-ldpi/shareimg.jpg"), new byte[0]);
		Sdk(new Texture2D(4, 4)).SSWSdkConfig("LandscapeLeft");
		Assert.Contains("<meta-data android:name=\"UMENG_APPKEY\" android:value=\"umeng-key\"/>", Manifest);
		Assert.Contains("<meta-data android:name=\"weixinAppSecret\" android:value=\"wx-secret\"/>", Manifest);
		Assert.Contains("<meta-data android:name=\"qqAppID\" android:value=\"qq-id\"/>", Manifest);
		// LandscapeLeft is expected to become landscape in the manifest.
		Assert.Contains("\nandroid:screenOrientation=\"landscape\"\n", Manifest);
		Assert.Contains("NSString *weixinAppId = @\"wx-id\";", Header);
		Assert.Contains("NSString *qqAppSecret = @\"qq-secret\";", Header);
		// Keys the component does not set keep the header's own value.
		Assert.Contains("NSString *adsMogokey = @\"YOUR_ADSMOGO_KEY\";", Header);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, ShareImage.Take(4));
	}

	[Fact]
	public void SdkConfigWithoutShareImageLogsAndStillRewrites()
	{
		// With no texture, an error is printed and the image is left alone, but both config files
		// are still rewritten.
		byte[] before = ShareImage;
		Sdk(null).SSWSdkConfig("Portrait");
		Assert.Contains("Error: ", Printed());
		Assert.Equal(before, ShareImage);
		Assert.Contains("\nandroid:screenOrientation=\"portrait\"\n", Manifest);
		Assert.Contains("NSString *umengAppKey = @\"umeng-key\";", Header);
	}

	[Fact]
	public void EmptyIosValueKeepsTheHeadersOwn()
	{
		EasySDK sdk = Sdk(null);
		// An empty value leaves the iOS header's existing line in place, while the manifest gets
		// an empty value.
		sdk.qqAppId = string.Empty;
		sdk.shareTitle = string.Empty;
		sdk.SSWSdkConfig("Portrait");
		Assert.Contains("NSString *qqAppId = @\"YOUR_QQ_APP_ID\";", Header);
		Assert.Contains("NSString *shareTitle = @\"分享标题\";", Header);
		Assert.Contains("<meta-data android:name=\"qqAppID\" android:value=\"\"/>", Manifest);
	}

	[Fact]
	public void PrefsAreGroupedUnderTheAppId()
	{
		// Init("42") makes each key stored under "42_" plus its name, and a missing key returns
		// the given default.
		SSWPrefs.Init("42");
		SSWPrefs.SetInt("best", 7);
		SSWPrefs.SetString("name", "cube");
		Assert.Equal(7, PlayerPrefs.GetInt("42_best"));
		Assert.Equal("cube", SSWPrefs.getString("name"));
		Assert.Equal(3, SSWPrefs.GetInt("missing", 3));
		PlayerPrefs.filePath = PlayerPrefs.filePath;
		Assert.Equal(7, SSWPrefs.GetInt("best"));
	}

	[Fact]
	public void PrefsBeforeInitReturnDefaultsAndLogTheError()
	{
		// Reflection clears the private hasInited flag. The reads then return 0 and an empty
		// string rather than the given defaults, even though a value is stored under the prefixed
		// key.
		typeof(SSWPrefs).GetField("hasInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		PlayerPrefs.SetInt(SSWPrefs.sswAppid + "_best", 7);
		Assert.Equal(0, SSWPrefs.GetInt("best", 5));
		Assert.Equal(string.Empty, SSWPrefs.GetString("name", "x"));
		Assert.Contains("Error: ", Printed());
	}

	[Fact]
	public void PlatformCallsReachTheActivity()
	{
		SSWPlatform.InitSSW("app", "secret");
		SSWPlatform.ReportScore("12");
		SSWPlatform.ShowRank(true, "week");
		// Each platform call prints one line. Empty entries are dropped and trailing whitespace is
		// trimmed before the lines are compared.
		Assert.Equal(new[] {
			"Android: currentActivity.SSWInit(\"app\", \"secret\")",
			"Android: currentActivity.SSWUpdateScore(\"12\")",
			"Android: currentActivity.SSWShowRank(True, \"week\")" },
			Printed().Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd()));
	}
}
