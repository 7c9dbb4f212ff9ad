using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An amount of one resource with its icon, as a cost in a window.
/// </summary>
public class PanelItemResource : MonoBehaviour
{
	public Image _icon;
	public Text _amount;

	private string _resource;
	private int _value;

	public static PanelItemResource Create(Transform parent, string resource, int amount)
	{
		PanelItemResource item = UnityHelper.CreatePrefab("gui/modals/resourceItemPrefab", parent).GetComponent<PanelItemResource>();

		item._resource = resource;
		item._value = amount;
		item._icon.sprite = UnityHelper.LoadSprite("icons/resources/" + resource);
		item._amount.text = amount.ToString();

		return item;
	}

	/// <summary>
	/// Shows what the player has against the cost and pulses it red; other resources are left as
	/// they are.
	/// </summary>
	public void InsufficienceResource(string resource, int have)
	{
		if(resource != _resource)
			return;

		_amount.text = have + " / " + _value;

		FX.IntervalEffect.Create<FX.InsufficientResourcesEffect>(gameObject);
	}
};
