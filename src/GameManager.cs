/*
 * Runs one flight level from load to its end screen. On load it reads the level number from
 * PlayerPrefs and sets up the aircraft, HUD and scenery for that level. Each frame, Update then
 * steps a per-level checkpoint state machine until it calls SetupForLevelComplete;
 * SetupForLevelFail is the public entry that takes a crash reason. Neither end path shows its
 * screen at once: each arms a delayed pause screen that Update opens later, and the pause, resume,
 * rewind, restart and home buttons then drive Time.timeScale, scene reloads and saved progress.
 * LateUpdate runs after every Update and keeps the chase camera out of terrain, drives the missile
 * camera and picks and locks enemy ships. Tutorial popups freeze Time.timeScale at 0, so timed
 * checkpoint waits measured with Time.time stop counting while a popup is open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class GameManager : MonoBehaviour
{
	public GameObject sunLight;
	public GameObject moonLight;
	public Renderer[] mountains;
	public EnemyShip[] enemyShips;
	/// <summary>
	/// Ship groups that StartSwitchLoop switches on. Levels 13, 14 and 15 each enable their own
	/// group, and free flight (level 19) enables all four.
	/// </summary>
	public GameObject level13Ships, level14Ships, level15Ships, freeFlightShips;
	public Transform waterHolder;
	public Material nightSky;
	/// <summary>
	/// featherSonRunWay is compared directly with the wheel contact transforms.
	/// aircraftCarrierTransform and cargoShipTransform are compared with the contact's root
	/// instead, so any child collider of those ships counts as touching them.
	/// </summary>
	public Transform aircraftCarrierTransform, volacanoTop, featherSonRunWay, featherSonRunwayTarmac, cargoShipTransform;
	public GameObject leftAnchorUI, rightAnchorUI, enginePowerUI, vTOLUI, brakeButtonUI, landingGearButtonUI, miniMapHolderUI, airSpeedHolderUI, altitudeHolderUI, flightStrickHolderUI, yawPedalsHolderUI, cameraSwitchButtonUI, pauseButtonUI, windowsInstructionsUI, missileButtonUI;
	public GameObject adScreen;
	public VTOL vTOL;
    public EnginePower enginePower;
    public FlightStick flightStick;
    public UISprite landingGearIcon, brakesIcon, missileFireOnIcon, missileFireOffIcon,missileCamBoundary,targetReticle;
    public Transform targetReticleTransform; 
    public UILabel missileCamShipText, missileCamMissileText;    
	public GameObject gameHUD, pauseScreen, loadingScreen, tutorialScreen, transparentBG, resumeButton, rewindButton, soundOnButton, soundOffButton;
    public UILabel rewindCounterLabel, pauseScreenHeading, pauseScreenSubHeading, tutorialScreenHeading, tutorialScreenText;
	public Transform hudCompassBG, hudCompassTarget, airplaneTarget;
    public UILabel AirspeedText, AltitudeText;
	public AudioSource tutorialSound, cameraClickSound, missileLockingSound, missilePostLockSound, missileLaunchSound, missileWarningSound, missileWarningSpeech;
    [HideInInspector]public bool isLowEndDevice;
	public LevelData[] levelsData;
    public Camera uiCamera, gameCamera, missileCamera;
    public UIPanel thisPanel;
    public Shader mobileDiffuseShader, mountainNoBumpShader;
    public Transform northDirection;
    
    /// <summary>
    /// Maximum targeting distance. LateUpdate squares it and compares it with squared distances, so
    /// a range of 2000 accepts ships whose squared distance is below 4,000,000.
    /// </summary>
    public float targetDetectionRange;
    /// <summary>
    /// Seconds a ship must stay the selected target before missileLocked turns true. The time
    /// builds up in currentLockingTime from Time.deltaTime.
    /// </summary>
    public float targetLockingInterval;
    float currentLockingTime;
	/// <summary>
	/// The ship being locked on to, set by LateUpdate. Level 13's checkpoint 4 also reads it to
	/// wait for any enemy to be in the sights.
	/// </summary>
	[HideInInspector]public EnemyShip currentLockingShip;

	GameObject buildings;
	/// <summary>
	/// Raycast masks built in Start as "every layer except". Mask 1 skips layer 8, mask 2 skips
	/// layers 8 and 13, and mask 3 skips layers 4 and 8.
	/// </summary>
	LayerMask terrainLayer1, terrainLayer2, terrainLayer3;
	bool isTouchDevice;
    Transform gameCameraTransform, missileCameraTransform;

    /// <summary>
    /// Loop index shared by the for loops in Start and LateUpdate instead of a local variable.
    /// </summary>
    int i;

	/// <summary>
	/// Static handle to the live instance, assigned in Awake.
	/// </summary>
	public static GameManager manager;
	/// <summary>
	/// Rewinds left. Start sets it to 5, RewindButtonClicked takes one away, and the rewind button
	/// is offered only while it is above zero.
	/// </summary>
	[HideInInspector]public int rewindCounter;
	/// <summary>
	/// Turns true only after currentLockingShip has stayed selected for targetLockingInterval
	/// seconds. It is cleared whenever the target changes or is lost.
	/// </summary>
	[HideInInspector]public bool missileLocked;
	/// <summary>
	/// While showPauseScreen is armed, Update opens the pause screen once Time.time passes
	/// triggerPauseScreenStartTime + pauseScreenShowInterval. The delay is 4 s after a failure and
	/// 0.25 s after a completion.
	/// </summary>
	float triggerPauseScreenStartTime, pauseScreenShowInterval;
	bool showPauseScreen;
	/// <summary>
	/// Read from the "LoadLevel" key. Values 1 to 15 are missions and 19 is free flight; any other
	/// value gets only the start analytics event and no setup or progression.
	/// </summary>
	int levelNumber;

	/// <summary>
	/// Progress within the current level. Each level's branch in Update acts only on particular
	/// values and moves the counter forward by one; the code here never moves it back.
	/// </summary>
	int currentCheckPoint;
	/// <summary>
	/// Set by SetupForLevelComplete and SetupForLevelFail. Each flag blocks the other method, so
	/// whichever end state comes first sticks.
	/// </summary>
	bool levelComplete, levelFailed;
	bool objectivesPart1Done;
	int objectiveRunway;
	bool runOnce;
	/// <summary>
	/// While true, LateUpdate ignores every ship for targeting. Level 13 sets it at start and
	/// clears it once the first enemy missile is gone.
	/// </summary>
	bool holdFire;
	float lastCheckPointTime;
	/// <summary>
	/// Fixed camera position used by the level 3 photo sequence while the aircraft's camera script
	/// is disabled. Level 7 recomputes it every frame.
	/// </summary>
	Vector3 cinematicCameraStartPosition;
	Quaternion cinematicCameraStartRotation;
	Aircraft seaHarrier;
	/// <summary>
	/// Makes the switch to camera 0 happen only the first time any ship becomes a target, not on
	/// later targets.
	/// </summary>
	bool automaticChangeToFrontCam;
	/// <summary>
	/// Level 4 starts with this set, so LateUpdate pins the game camera to the aircraft's exhaust
	/// view until engine thrust passes 0.4.
	/// </summary>
	bool showExhaustsCamera;

	/// <summary>
	/// The tarmac's resting local height, used as the base for the lift computed in Update.
	/// </summary>
	float tarmacBasePos;

	private void Awake ()
	{
		// Set in Awake so the instance exists before any Start in the scene runs.
		manager = this;
		// Captured once here because Update overwrites the tarmac's localPosition every frame.
		// Reading it later would build the lift on top of an already raised height.
		tarmacBasePos = featherSonRunwayTarmac.localPosition.y;
	}

	void Start ()
	{
		runOnce = true;
		holdFire = false;
		automaticChangeToFrontCam = true;
		showExhaustsCamera = false;
		missileLocked = false;
		rewindCounter = 5;

		// ~(1 << 8) sets every bit except bit 8, so raycasts with this mask hit all layers other
		// than 8.
		terrainLayer1 = ~(1 << 8);
		terrainLayer2 = ~(1 << 8 | 1 << 13);
		terrainLayer3 = ~(1 << 4 | 1 << 8);
		
		// Time.timeScale carries over across scene loads. PauseButtonClicked and
		// TutorialButtonclicked set it to 0, so a level reloaded from a paused state would
		// otherwise start frozen.
		Time.timeScale = 1.0f;
		
		// LowEnd device Settings		
		isLowEndDevice = false;		
		showPauseScreen = false;
		
		// ResumeButtonClicked writes the next mission here before reloading the scene. A missing
		// key reads as 0, which matches no case in StartSwitchLoop.
		levelNumber = PlayerPrefs.GetInt("LoadLevel");
		objectivesPart1Done = false;
		ToggleBannerAd(false);
		
		
		// A stored 0, which includes a missing key, selects the cheaper look: mountains and
		// aircraft body get the supplied shaders, and both lights lose their flares.
		if (PlayerPrefs.GetInt("ShadowsAndParticles") == 0) {
			for (i = 0; i < mountains.Length; i++) {
				if (mountains[i] != null) {
					ApplyMobileShader (mountains[i].material, mountainNoBumpShader);
				}	
			}

			for (i = 0; i < AircraftControl.aircraftControl.bodyRenderers.Length; i++) {
				if (AircraftControl.aircraftControl.bodyRenderers[i] != null) {
					ApplyMobileShader (AircraftControl.aircraftControl.bodyRenderers[i].material, mobileDiffuseShader);
				}	
			}
			sunLight.light.flare = null;
			moonLight.light.flare = null;
		}

		isTouchDevice = true;
		// Applies the saved sound setting to the buttons and the global listener volume.
		UpdateSoundButtons ();
 
        // Cached because LateUpdate and the photo sequences in Update move these cameras every
        // frame.
        gameCameraTransform = gameCamera.transform;
        missileCameraTransform = missileCamera.transform;
        currentCheckPoint = 0;
		// Runs after currentCheckPoint is reset to 0. Levels 10, 11 and 12 stamp
		// lastCheckPointTime inside it, and their first timed checkpoints count from that stamp.
		StartSwitchLoop ();
		flightStick.Disable ();

		float currentAspectRatio = Screen.width * 1f / Screen.height * 1f;
		// Widens the missile camera frame with the aspect ratio. At 4:3 (1.333) it is 415 × 1060 /
		// 545 ≈ 807; at 1.5 it is 465 × 1060 / 545 ≈ 904; at 16:9 (about 1.778) the offset adds
		// about 133, giving about 1066.
		missileCamBoundary.width = Mathf.RoundToInt((415f + (currentAspectRatio - 1.333f) * 50f / (1.5f - 1.333f)) * 1060f / 545f);
	}
	
	/// <summary>
	/// Called with a checkpoint's transform; only level 2 reacts, and only to
	/// levelsData[1].checkPointPos[1]. It swaps the taxi instructions for the take-off ones,
	/// disables the first checkpoint collider, shows the popup, switches to camera 3 and leaves the
	/// engine power slider at 0. It calls UpdateEngineThrustExternalLimit with 1.0 where
	/// StartSwitchLoop passed 0.125.
	/// </summary>
	public void CheckpointTriggered(Transform checkPointTransform)
	{
		if (levelNumber == 2) {
			if (checkPointTransform == levelsData [1].checkPointPos [1]) {
				tutorialScreenHeading.text = "Taxing and Take Off";
				tutorialScreenText.text = "Now, align with the Runway, and engage the engine to full power. Take off at 120 knts speed and gain some altitude";
				levelsData [1].checkPosCol [0].enabled = false;
				TutorialButtonclicked ();
				AircraftControl.aircraftControl.ChangeCamera (3);
				AircraftControl.aircraftControl.UpdateEngineThrustExternalLimit (0f, 1.0f, false);
				AircraftControl.aircraftControl.enginePower.SetValueInstant (0.125f);
				AircraftControl.aircraftControl.enginePower.SetValueInstant (0f);
				// Moves level 2 from checkpoint 0 to 1, which is where Update's level 2 branch
				// starts watching for lift-off.
				currentCheckPoint ++;
			}
		}
	}

	/// <summary>
	/// Undoes TutorialButtonclicked: shows the HUD, hides the popup and restores normal time, so
	/// Time.time-based checkpoint waits and the delayed pause screen start counting again.
	/// </summary>
	public void TutorialCloseButtonClicked ()
	{
		NGUITools.SetActive (gameHUD, true);
		NGUITools.SetActive (tutorialScreen, false);
		Time.timeScale = 1.0f;
	}
	
	void Update ()
	{
		// Runs once, on the first frame. It caches the aircraft and picks the starting camera:
		// level 5 uses camera 1, level 4 uses camera 4, and all others use camera 3.
		if (runOnce) {
            seaHarrier = AircraftControl.aircraftControl.seaHarrier;
			runOnce = false;
			switch (levelNumber) {
			case 5:
				//runwayLanding
				AircraftControl.aircraftControl.ChangeCamera (1);
				break;
				
			case 4:
				//verticalTakeOff
				AircraftControl.aircraftControl.ChangeCamera (4);
				break;
				
			default:
                AircraftControl.aircraftControl.ChangeCamera (3);
				break;
			}
		}

		// The compass, water and tarmac stop following the aircraft once it has crashed.
		if (!AircraftControl.aircraftControl.crashed) {
			// Update MiniMap with Player Heading
			Vector3 forwardDir = AircraftControl.aircraftControl.thisTransform.forward;
			forwardDir = new Vector3 (forwardDir.x, 0f, forwardDir.z);
			
			// Vector3.Angle is unsigned (0 to 180). The sign comes from the up component of
			// forward × north, so the heading spans -180 to 180 and the compass turns the short
			// way.
			float headingValue = Vector3.Angle (northDirection.forward, forwardDir);
			float cross = Vector3.Dot (Vector3.up, Vector3.Cross (forwardDir, northDirection.forward));
			if (cross < 0) {
				headingValue = -headingValue;
			}
			// Smooths the compass toward the heading. At 60 fps each frame covers about 10/60,
			// roughly a sixth, of the remaining gap.
			hudCompassBG.localRotation = 
				Quaternion.Lerp (hudCompassBG.localRotation, Quaternion.Euler (0f, 0f, -headingValue), Time.deltaTime * 10f);

			// Update MiniMap aircraft target with Player Heading
			Vector3 relativePos = airplaneTarget.position - AircraftControl.aircraftControl.thisTransform.position;
			// Flattens the offset and scales it by 0.025. A target 2000 units away is drawn 50
			// units from the centre; one 5000 away would be at 125 and is clamped to radius 90
			// (90² = 8100).
			relativePos = new Vector3 (relativePos.x, 0, relativePos.z) * 0.025f;
			if (relativePos.sqrMagnitude > 8100f) {
				relativePos = relativePos.normalized * 90f;
			}
			// The world offset is mapped as (-z, x) onto the compass plane, and the marker is
			// counter-rotated against the background's rotation.
			hudCompassTarget.localPosition = new Vector3 (-relativePos.z, relativePos.x, 0f);
			hudCompassTarget.localRotation = Quaternion.Euler (0f, 0f, headingValue);

			float waterXPos = AircraftControl.aircraftControl.thisTransform.position.x;
			// Snaps the water to a multiple of 8000 toward zero. An x of 12345 gives 12345 - 4345
			// = 8000, and -12345 gives -8000, because C# % keeps the sign of the dividend.
			waterXPos -= (waterXPos % 8000);
			float waterZPos = AircraftControl.aircraftControl.thisTransform.position.z;
			waterZPos -= (waterZPos % 8000);
			waterHolder.position = new Vector3 (waterXPos, 0, waterZPos);


			// The tarmac is lifted from its resting height by 1% of the aircraft's height above that
			// rest, and never below it. At 300 units above, it rises by 3.
			float addTarmacHeight = Mathf.Max (0f, (AircraftControl.aircraftControl.thisTransform.position.y - (featherSonRunwayTarmac.position.y - featherSonRunwayTarmac.localPosition.y + tarmacBasePos))* 0.01f);
			// Writing Vector3.up times the height also sets the tarmac's local x and z to 0.
			featherSonRunwayTarmac.localPosition = Vector3.up * (tarmacBasePos + addTarmacHeight);
		}
		
		// Escape acts on the topmost screen: on the pause screen it goes home, during play it
		// pauses, and on a tutorial popup it closes the popup.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (pauseScreen.activeInHierarchy) {
				HomeButtonClicked ();
			} else if (pauseButtonUI.activeInHierarchy) {
				PauseButtonClicked ();
			} else if (tutorialScreen.activeInHierarchy) {
				TutorialCloseButtonClicked ();
			}
		}

		// Handle Pause Screen Show
		if (showPauseScreen && Time.time > (triggerPauseScreenStartTime + pauseScreenShowInterval) && Time.timeScale > 0.5f && !pauseScreen.activeInHierarchy) {
			PauseButtonClicked ();
			showPauseScreen = false;
			if (levelComplete) {
				tutorialSound.Play();
			
				// PlayCount counts level completions of every level. It is reset to 0 only when
				// the rate popup is actually shown, so it keeps growing while
				// PluginManager.manager is null.
				PlayerPrefs.SetInt("PlayCount", PlayerPrefs.GetInt("PlayCount") + 1);
				PlayerPrefs.Save();
				// Example: with levelNumber 7 and a PlayCount of 3 after this completion, the rate
				// popup opens and the count returns to 0.
				if (levelNumber > 4) {
					if (PluginManager.manager != null && PlayerPrefs.GetInt("PlayCount") >= 3) {
						PluginManager.manager.ShowRateUsPopup();
						PlayerPrefs.SetInt("PlayCount", 0);
						PlayerPrefs.Save();
					}
				}
			}
		}

		// Level Progression
		switch (levelNumber) {
		case 1:
			if (currentCheckPoint == 0) {
				// Only the x coordinate is tested. The first frame the aircraft is past x = 700,
				// the control briefing pops up.
				if (AircraftControl.aircraftControl.thisTransform.position.x > 700f) {
					tutorialScreenHeading.text = "Carrier Take Off";
					tutorialScreenText.text = "Good job with the take off! Now, tilt the device front or back to Pitch the Harrier Up or down. Tilt the device left or right to induce roll in the aircraft. Familiarize with the controls for few seconds. Dont crash!";
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
					TutorialButtonclicked ();
				}
			}

			if (currentCheckPoint == 1) {
				// The 7 seconds count only unpaused time, because the popup just shown stops
				// Time.time until it is closed.
				if (Time.time > (lastCheckPointTime + 7f)) {
					tutorialScreenHeading.text = "Carrier Take Off";
					tutorialScreenText.text = "You have cleared the Korkum mountain peak. Good job!";
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		// Level 2's move from checkpoint 0 to 1 happens in CheckpointTriggered, not here.
		case 2:
			if (currentCheckPoint == 1) {
				// Lift-off is read as moving faster than 70 while neither main wheel
				// (wheelRotators 0 and 1) touches the runway transform.
				if (AircraftControl.aircraftControl.horizontalAirSpeed > 70f && featherSonRunWay != AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform && featherSonRunWay != AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
				}
			} else if (currentCheckPoint == 2) {
				// Completes only if speed is still above 80 at least 2.5 s after lift-off was
				// detected.
				if (Time.time > lastCheckPointTime + 2.5f && AircraftControl.aircraftControl.horizontalAirSpeed > 80f) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;
                
		case 3:
			// Checkpoint 0 only stamps the time, so the briefing popup appears 3 s into the level.
			if (currentCheckPoint == 0) {
				currentCheckPoint ++;
				lastCheckPointTime = Time.time;
			} else if (currentCheckPoint == 1) {
				if (Time.time > lastCheckPointTime + 3f) {
					tutorialScreenHeading.text = "Photoshoot";
					tutorialScreenText.text = "Get within 700ft from the Carrier so that the photographers on the ship deck can get some cool shots of the Harrier.";
					currentCheckPoint ++;
					TutorialButtonclicked ();
					lastCheckPointTime = Time.time;
				}
			} else if (currentCheckPoint == 2) {
				if (Time.time > lastCheckPointTime + 3f) {
					// 45582.25 is 213.5², so this fires within 213.5 units of the carrier.
					if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - aircraftCarrierTransform.position) < 45582.25f) {
						currentCheckPoint ++;
						lastCheckPointTime = Time.time;

						NGUITools.SetActive (cameraSwitchButtonUI, false);
						// Disabling the active AircraftCamera script leaves the game camera free
						// for the fixed framing below. Checkpoint 3 re-enables it.
						seaHarrier.AircraftCameras [seaHarrier.CurrentCameraIndex].gameObject.GetComponent<AircraftCamera> ().enabled = false;
						cinematicCameraStartPosition = levelsData [2].checkPointPos [1].position;
					}
				}
			} else if (currentCheckPoint == 3) {
				// Photo timeline from lastCheckPointTime: for 0 to 0.5 s the camera only frames
				// the aircraft, from 0.5 s the click sound plays, and at 1.5 s control returns. If
				// the aircraft has crashed, the camera stays pinned.
				if (Time.time > (lastCheckPointTime + 0.5f)) {
					if (!cameraClickSound.isPlaying) {
						cameraClickSound.Play ();
					}

					if (Time.time > (lastCheckPointTime + 1.5f) && !AircraftControl.aircraftControl.crashed) {
						currentCheckPoint ++;
						seaHarrier.AircraftCameras [seaHarrier.CurrentCameraIndex].gameObject.GetComponent<AircraftCamera> ().enabled = true;
						NGUITools.SetActive (cameraSwitchButtonUI, true);
					} else {
                        gameCameraTransform.position = cinematicCameraStartPosition;
                        gameCameraTransform.rotation = Quaternion.LookRotation (AircraftControl.aircraftControl.thisTransform.position - cinematicCameraStartPosition, Vector3.up);
					}
				} else {
                    gameCameraTransform.position = cinematicCameraStartPosition;
                    gameCameraTransform.rotation = Quaternion.LookRotation (AircraftControl.aircraftControl.thisTransform.position - cinematicCameraStartPosition, Vector3.up);
				}
			} else if (currentCheckPoint == 4) {
				// Completes once the aircraft is more than 152.5 units from the carrier (152.5² =
				// 23256.25), or 5 s after the photo, whichever comes first.
				if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - aircraftCarrierTransform.position) > 23256.25f || Time.time > lastCheckPointTime + 5f) {
					currentCheckPoint ++;
                    SetupForLevelComplete ();
				}
			}
			break;

		case 4:
			if (currentCheckPoint == 0) {
				// Above 0.9 the VTOL value is snapped to exactly 1.0 in both the aircraft and the
				// slider, so they agree.
				if (AircraftControl.aircraftControl.vTOLValue > 0.90f) {
					AircraftControl.aircraftControl.vTOLValue = 1.0f;
					AircraftControl.aircraftControl.vTOL.SetValue (1.0f);
					tutorialScreenHeading.text = "Carrier Take Off";
					tutorialScreenText.text = "Now, Increase the enginePower slightly above half to generate enough vertical thrust to lift off, and ascend to a altitude of 200ft";
					NGUITools.SetActive (enginePowerUI, true);
					currentCheckPoint ++;
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				// Thrust above 0.4 ends the exhaust close-up that level 4 starts with.
				if (AircraftControl.aircraftControl.engineThrust > 0.4f) {
					currentCheckPoint ++;
					showExhaustsCamera = false;
					AircraftControl.aircraftControl.ChangeCamera (3);
				}
			} else if (currentCheckPoint == 2) {
				if (AircraftControl.aircraftControl.seaHarrier.GetAltitude () > 200f) {
					tutorialScreenHeading.text = "Carrier Take Off";
					tutorialScreenText.text = "Now, Slowly but gently slide the VTOL Slider down to gradually transition to Flight mode, and eventually gain an airspeed of 200 knts";
					currentCheckPoint ++;
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 3) {
                if (AircraftControl.aircraftControl.seaHarrier.GetAirspeedKnots () > 200f) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		case 5:
			if (currentCheckPoint == 0) {
				// Fires once landingGearFactor drops below 0.05.
				if (AircraftControl.aircraftControl.landingGearFactor < 0.05f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "RunWay Landing";
					tutorialScreenText.text = "Keep the runway in your sights and straight ahead. 120 knts is optimal speed for touch down. Adjust engine power accordingly. ";
					TutorialButtonclicked ();
					AircraftControl.aircraftControl.ChangeCamera (3);
				}
			}

			// This is a separate if, not else-if, so checkpoints 0 and 1 can both advance in the
			// same frame.
			if (currentCheckPoint == 1) {
				if (AircraftControl.aircraftControl.thisTransform.position.y < 115f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "RunWay Landing";
					tutorialScreenText.text = "Set engine power to zero, and engage the Brakes now!";
					NGUITools.SetActive (brakeButtonUI, true);
					TutorialButtonclicked ();
					AircraftControl.aircraftControl.ChangeCamera (3);
				}
			} else if (currentCheckPoint == 2) {
				// The landing counts only when horizontal speed is under 5 and both main wheels
				// touch the runway transform.
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 5f && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		case 6:
			if (currentCheckPoint == 0) {
                if (AircraftControl.aircraftControl.seaHarrier.GetAltitude () > 500f) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
					tutorialScreenHeading.text = "Hovering";
					tutorialScreenText.text = "Use the Yaw Pedals to induce Yaw in hover mode";
					// The slider and engineThrust are set to the same value, so the displayed
					// power matches the thrust in use.
					AircraftControl.aircraftControl.enginePower.SetValueInstant (0.636363636f);
					AircraftControl.aircraftControl.engineThrust = 0.636363636f;
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				if (Time.time > lastCheckPointTime + 7f) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
					tutorialScreenHeading.text = "Hovering";
					tutorialScreenText.text = "Tilt the device to induce pitch and roll in the aircraft";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 2) {
				if (Time.time > lastCheckPointTime + 7f) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
					tutorialScreenHeading.text = "Hovering";
					tutorialScreenText.text = "Now, gradually reduce engine power to descend. Land on the Runway and adjust engine power appropriately to avoid a hard landing";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 3) {
				// A hover landing needs horizontal speed under 1, vertical speed under 0.25 and
				// both main wheels on the runway.
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 1f && AircraftControl.aircraftControl.verticalAirSpeed < 0.25f && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		case 7:
			if (currentCheckPoint == 0) {
				// 9302500 is 3050², so the approach briefing shows within 3050 units of the
				// volcano top.
				if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - volacanoTop.position) < 9302500f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Skyler Volcano";
					tutorialScreenText.text = "You are approaching Skyler Volacno. To take the Thermal photograph, reduce your air speed to 100 knts by going into VTOL mode and get within 5000 ft of the Volcanic top";
                    TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
                // Needs both airspeed under 100 knots and a distance within 1525 units (1525² =
                // 2325625).
                if (seaHarrier.GetAirspeedKnots () < 100f && Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - volacanoTop.position) < 2325625f) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;

					NGUITools.SetActive (cameraSwitchButtonUI, false);
                    seaHarrier.AircraftCameras [seaHarrier.CurrentCameraIndex].gameObject.GetComponent<AircraftCamera> ().enabled = false;
                }
			} else if (currentCheckPoint == 2) {

                // Recomputed every frame from the aircraft: 3 units above and 4 ahead of it,
                // looking at levelsData[6].checkPointPos[1]. The camera follows the aircraft while
                // it frames that point.
                cinematicCameraStartPosition = AircraftControl.aircraftControl.thisTransform.position + AircraftControl.aircraftControl.thisTransform.up * 3f + AircraftControl.aircraftControl.thisTransform.forward * 4f;

                Vector3 cinematicCameraLookAt = levelsData [6].checkPointPos [1].position;
                if (Time.time > (lastCheckPointTime + 0.5f)) {
                    if (!cameraClickSound.isPlaying) {
                        cameraClickSound.Play ();
                    }

                    if (Time.time > (lastCheckPointTime + 1.5f) && !AircraftControl.aircraftControl.crashed) {
                        currentCheckPoint ++;
                        seaHarrier.AircraftCameras [seaHarrier.CurrentCameraIndex].gameObject.GetComponent<AircraftCamera> ().enabled = true;
                        NGUITools.SetActive (cameraSwitchButtonUI, true);
                    } else {
                        gameCameraTransform.position = cinematicCameraStartPosition;
                        gameCameraTransform.rotation = Quaternion.LookRotation (cinematicCameraLookAt - cinematicCameraStartPosition, Vector3.up);
                    }
                } else {
                    gameCameraTransform.position = cinematicCameraStartPosition;
                    gameCameraTransform.rotation = Quaternion.LookRotation (cinematicCameraLookAt - cinematicCameraStartPosition, Vector3.up);
                }
            }
				
			else if (currentCheckPoint == 3) {
                currentCheckPoint ++;
                SetupForLevelComplete ();
            }
			break;

		case 8:
            if (currentCheckPoint == 0) {
                // 837225 is 915², so the landing briefing shows within 915 units of the carrier.
                if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - aircraftCarrierTransform.position) < 837225f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Carrier Landing";
					tutorialScreenText.text = "With the VTOL slider all the way up. Pull back on the pitch control to further reduce your airspeed and smooth out in to Hover mode. Manoeuvre the Hover controls for a smooth landing on the carrier";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				// Both main wheels must touch some part of the carrier (compared by root), with
				// horizontal speed under 2 and vertical speed under 0.5.
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 2f && AircraftControl.aircraftControl.verticalAirSpeed < 0.5f && aircraftCarrierTransform == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform.root && aircraftCarrierTransform == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform.root) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			} 
			break;

		case 9:
            if (currentCheckPoint == 0) {
                if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - levelsData [8].checkPointPos [0].position) < 837225f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Touch & Go";
					tutorialScreenText.text = "Aircraft Carrier Ahead! Engage the Landing Gear and performing Touch & Go";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				// The touch is counted when either main wheel's contact is on layer 11.
				if (AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform.gameObject.layer == 11 || AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform.gameObject.layer == 11) {
					currentCheckPoint ++;
				}
			} else if (currentCheckPoint == 2) {
                // After the touch, completes once the aircraft is more than 305 units (305² =
                // 93025) from the checkpoint.
                if (Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - levelsData [8].checkPointPos [0].position) > 93025f) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			} 
			break;

		case 10:
			if (currentCheckPoint == 0) {
				// lastCheckPointTime was stamped in StartSwitchLoop, so this briefing appears 3 s
				// of unpaused time after the level begins.
				if (Time.time > lastCheckPointTime + 3f) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Lost";
					tutorialScreenText.text = "Visual Contact! Cargo Ship Ahead! Perform an Emergency Vertical Landing on top of the Cargo Containers";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 1f && AircraftControl.aircraftControl.verticalAirSpeed < 0.25f) {
					// Here any of the four wheels touching the cargo ship counts, unlike the
					// two-wheel checks elsewhere.
					if (cargoShipTransform == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform.root
						|| cargoShipTransform == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform.root
						|| cargoShipTransform == AircraftControl.aircraftControl.wheelRotators [2].inContactWithTransform.root
						|| cargoShipTransform == AircraftControl.aircraftControl.wheelRotators [3].inContactWithTransform.root) {

						// Stores the resting pose on PluginManager.manager; level 11 reads it back
						// to start from the same spot.
						if (PluginManager.manager != null) {
							PluginManager.manager.level10PosRecorded = true;
                            PluginManager.manager.level10HarrierPos = AircraftControl.aircraftControl.thisTransform.position;
                            PluginManager.manager.level10HarrierRot = AircraftControl.aircraftControl.thisTransform.rotation;
						}

						currentCheckPoint ++;
						SetupForLevelComplete ();
					}
				}
			} 
			break;
		
		case 11:
			if (currentCheckPoint == 0) {
				// Level 11 has a single step: come to rest with both main wheels on the carrier.
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 2f && AircraftControl.aircraftControl.verticalAirSpeed < 0.5f && aircraftCarrierTransform == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform.root && aircraftCarrierTransform == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform.root) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		case 12:
			if (currentCheckPoint == 0) {
				// One second into the level, ignition is toggled. StartSwitchLoop already set the
				// thrust limit to zero for this level.
				if (Time.time > (lastCheckPointTime + 1f)) {
					currentCheckPoint ++;
					AircraftControl.aircraftControl.ToggleIgnitoin ();
				}
			} else if (currentCheckPoint == 1) {
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 2f && AircraftControl.aircraftControl.verticalAirSpeed < 0.25f && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;

		case 13:
			if (currentCheckPoint == 0) {
				// The ship's first launched missile starts the evasion tutorial.
				if (enemyShips [0].lastMissile != null) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
				} 
			} else if (currentCheckPoint == 1) {
				if (Time.time > (lastCheckPointTime + 1f)) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Search";
					tutorialScreenText.text = "Enemy missile boat! Missile Launch Detected!! Use the Missile Camera above to escape the incoming missile by veering away from the missile path";
					TutorialButtonclicked ();
					lastCheckPointTime = Time.time;
				}
			} else if (currentCheckPoint == 2) {
				if (Time.time > (lastCheckPointTime + 1.5f)) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Search";
					tutorialScreenText.text = "Speed is your friend. Retracting Landing gear will reduce drag and increase speed.Pitch and roll as you see fit to keep the missile away until it fizzles out after some time";
					TutorialButtonclicked ();
					lastCheckPointTime = Time.time;
				}
			} else if (currentCheckPoint == 3) {
				// Once the missile is gone and the aircraft has survived, holdFire is cleared so
				// LateUpdate may begin picking targets.
				if (enemyShips [0].lastMissile == null && !AircraftControl.aircraftControl.crashed) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Search";
					tutorialScreenText.text = "The missile fizzled out. You have succesfully evaded the missile. Let's counter attack! Turn back towards the enemy missile boat and bring it within your sights";
					TutorialButtonclicked ();
					lastCheckPointTime = Time.time;
					holdFire = false;
				}
			} else if (currentCheckPoint == 4) {
				// currentLockingShip is set by LateUpdate when a ship is in view and in range.
				if (Time.time > (lastCheckPointTime + 1f) && currentLockingShip != null) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Search";
					tutorialScreenText.text = "The enemy is within your sights. Wait for a second for Missile system to lock on the target, then fire the missile using the button on the right. Be wary of the second missile the enemy just launched";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 5) {
				// Requires the ship sunk and its last missile either gone or exploded, so no live
				// missile is left when the level ends.
				if (enemyShips [0].isSunk) {
					if (enemyShips[0].lastMissile == null) {
						currentCheckPoint ++;
						SetupForLevelComplete();
					} else {
						if (enemyShips[0].lastMissile.exploded) {
							currentCheckPoint ++;
							SetupForLevelComplete();
						}
					}
				}
			}
			break;

		case 14:
			if (currentCheckPoint == 0) {
				// Whichever ship sinks first, the minimap is pointed at the other one.
				if (enemyShips [1].isSunk || enemyShips [2].isSunk) {
					currentCheckPoint ++;

					if (enemyShips [1].isSunk) {
						MiniMapTargetUpdate (enemyShips [2].transform.position);
					} else {
						MiniMapTargetUpdate (enemyShips [1].transform.position);
					}
					tutorialScreenHeading.text = "More Trobule";
					tutorialScreenText.text = "You Destroyed one Ship take care of the other and shake off any and all missiles on your tail";
					TutorialButtonclicked ();
				}
			} else if (currentCheckPoint == 1) {
				if (enemyShips [2].isSunk && enemyShips [1].isSunk) {
					currentCheckPoint ++;
					lastCheckPointTime = Time.time;
				}
			} else if (currentCheckPoint == 2) {
				// Ends 1 s after both are sunk, and only once neither ship has a missile still
				// alive.
				if (Time.time > (lastCheckPointTime + 1f) && enemyShips [1].lastMissile == null && enemyShips [2].lastMissile == null) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			} 
			break;

		// Ships 3 to 6 must be sunk in order, each step moving the minimap to the next ship and
		// then to the airbase. Checkpoint 4 checks all four again before giving the landing
		// briefing.
		case 15:
			if (currentCheckPoint == 0) {
				if (enemyShips [3].isSunk) {
					MiniMapTargetUpdate (enemyShips [4].transform.position);
					currentCheckPoint ++;
				}
			} else if (currentCheckPoint == 1) {
				if (enemyShips [4].isSunk) {
					MiniMapTargetUpdate (enemyShips [5].transform.position);
					currentCheckPoint ++;
				}
			} else if (currentCheckPoint == 2) {
				if (enemyShips [5].isSunk) {
					MiniMapTargetUpdate (enemyShips [6].transform.position);
					currentCheckPoint ++;
				}
			} else if (currentCheckPoint == 3) {
				if (enemyShips [6].isSunk) {
					MiniMapTargetUpdate (levelsData [14].checkPointPos [1].position);
					currentCheckPoint ++;
				}
			} else if (currentCheckPoint == 4) {
				if (enemyShips [3].isSunk && enemyShips [4].isSunk && enemyShips [5].isSunk && enemyShips [6].isSunk) {
					currentCheckPoint ++;
					tutorialScreenHeading.text = "Long Way Home";
					tutorialScreenText.text = "Good job destroying all the enemy ships. Now land at FeatherSon AirBase on Wheeler Island";
                    TutorialButtonclicked ();
                    MiniMapTargetUpdate (levelsData [14].checkPointPos [1].position);
                }
			} else if (currentCheckPoint == 5) {
				if (AircraftControl.aircraftControl.horizontalAirSpeed < 1f && AircraftControl.aircraftControl.verticalAirSpeed < 0.25f && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [0].inContactWithTransform && featherSonRunWay == AircraftControl.aircraftControl.wheelRotators [1].inContactWithTransform) {
					currentCheckPoint ++;
					SetupForLevelComplete ();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Sets up the level chosen by levelNumber once, at load. For levels 1 to 15 it places the
	/// aircraft from levelsData[levelNumber - 1], writes the briefing text, hides controls not yet
	/// taught, sets the minimap target and changes scenery. Every case calls TutorialButtonclicked,
	/// so the level opens frozen on its briefing.
	/// </summary>
	void StartSwitchLoop ()
	{
		RecordLevelAnalytics ("LevelStarted", levelNumber);
		switch (levelNumber) {
		case 1:
            // Carrier Take Off Level
            AircraftControl.aircraftControl.SetupAircraft (levelsData [0].startPos, levelsData [0].startSpeed, levelsData [0].startEnginePower, levelsData [0].startEngineTilt);
			tutorialScreenHeading.text = "Carrier Take Off";
			tutorialScreenText.text = "The Sea Harrier is configured for Carrier Take off. Use the Engine Power Slider to powerup the engines and take off";

			NGUITools.SetActive (vTOLUI, false);
			NGUITools.SetActive (brakeButtonUI, false);
			NGUITools.SetActive (landingGearButtonUI, false);
			NGUITools.SetActive (yawPedalsHolderUI, false);
			// Levels 1 to 5 shift the briefing popup 75 units left; later levels leave it where it
			// is.
			tutorialScreen.transform.localPosition = new Vector3 (-75f, 0f, 0f);
			MiniMapTargetUpdate (levelsData [0].checkPointPos [0].position);
			TutorialButtonclicked ();
			break;
			
		case 2:
            // Featherson Air Base Taxi
            AircraftControl.aircraftControl.SetupAircraft (levelsData [1].startPos, levelsData [1].startSpeed, levelsData [1].startEnginePower, levelsData [1].startEngineTilt);
			tutorialScreenHeading.text = "Taxing and Take Off";
			tutorialScreenText.text = "Taxi on to the Runway. Increase the power slightly, and use the Yaw pedals on the bottom right to Taxi the aircraft on to the runway.";
			
			NGUITools.SetActive (vTOLUI, false);
			NGUITools.SetActive (brakeButtonUI, false);
			NGUITools.SetActive (landingGearButtonUI, false);
			tutorialScreen.transform.localPosition = new Vector3 (-75f, 0f, 0f);
			MiniMapTargetUpdate (levelsData [0].checkPointPos [0].position);
			TutorialButtonclicked ();
			NGUITools.SetActive (levelsData[1].checkPointPos[1].gameObject, true);
			// Caps thrust for taxiing; CheckpointTriggered raises the cap once the runway
			// checkpoint is reached.
			AircraftControl.aircraftControl.UpdateEngineThrustExternalLimit (0f, 0.125f, false);
			break;
			
		case 3:
            // CarrierLandingNight
            aircraftCarrierTransform.position = new Vector3 (-4500f, 4.6f, -3250f);
			MiniMapTargetUpdate (aircraftCarrierTransform.position);
			NightFall ();

            AircraftControl.aircraftControl.SetupAircraft (levelsData [2].startPos, levelsData [2].startSpeed, levelsData [2].startEnginePower, levelsData [2].startEngineTilt);
			// Landing gear comes from levelsData[4] here, while the start pose comes from
			// levelsData[2].
			AircraftControl.aircraftControl.SetupAircraftLandingGear (levelsData [4].startingLandingGearOn);

			tutorialScreenHeading.text = "Photoshoot";
			tutorialScreenText.text = "The Navy Press Corps want some moonlit shots of the Harrier in flight from the Aircraft Carrier";

            NGUITools.SetActive (vTOLUI, false);
            NGUITools.SetActive (brakeButtonUI, false);
			NGUITools.SetActive (landingGearButtonUI, false);
			tutorialScreen.transform.localPosition = new Vector3 (-75f, 0f, 0f);
			TutorialButtonclicked ();
			break;
			
		case 4:
            // Carrier Vertical Take off
            aircraftCarrierTransform.position = new Vector3 (-4500f, 4.6f, -3800f);
            AircraftControl.aircraftControl.SetupAircraft (levelsData [3].startPos, levelsData [3].startSpeed, levelsData [3].startEnginePower, levelsData [3].startEngineTilt);
			
			tutorialScreenHeading.text = "Vertical TakeOff";
			tutorialScreenText.text = "Perform a Vertical TakeOff from the Carrier. Start by sliding the VTOL slider on the bottom left all the way up";
			
			NGUITools.SetActive (enginePowerUI, false);
			NGUITools.SetActive (brakeButtonUI, false);
			NGUITools.SetActive (landingGearButtonUI, false);
			tutorialScreen.transform.localPosition = new Vector3 (-75f, 0f, 0f);
			MiniMapTargetUpdate (levelsData [3].startPos.position);
			TutorialButtonclicked ();
			// LateUpdate holds the exhaust view until checkpoint 1 of level 4 clears this flag.
			showExhaustsCamera = true;
			break;
			
		case 5:
            // Featherson RunwayLanding
            AircraftControl.aircraftControl.SetupAircraft (levelsData [4].startPos, levelsData [4].startSpeed, levelsData [4].startEnginePower, levelsData [4].startEngineTilt);
			AircraftControl.aircraftControl.SetupAircraftLandingGear (levelsData [4].startingLandingGearOn);

			tutorialScreenHeading.text = "RunWay Landing";
			tutorialScreenText.text = "Perform a RunWay Landing on FeatherSon Air Base. Start by deploying the Landing gear";

			NGUITools.SetActive (brakeButtonUI, false);
			tutorialScreen.transform.localPosition = new Vector3 (-75f, 0f, 0f);
			MiniMapTargetUpdate (levelsData [4].checkPointPos [0].position);
			TutorialButtonclicked ();
			break;
			
		case 6:
            // FeatherSon Hover
            AircraftControl.aircraftControl.SetupAircraft (levelsData [5].startPos, levelsData [5].startSpeed, levelsData [5].startEnginePower, levelsData [5].startEngineTilt);
			tutorialScreenHeading.text = "Hovering";
			tutorialScreenText.text = "The Harrier is configured for Hovering. Increase engine power to slightly above half and ascend to 500 ft";
			MiniMapTargetUpdate (levelsData [5].startPos.position);
            TutorialButtonclicked ();
            // Levels 6, 10 and 11 toggle the brakes once at start.
            AircraftControl.aircraftControl.BrakeToggle ();
            break;

		case 7:
            // Volcano Thermal
            AircraftControl.aircraftControl.SetupAircraft (levelsData [6].startPos, levelsData [6].startSpeed, levelsData [6].startEnginePower, levelsData [6].startEngineTilt);
			tutorialScreenHeading.text = "Skyler Volcano";
			tutorialScreenText.text = "A Tokyo based Volcanology team want some Thermal images of the Skyler Volcano using their special Camera. The location of the Volcano is marked on the compass on the right";
			MiniMapTargetUpdate (levelsData [6].checkPointPos [0].position);
			TutorialButtonclicked ();
			NightFall ();
			break;

		case 8:
            // Carrier Landing
            AircraftControl.aircraftControl.SetupAircraft (levelsData [7].startPos, levelsData [7].startSpeed, levelsData [7].startEnginePower, levelsData [7].startEngineTilt);
			tutorialScreenHeading.text = "Carrier Landing";
			tutorialScreenText.text = "The Harrier is NOT rigged for conventional Arrester Landing. So, perform a vertical landing on the Carrier. As you approach the Carrier, slide the VTOL up and reduce your Air Speed";
			MiniMapTargetUpdate (levelsData [7].checkPointPos [0].position);
            TutorialButtonclicked ();
            break;

		case 9:
            // Carrier Touch And Go
            AircraftControl.aircraftControl.SetupAircraft (levelsData [8].startPos, levelsData [8].startSpeed, levelsData [8].startEnginePower, levelsData [8].startEngineTilt);
            AircraftControl.aircraftControl.SetupAircraftLandingGear(levelsData[8].startingLandingGearOn);

			tutorialScreenHeading.text = "Touch & Go";
			tutorialScreenText.text = "Perform a Touch & Go on the Aircraft Carrier. Land on the flight deck, but instead of braking and slowing down, Throttle up and take off into the skies";
			MiniMapTargetUpdate (levelsData [8].checkPointPos [0].position);
			TutorialButtonclicked ();
			break;
			
		case 10:
            // CargoShip Landing
            AircraftControl.aircraftControl.SetupAircraft (levelsData [9].startPos, levelsData [9].startSpeed, levelsData [9].startEnginePower, levelsData [9].startEngineTilt);
			
			tutorialScreenHeading.text = "Lost";
			tutorialScreenText.text = "Radio malfunctioning. Unable to make contact with the Aircraft Carrier. The Sea Harrier is running low on fuel. Search for an Emergency Landing Spot";
			MiniMapTargetUpdate (levelsData [9].checkPointPos [0].position);
			lastCheckPointTime = Time.time;
			AircraftControl.aircraftControl.BrakeToggle ();
			TutorialButtonclicked ();
			break;
			
		case 11:
            // CargoShip Takeoff
            AircraftControl.aircraftControl.SetupAircraft (levelsData [10].startPos, levelsData [10].startSpeed, levelsData [10].startEnginePower, levelsData [10].startEngineTilt);
			
			tutorialScreenHeading.text = "Rescue";
			tutorialScreenText.text = "The Captain of the Shipping container made contact with the Aircraft Carrier, and its time to regroup. Take off vertically from the shipping container and promptly land on the Aircraft Carrier";
			MiniMapTargetUpdate (levelsData [10].checkPointPos [0].position);
			// The carrier is placed at this level's first checkpoint pose, which is also the
			// minimap target.
			aircraftCarrierTransform.position = levelsData [10].checkPointPos [0].position;
			aircraftCarrierTransform.rotation = levelsData [10].checkPointPos [0].rotation;

			lastCheckPointTime = Time.time;
			AircraftControl.aircraftControl.BrakeToggle ();
			TutorialButtonclicked ();
			NightFall ();

			// If level 10 recorded a resting pose on PluginManager.manager, the aircraft starts
			// where it came to rest there, overriding the SetupAircraft position.
			if (PluginManager.manager != null) {
				if (PluginManager.manager.level10PosRecorded) {
                    AircraftControl.aircraftControl.thisTransform.position = PluginManager.manager.level10HarrierPos;
                    AircraftControl.aircraftControl.thisTransform.rotation = PluginManager.manager.level10HarrierRot;
				}
			}
			break;
			
		case 12:
            // EngineFailLanding
            AircraftControl.aircraftControl.SetupAircraft (levelsData [11].startPos, levelsData [11].startSpeed, levelsData [11].startEnginePower, levelsData [11].startEngineTilt);
			
			tutorialScreenHeading.text = "Engine Failure";
			tutorialScreenText.text = "The Engine failed on approach to WheelerIsland. Glid your way to the Featherson airbase. retract the landing gear to reduce drag and extended your range. Deploy the landing gear again just before touch down. You may have to fly around the Rainers Peak ahead of you. Good luck!";
			MiniMapTargetUpdate (levelsData [11].checkPointPos [0].position);

			// Thrust is limited to zero for the whole level; ignition is also toggled 1 s later in
			// Update.
			AircraftControl.aircraftControl.UpdateEngineThrustExternalLimit (0f, 0f, true);
			lastCheckPointTime = Time.time;
			TutorialButtonclicked ();
			break;
			
		case 13:
            // Search the Pacific
            aircraftCarrierTransform.position = levelsData [12].checkPointPos [0].position;
			aircraftCarrierTransform.rotation = levelsData [12].checkPointPos [0].rotation;
            AircraftControl.aircraftControl.SetupAircraft (levelsData [12].startPos, levelsData [12].startSpeed, levelsData [12].startEnginePower, levelsData [12].startEngineTilt);

			tutorialScreenHeading.text = "Search";
			tutorialScreenText.text = "We've lost radio contact with one of our patrol boats north west of the Eltaros Peak. Fly to the marked location on the compass map and give us a status report";
            MiniMapTargetUpdate (levelsData [12].checkPointPos [1].position);

            NGUITools.SetActive (level13Ships, true);
			// Blocks targeting until the first enemy missile has been evaded in Update.
			holdFire = true;
			TutorialButtonclicked ();
			break;

		case 14:
            // POSEIDONS WHIRLWIND  
            AircraftControl.aircraftControl.SetupAircraft (levelsData [13].startPos, levelsData [13].startSpeed, levelsData [13].startEnginePower, levelsData [13].startEngineTilt);
			tutorialScreenHeading.text = "More Trouble";
			tutorialScreenText.text = "Our airborne EWS picked up a couple of Enemy ships on the Radar coasting alongside the north western islands. Take them out!";
            MiniMapTargetUpdate (levelsData [13].checkPointPos [0].position);

            NGUITools.SetActive (level14Ships, true);
			TutorialButtonclicked ();
			break;

		case 15:
            // THE ENDGAME
            AircraftControl.aircraftControl.SetupAircraft (levelsData [14].startPos, levelsData [14].startSpeed, levelsData [14].startEnginePower, levelsData [14].startEngineTilt);
			tutorialScreenHeading.text = "Long Way Home";
            tutorialScreenText.text = "Airborne Intelligence reports that four missile boats are heading towards our Aircraft carrier to destroy it. Take them out and watch out for the flurry of missiles they will throw at you. Drop tanks will give you the extra range.";
            // The minimap starts on enemyShips[3]; Update moves it along ships 4, 5 and 6 as each
            // one sinks.
            MiniMapTargetUpdate (enemyShips [3].transform.position);

            NGUITools.SetActive (level15Ships, true);
			NGUITools.SetActive (AircraftControl.aircraftControl.dropTankLeft, true);
			NGUITools.SetActive (AircraftControl.aircraftControl.dropTankRight, true);
			TutorialButtonclicked ();
			break;

		// Free flight turns on every ship group, has no checkpoints and never calls
		// SetupForLevelComplete.
		case 19:
            // Free Flight Mode
            NGUITools.SetActive (level13Ships, true);
			NGUITools.SetActive (level14Ships, true);
			NGUITools.SetActive (level15Ships, true);
			NGUITools.SetActive (freeFlightShips, true);
			
			tutorialScreenHeading.text = "Free Flight";
			tutorialScreenText.text = "You are in Free Flight mode. No objectives. Take off and land as you wish. However, watch out for the enemy boats. Have Fun!";
			TutorialButtonclicked ();

			// Night Day mode
			if (PlayerPrefs.GetInt ("DayWeather") == 0) {
				NightFall ();
			}
			// Random.Range with ints excludes the upper bound, so rand is 0 to 4 and picks one of
			// five spawns.
			int rand = Random.Range (0, 5);
			switch (rand) {
			case 0:
                AircraftControl.aircraftControl.SetupAircraft (levelsData [0].startPos, levelsData [0].startSpeed, levelsData [0].startEnginePower, levelsData [0].startEngineTilt);
                AircraftControl.aircraftControl.SetupAircraftLandingGear (true);
                MiniMapTargetUpdate (featherSonRunWay.position);
				break;
				
			case 1:
                AircraftControl.aircraftControl.SetupAircraft (levelsData [3].startPos, levelsData [3].startSpeed, levelsData [3].startEnginePower, levelsData [3].startEngineTilt);
                AircraftControl.aircraftControl.SetupAircraftLandingGear (true);
                MiniMapTargetUpdate (featherSonRunWay.position);
				break;
				
			case 2:
                // This spawn takes its position from levelsData[5] but its speed, power and tilt
                // from levelsData[1].
                AircraftControl.aircraftControl.SetupAircraft (levelsData [5].startPos, levelsData [1].startSpeed, levelsData [1].startEnginePower, levelsData [1].startEngineTilt);
                AircraftControl.aircraftControl.SetupAircraftLandingGear (true);
                MiniMapTargetUpdate (aircraftCarrierTransform.position);
				break;
				
			case 3:
                AircraftControl.aircraftControl.SetupAircraft (levelsData [4].startPos, levelsData [4].startSpeed, levelsData [4].startEnginePower, levelsData [4].startEngineTilt);
                AircraftControl.aircraftControl.SetupAircraftLandingGear (false);
                MiniMapTargetUpdate (featherSonRunWay.position);
				break;
				
			case 4:
                AircraftControl.aircraftControl.SetupAircraft (levelsData [6].startPos, levelsData [6].startSpeed, levelsData [6].startEnginePower, levelsData [6].startEngineTilt);
                AircraftControl.aircraftControl.SetupAircraftLandingGear (false);
                MiniMapTargetUpdate (aircraftCarrierTransform.position);
				break;
            }
			break;
		}
	}

	void LateUpdate ()
	{
        // The camera is adjusted in this order: pulled in front of walls, lifted out of terrain,
        // raised for a crash, floored at height 5, and finally overridden by the exhaust view.
        // Each step may undo the one before it.
        Vector3 aircraftPos = AircraftControl.aircraftControl.thisTransform.position;

        // Handle Camera against walls and ground
        float distance = (gameCameraTransform.position - aircraftPos).magnitude;
        Ray camRay = new Ray (aircraftPos, gameCameraTransform.position - aircraftPos);
        RaycastHit camHit;

        // If terrain lies between the aircraft and the camera, the camera moves to 0.5 units short
        // of the hit, on the aircraft's side.
        if (Physics.Raycast (camRay, out camHit, distance, terrainLayer1.value)) {
            gameCameraTransform.position = aircraftPos + (gameCameraTransform.position - aircraftPos).normalized * (camHit.distance - 0.5f);
        }

        //downRay
        camRay = new Ray (gameCameraTransform.position + Vector3.up * 10000f, -Vector3.up);
        if (Physics.Raycast (camRay, out camHit, 10000f, terrainLayer2.value)) {
            gameCameraTransform.position = camHit.point + 0.1f * Vector3.up;
        }

        if (AircraftControl.aircraftControl.crashed) {
            // After a crash the camera is raised 15 units and aimed at the wreck.
            gameCameraTransform.position += Vector3.up * 15f;
            gameCameraTransform.LookAt (AircraftControl.aircraftControl.thisTransform.position);
        }

        // The camera's y never goes below 5, whatever the earlier steps did.
        gameCameraTransform.position = new Vector3 (gameCameraTransform.position.x, Mathf.Max(5f, gameCameraTransform.position.y), gameCameraTransform.position.z);

        if (showExhaustsCamera) {
            gameCameraTransform.position = AircraftControl.aircraftControl.exhaustCamPos.position;
            gameCameraTransform.rotation = AircraftControl.aircraftControl.exhaustCamPos.rotation;
        }

        // Check if exploding Ships
		bool exploding = false;
		int explodingShipNumber = 0;
		// The first ship in array order that is exploding but not yet sunk gets the missile
		// camera.
		for (i = 0; i < enemyShips.Length; i ++) {
			if (enemyShips [i].isexploding && !enemyShips [i].isSunk) {
				exploding = true;
				explodingShipNumber = i;
				break;
			}
		}

		if ( exploding && !AircraftControl.aircraftControl.crashed) {
			// Swap to ship's Orbiting Cam and look at it
			missileCamera.enabled = true;
			missileCamBoundary.enabled = true;
            missileCameraTransform.rotation = enemyShips[explodingShipNumber].orbitingCameraTransform.rotation;
            missileCameraTransform.position = enemyShips[explodingShipNumber].orbitingCameraTransform.position;

		} else {
			// The camera is switched off first, so it stays off unless there is a closest missile
			// that has not exploded.
			missileCamera.enabled = false;
			if (EnemyShip.closestMissileController != null) {
				if (!EnemyShip.closestMissileController.exploded) {
					if (!missileCamera.enabled) {
						missileCamera.enabled = true;
					}
                    missileCameraTransform.rotation = EnemyShip.closestMissileController.thisTransform.rotation;
                    missileCameraTransform.position = EnemyShip.closestMissileController.thisTransform.position;
				}
			}
		}

		// The frame and caption follow the camera: one caption for a ship explosion, the other for
		// a missile.
		missileCamBoundary.enabled = missileCamera.enabled;
		missileCamShipText.enabled = missileCamera.enabled && exploding;
		missileCamMissileText.enabled = missileCamera.enabled && !exploding;

		// Missile Locking	
		EnemyShip thisShip = null;
		// Start value for the nearest-ship search. The real limit is targetDetectionRange², tested
		// alongside it.
		float lastShipDistance = 100000000f;
		Vector3 currentShipScreenPos = Vector3.zero;
		Vector3 aircraftPosition = AircraftControl.aircraftControl.thisTransform.position;
		float sw = Screen.width;
		float sh = Screen.height;
		
		bool  gotOnScreenShip = false;
		for (i = 0; i < enemyShips.Length; i ++) {
			// A candidate must not already be targeted, must be active, and holdFire must be off.
			if (!enemyShips [i].isTargeted && enemyShips [i].gameObject.activeInHierarchy && !holdFire) {
				float thisShipDist = Vector3.SqrMagnitude (enemyShips [i].thisTransform.position - aircraftPosition);
                
				if (thisShipDist < lastShipDistance && thisShipDist < targetDetectionRange * targetDetectionRange) {
					Vector3 screenPos = gameCamera.WorldToScreenPoint (enemyShips [i].thisTransform.position);
					// Inside the screen rectangle and with z > 0, so the ship is in front of the
					// camera rather than mirrored from behind it.
					if (screenPos.x >= 0 && screenPos.x <= sw && screenPos.y >= 0 && screenPos.y <= sh && screenPos.z > 0) {
                        camRay = new Ray (aircraftPosition, enemyShips [i].thisTransform.position - aircraftPosition);
                        // The ray length is fixed at 10000, so ships beyond that distance never
                        // pass this test even if targetDetectionRange is larger. The first
                        // collider hit must be on layer 16.
                        if (Physics.Raycast (camRay, out camHit, 10000f, terrainLayer3.value)) {
							if (camHit.collider.gameObject.layer == 16) {
								lastShipDistance = thisShipDist;
								thisShip = enemyShips [i];
								currentShipScreenPos = screenPos;
								gotOnScreenShip = true;
							}
						}
					}
				}
			}
		}

		if (thisShip != null) {

			// Switches to camera 0 the first time any ship becomes a target, and only then.
			if (automaticChangeToFrontCam) {
				automaticChangeToFrontCam = false;
				AircraftControl.aircraftControl.ChangeCamera (0);
			}
			
			// While the same ship stays selected, the time builds up. With an interval of 1 s, the
			// reticle spins at 200 degrees per second and the locking sound plays for a second,
			// then the lock sound, fire icon and missileLocked take over.
			if (thisShip == currentLockingShip) {
				currentLockingTime += Time.deltaTime;
				if (currentLockingTime < targetLockingInterval) {
					targetReticleTransform.localRotation = Quaternion.Euler (0f, 0f, Time.deltaTime * 200f) * targetReticleTransform.localRotation;
					missilePostLockSound.Stop ();
					if (!missileLockingSound.isPlaying) {
						missileLockingSound.Play ();
					}
					missileFireOnIcon.enabled = false;
					missileFireOffIcon.enabled = true;
					missileLocked = false;
				} else {
					missileLockingSound.Stop ();
					if (!missilePostLockSound.isPlaying) {
						missilePostLockSound.Play ();
					}
					missileFireOnIcon.enabled = true;
					missileFireOffIcon.enabled = false;
					missileLocked = true;
					targetReticleTransform.localRotation = Quaternion.identity;
				}
			} else {
				missileLockingSound.Stop ();
				missilePostLockSound.Stop ();
				missileFireOnIcon.enabled = false;
				missileFireOffIcon.enabled = true;
				missileLocked = false;
				currentLockingShip = thisShip;
				currentLockingTime = 0f;
				targetReticleTransform.localRotation = Quaternion.identity;
			}
		} else {
			missileLockingSound.Stop ();
			missilePostLockSound.Stop ();
			missileFireOnIcon.enabled = false;
			missileFireOffIcon.enabled = true;
			missileLocked = false;
			currentLockingShip = null;
			thisShip = null;
			currentLockingTime = 0f;
			targetReticleTransform.localRotation = Quaternion.identity;
		}
		targetReticle.enabled = gotOnScreenShip;

		// SetActive is called only when the state differs, not every frame.
		if (missileButtonUI.activeInHierarchy != gotOnScreenShip) {
			NGUITools.SetActive (missileButtonUI, gotOnScreenShip);
		}

		// With no ship, the screen position stays at (0, 0), but the reticle is hidden by the line
		// above.
		targetReticleTransform.position = uiCamera.ScreenToWorldPoint (new Vector3 (currentShipScreenPos.x, currentShipScreenPos.y, 0f));
	}

	/// <summary>
	/// A null material is skipped, so empty renderer slots do nothing.
	/// </summary>
	public void ApplyMobileShader (Material objectMaterial, Shader applyingShader)
	{
		if (objectMaterial != null) {
			objectMaterial.shader = applyingShader;
		}
	}

	public void NightFall ()
	{
		// Switches to the night sky, swaps the sun for the moon and darkens ambient and fog to
		// blue tones, for example ambient (14, 41, 64) out of 255.
		RenderSettings.skybox = nightSky;
		
		NGUITools.SetActive (sunLight, false);
		NGUITools.SetActive (moonLight, true);
		
		RenderSettings.ambientLight = new Color (14f/255f, 41f/255f, 64f/255f);
		RenderSettings.fogColor = new Color (25f/255f, 40f/255f, 64f/255f);
	}

	/// <summary>
	/// Arms the crash screen with the given reason, hiding resume and rewind. It does nothing while
	/// an end screen is already armed or after the level was completed. Update opens the screen 4 s
	/// later.
	/// </summary>
	public void SetupForLevelFail (string crashReason)
	{
		if (!showPauseScreen && !levelComplete) {
			NGUITools.SetActive (resumeButton, false);
			NGUITools.SetActive (rewindButton, false);
			pauseScreenSubHeading.enabled = true;
			pauseScreenSubHeading.text = crashReason;
			pauseScreenHeading.text = "{Crashed}";
			showPauseScreen = true;
			triggerPauseScreenStartTime = Time.time;
			levelFailed = true;
			pauseScreenShowInterval = 4.0f;
			RecordLevelAnalytics ("LevelFailed", levelNumber);
		}
	}

	/// <summary>
	/// Arms the success screen 0.25 s out, unless a failure came first. For levels up to 15 it
	/// offers Resume as "next level". LevelProgress only rises: finishing level 3 stores 4 unless a
	/// higher value is already saved.
	/// </summary>
	public void SetupForLevelComplete ()
	{
		if (!showPauseScreen && !levelFailed) {
			RecordLevelAnalytics ("LevelCompleted", levelNumber);
			NGUITools.SetActive (resumeButton, levelNumber <= 15 ? true : false);
			NGUITools.SetActive (rewindButton, false);
			pauseScreenSubHeading.enabled = false;
			pauseScreenHeading.text = "{Mission} {Accomplished}";
			showPauseScreen = true;
			triggerPauseScreenStartTime = Time.time;
			pauseScreenShowInterval = 0.25f;
			levelComplete = true;
			if (levelNumber <= 15) {
				if (PlayerPrefs.GetInt ("LevelProgress") < (levelNumber + 1)) {
					PlayerPrefs.SetInt ("LevelProgress", (levelNumber + 1));
				}
			}
		}
	}

	/// <summary>
	/// Pauses only when the app is sent to the background during play (HUD visible), so an open
	/// popup or pause screen is left as it is.
	/// </summary>
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			if (gameHUD.activeInHierarchy) {
				PauseButtonClicked();
			}
		}
	}

	/// <summary>
	/// Moves the compass target, which Update projects onto the compass each frame.
	/// </summary>
	public void MiniMapTargetUpdate (Vector3 targetPosition)
	{
		airplaneTarget.position = targetPosition;
	}
	
	/// <summary>
	/// Two modes. A manual pause (no end screen armed) freezes time and offers rewind. The end
	/// screen, opened by Update while showPauseScreen is still true, leaves time running and
	/// requests an interstitial ad.
	/// </summary>
	public void PauseButtonClicked ()
	{
		NGUITools.SetActive (gameHUD, false);
		NGUITools.SetActive (pauseScreen, true);
		rewindCounterLabel.text = "(" + rewindCounter + ")";
		
		if (!showPauseScreen) {
			// Rewind also needs more than 20 recorded flight data entries.
			NGUITools.SetActive (rewindButton, rewindCounter > 0 && AircraftControl.flightData.Count > 20 ? true : false);
			Time.timeScale = 0f;
		} else {
			if (PluginManager.manager != null) {
				PluginManager.manager.ShowInterstitialAd (!AircraftControl.aircraftControl.crashed);
			}
		}
		ToggleBannerAd (true);
	}
	
	/// <summary>
	/// Time frozen at 0 means a manual pause, so it resumes. Time still running means the end
	/// screen, so it saves levelNumber + 1 to "LoadLevel" and reloads the scene for the next
	/// mission.
	/// </summary>
	public void ResumeButtonClicked ()
	{
		if (Time.timeScale == 0f) {
			NGUITools.SetActive (gameHUD, true);
			NGUITools.SetActive (pauseScreen, false);
			Time.timeScale = 1f;
		} else {
			PlayerPrefs.SetInt ("LoadLevel", (levelNumber + 1));
			PlayerPrefs.Save ();
			RestartButtonClicked ();
		}
		ToggleBannerAd (false);
	}

	/// <summary>
	/// Reloads the current scene; Start then reads "LoadLevel" again and resets time, checkpoints
	/// and rewinds. Level 16 also requests an interstitial ad.
	/// </summary>
	public void RestartButtonClicked ()
	{
		NGUITools.SetActive (pauseScreen, false);
		NGUITools.SetActive (loadingScreen, true);
		if (levelNumber == 16) {
			if (PluginManager.manager != null) {
				PluginManager.manager.ShowInterstitialAd (!AircraftControl.aircraftControl.crashed);
			}
		}
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	/// <summary>
	/// Time.timeScale is left as it is here.
	/// </summary>
	public void HomeButtonClicked ()
	{
		NGUITools.SetActive (loadingScreen, true);
		NGUITools.SetActive (pauseScreen, false);
		Application.LoadLevel ("Menu");
	}
	
	/// <summary>
	/// The rewind button is only offered during a manual pause, so time is 0 here and
	/// ResumeButtonClicked takes its plain resume branch.
	/// </summary>
	public void RewindButtonClicked ()
	{
		AircraftControl.aircraftControl.RewindData ();
		rewindCounter --;
		ResumeButtonClicked ();
	}
	
	public void SoundButtonClicked ()
	{
		// Any stored value other than 1, including a missing key, counts as off, so this press
		// turns sound on.
		if (PlayerPrefs.GetInt ("SoundEnabled") == 1) {
			PlayerPrefs.SetInt ("SoundEnabled", 0);
		} else {
			PlayerPrefs.SetInt ("SoundEnabled", 1);
		}
		PlayerPrefs.Save ();
		
		UpdateSoundButtons ();
	}
	
	/// <summary>
	/// With no saved key, sound starts muted and the "off" button shows.
	/// </summary>
	void UpdateSoundButtons ()
	{
		if (PlayerPrefs.GetInt ("SoundEnabled") == 1) {
			NGUITools.SetActive (soundOnButton, true);
			NGUITools.SetActive (soundOffButton, false);
			AudioListener.volume = 1.0f;
		} else {
			NGUITools.SetActive (soundOnButton, false);
			NGUITools.SetActive (soundOffButton, true);
			AudioListener.volume = 0f;
		}
	}
	
	/// <summary>
	/// Freezes the game behind a briefing. This also stops Time.time, so checkpoint waits and the
	/// delayed end screen are held until TutorialCloseButtonClicked.
	/// </summary>
	public void TutorialButtonclicked ()
	{
		NGUITools.SetActive (gameHUD, false);
		NGUITools.SetActive (tutorialScreen, true);
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Logs an analytics event and opens a fixed social page when a network is reachable; otherwise
	/// it shows a "Not Connected" message through PluginManager, if present. The two methods below
	/// follow the same pattern.
	/// </summary>
	public void TwitterButtonClick ()
	{
        if (Application.internetReachability != NetworkReachability.NotReachable) {
			SocialButtonAnalytics ("SocialButtonClicked", "Twitter");
			Application.OpenURL ("http://twitter.com/ExampleStudio");
		} else {
			if (PluginManager.manager != null) {
				PluginManager.manager.ShowMessage("Not Connected", "Device not connected to the Internet", "OK");
			}
		}
	}
	
	public void GooglePlusButtonClick ()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			SocialButtonAnalytics ("SocialButtonClicked", "GooglePlus");
			Application.OpenURL ("http://plus.google.com/u/0/b/000000000000000000000/000000000000000000000/");
		} else {
			if (PluginManager.manager != null) {
				PluginManager.manager.ShowMessage("Not Connected", "Device not connected to the Internet", "OK");
			}
		}
	}
	
	public void FacebookButtonClick ()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			SocialButtonAnalytics ("SocialButtonClicked", "Facebook");
			Application.OpenURL ("http://www.facebook.com/pages/Example-Studio/000000000000000");
		} else {
			if (PluginManager.manager != null) {
				PluginManager.manager.ShowMessage("Not Connected", "Device not connected to the Internet", "OK");
			}
		}
	}

	void BannerAdLoaded ()
	{
		// Keeps the banner visible only while the pause screen is open, matching the toggles in
		// Start, PauseButtonClicked and ResumeButtonClicked.
		ToggleBannerAd (pauseScreen.activeInHierarchy);
	}

	public void ShowAdScreen ()
	{
		NGUITools.SetActive (adScreen, true);
	}
	
	public void CloseAdScreen ()
	{
		NGUITools.SetActive (adScreen, false);
	}

	public void AdScreenClick ()
	{
		// Opens a store listing, then hides the ad screen.
		Application.OpenURL ("market://details?id=com.examplestudio.wordtrain");
		NGUITools.SetActive (adScreen, false);
	}

	void ToggleBannerAd (bool state)
	{
		// All banner toggles go through here, so nothing happens when PluginManager.manager is
		// absent.
		if (PluginManager.manager != null) {
			PluginManager.manager.ToggleBannerAd (state);
		}
	}
	
	void SocialButtonAnalytics (string analyticsIdentifier, string param1)
	{
		// The service name is the event's only key, with an empty string as its value.
		UnityAnalytics.CustomEvent (analyticsIdentifier, new Dictionary<string, object> {
			{ param1, string.Empty }
		});
	}

	void RecordLevelAnalytics (string analyticsIdentifier, int param1)
	{
		// Sends the level twice: as a quoted string and as an int. For level 7, "Level Number" is
		// "'7'" and "Level_Num_int" is 7.
		UnityAnalytics.CustomEvent (analyticsIdentifier, new Dictionary<string, object> {
			{"Level Number", ("'" + param1.ToString () + "'")},
			{"Level_Num_int", (param1)}
		});
	}
}
