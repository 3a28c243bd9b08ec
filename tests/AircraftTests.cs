/*
 * Drives the game through Example: Level loads a mission, runs its first tenth of a second and
 * closes the brief, then plays the test's commands and returns everything printed. The mission
 * tests read that log with AssertStarted and AssertAccomplished, which match the analytics lines
 * and brief text and check the pause screen and the LevelProgress pref. The other tests inspect
 * GameManager.manager and AircraftControl.aircraftControl after the run, and some call
 * AircraftControl methods or Engine.Frame themselves. All the tests share one static world, so
 * Example's assembly attribute runs them one after another, and each begins with Level's load
 * command.
 */
using UnityEngine;
using Xunit;
using static Example;

/// <summary>
/// Missions 1 to 12 and play, then the rules the aircraft rests on.
/// </summary>
public class AircraftTests
{
	[Fact]
	public void Level1CarrierTakeOff ()
	{
		string log = Level (1, "fly 710 100 0 150 0 0", "run 1", close, "run 8");
		AssertStarted (log, 1, "The Sea Harrier is configured for Carrier Take off");
		Assert.Contains ("Good job with the take off!", log);
		Assert.False (game.vTOLUI.activeSelf);
		// Vector3.ToString rounds each axis to one decimal, so comparing strings accepts small
		// float error: a target at 2999.96 still prints as 3000.0.
		Assert.Equal (new Vector3 (3000f, 600f, 1500f).ToString (), game.airplaneTarget.position.ToString ());
		AssertAccomplished (log, 1);
	}

	[Fact]
	public void Level2TaxiAndTakeOff ()
	{
		string log = Level (2, "slider enginePower 1", "run 1", "show", "fly 0 6 2050", "run 0.1", close, "fly 0 30 2600 0 0 75", "run 1", "fly 0 60 2800 0 0 85", "run 3");
		AssertStarted (log, 2, "Taxi on to the Runway");
		Assert.Contains ("Sea Harrier.engineThrust: 0.125", log);
		Assert.Contains ("Now, align with the Runway", log);
		Assert.Equal (3, harrier.seaHarrier.CurrentCameraIndex);
		AssertAccomplished (log, 2);
	}

	[Fact]
	public void Level3NightPhotoshoot ()
	{
		string log = Level (3, "run 3.1", close, "run 3", "fly -4500 100 -3150 0 0 -100", "run 0.6", "show", "run 4");
		AssertStarted (log, 3, "The Navy Press Corps");
		Assert.True (game.moonLight.activeSelf);
		Assert.Contains ("Get within 700ft", log);
		Assert.Contains ("GameManager.gameCamera: on at (-4500.0, 35.0, -3370.0)", log);
		Assert.Contains ("GameManager.cameraClickSound: playing", log);
		Assert.True (harrier.seaHarrier.AircraftCameras [3].GetComponent<AircraftCamera> ().enabled);
		AssertAccomplished (log, 3);
	}

	[Fact]
	public void Level4VerticalTakeOff ()
	{
		string log = Level (4, "slider vTOL 1", "run 2", "show", close, "slider enginePower 0.6", "run 1", "show", "fly -4500 70 -3800", "run 0.1", close, "fly -4500 200 -3000 0 0 110", "run 1");
		AssertStarted (log, 4, "Perform a Vertical TakeOff");
		Assert.Contains ("GameManager.gameCamera: on at (-4503.0, 20.0, -3804.0)", log);
		Assert.Contains ("Sea Harrier.vTOLValue: 1", log);
		Assert.Contains ("GameManager.gameCamera: on at (-4525.0, 26.6, -3800.0)", log);
		Assert.Contains ("ascend to a altitude of 200ft", log);
		Assert.Contains ("slide the VTOL Slider down", log);
		AssertAccomplished (log, 4);
	}

	[Fact]
	public void Level5RunwayLanding ()
	{
		string log = Level (5, "tap LandingGearToggle", "run 2.5", close, "fly 0 100 1000 0 -5 60", "run 0.1", close, "fly 0 6 2500 0 0 3", "run 1");
		AssertStarted (log, 5, "Perform a RunWay Landing");
		Assert.Contains ("120 knts is optimal speed", log);
		Assert.Contains ("GameManager.brakeButtonUI: active", log);
		AssertAccomplished (log, 5);
	}

	[Fact]
	public void Level6Hover ()
	{
		string log = Level (6, "fly 0 160 2200", "run 0.1", "show", close, "run 7.1", close, "run 7.1", close, "fly 0 6 2200", "run 1");
		AssertStarted (log, 6, "The Harrier is configured for Hovering");
		Assert.Contains ("Sea Harrier.engineThrust: 0.6363636", log);
		Assert.Contains ("GameManager.brakesIcon: on", log);
		Assert.Contains ("Tilt the device to induce pitch and roll", log);
		Assert.Contains ("gradually reduce engine power to descend", log);
		AssertAccomplished (log, 6);
	}

	[Fact]
	public void Level7Volcano ()
	{
		string log = Level (7, "fly -6000 1600 3500 0 0 150", "run 0.1", close, "fly -6000 1600 4800 0 0 40", "run 0.6", "show", "run 2");
		AssertStarted (log, 7, "A Tokyo based Volcanology team");
		Assert.Contains ("You are approaching Skyler Volacno", log);
		Assert.Contains ("GameManager.cameraClickSound: playing", log);
		Assert.Contains ("GameManager.gameCamera: on at (-6000.0, 1603.0, 4828.0)", log);
		AssertAccomplished (log, 7);
	}

	[Fact]
	public void Level8CarrierLanding ()
	{
		string log = Level (8, "fly -800 100 0 60 0 0", "run 0.1", close, "fly 0 21.6 0", "run 1");
		AssertStarted (log, 8, "The Harrier is NOT rigged");
		Assert.Contains ("smooth landing on the carrier", log);
		AssertAccomplished (log, 8);
	}

	[Fact]
	public void Level9TouchAndGo ()
	{
		string log = Level (9, "fly -800 100 0 60 0 0", "run 0.1", close, "fly 0 21.6 0 60 0 0", "run 0.1", "fly 400 100 0 60 0 0", "run 1");
		AssertStarted (log, 9, "Perform a Touch & Go");
		Assert.Contains ("Aircraft Carrier Ahead!", log);
		AssertAccomplished (log, 9);
	}

	[Fact]
	public void Level10CargoShipThenLevel11RescueFromItsPose ()
	{
		string log = Level (10, "run 3.1", close, "fly 8000 22 -2030", "run 1");
		AssertStarted (log, 10, "Radio malfunctioning");
		Assert.Contains ("Cargo Ship Ahead!", log);
		AssertAccomplished (log, 10);
		Assert.True (PluginManager.manager.level10PosRecorded);

		// Play is called without Level here, so the load, first frame and brief closes are written
		// out. Level 10 is flown to the same end point again, ResumeButtonClicked leads into level
		// 11, and the assertions below check level 11's start pose against that end point.
		log = Play ("set LoadLevel 10", "load", "run 0.1", close, "run 3.1", close, "fly 8000 22 -2030", "run 1", "tap ResumeButtonClicked", "run 0.1", "show", close, "fly 6000 21.6 -2000", "run 1");
		AssertStarted (log, 11, "The Captain of the Shipping container");
		Assert.Contains ("Sea Harrier.thisTransform: (8000.0, 22.0, -2030.0)", log);
		Assert.Contains ("GameManager.aircraftCarrierTransform: (6000.0, 4.6, -2000.0)", log);
		Assert.True (game.moonLight.activeSelf);
		AssertAccomplished (log, 11);
	}

	[Fact]
	public void Level12EngineFailure ()
	{
		string log = Level (12, "slider enginePower 1", "run 1.1", "show", "fly 0 6 2500", "run 1");
		AssertStarted (log, 12, "The Engine failed on approach");
		// The newline ends the match, so a printed 0.125 or 0.6 does not pass as 0.
		Assert.Contains ("Sea Harrier.engineThrust: 0\n", log);
		AssertAccomplished (log, 12);
	}

	[Fact]
	public void CrashFailsTheLevelAndNothingCompletesAfter ()
	{
		string log = Level (1, "fly 710 1 0 0 -30 0", "run 0.1", close, "run 8");
		Assert.True (harrier.crashed);
		// The event is matched only up to the level number, so any parameters that follow it do
		// not matter.
		Assert.Contains ("Analytics LevelFailed {Level Number: '1'", log);
		// Level1CarrierTakeOff completes this level after the same run 8, so the missing
		// LevelCompleted shows that the crash stopped completion.
		Assert.DoesNotContain ("LevelCompleted", log);
		Assert.Equal ("{Crashed}", game.pauseScreenHeading.text);
		Assert.Equal ("Crashed into Sea", game.pauseScreenSubHeading.text);
		Assert.True (game.pauseScreen.activeInHierarchy);
		Assert.False (game.resumeButton.activeSelf);
		Assert.False (game.rewindButton.activeSelf);
	}

	[Fact]
	public void RewindGoesBackToAnEarlierPose ()
	{
		Level (0, "fly 0 300 -5000 0 0 100", "run 11", "tap PauseButtonClicked", "tap RewindButtonClicked");
		// Flown 1100 m in 11 s, recorded twice a second: back 5 s, to the 11th of 21 records.
		Assert.InRange (harrier.thisTransform.position.z, -4450f, -4400f);
		Assert.Equal (11, AircraftControl.flightData.Count);
		Assert.Equal (4, game.rewindCounter);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (game.gameHUD.activeSelf);
	}

	[Fact]
	public void CameraIsPulledOutOfTerrainAndRisesOverACrash ()
	{
		Level (0, "fly 3510 300 1500 100 0 0", "run 0.1");
		Assert.InRange (game.gameCamera.transform.position.x, 3500f, 3501f);

		// Sunk below the sea, the mount's camera is put on the water, then 15 above it, looking at the wreck.
		Level (0, "fly 500 1 500 0 -30 0", "run 1");
		Assert.True (harrier.crashed);
		Transform camera = game.gameCamera.transform;
		Assert.InRange (camera.position.y, 15f, 15.2f);
		// A dot of 1 between the camera's forward and the unit vector to the wreck means the
		// camera looks straight at it; the lower bound of 0.999 allows about 2.6 degrees off.
		Assert.InRange (Vector3.Dot (camera.forward, (harrier.thisTransform.position - camera.position).normalized), 0.999f, 1.001f);
	}

	[Fact]
	public void HudFollowsTheAircraft ()
	{
		Level (0, "fly 10000 300 0 100 0 0", "run 1");
		// Turning up by the compass background's local rotation gives an x below -0.99, so its up
		// points along -x to within about 8 degrees.
		Assert.True ((game.hudCompassBG.localRotation * Vector3.up).x < -0.99f);
		// A squared distance of at most 0.01 keeps the compass target within 0.1 of (0, -90, 0).
		Assert.InRange (Vector3.SqrMagnitude (game.hudCompassTarget.localPosition - new Vector3 (0f, -90f, 0f)), 0f, 0.01f);
		Assert.Equal (new Vector3 (8000f, 0f, 0f).ToString (), game.waterHolder.position.ToString ());
		Assert.InRange (game.featherSonRunwayTarmac.localPosition.y, 4.95f, 4.97f);
		Assert.Equal ("194", game.AirspeedText.text);
		Assert.Equal ("984", game.AltitudeText.text);
	}

	[Fact]
	public void ThrustEasesWithinTheLimitAndFallsWithTheIgnitionOff ()
	{
		Level (0, "slider enginePower 1", "run 0.5");
		Assert.InRange (harrier.engineThrust, 0.24f, 0.26f);
		// With the last argument false, the 0.2 limit is only eased towards: one 0.02 s frame
		// lowers the thrust by about 0.01, from near 0.25 to near 0.24.
		harrier.UpdateEngineThrustExternalLimit (0f, 0.2f, false);
		Engine.Frame (0.02f);
		Assert.InRange (harrier.engineThrust, 0.23f, 0.25f);
		// With the last argument true, the same limit applies at once.
		harrier.UpdateEngineThrustExternalLimit (0f, 0.2f, true);
		Assert.Equal (0.2f, harrier.engineThrust);
		// With the ignition toggled off, a single one-second frame brings the thrust from 0.2 down
		// to 0.
		harrier.ToggleIgnitoin ();
		Engine.Frame (1f);
		Assert.Equal (0f, harrier.engineThrust);
	}

	[Fact]
	public void GearEasesBothWays ()
	{
		Level (5, "tap LandingGearToggle", "run 1", "tap LandingGearToggle", "run 0.5");
		// A value short of either end shows that the factor was still moving back half a second
		// after the second toggle, so the gear does not switch in one step.
		Assert.InRange (harrier.landingGearFactor, 0.74f, 0.76f);
		Assert.False (game.landingGearIcon.enabled);
	}

	[Fact]
	public void RewindWithFewRecordsGoesToTheFirstAndWithNoneStays ()
	{
		Level (0, "fly 0 300 -5000 0 0 100", "run 1.1");
		// Two records are fewer than a rewind steps back over, so RewindData lands on the first
		// record and keeps only that one.
		Assert.Equal (2, AircraftControl.flightData.Count);
		Vector3 first = AircraftControl.flightData [0].position;
		harrier.RewindData ();
		Assert.Equal (first.ToString (), harrier.thisTransform.position.ToString ());
		Assert.Single (AircraftControl.flightData);

		// With the list empty, RewindData leaves the aircraft where it was instead of throwing.
		AircraftControl.flightData.Clear ();
		harrier.RewindData ();
		Assert.Equal (first.ToString (), harrier.thisTransform.position.ToString ());
	}

	[Fact]
	public void WheelWithNothingUnderItTouchesItself ()
	{
		Level (0, "fly 0 300 0", "run 0.1");
		foreach (WheelRotator wheel in harrier.wheelRotators) {
			// At 300 up with nothing below, each wheel reports its own transform as what it
			// touches, not null.
			Assert.Same (wheel.transform, wheel.inContactWithTransform);
		}
	}
}
