/*
 * Shows the win or lose tooltip one at a time; only CloseTip hides them.
 */
using UnityEngine;

public class ResultTitleToolTip : MonoBehaviour {

	public GameObject	_winTip;
	public GameObject	_loseTip;

	public void OnActiveWin()
	{
		_winTip.SetActive( true );
	}

	public void OnActiveLose()
	{
		_loseTip.SetActive( true );
	}

	public void CloseTip()
	{
		_winTip.SetActive( false );
		_loseTip.SetActive( false );
	}
}
