using System;
using UnityEngine;

/// <summary>
/// Scrolls a horizontal list (content, items itemSize apart in their child order) until the selected item is at
/// its start, then raises Finished.
/// </summary>
public class UIScrollToSelection : MonoBehaviour
{
	public Transform content;

	public event Action Finished;

	private bool scrolling;
	private Vector3 goal;
	private float speed;

	/// <summary>
	/// Starts scrolling to the item; speed is the share of the way covered per second.
	/// </summary>
	public void SelectGameObject(GameObject item, int itemSize, float speed)
	{
		int index = 0;
		while (content.GetChild(index) != item.transform)
			index++;

		goal = content.localPosition;
		goal.x = -index * itemSize;
		this.speed = speed;
		scrolling = true;
	}

	void Update()
	{
		if (!scrolling)
			return;

		content.localPosition = Vector3.Lerp(content.localPosition, goal, speed * Time.unscaledDeltaTime);
		if (Vector3.Distance(content.localPosition, goal) < 1f)
		{
			content.localPosition = goal;
			scrolling = false;
			if (Finished != null)
				Finished();
		}
	}
}
