/*
 * Plays levels 13 to 15 and free flight (LoadLevel 19) with scripted fly, run, close and tap
 * steps, then checks the log, show snapshots and the shared game and harrier state. The missile
 * tests read locking, locked and fired stages from successive show snapshots in that order. Other
 * tests cover enemy missiles, which either hit the aircraft or fizzle out.
 */
using UnityEngine;
using Xunit;
using static Example;

/// <summary>
/// Levels 13 to 15, free flight, missile lock and the missile camera, then the rules they rest on.
/// </summary>
public class ShipTests
{
	[Fact]
	public void Level13Search ()
	{
		// The first approach draws an enemy missile and the turn away at speed makes it fizzle;
		// the second approach fires on the ship and flies off while the missile lands.
		string log = Level (13, "fly 0 300 13700 0 0 150", "run 1.1", close, "fly 0 300 12000 0 0 -300", "run 1.6", close, "run 7", close,
			"fly 0 300 13800 0 0 100", "run 1.1", close, "run 1.1", "tap FireMissile", "fly 0 300 12000 0 0 -300", "run 11");
		AssertStarted (log, 13, "We've lost radio contact");
		Assert.True (game.level13Ships.activeSelf);
		Assert.Contains ("Missile Launch Detected!!", log);
		Assert.Contains ("Speed is your friend", log);
		Assert.Contains ("The missile fizzled out", log);
		Assert.Contains ("The enemy is within your sights", log);
		Assert.True (game.enemyShips [0].isSunk);
		AssertAccomplished (log, 13);
	}

	[Fact]
	public void EnemyMissileFlownIntoShootsTheAircraftDown ()
	{
		// Same approach as Level13Search without turning away, so the enemy missile hits and the
		// level fails.
		string log = Level (13, "fly 0 300 13700 0 0 150", "run 1.1", close, "run 1.6", close, "run 5");
		Assert.True (harrier.crashed);
		Assert.Contains ("Analytics LevelFailed {Level Number: '13'", log);
		Assert.Equal ("Shot down by an enemy missile", game.pauseScreenSubHeading.text);
		Assert.True (game.enemyShips [0].lastMissile.exploded);
	}

	[Fact]
	public void Level14TwoShips ()
	{
		// After the first ship sinks the target marker moves to the second ship at (-7000, 12500),
		// at height 5.
		string log = Level (14, SinkShipAt (-8000f, 12000f), "show", close, SinkShipAt (-7000f, 12500f), "run 2");
		AssertStarted (log, 14, "Our airborne EWS");
		Assert.Contains ("You Destroyed one Ship", log);
		Assert.Contains ("GameManager.airplaneTarget: (-7000.0, 5.0, 12500.0)", Shown (log, 1));
		AssertAccomplished (log, 14);
	}

	[Fact]
	public void Level15FourShipsAndHome ()
	{
		// Four sinkings, then a flight toward the home runway, where the target marker ends.
		string log = Level (15, SinkShipAt (4000f, 8000f), SinkShipAt (5000f, 9000f), SinkShipAt (6000f, 10000f), SinkShipAt (7000f, 11000f), close, "fly 0 6 2500", "run 1");
		AssertStarted (log, 15, "Airborne Intelligence reports");
		Assert.True (harrier.dropTankLeft.activeSelf && harrier.dropTankRight.activeSelf);
		Assert.Contains ("Good job destroying all the enemy ships", log);
		Assert.Equal (game.featherSonRunWay.position.ToString (), game.airplaneTarget.position.ToString ());
		AssertAccomplished (log, 15);
	}

	[Fact]
	public void FreeFlightShowsEveryShipAtNight ()
	{
		// DayWeather 0 gives night, so the moon light is on; every ship group is active in free
		// flight.
		string log = Play ("set DayWeather 0", "set LoadLevel 19", "load", "run 0.1");
		AssertStarted (log, 19, "You are in Free Flight mode");
		Assert.True (game.level13Ships.activeSelf && game.level14Ships.activeSelf && game.level15Ships.activeSelf && game.freeFlightShips.activeSelf);
		Assert.True (game.moonLight.activeSelf);
		// The aircraft must start within 10 units (squared distance under 100) of one of start
		// points 0, 3, 4, 5 or 6.
		Assert.Contains (new int[] { 0, 3, 4, 5, 6 }, start => Vector3.SqrMagnitude (game.levelsData [start].startPos.position - harrier.thisTransform.position) < 100f);
	}

	[Fact]
	public void LockThenFireSinksTheShip ()
	{
		// Holding the ship in view, the snapshot at 0.5 s is still locking and the one at 1.1 s is
		// locked.
		string log = Level (14, "fly -8000 300 10700 0 0 100", "run 0.5", "show", "run 0.6", "show", "tap FireMissile", "fly -9000 300 9000 0 0 -300", "run 6", "show", "run 4");
		string locking = Shown (log, 1), locked = Shown (log, 2), fired = Shown (log, 3);
		Assert.Contains ("GameManager.currentLockingShip: Enemy ship 1", locking);
		Assert.Contains ("GameManager.missileLocked: False", locking);
		Assert.Contains ("GameManager.missileLockingSound: playing", locking);
		Assert.Contains ("GameManager.targetReticle: on", locking);
		// The reticle turns while locking and only rests at identity rotation once locked.
		Assert.DoesNotMatch ("GameManager.targetReticleTransform: .* turned \\(0.00, 0.00, 0.00, 1.00\\)", locking);
		Assert.Matches ("GameManager.targetReticleTransform: .* turned \\(0.00, 0.00, 0.00, 1.00\\)", locked);
		Assert.Contains ("GameManager.missileButtonUI: active", locking);
		Assert.Contains ("GameManager.missileLocked: True", locked);
		Assert.Contains ("GameManager.missileFireOnIcon: on", locked);
		Assert.Contains ("GameManager.missilePostLockSound: playing", locked);
		Assert.True (game.enemyShips [1].isTargeted);
		Assert.Contains ("GameManager.missileLaunchSound: playing", fired);
		Assert.Contains ("GameManager.missileButtonUI: inactive", fired);
		Assert.True (game.enemyShips [1].isSunk);
	}

	[Fact]
	public void MissileCameraShowsTheMissileThenTheExplodingShip ()
	{
		// Snapshots after 6 s and 18 s show the missile view, then the orbiting view of the
		// exploding ship, then the camera off.
		string log = Level (14, "fly -8000 300 10700 0 0 100", "run 0.5", "show", "run 0.6", "tap FireMissile", "fly -9000 300 9000 0 0 -300", "run 6", "show", "run 12", "show");
		string missile = Shown (log, 1), exploding = Shown (log, 2), over = Shown (log, 3);
		Assert.Contains ("GameManager.missileCamera: on", missile);
		// Each caption is empty but visible while its subject is on screen and hidden otherwise.
		Assert.Contains ("GameManager.missileCamMissileText: \"\"\n", missile);
		Assert.Contains ("GameManager.missileCamShipText: \"\" (hidden)", missile);
		Assert.Contains ("GameManager.missileWarningSound: playing\nGameManager.missileWarningSpeech: playing", missile);
		// The orbiting camera circles 30 above the ship, which floats at y 5.
		Assert.Matches ("GameManager.missileCamera: on at \\([-0-9.]+, 35.0, ", exploding);
		Assert.Contains ("GameManager.missileCamShipText: \"\"\n", exploding);
		Assert.Contains ("GameManager.missileCamMissileText: \"\" (hidden)", exploding);
		Assert.Contains ("GameManager.missileCamera: off", over);
		Assert.Contains ("GameManager.missileCamBoundary: off", over);
	}

	[Fact]
	public void ShipOutOfRangeOutOfSightOrBehindIsNotLockedAndNothingFiresWithoutALock ()
	{
		// Each of the three snapshots follows a different placement, and none of them brings the
		// reticle on.
		string log = Play ("set LoadLevel 19", "load", "run 0.1", close, "fly 0 300 13400 0 0 1", "run 0.2", "show", "fly 800 300 13900 0 0 1", "run 0.2", "show",
			"fly 0 300 13600 0 0 -1", "run 0.2", "show", "fly 0 300 13600 0 0 1", "run 0.2", "tap FireMissile");
		Assert.Contains ("GameManager.targetReticle: off", Shown (log, 1));
		Assert.Contains ("GameManager.targetReticle: off", Shown (log, 2));
		Assert.Contains ("GameManager.targetReticle: off", Shown (log, 3));
		// The ship stays the candidate but is never targeted, so the FireMissile tap launches
		// nothing.
		Assert.Same (game.enemyShips [0], game.currentLockingShip);
		Assert.False (game.enemyShips [0].isTargeted);
		Assert.False (game.missileLaunchSound.isPlaying);
	}

	[Fact]
	public void MissileThatNeverReachesFizzlesOut ()
	{
		// After 4 s the enemy missile is still flying and is the closest one tracked.
		Play ("set LoadLevel 19", "load", "run 0.1", close, "fly 3000 300 -6600 0 0 1", "run 0.1", "fly 3000 300 -5000 0 0 -300", "run 4");
		Assert.NotNull (game.enemyShips [8].lastMissile);
		Assert.Same (game.enemyShips [8].lastMissile, EnemyShip.closestMissileController);
		// The same run taken to 8.1 s finds the missile gone, the closest reference cleared and
		// the aircraft intact.
		Play ("set LoadLevel 19", "load", "run 0.1", close, "fly 3000 300 -6600 0 0 1", "run 0.1", "fly 3000 300 -5000 0 0 -300", "run 8.1");
		Assert.True (game.enemyShips [8].lastMissile == null);
		Assert.True (EnemyShip.closestMissileController == null);
		Assert.False (harrier.crashed);
	}
}
