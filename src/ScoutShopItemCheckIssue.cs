/*
 * Shows or hides an issue marker according to whether the player can currently buy the assigned
 * goods, and rechecks once per second. SetGoodsDataBasic stores the goods and restarts the check;
 * disabling or destroying the object stops it, and it stays stopped after re-enabling until goods
 * are set again.
 */
using UnityEngine;
using System.Collections;

public class ScoutShopItemCheckIssue : MonoBehaviour 
{
	public GameObject _objectIssue;

	GoodsDataBasic _goodsData;

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void SetGoodsDataBasic(GoodsDataBasic _goodsDataBasic)
	{
		_goodsData = _goodsDataBasic;

		StopCoroutine("StartCheckAbleBuyItem");
		StartCoroutine("StartCheckAbleBuyItem");
	}

	IEnumerator StartCheckAbleBuyItem()
	{
		while(true)
		{
			// 활성화 상태에서 구매할 수 없으면 이슈를 꺼준다.
			if(_objectIssue.activeSelf)
			{
				// The marker is touched only when its state differs from the result, so an
				// unchanged result costs no SetActive call.
				if(false == IsAbleBuy())
				{
					_objectIssue.SetActive(false);
				}
			}
			else
			{
				if(IsAbleBuy())
				{
					_objectIssue.SetActive(true);
				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}

	bool IsAbleBuy()
	{
		bool _isAble = false;

		// The buy type is narrowed to a byte before becoming an ElementType.
		switch((ElementType)(byte)_goodsData._buyType)
		{
		case ElementType.ET_RESOURCES:
			// 보유 재료로 구매
			if(_goodsData._buyCount <= ItemInvenManager.GetItemInvenCountByCode(1,_goodsData._buyCode))
			{
				_isAble = true;
			}
			// 무료 구매
			if(_goodsData._useFreeScout != 0 && UserDataManager.DailyData.GetFreeScoutCount() > 0)
			{
				_isAble = true;
			}
			break;
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_MONSTER_HORN:
			if(_goodsData._buyCount <= UserDataManager.UserData.GetCurrencyCountByElementType(_goodsData._buyType))
			{
				_isAble = true;
			}
			break;
		// Cash goods never turn the marker on.
		case ElementType.ET_CASH:
			break;
		}

		// 상품 리미트 관련 처리
		if( 0 != _goodsData._goodsLimitCount && 0 != _goodsData._goodsLimitCountField && _goodsData._goodsRealCount >= _goodsData._goodsLimitCount )
		{
			_isAble = false;
		}

		return _isAble;
	}
}
