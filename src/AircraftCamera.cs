using UnityEngine;

/// <summary>
/// While enabled, puts the game camera on this mount's pose. It runs in Update, so GameManager's
/// LateUpdate corrections come after it.
/// </summary>
public class AircraftCamera : MonoBehaviour
{
	void Update ()
	{
		Transform gameCameraTransform = GameManager.manager.gameCamera.transform;
		gameCameraTransform.position = transform.position;
		gameCameraTransform.rotation = transform.rotation;
	}
}
