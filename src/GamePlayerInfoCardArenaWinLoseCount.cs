/*
 * Shows arena win and loss counts on two labels, with digit group separators from the N0 format.
 */
using UnityEngine;

public class GamePlayerInfoCardArenaWinLoseCount : MonoBehaviour
{
	public UILabel _labelWinCount;

	public UILabel _labelLoseCount;

	private void SetWinCount(int _winCount)
	{
		_labelWinCount.text = _winCount.ToString("N0");
	}

	private void SetLoseCount(int _loseCount)
	{
		_labelLoseCount.text = _loseCount.ToString("N0");
	}
}
