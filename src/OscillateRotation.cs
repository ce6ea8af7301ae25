using UnityEngine;

/// <summary>
/// Wobbles its object around z, amplitudeEuler degrees each way at rotationVelocity radians per second, while
/// enabled; disabled, it is back at its rotation.
/// </summary>
public class OscillateRotation : MonoBehaviour
{
	public float amplitudeEuler = 5f;
	public float rotationVelocity = 10f;

	private Quaternion baseRotation;
	private float t;

	void OnEnable()
	{
		baseRotation = transform.localRotation;
		t = 0f;
	}

	void OnDisable()
	{
		transform.localRotation = baseRotation;
	}

	void Update()
	{
		t += Time.unscaledDeltaTime;
		transform.localRotation = baseRotation * Quaternion.AngleAxis(amplitudeEuler * Mathf.Sin(t * rotationVelocity), Vector3.forward);
	}
}
