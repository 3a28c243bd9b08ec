using UnityEngine;

/// <summary>
/// The engine power slider, 0 to 1, that the player drags.
/// </summary>
public class EnginePower : MonoBehaviour
{
	public float value;

	public void SetValueInstant (float newValue)
	{
		value = Mathf.Clamp01 (newValue);
	}
}
