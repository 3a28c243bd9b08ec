using UnityEngine;

/// <summary>
/// A missile that flies at a fixed speed towards its target. When it reaches the target it
/// explodes: the aircraft crashes or the ship explodes. One that has not hit in time fizzles out.
/// </summary>
public class MissileController : MonoBehaviour
{
	[HideInInspector]public Transform thisTransform;
	[HideInInspector]public bool exploded;
	public float speed = 250f, lifeTime = 8f;

	Transform target;
	float launchTime, explodeTime;

	public void Launch (Vector3 position, Transform missileTarget)
	{
		thisTransform = transform;
		thisTransform.position = position;
		target = missileTarget;
		launchTime = Time.time;
	}

	void Update ()
	{
		if (exploded) {
			if (Time.time > explodeTime + 1f) {
				Destroy (gameObject);
			}
			return;
		}
		if (Time.time > launchTime + lifeTime) {
			Destroy (gameObject);
			return;
		}

		bool enemyMissile = target == AircraftControl.aircraftControl.thisTransform;
		Vector3 toTarget = target.position - thisTransform.position;
		thisTransform.rotation = Quaternion.LookRotation (toTarget, Vector3.up);
		if (toTarget.magnitude > speed * Time.deltaTime) {
			thisTransform.position += toTarget.normalized * speed * Time.deltaTime;
		} else {
			thisTransform.position = target.position;
			exploded = true;
			explodeTime = Time.time;
			if (enemyMissile) {
				AircraftControl.aircraftControl.Crash ("Shot down by an enemy missile");
			} else {
				target.GetComponent<EnemyShip> ().Explode ();
			}
		}

		// The nearest live enemy missile takes the missile camera.
		MissileController closest = EnemyShip.closestMissileController;
		Vector3 aircraftPosition = target.position;
		if (enemyMissile && !exploded && (closest == null || closest.exploded
			|| Vector3.SqrMagnitude (thisTransform.position - aircraftPosition) < Vector3.SqrMagnitude (closest.thisTransform.position - aircraftPosition))) {
			EnemyShip.closestMissileController = this;
		}
	}
}
