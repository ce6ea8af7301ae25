/// <summary>
/// Counts down a length of time that the owner feeds with Update; Finished once it has run out.
/// </summary>
public class CounterTimer
{
	private float length;
	private float elapsed;

	public CounterTimer( float length )
	{
		this.length = length;
	}

	public bool Finished
	{
		get { return elapsed >= length; }
	}

	public void Update( float dt )
	{
		elapsed += dt;
	}

	/// <summary>
	/// Starts counting again from zero.
	/// </summary>
	public void Reset()
	{
		elapsed = 0f;
	}

	/// <summary>
	/// Starts counting again from zero with a new length.
	/// </summary>
	public void ResetToLength( float newLength )
	{
		length = newLength;
		elapsed = 0f;
	}
}
