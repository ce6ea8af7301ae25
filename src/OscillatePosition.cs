using UnityEngine;

/// <summary>
/// Bobs its object by amplitude at velocity radians per second while enabled; disabled, it is back at its place.
/// </summary>
public class OscillatePosition : MonoBehaviour
{
	public Vector3 amplitude = new Vector3(0f, 5f, 0f);
	public float velocity = 6f;

	private Vector3 basePosition;
	private float t;

	void OnEnable()
	{
		basePosition = transform.localPosition;
		t = 0f;
	}

	void OnDisable()
	{
		transform.localPosition = basePosition;
	}

	void Update()
	{
		t += Time.unscaledDeltaTime;
		transform.localPosition = basePosition + amplitude * Mathf.Sin(t * velocity);
	}
}
