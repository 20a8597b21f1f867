/*
 * Checks startup, mute and the rules pages from the main menu through the host's printed lines.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LaunchCapsTheFrameRateKeepsTheSettingsAndOpensTheMainMenu(){
		PlayerPrefs.path = System.IO.Path.GetTempFileName();
		Host.Start(false);
		GameSettings settings = Play.Find<GameSettings>();
		Assert.Equal("MainMenu: [Practice Game] [New Game] [High Scores] [Rules] [Quit] [Mute] <title>", Host.Run("wait 2"));
		Assert.Equal(30, Application.targetFrameRate);
		// The settings object found before the menu opens is the same one afterward.
		Assert.True(settings == Play.Find<GameSettings>());
	}

	[Fact]
	public void MuteIsKeptInTheSettingsAndSilencesTheClicks(){
		Play.Start();
		Assert.Contains("[UnMute]", Host.Run("click Mute"));
		Assert.True(Play.Find<GameSettings>().muteMusic);
		// While muted, button clicks play no sound.
		Assert.DoesNotContain("(clickSFX)", Host.Run("click High Scores"));
		Assert.Contains("[UnMute]", Host.Run("click Main Menu"));
		Host.Run("click UnMute");
		Assert.Contains("(clickSFX)", Host.Run("click Quit"));
		// Quit sets the application's quit flag.
		Assert.True(Application.quit);
	}

	[Fact]
	public void RulesPageThroughTheirImages(){
		Play.Start();
		Assert.Equal("Instructions: [Menu] [Next] <instructions0> (clickSFX)", Host.Run("click Rules"));
		Host.Run("click Next");
		// The last page offers no Next, and the middle page offers both Next and Prev.
		Assert.Equal("Instructions: [Menu] [Prev] <instructions2> (btnSound)", Host.Run("click Next"));
		Assert.Equal("Instructions: [Menu] [Next] [Prev] <instructions1> (btnSound)", Host.Run("click Prev"));
		Assert.StartsWith("MainMenu:", Host.Run("click Menu"));
	}
}
