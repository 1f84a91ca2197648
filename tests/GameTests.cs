/*
 * Plays the game through Host as a player would and checks what it prints and what it saves. xUnit
 * builds a new instance for each test, so the constructor leaves each test with no saved settings.
 * Run points Console.Out at a fresh StringWriter and returns what the commands printed. Launch
 * first restarts the game with Host.Start, while plain Run goes on from the screen and state that
 * the previous call left. Tests run one at a time because the engine, input, time and settings are
 * all static.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game, played through the host as a player would, from a first install.
/// </summary>
public class GameTests
{
	public GameTests() => PlayerPrefs.DeleteAll();

	private static string Launch(params string[] commands) => Run(Host.Start, commands);

	private static string Run(params string[] commands) => Run(() => { }, commands);

	/// <summary>
	/// What first prints is captured too, so the output of Host.Start as the game opens, such as
	/// the music starting, is in the result.
	/// </summary>
	private static string Run(Action first, string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		first();
		foreach (string command in commands)
			Host.Run(command);
		return output.ToString();
	}

	/// <summary>
	/// This is the first live Ball in tree order; the host's maze builds the ball at (0, 0) ahead
	/// of the one at (0, 2).
	/// </summary>
	private static Vector3 FirstBall() => Maze.instance.GetComponentsInChildren<Ball>()[0].transform.position;

	[Fact]
	public void LaunchOpensTheMenuWithMusic()
	{
		string output = Launch("show");
		Assert.Contains("AudioSource.Play music", output);
		Assert.Contains("Menu/musicImage: Image musicOn", output);
		Assert.Contains("Menu/Play: Button tappable", output);
	}

	[Fact]
	public void MusicTurnsOffFromTheMenuAndOnFromThePausePanel()
	{
		string output = Launch("tap Music", "show");
		Assert.Equal(0, PlayerPrefs.GetInt("Audio", 1));
		Assert.Contains("AudioSource.Stop music", output);
		Assert.Contains("Menu/musicImage: Image musicOff", output);

		// Launch resets the engine but not PlayerPrefs, so the Audio 0 just saved still holds and
		// the pause panel first reads Music : OFF.
		output = Launch("tap Play", "tap Level1", "tap Pause", "show", "tap Music", "show");
		Assert.DoesNotContain("PlayOneShot click", output);
		Assert.True(output.IndexOf("AudioSource.Play music") > output.IndexOf("objPause/musicText: Text Music : OFF"));
		Assert.Contains("objPause/musicText: Text Music : ON", output);
		Assert.Equal(1, PlayerPrefs.GetInt("Audio", 0));
	}

	[Fact]
	public void CalibrateMakesTheCurrentTiltNeutral()
	{
		string output = Launch("tilt 0.37 0.12", "tap Calibrate", "show");
		// Whole numbers are saved: a tilt of 0.37 and 0.12 must give 3 and 1, so a change to how
		// calibration scales or rounds fails here.
		Assert.Equal((3, 1), (PlayerPrefs.GetInt("CX", 0), PlayerPrefs.GetInt("CY", 0)));
		Assert.Contains("Menu/calibareImage: Image calibareWork", output);
		Assert.Contains("Menu/calibareImage: Image calibareNormal", Run("wait 1", "show"));

		Run("tap Play", "tap Level1", "wait 2");
		// Input.acceleration is still (0.37, 0.12) because only Host.Start clears it, so a ball
		// that stays at (0, 0) for 100 frames shows that the calibrated tilt counts as level.
		Assert.Equal((0f, 0f), (FirstBall().x, FirstBall().y));
	}

	[Fact]
	public void LevelSelectShowsTheCellsAndOpensOnlyUnlockedLevels()
	{
		PlayerPrefs.SetInt("Level1_Score", 120);
		PlayerPrefs.SetInt("Level1_Star", 2);
		PlayerPrefs.SetInt("Level2_Score", 30);
		PlayerPrefs.SetInt("Level2_Locked", 0);
		// Level3 has no saved Locked value, so it stays locked, and the total adds the two saved
		// scores: 120 + 30 = 150.
		string output = Launch("tap Play", "show");
		Assert.Contains("Level/textTotalScore: Text Total Score: 150", output);
		Assert.Contains("Level/Level1/scoreText: Text 120", output);
		Assert.Contains("Level/Level1/stars1: Image stars1 RGBA(1, 1, 1, 1)", output);
		Assert.Contains("Level/Level1/stars2: Image stars2 RGBA(0, 0, 0, 1)", output);
		Assert.DoesNotContain("Level/Level2/lockImage", output);
		Assert.Contains("Level/Level3/lockImage", output);

		Assert.Contains("Level/Level3/lockImage", Run("tap Level3", "show"));
		Assert.Contains("Game/txtTitle: Text Level 2", Run("tap Level2", "show"));
	}

	[Fact]
	public void PlayCountsDownAndTiltPotsABall()
	{
		string output = Launch("tap Play", "tap Level1", "show", "wait 1", "show");
		Assert.Contains("Game/txtTitle: Text Level 1", output);
		// A wait runs seconds / 0.02 frames, so wait 1 runs 50 frames and takes one second off the
		// 90 s clock.
		Assert.Contains("Game/txtTimer: Text Time : 01:30", output);
		Assert.Contains("Game/txtTimer: Text Time : 01:29", output);

		output = Run("tilt 0 -0.5", "wait 1.1");
		Assert.Contains("Handheld.Vibrate" + Environment.NewLine + "AudioSource.PlayOneShot holesound", output);
	}

	[Fact]
	public void TimeBonusAppearsAfterTheFirstBallAndAddsItsSeconds()
	{
		Assert.DoesNotContain("TextMesh", Launch("tap Play", "tap Level1", "show"));

		string output = Run("tilt 0 -0.5", "wait 1.1", "show");
		// 90 s, less the one whole second counted in 1.1 s, plus the maze's bonus of 10, gives 99.
		Assert.Equal(99, Game.instance.timer);
		Assert.Contains("notification: GUIText +10 Time Bouns", output);
		Assert.True(Engine.objects.Single(g => g.name == "notification").transform.position.y > 0);
		Assert.DoesNotContain("Time Bouns", Run("wait 3", "show"));
	}

	[Fact]
	public void ClearScoresSavesAndUnlocksTheNextLevel()
	{
		string output = Launch("tap Play", "tap Level1", "tilt 0 -0.5", "wait 6", "show");
		Assert.Contains("Game/objClear/levelScore: Text 109", output);
		Assert.Contains("Game/objClear/stars2: Image stars2 RGBA(1, 1, 1, 1)", output);
		Assert.Contains("Game/objClear/btnNext: Button tappable", output);
		Assert.Equal((109, 3, 1, 0), (PlayerPrefs.GetInt("Level1_Score", 0), PlayerPrefs.GetInt("Level1_Star", 0), PlayerPrefs.GetInt("Level1_Cleared", 0), PlayerPrefs.GetInt("Level2_Locked", 1)));
		Assert.Contains("Game/txtTimer: Text Time : 01:30", Run("tap btnRestart", "show"));
		Assert.Contains("Game/txtTitle: Text Level 2", Run("wait 6", "tap btnNext", "show"));

		PlayerPrefs.SetInt("Level40_Locked", 0);
		output = Launch("tap Play", "tap Level40", "tilt 0 -0.5", "wait 15", "show");
		Assert.Contains("Game/objClear/btnRestart: Button off", output);
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("Level2_Locked", 0), PlayerPrefs.GetInt("Level1_Cleared", 1)));
	}

	[Fact]
	public void FailByHurdleOrTimeScoresNothing()
	{
		string output = Launch("tap Play", "tap Level1", "tilt -0.5 0", "wait 2", "show");
		Assert.Contains("Game/objFail/failMsg: Text Oops ! You should not lose any ball!", output);
		Assert.Contains("Game/objFail/levelScore: Text 000", output);
		Assert.Contains("Game/objFail/btnNext: Button off", output);

		PlayerPrefs.SetInt("Level2_Locked", 0);
		// A level tilt keeps the balls in place, and 91 s (4550 frames) outlasts the 90 s clock;
		// with Level2 unlocked, Next is tappable even after a fail.
		output = Run("tilt 0 0", "tap btnRestart", "wait 91", "show");
		Assert.Contains("Game/objFail/failMsg: Text You've run out of Time!", output);
		Assert.Contains("Game/objFail/btnNext: Button tappable", output);
	}

	[Fact]
	public void PauseFreezesTimeAndTiltUntilLeft()
	{
		string output = Launch("tap Play", "tap Level1", "tap Pause", "tilt 0 -0.5", "wait 3", "show");
		Assert.Contains("Game/txtTimer: Text Time : 01:30", output);
		Assert.Contains("Game/objPause/musicText: Text Music : ON", output);
		Assert.Equal(0f, FirstBall().y);

		Assert.Contains("Game/txtTimer: Text Time : 01:29", Run("tap Resume", "wait 1", "show"));
		Assert.True(FirstBall().y < 0);
		foreach (string leave in new[] { "Restart", "Level", "Menu" })
		{
			Run("tap Pause", "tap " + leave);
			// Each exit must set Time.timeScale back to 1, because at 0 the engine's frames add no
			// time and give physics a dt of 0, so timers and balls stay frozen.
			Assert.Equal(1, Time.timeScale);
			// A tap on a button that the screen lacks only prints No button, so these two taps
			// lead back to level 1 after Restart, Level and Menu alike.
			Run("tap Play", "tap Level1");
		}
	}

	[Fact]
	public void ShareHandsOnTheBestScore()
	{
		string output = Launch("tap Play", "tap Level1", "tilt 0 -0.5", "wait 6", "tap btnShare");
		Assert.Contains("Share: I have scored 109 in Level 1. Can you beat that? Try it.", output);
	}

	[Fact]
	public void EachResultPanelShowsAnAdAndRequestsTheNext()
	{
		string output = Launch("tap Play", "tap Level1", "tilt -0.5 0", "wait 2", "tilt 0 -0.5", "tap btnRestart", "wait 6");
		Assert.Equal(2, output.Split("Interstitial ad shown").Length - 1);
		Assert.True(AdMobAndroid.isInterstitalReady());
	}

	[Fact]
	public void LeaderboardShowsTheSavedTotal()
	{
		string output = Launch("tap Play", "tap Level1", "tilt 0 -0.5", "wait 6", "tap btnLevel", "tap Menu", "tap Leaderboard");
		Assert.Contains("Leaderboard : 109", output);
	}

	[Fact]
	public void BackQuitsFromTheMenuAndResultPanelsOnly()
	{
		Launch("tap Play", "tap Level1", "back");
		Assert.False(Application.quit);
		Run("tilt -0.5 0", "wait 2", "back");
		// The hurdle fail opens a result panel, where back quits; each Launch clears the quit flag
		// through Engine.Reset.
		Assert.True(Application.quit);

		Launch("back");
		Assert.True(Application.quit);
	}

	[Fact]
	public void SavedBestsOnlyRise()
	{
		var level = new Level(2);
		level.ClearLevel(50, 2);
		level.ClearLevel(40, 3);
		level.FailLevel(0);
		// The best score of 50 and best stars of 3 are kept, because neither the lower second
		// score nor the fail overwrites them.
		Assert.Equal((50, 3), (PlayerPrefs.GetInt("Level2_Score", 0), PlayerPrefs.GetInt("Level2_Star", 0)));
		Assert.True(level.isLocked);
		level.UnLockLevel();
		Assert.False(new Level(2).isLocked);
	}
}
