using UnityEngine;

public class Aircraft : MonoBehaviour
{
	// The camera mounts, each with an AircraftCamera.
	public Transform[] AircraftCameras;
	[HideInInspector]public int CurrentCameraIndex;

	/// <summary>
	/// Feet above the sea, which lies at y 0. World units are metres.
	/// </summary>
	public float GetAltitude ()
	{
		return transform.position.y * 3.28084f;
	}

	public float GetAirspeedKnots ()
	{
		return rigidbody.velocity.magnitude * 1.943844f;
	}
}
