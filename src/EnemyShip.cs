using UnityEngine;

/// <summary>
/// An enemy missile boat. While afloat it fires at the aircraft within its range, one missile at a
/// time. A hit makes it explode, with its orbiting camera circling it, and a few seconds later it
/// has sunk.
/// </summary>
public class EnemyShip : MonoBehaviour
{
	[HideInInspector]public Transform thisTransform;
	public Transform orbitingCameraTransform;
	[HideInInspector]public bool isTargeted, isexploding, isSunk;
	[HideInInspector]public MissileController lastMissile;
	public float fireRange = 1500f, reloadTime = 5f, sinkTime = 4f;

	// The live enemy missile nearest the aircraft, or null.
	public static MissileController closestMissileController;

	float nextFireTime, explodeTime;

	void Awake ()
	{
		thisTransform = transform;
	}

	void Update ()
	{
		if (isexploding) {
			orbitingCameraTransform.position = thisTransform.position + Quaternion.Euler (0f, (Time.time - explodeTime) * 30f, 0f) * new Vector3 (0f, 30f, -80f);
			orbitingCameraTransform.LookAt (thisTransform.position);
			if (Time.time > explodeTime + sinkTime) {
				isexploding = false;
				isSunk = true;
				gameObject.SetActive (false);
			}
			return;
		}

		// The next missile comes only some seconds after the last is gone.
		if (lastMissile != null) {
			nextFireTime = Time.time + reloadTime;
		} else if (Time.time >= nextFireTime && Vector3.SqrMagnitude (AircraftControl.aircraftControl.thisTransform.position - thisTransform.position) < fireRange * fireRange) {
			lastMissile = new GameObject ("Enemy missile").AddComponent<MissileController> ();
			lastMissile.Launch (thisTransform.position, AircraftControl.aircraftControl.thisTransform);
			GameManager.manager.missileWarningSound.Play ();
			GameManager.manager.missileWarningSpeech.Play ();
		}
	}

	public void Explode ()
	{
		isexploding = true;
		explodeTime = Time.time;
	}
}
