using UnityEngine;

/// <summary>
/// The scroll of a pooled grid list, on the list's own object (src names no class for it; written from its callers, the
/// lists that send it SetGridMax, SetMaxScroll and UpdateScroll). It keeps how many rows the list pools and how many
/// entries it holds; a scroll to a place is kept within the places whose rows show entries and sent back to the list
/// (UpdateCurrentScroll) as its first entry.
/// </summary>
public class GridListScroll : MonoBehaviour
{
	private int _gridMax = 0;
	private int _maxScroll = 0;

	private void SetGridMax(int _max)
	{
		_gridMax = _max;
	}

	private void SetMaxScroll(int _max)
	{
		_maxScroll = _max;
	}

	private void UpdateScroll(int _scroll)
	{
		gameObject.SendMessage("UpdateCurrentScroll", Mathf.Clamp(_scroll, 0, Mathf.Max(0, _maxScroll - _gridMax)));
	}
}
