// The game scene, built in code as the scene file would hold it (the scene file can't be had).
// World units are metres; north is +z; the sea is at y 0.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game scene's objects and wires them into GameManager and AircraftControl.
/// Engine.sceneBuilder calls Build on every level load.
/// </summary>
public static class Scene
{
	public const string gameScene = "Game";

	// Each parent field, then the fields whose objects it holds, so that hiding it hides them.
	static readonly string[] layout = {
		"gameHUD", "pauseButtonUI missileButtonUI enginePowerUI vTOLUI brakeButtonUI landingGearButtonUI cameraSwitchButtonUI miniMapHolderUI airSpeedHolderUI altitudeHolderUI flightStrickHolderUI yawPedalsHolderUI leftAnchorUI rightAnchorUI missileCamBoundary targetReticle missileCamShipText missileCamMissileText",
		"pauseScreen", "resumeButton rewindButton soundOnButton soundOffButton pauseScreenHeading pauseScreenSubHeading",
		"tutorialScreen", "tutorialScreenHeading tutorialScreenText",
		"miniMapHolderUI", "hudCompassBG hudCompassTarget",
		"airSpeedHolderUI", "AirspeedText",
		"altitudeHolderUI", "AltitudeText",
		"landingGearButtonUI", "landingGearIcon",
		"brakeButtonUI", "brakesIcon",
		"missileButtonUI", "missileFireOnIcon missileFireOffIcon",
		"rewindButton", "rewindCounterLabel",
		"enginePowerUI", "enginePower",
		"vTOLUI", "vTOL",
		"flightStrickHolderUI", "flightStick",
	};

	public static void Build (string sceneName)
	{
		// Any other name builds nothing, leaving an empty scene.
		if (sceneName != gameScene) {
			return;
		}
		// The carrier is an empty parent. Its deck box, centred at y 12.1 and 15 high, reaches y
		// 19.6, so the aircraft made at 21.6 starts 2 m above it.
		Transform carrier = Make ("Aircraft carrier", null, new Vector3 (0f, 4.6f, 0f)).transform;
		Box ("Carrier deck", carrier, new Vector3 (0f, 12.1f, 0f), new Vector3 (260f, 15f, 40f), 11);
		// The runway spans z 2000 to 4000 with its top at y 4. The taxiway beside it covers x 25
		// to 95 near z 2050.
		Transform runway = Box ("FeatherSon runway", null, new Vector3 (0f, 2f, 3000f), new Vector3 (50f, 4f, 2000f), 0).transform;
		Box ("Taxiway", null, new Vector3 (60f, 2f, 2050f), new Vector3 (70f, 4f, 20f), 0);
		Transform cargoShip = Make ("Cargo ship", null, new Vector3 (8000f, 0f, -2000f)).transform;
		Box ("Containers", cargoShip, new Vector3 (8000f, 10f, -2000f), new Vector3 (30f, 20f, 150f), 0);
		Transform water = Make ("Water holder", null, Vector3.zero).transform;
		// Centred 50 m down and 100 high, the sea's top lies exactly at y 0, on layer 4.
		Box ("Sea", water, new Vector3 (0f, -50f, 0f), new Vector3 (100000f, 100f, 100000f), 4);

		// The aircraft's sliders are filled in only at the end, once the manager's fields hold
		// objects.
		AircraftControl harrier = BuildAircraft ();

		GameManager manager = new GameObject ("GameManager").AddComponent<GameManager> ();
		manager.aircraftCarrierTransform = carrier;
		manager.featherSonRunWay = runway;
		manager.featherSonRunwayTarmac = Make ("Tarmac", runway, runway.position + Vector3.up * 2f).transform;
		manager.cargoShipTransform = cargoShip;
		manager.waterHolder = water;
		manager.mountains = new Renderer[] {
			Mountain ("Korkum mountain", 3000f, 1500f, 1000f, 600f), Mountain ("Rainers peak", -1500f, -1000f, 800f, 800f),
			Mountain ("Eltaros peak", 600f, 14400f, 800f, 800f), Mountain ("Skyler volcano", -6000f, 6000f, 2000f, 1400f),
		};
		// The summit of the Skyler mountain: same x and z, and y equal to its 1400 m height.
		manager.volacanoTop = Make ("Volcano top", null, new Vector3 (-6000f, 1400f, 6000f)).transform;
		manager.sunLight = Sun ("Sun");
		manager.moonLight = Sun ("Moon");
		manager.moonLight.SetActive (false);

		manager.level13Ships = Make ("Level 13 ships", null, Vector3.zero);
		manager.level14Ships = Make ("Level 14 ships", null, Vector3.zero);
		manager.level15Ships = Make ("Level 15 ships", null, Vector3.zero);
		manager.freeFlightShips = Make ("Free flight ships", null, Vector3.zero);
		// Array index matches each ship's number. Index 3 is also a checkpoint of the last level.
		manager.enemyShips = new EnemyShip[] {
			Ship (0, manager.level13Ships, 0f, 15000f),
			Ship (1, manager.level14Ships, -8000f, 12000f), Ship (2, manager.level14Ships, -7000f, 12500f),
			Ship (3, manager.level15Ships, 4000f, 8000f), Ship (4, manager.level15Ships, 5000f, 9000f),
			Ship (5, manager.level15Ships, 6000f, 10000f), Ship (6, manager.level15Ships, 7000f, 11000f),
			Ship (7, manager.freeFlightShips, -3000f, -8000f), Ship (8, manager.freeFlightShips, 3000f, -8000f),
		};
		// Each ship is a child of its holder, so hiding the four holders keeps every ship inactive
		// through activeInHierarchy.
		manager.level13Ships.SetActive (false);
		manager.level14Ships.SetActive (false);
		manager.level15Ships.SetActive (false);
		manager.freeFlightShips.SetActive (false);

		// Level 2's checkpoints: a guide on the taxiway, then the runway's start, switched on by the level.
		Collider taxiGuide = Box ("Taxi checkpoint", null, new Vector3 (50f, 6f, 2050f), new Vector3 (10f, 10f, 10f), 0).GetComponent<Collider> ();
		Collider runwayStart = Box ("Runway checkpoint", null, new Vector3 (0f, 6f, 2050f), new Vector3 (40f, 10f, 20f), 0).GetComponent<Collider> ();
		// As triggers, entering them sends OnTriggerEnter rather than OnCollisionEnter. The level
		// starts at x 80 facing west, with the guide at x 50 and the runway box at x 0.
		taxiGuide.isTrigger = runwayStart.isTrigger = true;
		runwayStart.gameObject.SetActive (false);
		Transform korkumTop = Make ("Korkum top", null, new Vector3 (3000f, 600f, 1500f)).transform;
		// Each entry holds a start pose, speed in m/s along the pose's forward, engine power,
		// nozzle tilt, gear down, then checkpoints. For example, index 4 starts 1000 m south of
		// the origin at 300 m, heading north at 80 m/s toward the runway.
		manager.levelsData = new LevelData[] {
			Level (Pose (carrier, -100f, 21.6f, 0f, 90f), 0f, 0f, 0f, true, korkumTop),
			Level (Pose (null, 80f, 6f, 2050f, 270f), 0f, 0f, 0f, true, taxiGuide.transform, runwayStart.transform),
			Level (Pose (null, -4500f, 150f, -1000f, 180f), 100f, 0.7f, 0f, false, carrier, Pose (carrier, 0f, 35f, -120f, 0f)),
			Level (Pose (carrier, 0f, 21.6f, 0f, 90f), 0f, 0f, 0f, true),
			Level (Pose (null, 0f, 300f, -1000f, 0f), 80f, 0.5f, 0f, false, runway),
			Level (Pose (null, 0f, 6f, 2200f, 0f), 0f, 0f, 1f, true),
			Level (Pose (null, -6000f, 1600f, 0f, 0f), 150f, 0.8f, 0f, false, manager.volacanoTop, manager.volacanoTop),
			Level (Pose (null, -3000f, 200f, 0f, 90f), 120f, 0.6f, 0f, true, carrier),
			Level (Pose (null, -3000f, 200f, 0f, 90f), 120f, 0.6f, 0f, false, carrier),
			Level (Pose (null, 8000f, 300f, -4000f, 0f), 60f, 0.6f, 0.5f, true, cargoShip),
			Level (Pose (null, 8000f, 22f, -1960f, 0f), 0f, 0f, 1f, true, Pose (null, 6000f, 4.6f, -2000f, 0f)),
			Level (Pose (null, 0f, 400f, -3000f, 0f), 90f, 0.5f, 0f, true, runway),
			Level (Pose (null, 0f, 300f, 10000f, 0f), 150f, 0.7f, 0f, false, Pose (null, -2000f, 4.6f, 9000f, 0f), Pose (null, 0f, 0f, 15000f, 0f)),
			Level (Pose (null, -7500f, 300f, 9000f, 0f), 150f, 0.7f, 0f, false, Pose (null, -7500f, 0f, 12250f, 0f)),
			Level (Pose (null, 2000f, 300f, 5000f, 45f), 150f, 0.7f, 0f, false, manager.enemyShips [3].transform, runway),
		};
		// Only index 1 gets trigger colliders; every other entry keeps the empty array from Level.
		manager.levelsData [1].checkPosCol = new Collider[] { taxiGuide, runwayStart };
		// 1500 m, equal to EnemyShip's default fire range.
		manager.targetDetectionRange = 1500f;
		manager.targetLockingInterval = 1f;

		// The rest of the fields are plain objects of their type: screens, HUD controls, labels, sounds, cameras.
		foreach (FieldInfo field in typeof (GameManager).GetFields (BindingFlags.Instance | BindingFlags.Public)) {
			if (field.GetValue (manager) == null && typeof (UnityEngine.Object).IsAssignableFrom (field.FieldType) && !field.IsDefined (typeof (HideInInspector), false)) {
				field.SetValue (manager, field.FieldType == typeof (GameObject) ? new GameObject (field.Name)
					: typeof (Component).IsAssignableFrom (field.FieldType) ? new GameObject (field.Name).AddComponent (field.FieldType)
					: Activator.CreateInstance (field.FieldType));
			}
		}
		// The layout holds pairs: an even entry names the parent field, and the next lists its
		// children's fields, split on spaces. A name that is not a public GameManager field
		// throws.
		for (int i = 0; i < layout.Length; i += 2) {
			foreach (string child in layout [i + 1].Split (' ')) {
				Of (manager, child).parent = Of (manager, layout [i]);
			}
		}
		manager.targetReticleTransform = manager.targetReticle.transform;
		// The screens start hidden while gameHUD stays visible.
		manager.pauseScreen.SetActive (false);
		manager.tutorialScreen.SetActive (false);
		manager.loadingScreen.SetActive (false);
		manager.adScreen.SetActive (false);
		// The aircraft shares the manager's slider objects, so Program's slider command changes
		// what the HUD holds.
		harrier.enginePower = manager.enginePower;
		harrier.vTOL = manager.vTOL;
	}

	// The aircraft on layer 8: its scripts, five camera mounts, four wheels (0 and 1 the main ones),
	// drop tanks, the exhaust view's pose and the body renderers. It waits on the carrier's deck.
	static AircraftControl BuildAircraft ()
	{
		GameObject body = Make ("Sea Harrier", null, new Vector3 (0f, 21.6f, 0f));
		// Set before any child is made, since Make copies the parent's layer. The whole aircraft
		// is on layer 8, which WheelRotator's ray skips.
		body.layer = 8;
		AircraftControl control = body.AddComponent<AircraftControl> ();
		control.seaHarrier = body.AddComponent<Aircraft> ();
		body.AddComponent<Rigidbody> ();
		// World offsets from the body, which has no rotation yet; mount 0 is 1 m up and 4 m ahead.
		Vector3[] mounts = { new Vector3 (0f, 1f, 4f), new Vector3 (0f, 3f, -15f), new Vector3 (12f, 2f, 0f), new Vector3 (0f, 5f, -25f), new Vector3 (0f, 2f, -8f) };
		control.seaHarrier.AircraftCameras = new Transform[mounts.Length];
		for (int i = 0; i < mounts.Length; i++) {
			control.seaHarrier.AircraftCameras [i] = Make ("Camera mount " + i, body.transform, body.transform.position + mounts [i]).transform;
			control.seaHarrier.AircraftCameras [i].gameObject.AddComponent<AircraftCamera> ();
		}
		// Wheels 0 and 1 sit 2 m left and right, 2 and 3 sit 4 m ahead and behind, and all are 1.5
		// m below the body.
		Vector3[] wheels = { new Vector3 (-2f, -1.5f, 0f), new Vector3 (2f, -1.5f, 0f), new Vector3 (0f, -1.5f, 4f), new Vector3 (0f, -1.5f, -4f) };
		control.wheelRotators = new WheelRotator[wheels.Length];
		for (int i = 0; i < wheels.Length; i++) {
			control.wheelRotators [i] = Make ("Wheel " + i, body.transform, body.transform.position + wheels [i]).AddComponent<WheelRotator> ();
		}
		control.dropTankLeft = Make ("Drop tank left", body.transform, body.transform.position);
		control.dropTankRight = Make ("Drop tank right", body.transform, body.transform.position);
		control.dropTankLeft.SetActive (false);
		control.dropTankRight.SetActive (false);
		// Pose takes a world position: (4, 20, -3) lies 4 m right of, 1.6 m below and 3 m behind
		// the body at (0, 21.6, 0).
		control.exhaustCamPos = Pose (body.transform, 4f, 20f, -3f, 0f);
		control.bodyRenderers = new Renderer[] { Painted (Make ("Fuselage", body.transform, body.transform.position)), Painted (Make ("Wings", body.transform, body.transform.position)) };
		return control;
	}

	/// <summary>
	/// The layer is copied from the parent before parenting, and the world position is set
	/// afterwards.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 position)
	{
		GameObject made = new GameObject (name);
		if (parent != null) {
			made.layer = parent.gameObject.layer;
			made.transform.parent = parent;
		}
		made.transform.position = position;
		return made;
	}

	static GameObject Box (string name, Transform parent, Vector3 position, Vector3 size, int layer)
	{
		GameObject box = Make (name, parent, position);
		box.layer = layer;
		box.AddComponent<Collider> ().size = size;
		return box;
	}

	static Transform Pose (Transform parent, float x, float y, float z, float yaw)
	{
		Transform pose = Make ("Pose", parent, new Vector3 (x, y, z)).transform;
		// Yaw 0 faces north (+z) and 90 faces east (+x).
		pose.rotation = Quaternion.Euler (0f, yaw, 0f);
		return pose;
	}

	static Renderer Painted (GameObject gameObject)
	{
		Renderer renderer = gameObject.AddComponent<Renderer> ();
		renderer.material = new Material ();
		return renderer;
	}

	static Renderer Mountain (string name, float x, float z, float width, float height)
	{
		// The base sits at y 0 on a square footprint. Korkum, 600 high, spans y 0 to 600, so the
		// Korkum top checkpoint sits on its summit.
		return Painted (Box (name, null, new Vector3 (x, height / 2f, z), new Vector3 (width, height, width), 0));
	}

	static GameObject Sun (string name)
	{
		GameObject sun = Make (name, null, Vector3.zero);
		sun.AddComponent<Light> ().flare = new Flare ();
		return sun;
	}

	static EnemyShip Ship (int number, GameObject holder, float x, float z)
	{
		// A 20 by 20 by 80 box on layer 16, centred 5 m up, as a child of the holder. Its orbiting
		// camera starts at the ship's centre.
		GameObject ship = Box ("Enemy ship " + number, holder.transform, new Vector3 (x, 5f, z), new Vector3 (20f, 20f, 80f), 16);
		EnemyShip enemyShip = ship.AddComponent<EnemyShip> ();
		enemyShip.orbitingCameraTransform = Make ("Orbiting camera", ship.transform, ship.transform.position).transform;
		return enemyShip;
	}

	static LevelData Level (Transform start, float speed, float enginePower, float tilt, bool gear, params Transform[] checkPoints)
	{
		LevelData level = new LevelData ();
		level.startPos = start;
		level.startSpeed = speed;
		level.startEnginePower = enginePower;
		level.startEngineTilt = tilt;
		level.startingLandingGearOn = gear;
		level.checkPointPos = checkPoints;
		// Every level gets a non-null collider array, empty unless set afterwards.
		level.checkPosCol = new Collider[0];
		return level;
	}

	static Transform Of (GameManager manager, string fieldName)
	{
		object value = typeof (GameManager).GetField (fieldName).GetValue (manager);
		// The field must hold a GameObject or a Component. A null value fails on the transform
		// access, and any other type fails on the cast.
		return value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
	}
}
