/*
 * Drives the Cube scene with Program's text commands and single engine frames, then checks the
 * game's objects directly through the manager. Each test begins with StartRound. It launches the
 * scene, waits 1.1 seconds, taps start and clicks once, then parks the three static enemies at x
 * 50 so that only the hazard under test can reach the cube. Lift sets the cube at a chosen height
 * to make the camera, score and obstacles react.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>A round of the example's Cube scene: jumps, camera, obstacles, death and the end screen.
/// The static enemies are moved out of the way where a test needs a clear path.</summary>
public class RoundTests : Fresh
{
	/// <summary>
	/// Program.manager is read on every use, so after a relaunch M already refers to the new
	/// scene's manager.
	/// </summary>
	GameManager M { get { return Program.manager; } }
	CubeControl Cube { get { return M.cube.GetComponent<CubeControl>(); } }
	Vector3 Cam { get { return M.cam.transform.position; } }

	/// <summary>Past the start screen, the first click, then a clear path.</summary>
	void StartRound()
	{
		Program.Launch("Cube");
		Program.Run("wait 1.1");
		Program.Run("tap start_B");
		Program.Run("click");
		foreach (GameObject enemy in new[] { M.enemy1, M.enemy2, M.enemy3 })
			enemy.transform.position = new Vector3(50f, enemy.transform.position.y, -5f);
	}

	void Lift(float y)
	{
		// The cube is placed at x -2 with zero velocity, so it falls from y. The 0.1-second wait
		// lets the camera and obstacles react before the asserts.
		M.cube.transform.position = new Vector3(-2f, y, -5f);
		M.cube.rigidbody2D.velocity = Vector2.zero;
		Program.Run("wait 0.1");
	}

	[Fact]
	public void ClicksJumpTheCubeFromWallToWall()
	{
		StartRound();
		// The first click is expected to start the round, enable dec and hide Chuo.
		Assert.True(GameManager.gameStart && M.dec.enabled);
		Assert.False(M.Chuo.activeSelf);
		Assert.Equal(1f, M.cube.rigidbody2D.gravityScale);
		// After that click the cube moves toward negative x, so it lands on the left wall at -2.
		Assert.True(M.cube.rigidbody2D.velocity.x < 0f);
		Program.Run("wait 0.5");
		Assert.True(Cube.onLeft && Cube.clickable);
		Assert.Equal(-2f, M.cube.transform.position.x, 2);

		// The image angle is kept from before the jump so its turn can be measured on landing.
		float angle = Cube.cubeImage.transform.eulerAngles.z;
		Program.Run("click");
		Program.Run("wait 0.1");
		float speed = M.cube.rigidbody2D.velocity.x;
		Assert.True(speed > 0f && !Cube.onLeft && !Cube.clickable);
		// A click in mid-air must leave the speed unchanged, because clickable stays false until
		// the cube lands.
		Program.Run("click");
		Assert.Equal(speed, M.cube.rigidbody2D.velocity.x);
		Program.Run("wait 0.5");
		Assert.True(Cube.onRight && Cube.clickable);
		Assert.Equal(2f, M.cube.transform.position.x, 2);
		// Adding 360 before the modulo keeps the turn in 0 to 360 when z wraps. For example, 10 -
		// 280 + 360 = 370, and 370 % 360 gives 10. Either a quarter or a half turn passes.
		float turn = (Cube.cubeImage.transform.eulerAngles.z - angle + 360f) % 360f;
		Assert.True(Math.Abs(turn - 90f) < 0.5f || Math.Abs(turn - 180f) < 0.5f, "turned " + turn);
	}

	[Fact]
	public void CameraFollowsTheCubeUpOnlyAndGivesTheScore()
	{
		StartRound();
		Lift(20f);
		float top = Cam.y;
		Assert.True(top > 19.9f);
		// The score is the camera height times 0.3, truncated. A top of 20 gives 6.
		Assert.Equal(((int)(top * 0.3f)).ToString(), M.scoreText.text);
		Program.Run("wait 1");
		// The cube falls more than a unit while the camera holds its height, so the camera only
		// follows upward.
		Assert.True(M.cube.transform.position.y < top - 1f);
		Assert.Equal(top, Cam.y);
	}

	[Fact]
	public void ObstaclesLeftBelowMoveAboveTheCamera()
	{
		StartRound();
		Lift(21f);
		foreach (GameObject enemy in new[] { M.enemy1, M.enemy2 })
		{
			// Obstacles left below the camera are moved 8 above it, within 1.5 of the centre.
			Assert.Equal(Cam.y + 8f, enemy.transform.position.y, 1);
			Assert.True(Math.Abs(enemy.transform.position.x) <= 1.5f);
			tk2dSprite sprite = enemy.GetComponent<tk2dSprite>();
			// A Circle sprite enables only the circle collider, and any other sprite enables only
			// the box collider.
			Assert.Equal(sprite.spriteName == "Circle", enemy.GetComponent<CircleCollider2D>().enabled);
			Assert.NotEqual(sprite.spriteName == "Circle", enemy.GetComponent<BoxCollider2D>().enabled);
			Assert.Contains(sprite.color, M.colors);
		}
		// enemy3 keeps its height of 17, and lines1 stays at 20 while lines2 moves to 20 above the
		// camera.
		Assert.Equal(17f, M.enemy3.transform.position.y);
		Assert.Equal(Cam.y + 20f, M.lines2.transform.position.y, 1);
		Assert.Equal(20f, M.lines1.transform.position.y);
	}

	[Fact]
	public void DropEnemyWarnsThenFallsAndComesBack()
	{
		StartRound();
		Rigidbody2D body = M.dropEnemy.rigidbody2D;
		int shows = 0;
		bool shown = false;
		// The loop steps at most 600 frames until the drop enemy stops being kinematic. shows
		// counts each frame where redLine's scale turns non-zero, so the number of warnings must
		// equal dec.maxCount.
		for (int frame = 0; frame < 600 && body.isKinematic; frame++)
		{
			Engine.Frame();
			if (!shown && M.redLine.scale != Vector3.zero) shows++;
			shown = M.redLine.scale != Vector3.zero;
		}
		Assert.False(body.isKinematic);
		Assert.Equal(M.dec.maxCount, shows);
		// After it falls, the drop enemy must return to kinematic at local y 8, with dec preparing
		// again.
		for (int frame = 0; frame < 600 && !body.isKinematic; frame++) Engine.Frame();
		Assert.True(body.isKinematic && M.dec.preparing);
		Assert.Equal(8f, M.dropEnemy.transform.localPosition.y);
	}

	[Fact]
	public void TouchingAnEnemyKillsTheCubeAndShowsTheEndScreen()
	{
		StartRound();
		Program.Run("wait 0.5");
		// One frame with enemy1 half a unit beside the cube is enough to kill it.
		M.enemy1.transform.position = M.cube.transform.position + new Vector3(0.5f, 0f, 0f);
		Engine.Frame();
		Assert.True(Cube.dead && !GameManager.gameStart);
		Assert.False(M.cube.collider2D.enabled);
		Assert.True(M.cube.rigidbody2D.isKinematic);
		Assert.False(Cube.cubeImage.renderer.enabled);
		Assert.True(Cube.deadS.enableEmission);
		// The camera moves during the death and is back at this position once the end screen
		// shows.
		Vector3 still = Cam;
		Program.Run("wait 0.2");
		Assert.NotEqual(still, Cam);
		Assert.StartsWith("screen play", Program.Run("wait 1.2"));
		Assert.StartsWith("screen end", Program.Run("wait 0.2"));
		Assert.Equal(still, Cam);
		Assert.False(M.cube.activeInHierarchy || M.enemy1.activeInHierarchy);
	}

	[Fact]
	public void EndScreenCountsSavesTheBestAndItsButtonsWork()
	{
		StartRound();
		Lift(21f);
		// The drop enemy, with gravity off, is placed on the cube at height 21. Death there gives
		// the expected score of 6.
		M.dropEnemy.rigidbody2D.isKinematic = false;
		M.dropEnemy.rigidbody2D.gravityScale = 0f;
		M.dropEnemy.transform.position = M.cube.transform.position;
		Assert.StartsWith("screen end", Program.Run("wait 1.6"));
		Printed();
		Program.Run("tap share_B");
		// Share does nothing while the end screen is still counting.
		Assert.DoesNotContain("openShare", Printed());
		Assert.Contains("final 6 | history 6", Program.Run("wait 1"));
		Assert.True(Program.end.wuJiaoXin.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("_HistoryScore"));
		Program.Run("tap share_B");
		Assert.Contains("openShare(\"停不下来的虐心方块，我在游戏中取得了6分，求超越，求超越~~~\", \"\")", Printed());

		// Restart resets the score and the cube position and shows Chuo until the next click.
		Assert.Equal("screen play | score 0 | cube (0.0, -2.7, -5.0) alive | sound off", Program.Run("tap restart_B"));
		Assert.True(M.Chuo.activeSelf);
		Program.Run("click");
		Assert.True(GameManager.gameStart && !M.Chuo.activeSelf);

		PlayerPrefs.filePath = PlayerPrefs.filePath;
		Program.Launch("Cube");
		Program.Run("tap start_B");
		M.GameFinish();
		// After a relaunch, finishing at once leaves the final score blank while the stored best
		// of 6 remains.
		Assert.EndsWith("final  | history 6 | sound off", Program.Run("wait 0.1"));
		Assert.StartsWith("screen start", Program.Run("tap home_B"));
	}
}
