using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that offers the boost boostId: a click asks its owner to purchase it.
/// </summary>
public class AddBoostBtn : MonoBehaviour
{
	public string boostId;

	private IBoostButtons owner;

	public void InitBtn(IBoostButtons owner)
	{
		this.owner = owner;
		gameObject.SetActive(true);
		Button button = GetComponent<Button>();
		button.onClick.RemoveListener(OnClick);
		button.onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		owner.OnPurchaseBoost(boostId);
	}
}
