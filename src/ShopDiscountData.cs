/*
 * Keeps a static list of shop discount timers, each storing the seconds left and the local clock
 * ticks when it was set, so the remaining time is worked out later from the elapsed time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopDiscountBasic
{
	public int _shopType;
	public int _goodsIndex;
	public int _nextGoodsIndex;
	public int _remainSeconds;
	public long _remainSecondsTicks;

	public ShopDiscountBasic(int _shopType, int _goodsIndex, int _nextGoodsIndex, int _sec)
	{
		this._shopType = _shopType;
		this._goodsIndex = _goodsIndex;
		this._nextGoodsIndex = _nextGoodsIndex;
		this._remainSeconds = _sec;
		this._remainSecondsTicks = DateTime.Now.Ticks;
	}

	public void SetRetentionSec()
	{
		// The reset takes the shop's sale seconds from ShopGoodsData, not the seconds the caller
		// passed to InsertShopDiscountData.
		_remainSeconds = ShopGoodsData.GetShopSaleSeconds(_shopType);
		_remainSecondsTicks = DateTime.Now.Ticks;
	}

	//남은 시간(초) 구한다. 지금시간 - 시작시간 해서 남은거 구해서보낸다.
	public int GetRemainSeconds()
	{
		// Ticks are 100 ns, so dividing by 10,000,000 gives whole elapsed seconds: 600 s stored
		// and 90 s later gives 510, and the result never goes below 0.
		return Mathf.Max(0, _remainSeconds - ((int)((DateTime.Now.Ticks - _remainSecondsTicks) / 1000 / 1000 / 10)));
	}
}

// 상점 할인 정보 매니저
public static class ShopDiscountManager
{
	//할인 정보 초기화
	public static void ReGameInit()
	{
		_shopDiscountList.Clear();
	}

	//서버에서 상품 갱신 시간, 결과 들어오는 함수 (UpdateResultGoods)
	public static void InsertShopDiscountData(int _shopType, int _goodsIndex, int _nextGoodsIndex, int _discountRemeinSeconds)
	{
		// Entries without a next goods index are ignored.
		if (_nextGoodsIndex == 0)
		{
			return;
		}
				
		//찾으면 찾은 데이터의 시간을 갱신하고, 없으면 받아온 데이터를 넣어준다
		bool isInsert = true;
		for (int i = 0, iCount = _shopDiscountList.Count; i < iCount; ++i)
		{
			if (_shopDiscountList[i]._shopType != _shopType)
			{
				continue;
			}
						
			//_goodsIndex 혹은 _nextGoodsIndex 일치하면
			if (_shopDiscountList[i]._goodsIndex == _goodsIndex || _shopDiscountList[i]._nextGoodsIndex == _nextGoodsIndex)
			{
				// An entry of the same shop type matching either index restarts its timer; only
				// the first match is touched, and a new entry is added only when none matches.
				isInsert = false;
				
				//시간을 리셋한다
				_shopDiscountList[i].SetRetentionSec();

				break;
			}			
		}

		if (isInsert)
		{
			_shopDiscountList.Add(new ShopDiscountBasic(_shopType, _goodsIndex, _nextGoodsIndex, _discountRemeinSeconds));
		}
	}
	
	public static ShopDiscountBasic GetShopDiscountCheck(int _shopType, GoodsDataBasic _scoutGoodsBasic)
	{
		for (int i = 0, iCount = _shopDiscountList.Count; i < iCount; ++i)
		{
			if (_shopDiscountList[i]._shopType != _shopType)
			{
				continue;
			}
			
			// Same matching rule as insertion; the first hit is returned, or null when none
			// matches.
			if (_shopDiscountList[i]._goodsIndex == _scoutGoodsBasic._index || _shopDiscountList[i]._nextGoodsIndex == _scoutGoodsBasic._nextGoodsIndex)
			{
				return _shopDiscountList[i];
			}
		}

		return null;
	}

	private static List<ShopDiscountBasic> _shopDiscountList = new List<ShopDiscountBasic>();
}
