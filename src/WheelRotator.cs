using UnityEngine;

public class WheelRotator : MonoBehaviour
{
	// What lies right under the wheel, else the wheel itself, so it is never null.
	[HideInInspector]public Transform inContactWithTransform;
	public float contactDistance = 1f;

	void Awake ()
	{
		inContactWithTransform = transform;
	}

	void Update ()
	{
		RaycastHit hit;
		// Layer 8 is the aircraft itself.
		if (Physics.Raycast (new Ray (transform.position, -Vector3.up), out hit, contactDistance, ~(1 << 8))) {
			inContactWithTransform = hit.collider.transform;
		} else {
			inContactWithTransform = transform;
		}
	}
}
