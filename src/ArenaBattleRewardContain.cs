/*
 * When the window is selected, the grid object is switched on.
 */
using UnityEngine;

public class ArenaBattleRewardContain : MonoBehaviour {

	public GameObject	_objectGrid;

	private void SelectWindow()
	{
		this._objectGrid.SetActive( true );
	}

	private void UnSelectWindow()
	{

	}
}
