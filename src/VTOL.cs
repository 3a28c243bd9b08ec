using UnityEngine;

/// <summary>
/// The VTOL slider, 0 to 1, that tilts the engine nozzles down as the player drags it up.
/// </summary>
public class VTOL : MonoBehaviour
{
	public float value;

	public void SetValue (float newValue)
	{
		value = Mathf.Clamp01 (newValue);
	}
}
