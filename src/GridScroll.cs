using UnityEngine;

/// <summary>
/// The scroll of a pooled list whose rows its own script places (GetCharPlaceGrid, ReviewGrideInventory and the other
/// lists that send SetGridMax, SetMaxScroll and UpdateScroll to their object): it keeps the list's row count and entry
/// count, and answers a scroll with UpdateCurrentScroll, the first entry to show, held between 0 and the last full page.
/// Written from its callers: src names no class for it.
/// </summary>
public class GridScroll : MonoBehaviour
{
	private int _gridMax;
	private int _maxScroll;

	void SetGridMax(int _max)
	{
		_gridMax = _max;
	}

	void SetMaxScroll(int _max)
	{
		_maxScroll = _max;
	}

	void UpdateScroll(int _scroll)
	{
		int _last = Mathf.Max(0, _maxScroll - _gridMax);
		gameObject.SendMessage("UpdateCurrentScroll", Mathf.Clamp(_scroll, 0, _last));
	}
}
