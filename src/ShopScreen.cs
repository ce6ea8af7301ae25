using UnityEngine;

/// <summary>
/// The shop: its sections fold and unfold, one open at a time.
/// </summary>
public class ShopScreen : MonoBehaviour
{
	public GameObject[] sections = new GameObject[0];

	/// <summary>
	/// Opens that section and folds the others.
	/// </summary>
	public void UnfoldSection(int section)
	{
		for (int i = 0; i < sections.Length; i++)
			sections[i].SetActive(i == section);
	}
}
