/*
 * Checks the game end to end by feeding command lines to Game.Run and reading back objects,
 * components, console output, PlayerPrefs and GUI.drawn. xUnit builds a new instance for each
 * test. The constructor captures the console, points PlayerPrefs at a fresh temporary file and
 * calls Game.Setup, which resets the screen, time scale, volume, quit flag and level list. Each
 * test then loads its own scene with Engine.Load, which drops the previous test's objects, and
 * Ride loads a level at 1280x800 and waits until just after the countdown. Timings are asserted on
 * either side of an event, because each wait rounds to 0.02 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of ../shared/jobs.md, each driven through the example's scenes and commands.</summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// This holds all console output, so tests can search it for "GAMEOVER", the "Loaded level"
	/// lines and the resolution list.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		Console.SetOut(log);
		// A unique file for each test keeps high scores from leaking between tests; Dispose
		// deletes it.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Game.Setup();
	}

	public void Dispose() => File.Delete(PlayerPrefs.path);

	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Game.Run(line);
	}

	/// <summary>
	/// This is true only for an active object, because GameObject.Find skips inactive ones.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;
	static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	/// <summary>
	/// The Animation indexer creates a state for an unknown clip, so a clip that was never played
	/// reads as not playing.
	/// </summary>
	static bool Playing(string clip) => Get<Animation>("cycle1")[clip].enabled;

	/// <summary>A level at the menu's 1280x800, just after GO.</summary>
	static Androidtouch2 Ride(string level = "level 1")
	{
		Screen.SetResolution(1280, 800, true);
		Engine.Load(level);
		// 6.1 s is just past the 6 s at which the countdown test sees GO and the rider appear.
		Run("wait 6.1");
		return Get<Androidtouch2>("cycle1");
	}

	[Fact]
	public void IntroShowsLogoThenLoadingThenOpensMenuAt13s()
	{
		Game.Start();
		// The logo shows alone up to 2.9 s and the loading object takes over by 3.1 s; the menu
		// loads between 12.9 and 13.0 s in total.
		Run("wait 2.9");
		Assert.True(Shown("cybevik"));
		Assert.False(Shown("loading"));
		Run("wait 0.2");
		Assert.False(Shown("cybevik"));
		Assert.True(Shown("loading"));
		Run("wait 9.8");
		Assert.Equal("intro", Application.loadedLevelName);
		Run("wait 0.1");
		Assert.Equal("menuscene1", Application.loadedLevelName);
		Assert.True(Shown("play"));
	}

	[Fact]
	public void RiderIsPushedThenRidesAndTurnsUnderTouches()
	{
		var rider = Ride();
		var body = Get<Rigidbody>("cycle1");
		Run("wait 3");
		var pushed = body.velocity.z;
		Assert.True(pushed > 0);
		// After 3 s the speed is still rising, but it holds steady between 4.2 and 5.2 s.
		Run("wait 1.2");
		Assert.True(body.velocity.z > pushed);
		pushed = body.velocity.z;
		Run("wait 1");
		Assert.Equal(pushed, body.velocity.z);

		// Holding forward for 1.98 s is 99 frames, and the speed reads 99; one more frame of a
		// moved touch doubles the pedal clip's speed to 2.
		Run("touch moved forward 1.98");
		Assert.True(Playing("pendle"));
		Assert.Equal(99, rider.speed);
		Assert.True(body.velocity.z > pushed);
		Assert.Equal(1, Get<Animation>("cycle1")["pendle"].speed);
		Run("touch moved forward");
		Assert.Equal(2, Get<Animation>("cycle1")["pendle"].speed);
		Run("touch ended forward");
		Assert.True(Playing("idle"));
		Assert.Equal(0, rider.speed);

		// Turning runs at 2 degrees a frame: 0.1 s (5 frames) left gives -10, then 0.2 s (10
		// frames) right goes from -10 to 10.
		Run("touch moved left 0.1");
		Assert.True(Playing("left"));
		Assert.Equal(-10, rider.transform.eulerAngles.y);
		Run("touch moved right 0.2");
		Assert.True(Playing("right"));
		Assert.Equal(10, rider.transform.eulerAngles.y);
	}

	static readonly string[] stunts = { "cyclone", "newhand", "backanim", "setstand", "wheely" };

	[Fact]
	public void StuntInTheAirScoresUntilLandingThenFalls()
	{
		var rider = Ride();
		// OnCollisionExit with the ground object m2 puts the rider in the air. One second of stunt
		// is 50 frames and scores 1000, so 20 a frame.
		Run("send cycle1 OnCollisionExit m2", "touch began stunt", "wait 1");
		Assert.Contains(stunts, Playing);
		Assert.True(Shown("camera2"));
		Assert.False(Shown("camera1"));
		Assert.Equal(1000, rider.Score);
		Assert.Equal("Score: 1000", Get<GUIText>("ScoreGUI").text);

		// OnCollisionStay with m2 lands the rider; landing during a stunt freezes the score and
		// plays the fall.
		Run("send cycle1 OnCollisionStay m2", "wait 1");
		Assert.Equal(1000, rider.Score);
		Assert.True(Playing("fall"));
		Assert.Contains("GAMEOVER", log.ToString());
	}

	[Fact]
	public void StuntOnTheGroundDoesNothingAndLandingWithoutStuntDoesNotFall()
	{
		var rider = Ride();
		Run("touch began stunt", "wait 1");
		Assert.True(Playing("idle"));
		Assert.Equal(0, rider.Score);
		Assert.True(Shown("camera1"));

		Run("send cycle1 OnCollisionExit m2", "send cycle1 OnCollisionStay m2");
		Assert.False(Playing("fall"));
		Assert.DoesNotContain("GAMEOVER", log.ToString());
	}

	[Fact]
	public void BoosterShowsFrom1000PointsAndCostsThem()
	{
		var rider = Ride();
		// 0.9 s gives 900 points, below the booster's 1000, so the booster stays hidden until 0.1
		// s later.
		Run("send cycle1 OnCollisionExit m2", "touch began stunt", "wait 0.9");
		Assert.False(Get<GUITexture>("booster").enabled);
		Run("wait 0.1", "send cycle1 OnCollisionStay m2");
		Assert.True(Get<GUITexture>("booster").enabled);

		Run("wait 2");
		var speed = Get<Rigidbody>("cycle1").velocity.z;
		Run("touch began booster");
		Assert.Equal(0, rider.Score);
		Assert.False(Get<GUITexture>("booster").enabled);
		Assert.True(rider.booster);
		Assert.True(Get<Rigidbody>("cycle1").velocity.z > speed);
		// The boost lasts about two seconds: it is still on at 1.9 s and off by 2.1 s.
		Run("wait 1.9");
		Assert.True(rider.booster);
		Run("wait 0.2");
		Assert.False(rider.booster);
	}

	[Fact]
	public void BeatenHighScoreIsSavedAndShownAtTheNextStartAndRun()
	{
		Ride();
		// 1.02 s is 51 frames, so 1020 points become the saved high score, and spending them on
		// the booster leaves that score unchanged.
		Run("send cycle1 OnCollisionExit m2", "touch began stunt", "wait 1.02", "send cycle1 OnCollisionStay m2");
		Assert.Equal(1020, PlayerPrefs.GetInt("HighScore", 0));
		Run("touch began booster", "wait 0.1");
		Assert.Equal(1020, PlayerPrefs.GetInt("HighScore", 0));

		Ride();
		Assert.Contains("Box High Score : 1020", GUI.drawn);
		// Copying the file to a new path makes PlayerPrefs read it again from disk, which shows
		// the score was written out and not only held in memory.
		var nextRun = PlayerPrefs.path + ".next";
		File.Copy(PlayerPrefs.path, nextRun);
		PlayerPrefs.path = nextRun;
		Ride();
		Assert.Contains("Box High Score : 1020", GUI.drawn);
		File.Delete(nextRun);
	}

	[Fact]
	public void RidersPauseMenuStopsTimeAndSetsVolume()
	{
		var rider = Ride();
		// Clicks are GUI pixels on the 1280x800 screen. This one opens the rider's pause menu,
		// which stops time and mutes the sound.
		Run("click 1210 70", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Get<GUITexture>("forward").enabled);
		Assert.Contains("Button resume", GUI.drawn);
		var time = Time.time;

		Run("click 640 570", "wait 1");
		// With the time scale at zero each frame adds no time, so Time.time stays where it was.
		Assert.Equal(time, Time.time);
		Assert.Equal(0.8f, rider.volume);
		Assert.Contains("Label volume", GUI.drawn);
		Run("click 740 600");
		// The slider click at x 740 gives 0.75, and three-digit precision absorbs float rounding.
		Assert.Equal(0.75f, rider.volume, 3);
		Assert.Equal(0.75f, AudioListener.volume, 3);
		Run("click 640 690", "click 640 450", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.75f, AudioListener.volume, 3);
		Assert.True(Get<GUITexture>("forward").enabled);

		// From the pause menu this click loads the main menu, with time running again and the
		// chosen volume kept.
		Run("click 1210 70", "click 640 690");
		Assert.Equal("menuscene1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.75f, AudioListener.volume, 3);
	}

	[Fact]
	public void TooLongInTheAirReloadsTheLevel()
	{
		Ride("level 3");
		// In level 3, 40 s in the air reloads the level: the rider is still out at 39.9 s, and by
		// 40.1 s the level is reloaded with cycle1 hidden again for the countdown. The log then
		// holds two loads of level 3.
		Run("send cycle1 OnCollisionExit m2", "wait 39.9");
		Assert.True(Shown("cycle1"));
		Run("wait 0.2");
		Assert.Equal("level 3", Application.loadedLevelName);
		Assert.False(Shown("cycle1"));
		Assert.Equal(2, log.ToString().Split("Loaded level level 3").Length - 1);
	}

	[Fact]
	public void MenuPlayOpensLevelSelectAndQuitEnds()
	{
		Engine.Load("menuscene1");
		Run("tap play");
		Assert.Equal("selectlevel", Application.loadedLevelName);
		Engine.Load("menuscene1");
		Run("tap quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MenuListsResolutionsAndSetsTheFirstFullScreen()
	{
		Engine.Load("menuscene1");
		Run("wait 0.02");
		// Resolutions print one per line in Screen.resolutions order; carriage returns are
		// stripped so the match also holds on Windows.
		Assert.Contains("1280x800\n800x480", log.ToString().Replace("\r", ""));
		Assert.Equal((1280, 800, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void MenuCameraCirclesTheBike()
	{
		Engine.Load("menuscene1");
		Run("wait 0.02");
		var camera = GameObject.Find("camera").transform;
		Assert.Equal(0, camera.eulerAngles.y);
		// After one frame the camera has moved 0.6 along x without turning; after another second
		// it is 10 to 11 units from the bike, on its far side (z > 0).
		Assert.Equal(0.6f, camera.position.x, 3);
		Run("wait 1");
		var flat = new Vector3(camera.position.x, 0, camera.position.z);
		Assert.InRange(Vector3.Distance(flat, Vector3.zero), 10, 11);
		Assert.True(camera.position.z > 0);
	}

	static lveee Pages(params string[] clicks)
	{
		Screen.SetResolution(1280, 800, true);
		Engine.Load("selectlevel");
		var pages = Get<lveee>("levels");
		Run(clicks);
		return pages;
	}

	[Fact]
	public void LevelPagesLoadTheirLevels()
	{
		Pages("click 640 360");
		Assert.Equal("level 2", Application.loadedLevelName);
		// Each Pages call reloads the scene, so the slide restarts at 0. The click at 1190 450
		// moves one slide on, and 640 360 loads the level of the shown slide.
		Assert.Equal(1, Pages("click 1190 450").slide);
		Run("click 640 360");
		Assert.Equal("level 1", Application.loadedLevelName);
		Pages("click 1190 450", "click 1190 450", "click 640 360");
		Assert.Equal("level 3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelArrowsStopAtBothEnds()
	{
		// Clicking back at slide 0 keeps it at 0, and eight clicks forward stop at 5, the sixth
		// slide, which loads level 6.
		Assert.Equal(0, Pages("click 100 450", "click 100 450", "wait 0.02").slide);
		var clicks = new string[9];
		Array.Fill(clicks, "click 1190 450");
		clicks[8] = "wait 0.02";
		Assert.Equal(5, Pages(clicks).slide);
		Run("click 640 360");
		Assert.Equal("level 6", Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuStopsTimeAndSetsVolume()
	{
		Screen.SetResolution(1280, 800, true);
		Engine.Load("levelnextload3");
		var menu = Get<pause1>("next");
		// A click outside the pause button leaves the menu closed and time running.
		Run("click 10 790", "click 640 450");
		Assert.False(menu.showmenu);
		Assert.Equal(1, Time.timeScale);

		// 15 s of pause outlasts the scene's 14 s switch to a level, because time no longer
		// advances.
		Run("click 1190 90", "wait 15");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("levelnextload3", Application.loadedLevelName);
		Run("click 640 570", "wait 0.02");
		Assert.Contains("Label Volume", GUI.drawn);
		Assert.Equal(0.8f, menu.volume);
		Run("click 740 600");
		Assert.Equal(0.75f, AudioListener.volume, 3);
		Run("click 640 690", "click 640 450");
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.showmenu);

		Run("click 1190 90", "click 640 690");
		Assert.Equal("menuscene1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>The one of NAMES that shows, or null; fails when more than one does.</summary>
	static string Showing<T>(params string[] names) where T : Behaviour =>
		Array.FindAll(names, n => Get<T>(n).enabled).SingleOrDefault();

	[Fact]
	public void CountdownThenGoWakesRiderAndEnemies()
	{
		Engine.Load("level 1");
		string[] countdown = { "start3", "start2", "start1", "startgo" };
		// The countdown shows 3 until 2 s, 2 until 4 s and 1 until 6 s, then GO from 6 s, when the
		// rider and enemies wake. By 6.5 s all of it is hidden, along with camera2.
		Run("wait 1.9");
		Assert.Equal("start3", Showing<GUITexture>(countdown));
		Assert.False(Shown("cycle1") || Shown("e1") || Shown("e5"));
		Assert.True(Shown("camera2"));
		Run("wait 0.2");
		Assert.Equal("start2", Showing<GUITexture>(countdown));
		Run("wait 2");
		Assert.Equal("start1", Showing<GUITexture>(countdown));
		Assert.False(Shown("cycle1"));
		Run("wait 2");
		Assert.Equal("startgo", Showing<GUITexture>(countdown));
		Assert.True(Shown("cycle1") && Shown("e1") && Shown("e5"));
		Run("wait 0.5");
		Assert.Null(Showing<GUITexture>(countdown));
		Assert.False(Shown("camera2"));
	}

	[Fact]
	public void MessagesFollowOneAnother()
	{
		Engine.Load("level 1");
		string[] texts = { "enjoy", "tough", "next" };
		// "enjoy" shows from 1 s to 4 s, "tough" from 4 s, and "next" from 7 s onward.
		Run("wait 0.9");
		Assert.Null(Showing<GUIText>(texts));
		Run("wait 0.2");
		Assert.Equal("enjoy", Showing<GUIText>(texts));
		Run("wait 2.8");
		Assert.Equal("enjoy", Showing<GUIText>(texts));
		Run("wait 0.2");
		Assert.Equal("tough", Showing<GUIText>(texts));
		Run("wait 3");
		Assert.Equal("next", Showing<GUIText>(texts));
		Run("wait 5");
		Assert.Equal("next", Showing<GUIText>(texts));
	}

	[Fact]
	public void EnemiesFollowTheRider()
	{
		Ride();
		// After one frame every enemy's destination is the rider's new position, and its dist is
		// its distance to the finish.
		GameObject.Find("cycle1").transform.position = new Vector3(3, 0, 40);
		Run("wait 0.02");
		var enemy = GameObject.Find("e2");
		Assert.Equal(40, enemy.GetComponent<NavMeshAgent>().destination.z);
		Assert.Equal(3, enemy.GetComponent<NavMeshAgent>().destination.x);
		var finish = GameObject.Find("finish").transform.position;
		Assert.Equal(Vector3.Distance(finish, enemy.transform.position), enemy.GetComponent<waypoint1>().dist);
	}

	[Fact]
	public void FinishLoadsTheNextStageOnlyForTheRider()
	{
		Ride();
		// An enemy entering the finish trigger changes nothing; only the rider loads
		// levelnextload3.
		Run("send finish OnTriggerEnter e1");
		Assert.Equal("level 1", Application.loadedLevelName);
		Run("send finish OnTriggerEnter cycle1");
		Assert.Equal("levelnextload3", Application.loadedLevelName);
	}

	[Fact]
	public void RespawnPointsMoveOnlyWhenThePlayerLeaves()
	{
		Ride();
		foreach (var point in new[] { "respawn1", "respawn2" })
		{
			var at = GameObject.Find(point).transform;
			// A non-player leaving the trigger leaves the point where it was; the player leaving
			// it moves the point to the fixed position asserted below.
			Run($"send {point} OnTriggerExit e1");
			Assert.Equal(new Vector3(0, 0, at.position.z), at.position);
			Run($"send {point} OnTriggerExit cycle1");
			Assert.Equal(new Vector3(-22870.7f, -171.0211f, -38759.34f), at.position);
		}
	}

	[Fact]
	public void NextLevelIsPickedAfter14s()
	{
		Engine.Load("levelnextload3");
		// After 14 s the scene loads one of the six levels at random.
		Run("wait 13.9");
		Assert.Equal("levelnextload3", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Matches("^level [1-6]$", Application.loadedLevelName);
	}
}
