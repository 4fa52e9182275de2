using UnityEngine;

/// <summary>
/// Package button label showing a purchase count.
/// </summary>
public class CostumeShopPackageButton : MonoBehaviour {

	public GameObject _countLabel;

	/// <summary>
	/// Sets the nomal buy button.
	/// </summary>
	/// <param name="_count">Count.</param>
	void SetNomalBuyButton(int _count)
	{
		_countLabel.SendMessage("SetText", _count.ToString());
	}
}
