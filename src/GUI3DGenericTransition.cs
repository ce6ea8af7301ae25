using System;
using UnityEngine;

/// <summary>
/// Scales its object from fromScale to toScale over duration seconds of unscaled time, then raises
/// TransitionEndEvent.
/// </summary>
public class GUI3DGenericTransition : MonoBehaviour
{
	public float duration = 0.3f;
	public Vector3 fromScale = Vector3.zero;
	public Vector3 toScale = Vector3.one;

	public event Action<GUI3DOnTransitionEndEvent> TransitionEndEvent;

	private bool running;
	private float elapsed;

	public void StartIntroTransition()
	{
		elapsed = 0f;
		running = true;
		transform.localScale = fromScale;
	}

	/// <summary>
	/// Stops the transition and puts the object back at its start.
	/// </summary>
	public void Reset()
	{
		running = false;
		elapsed = 0f;
		transform.localScale = fromScale;
	}

	void Update()
	{
		if (!running)
			return;

		elapsed += Time.unscaledDeltaTime;
		transform.localScale = Vector3.Lerp(fromScale, toScale, elapsed / duration);
		if (elapsed >= duration)
		{
			running = false;
			if (TransitionEndEvent != null)
				TransitionEndEvent(new GUI3DOnTransitionEndEvent());
		}
	}
}
