/*
 * Builds a fixed pool of seven icon cells from a prefab in Awake, laid out in one row, and fills
 * them from a goods list. SetGoodsList stores the list and restarts a coroutine that hides every
 * cell and then reveals one cell per goods entry at 0.1-second steps, each with its own setup
 * messages, effects and sound. UpdateBuyLimitItem refreshes purchase counts on that same shared
 * list, drops some entries that have reached their limit, and redraws the cells at once through
 * UpdateItemList, without the staged reveal. Entries past the seventh are never shown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ScoutShopGoodsList : MonoBehaviour 
{
	public GameObject _objectOwner;
	List<GameObject> _itemList = new List<GameObject>();
	List<GoodsDataBasic> _goodsList;
	float _distance = -155.0f;
	int _maxGridItem = 7;

	void Awake()
	{
		Transform _parent = gameObject.transform;
		for( int i = 0; i < _maxGridItem; ++i )
		{
			GameObject _itemCell = Instantiate(Resources.Load("Prefabs/ScoutShopWindow/RandomBoxIcon", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _cellParent = _itemCell.transform;
			_cellParent.parent = _parent;
			_cellParent.localScale = Vector3.one;
			// Cells step leftwards: cell 0 sits at x 0, cell 1 at -155, and cell 6 at -930.
			_cellParent.localPosition = new Vector3(i * _distance, 0.0f,0.0f );
			_itemCell.SendMessage("SetOwnerWindow",_objectOwner);
			_itemCell.SetActive(false);
			_itemList.Add( _itemCell );
		}
	}

	// 리스트 갱신
	void SetGoodsList( List<GoodsDataBasic> _list)
	{
		_goodsList = _list;

		// Stopping first means a call during a running reveal restarts it from the first cell, so
		// two reveals never overlap.
		StopCoroutine("SetItemListProcess");
		StartCoroutine("SetItemListProcess");
	}

	IEnumerator SetItemListProcess()
	{
		for( int i = 0, max = _itemList.Count; i < max; ++i )
		{
			if( _itemList[i].activeSelf )
			{
				_itemList[i].SetActive(false);
			}
		}

		// index가 7 이상으로 접근못함. 7개 이상의 아이템이 접근할수 없도록 하자.
		if( _goodsList.Count > 0 )
		{
			for( int i = 0, max = _itemList.Count; i < max; ++i )
			{
				if(i < _goodsList. Count)
				{
					_itemList[i].SetActive(true);
					_itemList[i].SendMessage("SetShopType",GameUtil.ParseInt( 3 ));	// 쇼핑 타입을 넣어준다
					_itemList[i].SendMessage("SetGoodsDataBasic",_goodsList[i]);
					_itemList[i].SendMessage("OnFlashing");
					_itemList[i].SendMessage("StartScaleChange");

					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutCardAction);
				}
				// The wait runs for every cell index, even past the goods count, so with 3 goods
				// the coroutine still lasts about 0.7 seconds.
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	// 접근된 값을 갱신해줌.
	void UpdateItemList()
	{
		for( int i = 0, max = _itemList.Count; i < max; ++i )
		{
			if(i < _goodsList.Count)
			{
				_itemList[i].SetActive(true);
				_itemList[i].SendMessage("SetGoodsDataBasic",_goodsList[i]);
			}
			else
			{
				_itemList[i].SetActive(false);
			}
		}
	}
	void UpdateBuyLimitItem()
	{
		// i advances only when nothing is removed, because RemoveAt shifts the next entry into
		// slot i; with 4 entries and entry 1 removed, the old entry 2 is checked next at index 1.
		for( int i = 0; i < _goodsList.Count; )
		{
			if( _goodsList[i]._goodsLimitCount != 0 )
			{
				// 히든딜 구매 제한
				if( _goodsList[i]._goodsLimitCountField == -1)
				{
					_goodsList[i]._goodsRealCount = HotDealManager.IsBuyHotDealItem( _goodsList[i]._index ) ? 1 : 0;
				}
				else
				{
					_goodsList[i]._goodsRealCount = ShopBuyLimitManager.GetLimitCount( _goodsList[i]._goodsLimitCountField );
				}

				// 경품 뽑기
				if( 10001 <= _goodsList[i]._goodsLimitCountField && 10040 >= _goodsList[i]._goodsLimitCountField )
				{
					// Only entries whose field lies in 10001 to 10040 are removed when their real
					// count reaches the limit; other entries just keep the refreshed count.
					if( _goodsList[i]._goodsRealCount >= _goodsList[i]._goodsLimitCount)
					{
						_goodsList.RemoveAt( i );
						continue;
					}
				}
			}
			++i;
		}

		UpdateItemList();
	}

}
