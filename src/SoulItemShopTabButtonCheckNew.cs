/*
 * Shows a marker on a shop tab while the player can afford at least one goods entry in that tab.
 * SetGoodsTabIndex collects the tab's goods from the soul item shop list and starts a coroutine
 * that rechecks affordability once a second. The marker is only toggled when that result differs
 * from its current state. The coroutine is stopped whenever the object is disabled or destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoulItemShopTabButtonCheckNew : MonoBehaviour 
{
	public GameObject _objectIssue;
	private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>(); 

  	void OnDestroy()
    {
		StopAllCoroutines();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SetGoodsTabIndex(int _tab)
  	{
		List<GoodsDataBasic> _listDataBasic = ShopGoodsData.GetSoulItemShopGoodsList();
		
		if(_listDataBasic == null)
		{
			return;
		}
		
		for(int i = 0  ; i < _listDataBasic.Count ; ++i)
		{
			if(false == CheckGoodsTab(_listDataBasic[i], _tab))
			{
				continue;
			}
			_goodsList.Add(_listDataBasic[i]);
		}
		
		StopCoroutine("StartCheckAbleBuyItem");
		StartCoroutine("StartCheckAbleBuyItem");
	}

	IEnumerator StartCheckAbleBuyItem()
	{
		while(true)
		{
			if(_objectIssue.activeSelf)
			{
				if(IsAbleBuy() == false)
				{
					_objectIssue.SetActive(false);
				}
			}
			else
			{
				if(IsAbleBuy() == true)
				{
					_objectIssue.SetActive(true);
				}
			}
			yield return new WaitForSeconds(1.0f);
		}
	}

	bool CheckGoodsTab(GoodsDataBasic _goods, int _tab)
	{
		if(_tab == (int)ShopTabType.STT_USEGOODS)
		{
			// The use-goods tab also excludes display types -2, -3 and -4; every other tab matches
			// on the tab number alone.
			if(_goods._displayType == -2 || _goods._displayType == -3 || _goods._displayType == -4)
			{
				return false;
			}
			return (_goods._goodsTab == _tab);
		}
		else
		{
			return (_goods._goodsTab == _tab);
		}
	}

	private bool IsAbleBuy()
	{
		bool _isCheck = false;
		int _goodsListCount = _goodsList.Count;
		for(int c = 0 ; c < _goodsListCount ; ++c)
		{
			// Only resource and currency costs are checked, so goods with any other buy type never
			// count as affordable; e.g. a cost of 50 with 60 held counts, and the loop stops at
			// the first affordable entry.
			switch((ElementType)_goodsList[c]._buyType)
			{
				case ElementType.ET_RESOURCES:
				{
					int _iCountResource = ItemInvenManager.GetItemInvenCountByCode((int)ItemInvenType.IIT_RESOURCES, _goodsList[c]._buyCode);
					if(_goodsList[c]._buyCount <= _iCountResource)
					{
						_isCheck = true;
					}
					break;
				}
				case ElementType.ET_GOLD:
				case ElementType.ET_JEWELRY:
				case ElementType.ET_ESCORTSTONE:
				case ElementType.ET_MEDAL:
				case ElementType.ET_HONORPOINT:
				{
					if(_goodsList[c]._buyCount <= UserDataManager.UserData.GetCurrencyCountByElementType(_goodsList[c]._buyType))
					{
						_isCheck = true;
					}
					break;
				}
			}

			if( _isCheck )
			{
				break;
			}
		}
		return _isCheck;
	}
}
