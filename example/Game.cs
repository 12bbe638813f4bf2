// The start: a short console program that plays the Unity engine's part for the game's scripts.
// It is the device (screen, touches, clicks), builds each scene in code (art is blank
// placeholders) and reports what the physics would (collisions and triggers). Commands come one
// a line from standard input: wait S, click X Y, tap NAME, touch PHASE NAME [S],
// send NAME MESSAGE OTHER, screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>The device and the build order.</summary>
	public static void Setup()
	{
		// Parsing and printing go through the invariant culture, so "wait 6.1" reads as six point
		// one and printed vectors use a dot whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Screen.SetResolution(800, 480, false);
		// The order matters: the menu test expects "1280x800" then "800x480" in the output, and
		// the first entry to be set full screen.
		Screen.resolutions = new[] { new Resolution { width = 1280, height = 800 }, new Resolution { width = 800, height = 480 } };
		Time.timeScale = 1;
		AudioListener.volume = 1;
		// Resetting quit lets a later Setup run scenes again after a script has called
		// Application.Quit.
		Engine.quit = false;
		// Positions in this array are the indices behind Application.loadedLevel and
		// LoadLevel(int): "intro" is 0 and "level 1" is 3.
		Engine.levels = new[] { "intro", "menuscene1", "selectlevel", "level 1", "level 2", "level 3", "level 4", "level 5", "level 6", "levelnextload3" };
		// Engine.Load calls this builder, so Setup has to run before the first load.
		Engine.build = Build;
	}

	/// <summary>Loads the first scene and runs its first frame.</summary>
	public static void Start()
	{
		Setup();
		Engine.Load("intro");
		// This first frame runs Start on the intro's scripts; every later frame comes from a
		// command.
		Engine.Frame();
	}

	public static void Main()
	{
		Start();
		string line;
		// Reading stops at the end of input or once a script quits. A failing line only prints its
		// message and the loop goes on; InnerException comes first because scripts are invoked by
		// reflection, which wraps what they throw.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			try { Run(line); } catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
		if (Engine.quit)
			Console.WriteLine("Quit");
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Each helper object carries its own name, so commands and tests can reach it through
	/// GameObject.Find.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();
	static Texture2D Art(string name) => new Texture2D { name = name };

	static GUITexture TouchButton(string name, float x, float y)
	{
		var t = Add<GUITexture>(name);
		// The inset is 80 by 80 pixels from the bottom left, and the touch command aims at its
		// centre.
		t.pixelInset = new Rect(x, y, 80, 80);
		return t;
	}

	/// <summary>Builds the scene NAME, as the engine would load it from the game's scene file.</summary>
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "intro":
				var logo = Make("cybevik");
				var loading = Make("loading");
				var intro = Add<nexcodmenud>("intro");
				(intro.cybevik, intro.loading) = (logo, loading);
				intro.gameObject.AddComponent<mainlenc1>();
				break;
			case "menuscene1":
				Add<playy>("play");
				Add<quitt>("quit");
				var bike = Make("bike");
				var camera = Make("camera", 0, 2, -10);
				// The camera starts 10 units behind the bike and 2 above it, with the bike as its
				// target.
				camera.AddComponent<rotatecamer>().target = bike.transform;
				camera.AddComponent<qua>();
				break;
			case "selectlevel":
				var pages = Add<lveee>("levels");
				(pages.level1, pages.level2, pages.level3) = (Art("level1"), Art("level2"), Art("level3"));
				(pages.level4, pages.level5, pages.level6) = (Art("level4"), Art("level5"), Art("level6"));
				break;
			case "levelnextload3":
				var next = Make("next");
				next.AddComponent<winnerchange>();
				var menu = next.AddComponent<pause1>();
				(menu.pause, menu.resume, menu.options, menu.mainmenu, menu.back) =
					(Art("pause"), Art("resume"), Art("options"), Art("mainmenu"), Art("back"));
				break;
			default:
				// Every "level N" name gets the one layout from Level; any other unknown name
				// builds an empty scene.
				if (scene.StartsWith("level "))
					Level();
				break;
		}
	}

	static void Level()
	{
		var countdown = Add<waitforload1>("countdown");
		var messages = Add<talk>("messages");
		Make("m2");
		var camera1 = Make("camera1", 0, 3, -8);
		var camera2 = Make("camera2", 4, 2, 0);
		var cycle = Make("cycle1");
		cycle.tag = "Player";
		cycle.AddComponent<Animation>();
		cycle.AddComponent<Rigidbody>();
		var rider = cycle.AddComponent<Androidtouch2>();
		var finish = Add<next3>("finish");
		finish.transform.position = new Vector3(0, 0, 500);
		var enemies = new GameObject[5];
		for (var i = 0; i < 5; i++)
		{
			// Enemies stand in a row 20 units behind the start, 5 apart: i = 0 gives x = -10 and i
			// = 4 gives x = 10.
			enemies[i] = Make("e" + (i + 1), 5 * (i - 2), 0, -20);
			enemies[i].AddComponent<NavMeshAgent>();
			enemies[i].AddComponent<Animator>();
			var follow = enemies[i].AddComponent<waypoint1>();
			(follow.Target, follow.box) = (cycle.transform, finish.transform);
		}
		Make("respawn1", 0, 0, 150).AddComponent<position>();
		Make("respawn2", 0, 0, 300).AddComponent<position2>();

		(countdown.camera1, countdown.player) = (camera1, cycle);
		(countdown.e1, countdown.e2, countdown.e3, countdown.e4, countdown.e5) = (enemies[0], enemies[1], enemies[2], enemies[3], enemies[4]);
		(countdown.start3, countdown.start2, countdown.start1, countdown.startgo) =
			(Add<GUITexture>("start3"), Add<GUITexture>("start2"), Add<GUITexture>("start1"), Add<GUITexture>("startgo"));
		(messages.enjoy, messages.tough, messages.next) = (Add<GUIText>("enjoy"), Add<GUIText>("tough"), Add<GUIText>("next"));

		(rider.leftgui, rider.rightgui) = (TouchButton("left", 20, 20), TouchButton("right", 120, 20));
		(rider.stuntgui, rider.forwardgui, rider.boostergui) =
			(TouchButton("stunt", 580, 20), TouchButton("forward", 680, 20), TouchButton("booster", 680, 120));
		rider.ScoreGUI = Add<GUIText>("ScoreGUI");
		(rider.camera1, rider.camera2) = (camera1, camera2);
		rider.mySkin = new GUISkin { name = "skin" };
		(rider.pause, rider.resume, rider.options, rider.mainmenu, rider.back, rider.volumes) =
			(Art("pause"), Art("resume"), Art("options"), Art("mainmenu"), Art("back"), Art("volume"));
	}

	/// <summary>
	/// A missing or inactive name throws, and Main prints "no active object NAME" without running a
	/// frame.
	/// </summary>
	static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
	/// <summary>
	/// Seconds become whole frames of Engine.step (0.02 s), never fewer than one: "wait 6.1" runs
	/// 305 frames and "wait 0" runs 1.
	/// </summary>
	static int Frames(string seconds) => Math.Max(1, (int)Math.Round(float.Parse(seconds) / Engine.step));

	static void Run(int frames, Action input = null)
	{
		for (var i = 0; i < frames && !Engine.quit; i++)
		{
			// Engine.Frame clears Input.touches at its end, so a held touch is added again before
			// each frame.
			input?.Invoke();
			Engine.Frame();
		}
	}

	/// <summary>Runs one command line.</summary>
	public static void Run(string line)
	{
		// Repeated spaces are dropped; a blank line yields no words and does nothing.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case null:
				return;
			case "wait":
				Run(Frames(w[1]));
				break;
			case "click":
				// The click is in GUI pixels from the top left and lasts one frame, because Frame
				// clears it.
				Input.click = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
				Run(1);
				break;
			case "tap":
				// OnMouseDown is sent straight to the object, with no hit test, and then one frame
				// runs.
				Named(w[1]).SendMessage("OnMouseDown");
				Run(1);
				break;
			case "touch":
				var at = Named(w[2]).GetComponent<GUITexture>().pixelInset;
				// Phase names match without regard to case, so "moved" works. The touch lands at
				// the button's centre: "forward" at (680, 20, 80, 80) gives (720, 60).
				var touch = new Touch { phase = Enum.Parse<TouchPhase>(w[1], true), position = new Vector2(at.x + at.width / 2, at.y + at.height / 2) };
				// A seconds argument holds the touch for that many frames; without one it lasts a
				// single frame.
				Run(w.Length > 3 ? Frames(w[3]) : 1, () => Input.touches.Add(touch));
				break;
			case "send":
				var other = Named(w[3]);
				// OnCollision messages get a Collision naming the other object; any other message,
				// such as OnTriggerEnter, gets the other's Collider, added the first time it is
				// needed.
				object about = w[2].StartsWith("OnCollision")
					? new Collision { gameObject = other }
					: other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
				Named(w[1]).SendMessage(w[2], about);
				Run(1);
				break;
			case "screen":
				Run(1);
				// The frame runs first so that GUI.drawn holds what this frame's OnGUI calls drew.
				Show();
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static void Show()
	{
		Console.WriteLine($"level {Application.loadedLevel} \"{Application.loadedLevelName}\", time scale {Time.timeScale}, volume {AudioListener.volume}, screen {Screen.width}x{Screen.height}");
		foreach (var o in Engine.objects.Where(o => o.activeSelf))
		{
			var s = $"  {o.name} at {o.transform.position} yaw {o.transform.eulerAngles.y:0.##}";
			if (o.GetComponent<Rigidbody>() is Rigidbody body)
				s += " velocity " + body.velocity;
			if (o.GetComponent<Animation>() is Animation clips)
				s += " clips " + string.Join(",", clips.clips.Where(c => c.Value.enabled).Select(c => c.Key));
			if (o.GetComponent<NavMeshAgent>() is NavMeshAgent agent)
				s += " destination " + agent.destination;
			if (o.GetComponent<GUITexture>() is { enabled: true })
				s += " shown";
			if (o.GetComponent<GUIText>() is { enabled: true } text)
				s += $" shows \"{text.text}\"";
			Console.WriteLine(s);
		}
		Console.WriteLine("  OnGUI drew: " + string.Join(" | ", GUI.drawn));
	}
}
