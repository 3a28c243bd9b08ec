using UnityEngine;

/// <summary>
/// The on-screen stick. Touch devices steer by tilting, so GameManager turns it off there.
/// </summary>
public class FlightStick : MonoBehaviour
{
	public void Disable ()
	{
		NGUITools.SetActive (gameObject, false);
	}
}
