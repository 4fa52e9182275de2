/*
 * Refreshes the cash and free jewel labels on each enable, with group separators and no decimals,
 * so 12345 shows as 12,345 under an English culture.
 */
using UnityEngine;

public class JewelyInfoWindow : MonoBehaviour {

    public UILabel _labelJewelyCashCount;
    public UILabel _labelJewelyFreeCount;

	public void OnEnable ()
	{
        _labelJewelyCashCount.text = string.Format("{0:n0}", UserDataManager.UserData.GetJewelryCash());
        _labelJewelyFreeCount.text = string.Format("{0:n0}", UserDataManager.UserData.GetJewelryFree());
	}

}
