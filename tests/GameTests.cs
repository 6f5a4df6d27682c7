/*
 * Each test gets a fresh instance, and the constructor resets the shared static state before
 * starting the example at the menu: console output goes to a StringWriter, the recorded Android
 * calls are cleared, quit is unset and the Sound preference is overwritten. Tests then type
 * commands through Program.run and check Player.objects, the captured text and
 * AndroidJavaObject.calls. Player, PlayerPrefs and Time are static and outlive a test, so any
 * state that a test must start from has to be reset here. Objects made directly with
 * GameObject.Instantiate join the current scene at once and take part in the next frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test starts the example at the menu and drives it with the commands a user types.
public class GameTests
{
	/// <summary>
	/// Holds everything printed, including each screen from show and the audio and android lines,
	/// so count can check them.
	/// </summary>
	StringWriter output = new StringWriter();

	public GameTests()
	{
		System.Console.SetOut(output);
		AndroidJavaObject.calls.Clear();
		Player.quit = false;
		// Overwrites any Sound value stored by an earlier test, so the menu never starts with a
		// previous test's setting.
		PlayerPrefs.SetString("Sound", "");
		Program.start();
	}

	static void run(params string[] commands) { foreach (string command in commands) Program.run(command); }
	/// <summary>
	/// Searches inactive objects as well, unlike the tap command, and throws if no object has the
	/// name.
	/// </summary>
	static GameObject find(string name) { return Player.objects.First(o => o.name == name); }
	static Vector3 at(string name) { return find(name).transform.position; }
	/// <summary>
	/// Lines are trimmed before comparing, so the indented object lines that show prints can be
	/// matched as well as plain messages.
	/// </summary>
	int count(string line) { return output.ToString().Split('\n').Count(l => l.Trim() == line); }

	// The game with no traffic, so that the car lives on.
	static void playAlone()
	{
		run("tap Play");
		// tap Play has already run the loaded scene's first frame. The spawner leaves
		// Player.objects at the end of the next frame, well inside its 1 second start wait, and
		// the loop then drops every coroutine whose owner has gone.
		GameObject.Destroy(find("SpawnCar"));
	}

	[Fact]
	public void TheMenuShowsTheBannerAndPlayLoadsTheGameThatHidesItAndEscapeGoesBack()
	{
		Assert.Equal(new[] { "setAdVisible(True, True)" }, AndroidJavaObject.calls);
		run("tap Play");
		Assert.Equal("mainGame", Player.sceneNames[Application.loadedLevel]);
		Assert.Equal("setAdVisible(True, False)", AndroidJavaObject.calls.Last());
		run("key escape");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void QuitEscapeAndSpaceOpenTheQuitDialogThatCancelClosesAndOkQuits()
	{
		foreach (string open in new[] { "tap Quit", "key escape", "key space" })
		{
			run(open);
			Assert.True(find("Ok").activeSelf && find("Cancel").activeSelf);
			run("tap Cancel");
			Assert.False(find("Ok").activeSelf || find("Cancel").activeSelf);
		}
		run("tap Quit", "wait 1", "tap Ok");
		Assert.True(Player.quit);
		Assert.Equal(1, count("Quit Application"));
	}

	[Fact]
	public void RateOpensTheStoreRating()
	{
		run("tap Rate");
		Assert.Equal("rate()", AndroidJavaObject.calls.Last());
	}

	[Fact]
	public void SoundSwitchesItsSpriteAndTheGameVolume()
	{
		SpriteRenderer sound = find("Sound").GetComponent<SpriteRenderer>();
		run("tap Sound");
		Assert.Equal("SoundOff", sound.sprite.name);
		run("tap Sound");
		Assert.Equal("SoundOn", sound.sprite.name);
		Assert.Equal("true", PlayerPrefs.GetString("Sound"));
		run("tap Sound", "tap Play");
		Assert.Equal(0f, find("Car").GetComponent<AudioSource>().volume);
		run("key escape");
		Assert.Equal("SoundOff", find("Sound").GetComponent<SpriteRenderer>().sprite.name);
		run("tap Play");
		Assert.Equal(0f, find("Car").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void HoldingSteersTheTiltedCarWithinTheRoadAndLettingGoLevelsIt()
	{
		run("tap Play", "hold left 0.25");
		Transform car = find("Car").transform;
		Assert.Equal(-0.5f, car.position.x, 3);
		Assert.Equal(0f, car.eulerAngles.z);
		// The hold command ended with a release frame, so wasHeld is false and this single frame
		// sees a new button-down.
		Input.mouseHeld = true;
		Player.Frame();
		Assert.Equal(5f, car.eulerAngles.z);
		run("hold right 2");
		// Holding right for 2 seconds (120 frames) ends at 1.18, the same bound that left traffic
		// stops at below.
		Assert.Equal(1.18f, car.position.x);
	}

	[Fact]
	public void TrafficComesDownInThreeLanesAndScoresWhenItLeaves()
	{
		run("tap Play", "wait 1.1");
		Vector3 first = at("Traffic(Clone)");
		Assert.Contains(first.x, new[] { -0.77f, 0f, 0.77f });
		Assert.InRange(first.y, 5, 5.5f);
		run("wait 2");
		Assert.Equal("Score: 10", find("Score").GetComponent<Text>().text);
	}

	[Fact]
	public void LeftTrafficDriftsLeftAndRightTrafficRightOnceBelowTheMiddleWithinTheRoad()
	{
		playAlone();
		// These copies are placed by hand at y 0.5, and wait 0.05 runs 3 frames.
		GameObject left = (GameObject)GameObject.Instantiate(find("TrafficLeft"), new Vector3(-1.1f, 0.5f, -0.1f), Quaternion.identity);
		GameObject right = (GameObject)GameObject.Instantiate(find("TrafficRight"), new Vector3(0.5f, 0.5f, -0.1f), Quaternion.identity);
		run("wait 0.05");
		Assert.Equal(-1.1f, left.transform.position.x);
		Assert.Equal(0.5f, right.transform.position.x);
		run("wait 0.3");
		Assert.Equal(-1.18f, left.transform.position.x);
		Assert.True(right.transform.position.x > 0.6f);
	}

	[Fact]
	public void HitsTiltTheCarAndTakeStarsAndTheThirdEndsTheGame()
	{
		run("tap Play");
		for (int star = 2; star >= 0; star--)
		{
			// A copy placed on the car overlaps it at once, so the next frame's contact check
			// sends OnTriggerEnter2D to both, and only once while they stay overlapped.
			GameObject.Instantiate(find("Traffic"), at("Car"), Quaternion.identity);
			run("wait 0.3");
			Assert.False(find("Star" + star).activeSelf);
		}
		Assert.Equal(335f, find("Car").transform.eulerAngles.z);
		Assert.Equal(3, count("audio: Crash at volume 1"));
		Assert.True(find("GameOver").activeSelf);
		Assert.Equal("setAdVisible(False, True)", AndroidJavaObject.calls.Last());
		Assert.Equal(0f, Time.timeScale);
		run("tap Menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("setAdVisible(False, False)", AndroidJavaObject.calls);
	}

	[Fact]
	public void TheMiniCarReachingTheTopRaisesTheStageForAWhileWithAnInterstitialTwice()
	{
		playAlone();
		Text stage = find("Stage").GetComponent<Text>();
		// 35.5 seconds is 2130 frames at 1/60 s each.
		run("wait 35.5");
		Assert.True(stage.enabled);
		Assert.Equal("Stage 2", stage.text);
		Assert.Equal("setAdVisible(False, True)", AndroidJavaObject.calls.Last());
		run("wait 1");
		Assert.False(stage.enabled);
		run("wait 160");
		Assert.Equal("Stage 3", stage.text);
		Assert.Equal(2.93f, at("MiniCar").y);
	}

	[Fact]
	public void RoadTilesAndBackgroundCopiesScrollAndWrapWithoutEnd()
	{
		playAlone();
		run("wait 0.5");
		Assert.InRange(at("Road0").y, -3.1f, -2.9f);
		Assert.InRange(at("BG(Clone)").y, -0.6f, -0.4f);
		run("wait 30");
		foreach (string name in new[] { "Road", "BG(Clone)" })
		{
			// StartsWith("Road") matches Road0 to Road2, and "BG(Clone)" skips the inactive BG
			// template, so only scrolling copies are counted.
			float[] y = Player.objects.Where(o => o.name.StartsWith(name)).Select(o => o.transform.position.y).OrderBy(v => v).ToArray();
			Assert.Equal(3, y.Length);
			Assert.InRange(y[0], -8, 0);
			Assert.InRange(y[1] - y[0], 7.8f, 8.1f);
			Assert.InRange(y[2] - y[1], 7.8f, 8.1f);
		}
	}

	[Fact]
	public void TheKmNeedleSwingsAndResets()
	{
		playAlone();
		run("wait 1");
		Assert.InRange(find("Km").transform.eulerAngles.z, 339, 341);
		run("wait 4");
		Assert.InRange(find("Km").transform.eulerAngles.z, 309, 311);
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnAndRestartStartsAgain()
	{
		playAlone();
		run("tap Pause");
		GameObject road = find("Road0");
		float y = road.transform.position.y;
		run("wait 1");
		Assert.True(find("PausePanel").activeSelf);
		// With the time scale at 0 each frame's deltaTime is 0, so the road stays put while frames
		// still run.
		Assert.Equal(y, road.transform.position.y);
		run("tap Resume", "wait 0.5");
		Assert.False(find("PausePanel").activeSelf);
		Assert.True(road.transform.position.y < y);
		run("tap Pause", "tap Restart");
		// Restart reloads the scene, so Road0 is a new object.
		Assert.NotSame(road, find("Road0"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void WrongCommandsAndNamesAreTold()
	{
		// "wait -1" fails the non-negative check and "hold up 1" has no side, so with "jump" these
		// make three unknown commands. Ok is hidden at the menu, so its tap is refused.
		run("jump", "wait -1", "hold up 1", "tap Ok");
		Assert.Equal(3, output.ToString().Split('\n').Count(l => l.StartsWith("unknown command: ")));
		Assert.Equal(1, count("no active object named Ok"));
	}
}
