using UnityEngine;

/// <summary>
/// A screen of the scene: GUI3DManager shows it (its object active) when one of its transitions runs, and hides
/// it when another screen is shown.
/// </summary>
public class GUI3D : MonoBehaviour
{
	/// <summary>
	/// The names of the transitions that lead to this screen.
	/// </summary>
	public string[] transitions = new string[0];

	/// <summary>
	/// Called by GUI3DManager once the screen is shown, with the transition's parameters (null when none).
	/// </summary>
	public virtual void Init(GUI3DScreenParameters parameters)
	{
	}
}
