/*
 * Passes a list of received goods on to the grid object, and on OK closes itself by sending
 * OnClose to its own gameObject.
 */
using System.Collections.Generic;
using UnityEngine;
public class AllReciveResult : MonoBehaviour
{
	public GameObject _objectGrid;

	private void SetAllReciveResult(List<RandomGoodsBasic> _list)
	{
		_objectGrid.SendMessage("SetAllReciveResultGrid", _list);
	}
	private void OnClickOk()
	{
		base.gameObject.SendMessage("OnClose");
	}
}
