using UnityEngine;

/// <summary>
/// Switches between layouts: each child object is one, named after it.
/// </summary>
public class GUI3DLayout : MonoBehaviour
{
	/// <summary>
	/// Shows the child layout of that name and hides the others.
	/// </summary>
	public void LoadFromLayout(string name)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			child.SetActive(child.name == name);
		}
	}
}
