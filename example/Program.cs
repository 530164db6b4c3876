// The host's part of the game, on the engine stand-in: it builds the scenes "Cube" and "Demo" as the
// Unity editor's scene files would, with the scripts' fields set, and plays the player's part on typed
// commands, printing after each what a player would see.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Drives the game from the console: Main launches a scene and hands each typed line to Run, which
/// advances the engine by frames and answers with Status; the scene builders fill the static fields
/// that Status reads.
/// </summary>
public static class Program
{
	/// <summary>
	/// Filled by Cube on every load of that scene; Demo sets manager to null, and Status takes a
	/// null manager as the demo screen.
	/// </summary>
	public static GameManager manager;
	public static EasySDK sdk;
	public static EndScreenManager end;
	/// <summary>
	/// Every button that Button made, for tap to find by name. Cube clears it and Demo does not,
	/// but buttons that a load destroyed compare equal to null under Object's == and the tap search
	/// skips them.
	/// </summary>
	static readonly List<tk2dUIItem> buttons = new List<tk2dUIItem>();

	const string Usage = "commands: click [X Y] | tap NAME | wait SECONDS | esc | pause | resume | config ORIENTATION | quit";

	/// <summary>
	/// Runs until Engine.running turns false after a quit, or standard input ends; blank lines are
	/// skipped without advancing a frame.
	/// </summary>
	static void Main(string[] args)
	{
		// Resolved against the current directory, so the program must start in the folder that
		// holds src.
		Application.dataPath = Path.GetFullPath("src");
		Console.WriteLine(Launch(args.Length > 0 ? args[0] : "Cube"));
		string line;
		while (Engine.running && (line = Console.ReadLine()) != null)
			if (line.Trim().Length > 0) Console.WriteLine(Run(line));
	}

	/// <summary>A new start of the game on the scene given, through its first frame.</summary>
	public static string Launch(string scene)
	{
		// Reset clears every object and pending call first, so a second Launch starts from
		// nothing; the scenes are registered again after it, before LoadLevel looks the name up.
		Engine.Reset();
		Engine.scenes["Cube"] = Cube;
		Engine.scenes["Demo"] = Demo;
		// Called outside a frame, so the scene is built and woken here at once; a name that is not
		// registered throws from the dictionary.
		Application.LoadLevel(scene);
		// One frame, so each awake behaviour gets Start and one Update before the first status is
		// printed.
		Engine.Frame();
		return Status();
	}

	/// <summary>
	/// Needs at least one non-space word: words[0] of an empty split would throw, which Main avoids
	/// by skipping blank lines.
	/// </summary>
	public static string Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number;
		switch (words[0])
		{
			case "click":
				// With X and Y the click lands at that GUI point; without them at (-1, -1),
				// outside any GUI rectangle whose origin is not negative, so only
				// GetMouseButtonDown sees it. float.Parse throws on a malformed number.
				if (words.Length == 3) Engine.Click(float.Parse(words[1]), float.Parse(words[2]));
				else Engine.Click(-1f, -1f);
				break;
			case "tap":
				// The name is the last word, so "tap start_B" looks for start_B. share_B and
				// sort_B exist on both screens; Find takes the first, in the order Button added
				// them, that is active in the hierarchy.
				tk2dUIItem item = buttons.Find(b => b != null && b.name == words[words.Length - 1] && b.gameObject.activeInHierarchy);
				if (item == null) return "no button " + words[words.Length - 1] + " is up";
				// The press runs inside the frame, after physics and before Update, where
				// Engine.Frame calls its ui action.
				Engine.Frame(item.SimulateClick);
				break;
			case "wait":
				if (words.Length < 2 || !float.TryParse(words[1], out number)) return Usage;
				// At 60 frames a second, "wait 0.5" runs 30 frames; zero or a negative number runs
				// none, and a quit inside the loop stops it early.
				for (int i = 0; i < Math.Round(number * 60f) && Engine.running; i++) Engine.Frame();
				break;
			case "esc":
				Engine.Press(KeyCode.Escape);
				break;
			case "pause":
			case "resume":
				// true for pause and false for resume, sent to each live behaviour.
				Engine.Broadcast("OnApplicationPause", words[0] == "pause");
				break;
			case "config":
				// Without a second word the orientation passed is Portrait.
				EasySDK.Instance.SSWSdkConfig(words.Length > 1 ? words[1] : "Portrait");
				break;
			case "quit":
				// Called outside a frame, so OnApplicationQuit is sent and Engine.running turns
				// false at once; Status then gives "quit" and Main's loop ends.
				Application.Quit();
				break;
			default:
				// Unknown words return the usage and advance no frame.
				return Usage;
		}
		return Status();
	}

	/// <summary>Which screen is up, the score, the cube, the end screen's texts and the sound.</summary>
	public static string Status()
	{
		string sound = " | sound " + (AudioListener.volume > 0f ? "on" : "off");
		if (!Engine.running) return "quit";
		if (manager == null) return "screen demo" + sound;
		// The start screen wins if both screens are active; with neither active the game is in
		// play.
		string screen = manager.startScreen.activeSelf ? "start" : manager.endScreen.activeSelf ? "end" : "play";
		CubeControl cube = manager.cube.GetComponent<CubeControl>();
		// Vector3 prints each axis with one decimal, as (0.0, -2.7, -5.0).
		string text = "screen " + screen + " | score " + manager.scoreText.text + " | cube " + manager.cube.transform.position + (cube.dead ? " dead" : " alive");
		// end is read only while a Cube build is up, so it always belongs to the current scene.
		if (screen == "end") text += " | final " + end.final.text + " | history " + end.history.text;
		return text + sound;
	}

	/// <summary>
	/// localPosition is set after parenting, so x, y and z are relative to the parent; the parent
	/// setter keeps the world position, which for a new object is the origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static tk2dUIItem Button(string name, GameObject screen, float y)
	{
		tk2dUIItem button = Make(name, screen, 0f, y).AddComponent<tk2dUIItem>();
		buttons.Add(button);
		return button;
	}

	static tk2dTextMesh Text(string name, GameObject parent = null, float y = 0f)
	{
		return Make(name, parent, 0f, y).AddComponent<tk2dTextMesh>();
	}

	/// <summary>A shape: its sprite, a box and a circle collider (the scripts pick one), tagged Enemy.</summary>
	static GameObject Enemy(string name, GameObject parent, float y, float z)
	{
		// The box's 0.6 sides equal the circle's 0.6 diameter, so whichever collider a script
		// uses, the shape has the same width.
		GameObject enemy = Make(name, parent, 0f, y, z);
		enemy.tag = "Enemy";
		enemy.AddComponent<tk2dSprite>();
		enemy.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		enemy.AddComponent<CircleCollider2D>().radius = 0.3f;
		return enemy;
	}

	/// <summary>
	/// A 0.4 by 30 box parented to the camera, so the wall keeps its place beside the view as the
	/// camera moves.
	/// </summary>
	static void Wall(string name, string tag, GameObject cam, float x)
	{
		GameObject wall = Make(name, cam, x, 0f, 5f);
		wall.tag = tag;
		wall.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 30f);
	}

	/// <summary>
	/// Runs inside Engine's load, which holds Awake back until the whole scene exists; that is why
	/// each script's fields can be set after AddComponent and are ready when it wakes.
	/// </summary>
	static void Cube()
	{
		buttons.Clear();
		manager = Make("GameManager").AddComponent<GameManager>();
		sdk = Make("EasySDK").AddComponent<EasySDK>();
		sdk.shareimg = new Texture2D(64, 64);
		// Camera at z -10, in front of the play objects at z -5 and of the screens at z -9.
		GameObject cam = Make("cam", null, 0f, 0f, -10f);
		CameraControl camera = cam.AddComponent<CameraControl>();

		// Its Rigidbody2D makes physics move it by gravity and velocity every frame while it is
		// not kinematic.
		GameObject cube = Make("cube", null, 0f, -2.7f, -5f);
		cube.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		cube.AddComponent<Rigidbody2D>();
		cube.AddComponent<AudioSource>();
		CubeControl control = cube.AddComponent<CubeControl>();
		control.empryObj = Make("empryObj", cube);
		control.cubeImage = Make("cubeImage", cube);
		control.cubeImage.AddComponent<MeshRenderer>();
		control.parS = Make("parS", cube).AddComponent<ParticleSystem>();
		control.deadS = Make("deadS", cube).AddComponent<ParticleSystem>();
		control.hitEnemyS = new AudioClip();
		control.jumpForce = new Vector2(8f, 8f);
		control.rotateTime = 0.2f;
		camera.cube = cube.transform;

		GameObject[] enemies = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Enemies at y 7, 12 and 17, five apart, each holding the camera's transform.
			enemies[i] = Enemy("enemy" + (i + 1), null, 7f + 5f * i, -5f);
			enemies[i].AddComponent<Enemycontrol>().cameraPos = cam.transform;
		}
		GameObject[] lines = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			lines[i] = Make("lines" + (i + 1), null, 0f, 20f - 20f * i, -5f);
			lines[i].AddComponent<Line>().cameraTrans = cam.transform;
		}

		// Local (0, 8, 10) under the camera at (0, 0, -10) puts it at world (0, 8, 0), and as a
		// child it moves with the camera.
		GameObject dropEnemy = Enemy("dropEnemy", cam, 8f, 10f);
		dropEnemy.AddComponent<Rigidbody2D>();
		DropEnemyControl dropper = dropEnemy.AddComponent<DropEnemyControl>();
		GameObject redLine = Make("redLine", cam, 0f, 0f, 5f);
		redLine.AddComponent<MeshRenderer>();
		dropper.redLine = redLine.AddComponent<tk2dSprite>();
		dropper.shineTime = 0.2f;
		dropper.roundtime = 1f;
		dropper.maxCount = 3;
		Wall("LeftCollider", "Left", cam, -2.5f);
		Wall("RightCollider", "Right", cam, 2.5f);

		GameObject startScreen = Make("startScreen", cam, 0f, 0f, 1f);
		StartScreenManager start = startScreen.AddComponent<StartScreenManager>();
		start.showOffCube = Make("showOffCube", startScreen, 0f, 1f);
		start.turnSpeed = 90f;
		start.feed_B = Button("feed_B", startScreen, -1f);
		start.mute_B = Button("mute_B", startScreen, -2f);
		start.share_B = Button("share_B", startScreen, -3f);
		start.sort_B = Button("sort_B", startScreen, -4f);
		start.start_B = Button("start_B", startScreen, -5f);
		manager.muteImg = Make("muteImg", start.mute_B.gameObject).AddComponent<tk2dSlicedSprite>();

		GameObject endScreen = Make("endScreen", cam, 0f, 0f, 1f);
		// Made inactive before its scripts are added, so EndScreenManager gets Awake only when the
		// end screen is first shown, not at load.
		endScreen.SetActive(false);
		endScreen.AddComponent<AudioSource>();
		end = endScreen.AddComponent<EndScreenManager>();
		end.showCube = Make("showCube", endScreen, 0f, 2f);
		end.wuJiaoXin = Make("wuJiaoXin", endScreen, 1f, 1f);
		end.wuJiaoXin.AddComponent<ParticleSystem>();
		end.wuJiaoXin.SetActive(false);
		end.share_B = Button("share_B", endScreen, -2f);
		end.home_B = Button("home_B", endScreen, -3f);
		end.restart_B = Button("restart_B", endScreen, -4f);
		end.sort_B = Button("sort_B", endScreen, -5f);
		end.final = Text("final", endScreen, 1f);
		end.history = Text("history", endScreen, 0f);

		manager.shakeAmount = 0.3f;
		manager.shakeTime = 0.5f;
		manager.Chuo = Make("Chuo", cam, 0f, -1f, 5f);
		manager.colors = new[] { new Color(1f, 0.3f, 0.3f), new Color(0.3f, 1f, 0.3f), new Color(0.3f, 0.3f, 1f), new Color(1f, 1f, 0.3f), new Color(1f, 0.3f, 1f) };
		manager.dec = dropper;
		manager.cam = cam;
		manager.cube = cube;
		manager.dropEnemy = dropEnemy;
		manager.lines1 = lines[0];
		manager.lines2 = lines[1];
		manager.startScreen = startScreen;
		manager.endScreen = endScreen;
		manager.enemy1 = enemies[0];
		manager.enemy2 = enemies[1];
		manager.enemy3 = enemies[2];
		manager.scoreText = Text("scoreText", cam, 4f);
		// The same sprite the dropper holds, so both scripts act on one red line.
		manager.redLine = dropper.redLine;
	}

	static void Demo()
	{
		// Marks the demo scene for Status; end still holds the last Cube build's manager.
		manager = null;
		sdk = Make("EasySDK").AddComponent<EasySDK>();
		Make("Demo").AddComponent<Demo>();
	}
}
