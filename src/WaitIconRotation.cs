/*
 * Turns a wait icon by DegreesCount every Timer seconds of unscaled time, at most one step per
 * frame. The defaults give 12° every 0.025 s, or 480° a second.
 */
using UnityEngine;

public class WaitIconRotation : MonoBehaviour
{
	private float timer;
	public float DegreesCount = 12f; 
	public float Timer = 0.025f;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		timer += Time.unscaledDeltaTime;
		if (timer >= Timer)
		{
			// Subtracting, instead of resetting to zero, keeps the leftover time so the steps stay
			// evenly spaced.
			timer -= Timer;          
    
			this.transform.Rotate(Vector3.forward,DegreesCount);
		}
	}
}
