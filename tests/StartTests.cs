/*
 * Launches the example scenes through Program and checks what the start screen shows, how the mute
 * setting persists across launches, and which Android calls the share, feedback and analytics
 * paths print. The calls are seen only as console lines, which Fresh captures. Printed drains
 * those lines so that each check sees just the output of the step before it.
 */
using UnityEngine;
using Xunit;

/// <summary>The jobs of the start screen, the sound setting and the SDK calls, through the example's
/// scenes.</summary>
public class StartTests : Fresh
{
	GameManager Manager { get { return Program.manager; } }

	[Fact]
	public void StartScreenHidesThePlayFieldUntilStart()
	{
		Assert.StartsWith("screen start", Program.Launch("Cube"));
		Assert.False(Manager.cube.activeInHierarchy);
		Assert.False(Manager.enemy1.activeInHierarchy);
		// The start screen's show-off cube is expected to rotate while the screen is waiting.
		Transform showOff = Manager.startScreen.GetComponent<StartScreenManager>().showOffCube.transform;
		float angle = showOff.eulerAngles.z;
		Program.Run("wait 0.5");
		Assert.NotEqual(angle, showOff.eulerAngles.z);

		Assert.StartsWith("screen play", Program.Run("tap start_B"));
		Assert.True(Manager.cube.activeInHierarchy);
		Assert.True(Manager.enemy3.activeInHierarchy);
		Assert.True(Manager.Chuo.activeInHierarchy);
	}

	[Fact]
	public void MuteIsStoredAndReadBackOnTheNextLaunch()
	{
		// With a fresh prefs file, the first launch shows sound off and the Mute sprite.
		Assert.EndsWith("sound off", Program.Launch("Cube"));
		Assert.Equal("Mute", Manager.muteImg.spriteName);
		Assert.EndsWith("sound on", Program.Run("tap mute_B"));
		Assert.Equal("Sound", Manager.muteImg.spriteName);

		PlayerPrefs.filePath = PlayerPrefs.filePath;
		Assert.EndsWith("sound on", Program.Launch("Cube"));
		Assert.Equal("Sound", Manager.muteImg.spriteName);
		Assert.EndsWith("sound off", Program.Run("tap mute_B"));
		// Default 5 would show the key is missing, so 0 proves that sound off was stored.
		Assert.Equal(0, PlayerPrefs.GetInt("_isMute", 5));
	}

	[Fact]
	public void ShareAndFeedbackReachTheActivity()
	{
		Program.Launch("Cube");
		Printed();
		Program.Run("tap share_B");
		Assert.Contains("Android: currentActivity.openShare(\"虐心根本停不下来，我正在玩虐心方块!\", \"\")", Printed());
		Program.Run("tap feed_B");
		Assert.Contains("Android: currentActivity.ShowFeedback()", Printed());

		Program.Launch("Demo");
		Printed();
		// The Demo scene is clicked by screen position: 210,10 shares, 210,100 opens feedback, and
		// 10,10 hits nothing.
		Program.Run("click 210 10");
		Assert.Contains("Android: currentActivity.openShare(\"分享内容\", \"标题\")", Printed());
		Program.Run("click 210 100");
		Assert.Contains("Android: currentActivity.ShowFeedback()", Printed());
		Program.Run("click 10 10");
		Assert.DoesNotContain("Android", Printed());
	}

	[Fact]
	public void AnalyticsFollowLaunchPauseAndQuit()
	{
		Program.Launch("Cube");
		string launch = Printed();
		const string agent = "Android: com.umeng.analytics.game.UMGameAgent.";
		int init = launch.IndexOf(agent + "init(currentActivity)");
		int level = launch.IndexOf(agent + "startLevel(\"Game\")");
		int resume = launch.IndexOf(agent + "onResume(currentActivity, \"YOUR_UMENG_APP_KEY\", \"91\")");
		// Init must print before startLevel, and startLevel before onResume.
		Assert.True(init >= 0 && init < level && level < resume);
		Assert.Contains("Android: currentActivity.initShare(\"YOUR_UMENG_APP_KEY\", \"分享标题\", \"分享内容\", \"http://www.game-site.example\", True, True, True)", launch);

		Program.Run("resume");	// an extra event, as some platforms send at launch
		Assert.DoesNotContain(agent + "onPause", Printed());
		Program.Run("pause");
		Assert.Contains(agent + "onPause(currentActivity)", Printed());
		Program.Run("resume");
		Assert.Contains(agent + "onResume(currentActivity", Printed());
		// Both esc and quit end with onKillProcess and stop the engine.
		Assert.Equal("quit", Program.Run("esc"));
		Assert.Contains(agent + "onKillProcess(currentActivity)", Printed());
		Assert.False(Engine.running);

		Program.Launch("Cube");
		Assert.Equal("quit", Program.Run("quit"));
		Assert.Contains(agent + "onKillProcess(currentActivity)", Printed());

		Program.Launch("Cube");
		// The first SDK instance is kept. Returning home after a finished game clears Program.sdk,
		// keeps the same Instance and prints no second init.
		EasySDK first = EasySDK.Instance;
		Manager.GameFinish();
		Program.Run("wait 0.1");
		Printed();
		Assert.StartsWith("screen start", Program.Run("tap home_B"));
		Assert.True(Program.sdk == null);
		Assert.Same(first, EasySDK.Instance);
		Program.Run("wait 0.1");
		Assert.DoesNotContain(agent + "init", Printed());
	}
}
