/*
 * Fills the fixed set of result slots from a purchase result list: slot i shows goods i, and every
 * slot past the end of the list is cleared with SetEmpty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemBuyResultWindow : MonoBehaviour 
{
	public List<GameObject> _objectResultItemList;

	void SetAllReciveResult(List<RandomGoodsBasic> _goodslist)
	{
		for(int i = 0 ; i < _objectResultItemList.Count ; ++i)
		{
			if(i < _goodslist.Count)
			{
				_objectResultItemList[i].SetActive(true);
				_objectResultItemList[i].SendMessage("SetSoulItemResult", _goodslist[i]);
			}
			else
			{
				_objectResultItemList[i].SendMessage("SetEmpty");
			}
		}
	}
}
