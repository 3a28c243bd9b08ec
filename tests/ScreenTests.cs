/*
 * Drives the game's screens and buttons by handing scripted steps (set, load, run, tap, key, show,
 * background, offline) to the shared Level and Play helpers, then checks the returned log,
 * PlayerPrefs values and the shared game object. The log echoes each step after a "> " prefix, and
 * Shown(log, n) reads the nth show snapshot, counted from 1. Some tests run Level or Play twice,
 * so the later assertions read the state left by the last run.
 */
using UnityEngine;
using Xunit;
using static Example;

/// <summary>
/// The screens and buttons, through PluginManager, then the rules they rest on.
/// </summary>
public class ScreenTests
{
	/// <summary>
	/// Two fly steps with a close between them; the second places the aircraft where level 8 counts
	/// as completed after one second, which several tests below rely on.
	/// </summary>
	const string landOnCarrier = "fly -800 100 0 60 0 0\nrun 0.1\n" + close + "\nfly 0 21.6 0\nrun 1";

	[Fact]
	public void CompletedLevelResumesIntoTheNextOne ()
	{
		// Resuming from the completion screen first shows an interstitial, then moves LoadLevel
		// from 8 to 9 and starts that level.
		string log = Level (8, landOnCarrier, "tap ResumeButtonClicked", "run 0.1");
		Assert.Contains ("Ad network: interstitial ad\n", log);
		Assert.Equal (9, PlayerPrefs.GetInt ("LoadLevel"));
		AssertStarted (log, 9, "Perform a Touch & Go");
	}

	[Fact]
	public void RateUsShowsOnlyOnTheThirdCompletionAboveLevel4 ()
	{
		// With PlayCount at 2 this completion is the third, so the popup shows and the counter
		// goes back to 0.
		Assert.Contains ("Store: rate-us popup", Level (8, "set PlayCount 2", landOnCarrier));
		Assert.Equal (0, PlayerPrefs.GetInt ("PlayCount"));
		// PlayCount 1 only rises to 2, short of the third completion, so no popup appears.
		Assert.DoesNotContain ("rate-us", Level (8, "set PlayCount 1", landOnCarrier));
		// Level 1 is not above 4, so even the third completion shows no popup and PlayCount stays
		// at 3 instead of resetting.
		Assert.DoesNotContain ("rate-us", Level (1, "set PlayCount 2", "fly 710 100 0 150 0 0", "run 0.1", close, "run 8"));
		Assert.Equal (3, PlayerPrefs.GetInt ("PlayCount"));
	}

	[Fact]
	public void PauseStopsPlayAndResumeRestoresIt ()
	{
		// Running 11 s puts the level in play before the pause, and the single show is taken while
		// paused.
		string log = Level (0, "run 11", "tap PauseButtonClicked", "show", "tap ResumeButtonClicked");
		string paused = Shown (log, 1);
		Assert.Contains ("timeScale 0", paused);
		Assert.Contains ("GameManager.gameHUD: inactive", paused);
		Assert.Contains ("GameManager.pauseScreen: active", paused);
		// A fresh level offers five rewinds.
		Assert.Contains ("GameManager.rewindCounterLabel: \"(5)\"", paused);
		Assert.Contains ("GameManager.rewindButton: active", paused);
		// Only the log before the paused snapshot is searched, so the banner must already be up
		// when pausing.
		Assert.Contains ("Ad network: banner shown", log.Substring (0, log.IndexOf ("> show")));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (game.gameHUD.activeSelf && !game.pauseScreen.activeSelf);
		// The last "banner hidden" must come after the resume tap, so resuming is what hides it.
		Assert.True (log.LastIndexOf ("Ad network: banner hidden") > log.IndexOf ("> tap ResumeButtonClicked"));
	}

	[Fact]
	public void RewindIsOfferedOnlyWithRewindsLeftAndOverTwentyRecords ()
	{
		Level (0, "run 11");
		// Leaves exactly 20 flight records, which is not over twenty, so rewind is not offered.
		AircraftControl.flightData.RemoveRange (0, AircraftControl.flightData.Count - 20);
		game.PauseButtonClicked ();
		Assert.False (game.rewindButton.activeSelf);
		game.ResumeButtonClicked ();
		// One duplicated record makes 21, enough for rewind; each pause is followed by a resume so
		// the next pause starts from play.
		AircraftControl.flightData.Add (AircraftControl.flightData [0]);
		game.PauseButtonClicked ();
		Assert.True (game.rewindButton.activeSelf);
		game.ResumeButtonClicked ();
		// With no rewinds left the button stays hidden even with 21 records.
		game.rewindCounter = 0;
		game.PauseButtonClicked ();
		Assert.False (game.rewindButton.activeSelf);
	}

	[Fact]
	public void RestartReloadsTheLevelAndHomeGoesToTheMenu ()
	{
		string log = Level (1, "tap RestartButtonClicked", "show", "run 0.1");
		Assert.Contains ("GameManager.loadingScreen: active", Shown (log, 1));
		// Splitting on the start message gives 3 parts when it occurs twice: the first load and
		// the reload after restart.
		Assert.Equal (3, log.Split ("Analytics LevelStarted {Level Number: '1'").Length);

		log = Level (1, "tap HomeButtonClicked", "show", "run 0.1", "show");
		Assert.Contains ("GameManager.loadingScreen: active", Shown (log, 1));
		Assert.Contains ("scene Menu", Shown (log, 2));
		// Once the menu scene is up the level's GameManager is gone while PluginManager.manager
		// remains.
		Assert.True (GameManager.manager == null);
		Assert.True (PluginManager.manager != null);
	}

	[Fact]
	public void SoundIsOffUntilSetAndItsToggleIsKeptAcrossLoads ()
	{
		Level (0);
		Assert.Equal (0f, AudioListener.volume);
		Assert.True (game.soundOffButton.activeSelf && !game.soundOnButton.activeSelf);

		// The toggle is saved as SoundEnabled 1 and still applies after the restart reload.
		Level (0, "tap SoundButtonClicked", "tap RestartButtonClicked", "run 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("SoundEnabled"));
		Assert.Equal (1f, AudioListener.volume);
		Assert.True (game.soundOnButton.activeSelf && !game.soundOffButton.activeSelf);
	}

	[Fact]
	public void ClosingTheTutorialShowsTheHudAndRestartsTime ()
	{
		// Level 1 opens on the tutorial with time stopped and the HUD hidden until close.
		string log = Play ("set LoadLevel 1", "load", "run 0.1", "show", close);
		Assert.Contains ("timeScale 0", Shown (log, 1));
		Assert.Contains ("GameManager.gameHUD: inactive", Shown (log, 1));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (game.gameHUD.activeSelf && !game.tutorialScreen.activeSelf);
	}

	[Fact]
	public void BackKeyClosesTheTutorialThenPausesThenGoesHome ()
	{
		// Each Escape gets 0.1 s before its snapshot; the three presses close the tutorial, then
		// pause, then return to the menu.
		string log = Play ("set LoadLevel 1", "load", "run 0.1", "key Escape", "run 0.1", "show", "key Escape", "run 0.1", "show", "key Escape", "run 0.1", "show");
		Assert.Contains ("GameManager.tutorialScreen: inactive", Shown (log, 1));
		Assert.Contains ("GameManager.pauseScreen: active", Shown (log, 2));
		Assert.Contains ("scene Menu", Shown (log, 3));
	}

	[Fact]
	public void BackgroundPausesOnlyDuringPlay ()
	{
		// Backgrounding while the tutorial is open leaves the pause screen off.
		Play ("set LoadLevel 1", "load", "run 0.1", "background");
		Assert.False (game.pauseScreen.activeSelf);
		// In play, backgrounding opens the pause screen and stops time.
		Level (1, "background");
		Assert.True (game.pauseScreen.activeSelf);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void SocialButtonsOpenTheirPagesOnlyOnline ()
	{
		// The last tap comes after going offline, so it shows the message box and opens no page,
		// which EndsWith checks.
		string log = Level (0, "tap TwitterButtonClick", "tap GooglePlusButtonClick", "tap FacebookButtonClick", "offline", "tap FacebookButtonClick");
		Assert.Contains ("Analytics SocialButtonClicked {Twitter: }\nOpenURL http://twitter.com/", log);
		Assert.Contains ("Analytics SocialButtonClicked {GooglePlus: }\nOpenURL http://plus.google.com/", log);
		Assert.Contains ("Analytics SocialButtonClicked {Facebook: }\nOpenURL http://www.facebook.com/", log);
		Assert.EndsWith ("> tap FacebookButtonClick\nMessage box: Not Connected: Device not connected to the Internet [OK]\n", log);
	}

	[Fact]
	public void HouseAdOpensItsStorePage ()
	{
		// The ad screen is opened, closed, opened again and clicked, and it ends inactive after
		// the click.
		string log = Level (0, "tap ShowAdScreen", "show", "tap CloseAdScreen", "show", "tap ShowAdScreen", "tap AdScreenClick");
		Assert.Contains ("GameManager.adScreen: active", Shown (log, 1));
		Assert.Contains ("GameManager.adScreen: inactive", Shown (log, 2));
		Assert.Contains ("OpenURL market://details?id=", log);
		Assert.False (game.adScreen.activeSelf);
	}

	[Fact]
	public void LoadedBannerShowsOnlyWithThePauseScreen ()
	{
		// The first BannerAdLoaded comes while paused and shows the banner; the second, after
		// resume, hides it.
		string log = Level (0, "tap PauseButtonClicked", "tap BannerAdLoaded", "tap ResumeButtonClicked", "tap BannerAdLoaded");
		Assert.Contains ("Ad network: banner loaded\nAd network: banner hidden\n", log);
		Assert.Contains ("> tap BannerAdLoaded\nAd network: banner shown\n", log);
		Assert.EndsWith ("> tap BannerAdLoaded\nAd network: banner hidden\n", log);
	}

	[Fact]
	public void LowGraphicsTakesTheCheaperShadersAndNoFlares ()
	{
		// ShadowsAndParticles 0 swaps in the cheaper mountain and aircraft shaders and removes
		// both light flares.
		Play ("set ShadowsAndParticles 0", "set LoadLevel 0", "load", "run 0.1");
		Assert.All (game.mountains, mountain => Assert.Same (game.mountainNoBumpShader, mountain.material.shader));
		Assert.All (harrier.bodyRenderers, body => Assert.Same (game.mobileDiffuseShader, body.material.shader));
		Assert.Null (game.sunLight.light.flare);
		Assert.Null (game.moonLight.light.flare);

		Play ("set ShadowsAndParticles 1", "set LoadLevel 0", "load", "run 0.1");
		// With the setting on, the no-bump shader is not applied and the sun keeps its flare.
		Assert.Null (game.mountains [0].material.shader);
		Assert.NotNull (game.sunLight.light.flare);
	}
}
