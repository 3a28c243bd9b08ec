using UnityEngine;
using System.Collections.Generic;

public class AircraftControl : MonoBehaviour
{
	public struct FlightRecord
	{
		public Vector3 position, velocity;
		public Quaternion rotation;
	}

	public Aircraft seaHarrier;
	public EnginePower enginePower;
	public VTOL vTOL;
	// 0 and 1 are the main wheels.
	public WheelRotator[] wheelRotators;
	public Renderer[] bodyRenderers;
	public GameObject dropTankLeft, dropTankRight;
	public Transform exhaustCamPos;

	[HideInInspector]public Transform thisTransform;
	[HideInInspector]public bool crashed;
	// Speed over the ground plane, and vertical speed without sign.
	[HideInInspector]public float horizontalAirSpeed, verticalAirSpeed;
	[HideInInspector]public float engineThrust, vTOLValue;
	// 1 is retracted, 0 fully down.
	[HideInInspector]public float landingGearFactor;

	public static AircraftControl aircraftControl;
	// The pose and velocity, recorded every half second while time runs.
	public static List<FlightRecord> flightData = new List<FlightRecord> ();

	// Thrust, nozzle tilt and gear ease by half their range a second.
	const float easingRate = 0.5f;
	const float recordInterval = 0.5f;
	// A rewind goes this many records, 5 seconds, back.
	const int rewindRecords = 10;

	float thrustLimitMin = 0f, thrustLimitMax = 1f;
	bool ignitionOn = true, landingGearOn = true, brakesOn;
	float lastRecordTime;

	void Awake ()
	{
		aircraftControl = this;
		thisTransform = transform;
		flightData.Clear ();
	}

	void Start ()
	{
		UpdateIcons ();
	}

	void Update ()
	{
		Vector3 velocity = rigidbody.velocity;
		horizontalAirSpeed = new Vector3 (velocity.x, 0f, velocity.z).magnitude;
		verticalAirSpeed = Mathf.Abs (velocity.y);

		float thrustTarget = ignitionOn ? Mathf.Clamp (enginePower.value, thrustLimitMin, thrustLimitMax) : 0f;
		engineThrust = Mathf.MoveTowards (engineThrust, thrustTarget, easingRate * Time.deltaTime);
		vTOLValue = Mathf.MoveTowards (vTOLValue, vTOL.value, easingRate * Time.deltaTime);
		landingGearFactor = Mathf.MoveTowards (landingGearFactor, landingGearOn ? 0f : 1f, easingRate * Time.deltaTime);

		GameManager.manager.AirspeedText.text = Mathf.RoundToInt (seaHarrier.GetAirspeedKnots ()).ToString ();
		GameManager.manager.AltitudeText.text = Mathf.RoundToInt (seaHarrier.GetAltitude ()).ToString ();

		if (Time.timeScale > 0f && !crashed && Time.time >= lastRecordTime + recordInterval) {
			FlightRecord record;
			record.position = thisTransform.position;
			record.rotation = thisTransform.rotation;
			record.velocity = velocity;
			flightData.Add (record);
			lastRecordTime = Time.time;
		}
	}

	public void SetupAircraft (Transform startPos, float startSpeed, float startEnginePower, float startEngineTilt)
	{
		thisTransform.position = startPos.position;
		thisTransform.rotation = startPos.rotation;
		rigidbody.velocity = thisTransform.forward * startSpeed;
		enginePower.SetValueInstant (startEnginePower);
		engineThrust = startEnginePower;
		vTOL.SetValue (startEngineTilt);
		vTOLValue = startEngineTilt;
	}

	public void SetupAircraftLandingGear (bool on)
	{
		landingGearOn = on;
		landingGearFactor = on ? 0f : 1f;
		UpdateIcons ();
	}

	public void LandingGearToggle ()
	{
		landingGearOn = !landingGearOn;
		UpdateIcons ();
	}

	public void BrakeToggle ()
	{
		brakesOn = !brakesOn;
		UpdateIcons ();
	}

	public void ToggleIgnitoin ()
	{
		ignitionOn = !ignitionOn;
	}

	/// <summary>
	/// Limits the thrust that the engine power slider can ask for. A dead engine (deadEngine) has
	/// no thrust to ease down from: the thrust is put inside the limits at once.
	/// </summary>
	public void UpdateEngineThrustExternalLimit (float min, float max, bool deadEngine)
	{
		thrustLimitMin = min;
		thrustLimitMax = max;
		if (deadEngine) {
			engineThrust = Mathf.Clamp (engineThrust, min, max);
		}
	}

	public void ChangeCamera (int index)
	{
		seaHarrier.CurrentCameraIndex = index;
		for (int i = 0; i < seaHarrier.AircraftCameras.Length; i++) {
			seaHarrier.AircraftCameras [i].GetComponent<AircraftCamera> ().enabled = i == index;
		}
	}

	/// <summary>
	/// The fire button: a missile at the locked ship, nothing without a lock.
	/// </summary>
	public void FireMissile ()
	{
		if (GameManager.manager.missileLocked) {
			EnemyShip ship = GameManager.manager.currentLockingShip;
			new GameObject ("Missile").AddComponent<MissileController> ().Launch (thisTransform.position, ship.thisTransform);
			ship.isTargeted = true;
			GameManager.manager.missileLaunchSound.Play ();
		}
	}

	/// <summary>
	/// Puts the aircraft back to the record 5 seconds before the last, or the first when there are
	/// fewer, and drops the records after it.
	/// </summary>
	public void RewindData ()
	{
		if (flightData.Count == 0) {
			return;
		}
		int index = Mathf.Max (0, flightData.Count - 1 - rewindRecords);
		thisTransform.position = flightData [index].position;
		thisTransform.rotation = flightData [index].rotation;
		rigidbody.velocity = flightData [index].velocity;
		flightData.RemoveRange (index + 1, flightData.Count - index - 1);
	}

	public void Crash (string reason)
	{
		if (!crashed) {
			crashed = true;
			GameManager.manager.SetupForLevelFail (reason);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		GameManager.manager.CheckpointTriggered (other.transform);
	}

	void OnCollisionEnter (Collision collision)
	{
		Crash ("Crashed into " + collision.collider.name);
	}

	void UpdateIcons ()
	{
		GameManager.manager.landingGearIcon.enabled = landingGearOn;
		GameManager.manager.brakesIcon.enabled = brakesOn;
	}
}
