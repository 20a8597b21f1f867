/*
 * Ends games with chosen scores and checks how the high-score table takes them: sorted entry,
 * persistence in the prefs file, reset confirmation, retry, and the Android name prompt and touch
 * controls. EndGame adds the points, crashes the bird and quits to the table, returning the host's
 * line.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class HighscoresTests {
	/// <summary>
	/// Ten default entries, lowest first, from 100 to 1000.
	/// </summary>
	const string defaults = "Gary 100 Gary 200 Gary 300 Gary 400 Gary 500 Gary 600 Gary 700 Gary 800 Gary 900 Gary 1000";

	//Plays a game that scores the points, ends it on the street and quits to the high scores.
	static string EndGame(int points, bool android = false, string prefs = null){
		Bird bird = Play.Game(android: android, prefs: prefs);
		Play.Find<GameManager>().IncreaseScore(points, Vector3.zero);
		Play.Crash(bird);
		return Host.Run("click Quit");
	}

	[Fact]
	public void AGameScoreEntersSortedIsKeptAcrossRunsAndResetNeedsYes(){
		// One prefs file is shared by both starts, so the entry must survive the restart.
		string prefs = Path.GetTempFileName();
		Play.Start(prefs: prefs);
		Assert.Equal("Highscores: " + defaults + " [Main Menu] [Reset] (clickSFX)", Host.Run("click High Scores"));
		Assert.Contains("Gary 500 Gary2 551 Gary 600", EndGame(550, prefs: prefs));
		Host.Run("click Main Menu");
		Play.Start(prefs: prefs);
		Assert.Contains("Gary 500 Gary2 551 Gary 600", Host.Run("click High Scores"));
		Assert.Equal("Highscores: Are you sure you want to reset all your scores? [Yes] [No]", Host.Run("click Reset"));
		Assert.Contains("Gary2 551", Host.Run("click No"));
		Host.Run("click Reset");
		Assert.Equal("Highscores: " + defaults + " [Main Menu] [Reset]", Host.Run("click Yes"));
	}

	[Fact]
	public void AScoreNotAboveTheLowestEntersNothingAndRetryStartsANewGame(){
		// The table shows one point more than was added (550 becomes 551), so 99 reaches 100,
		// which is not above the lowest entry, and nothing enters.
		Assert.Equal("Highscores: " + defaults + " [Main Menu] [Retry] [Reset]", EndGame(99));
		Assert.StartsWith("Game: 0pts", Host.Run("click Retry"));
	}

	[Fact]
	public void OnAndroidTheUpperHalfFlapsTowardTheTouchTheLowerHalfPoopsAndTheCornerIsLeftToPause(){
		Bird bird = Play.Game(android: true);
		bird.poopCount = 1;
		Play.Hold(bird);
		Assert.Contains("(flapSound)", Host.Run("touch 700 400"));
		Assert.True(bird.rigidbody2D.velocity.y > 0 && bird.rigidbody2D.velocity.x > 0);
		// The top-right corner pauses without pooping, so the count stays at 1.
		Assert.Contains("[Resume]", Host.Run("touch 790 10"));
		Assert.Equal(1, bird.poopCount);
		Host.Run("click Resume");
		Assert.Contains("(poopSounds", Host.Run("touch 100 100"));
		Assert.Equal(0, bird.poopCount);
	}

	[Fact]
	public void OnAndroidANewHighScoreTakesATypedNameCutToTwentyCharacters(){
		Assert.Equal("Highscores: Enter Name Score: 551", EndGame(550, true));
		// The typed name is cut to its first twenty characters.
		Assert.Contains("Gary 500 Bartholomew the Blac 551 Gary 600", Host.Run("type Bartholomew the Blackbird"));
		Host.Run("click Main Menu");
		Assert.Equal("Bartholomew the Blac", PlayerPrefs.GetString("Name4"));
	}
}
