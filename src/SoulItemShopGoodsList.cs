/*
 * Lays out up to seven goods icons in a row for the soul item shop and fills them from the list
 * the shop window sends. Awake creates all seven icons once, hidden. SetGoodsList stores the list
 * and restarts a coroutine that reveals the icons one at a time, while UpdateItemList refreshes
 * them all at once after a purchase. UpdateBuyLimitItem recomputes bought counts and drops
 * sold-out entries in a fixed limit range before refreshing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoulItemShopGoodsList : MonoBehaviour 
{
	public GameObject _objectOwner;

	private List<GameObject> _itemList = new List<GameObject>();
	
	/// <summary>
	/// Holds the caller's list itself, not a copy, so removals in UpdateBuyLimitItem also change
	/// the owner's list.
	/// </summary>
	private List<GoodsDataBasic> _goodsList; 
	private float _distance = 155;
	private int _maxGridItem = 7;

	void Awake()
	{
		Transform _listParent = gameObject.transform;
		for(int i = 0 ; i < _maxGridItem  ; ++i)
		{
			GameObject _current = Instantiate(Resources.Load("Prefabs/ScoutShopWindow/RandomBoxIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _currentTransform = _current.transform;
			_currentTransform.parent = _listParent;
			_currentTransform.localScale = Vector3.one;
			_currentTransform.localPosition = new Vector3(i * -_distance, 0.0f, 0.0f);
			_current.SendMessage("SetOwnerWindow", _objectOwner);
			_current.SetActive(false);
			_itemList.Add(_current);
		}
	}

	void SetGoodsList(List<GoodsDataBasic> _list)
	{
		_goodsList = _list;
		// Stopping by name first keeps only one reveal running when goods are set again quickly.
		StopCoroutine("SetItemListProcess");
		StartCoroutine("SetItemListProcess");
	}

	IEnumerator SetItemListProcess()
	{
		for(int i = 0, max = _itemList.Count; i < max ; ++i)
		{
			if(_itemList[i].activeSelf)
				_itemList[i].SetActive(false);
		}

		Transform move = this.transform;
		// Centres the row: with 3 goods and a spacing of 155 the parent moves to 155, putting the
		// icons at 155, 0 and -155.
		move.localPosition = new Vector3((_goodsList.Count - 1)*(_distance*0.5f), move.localPosition.y, move.localPosition.z);
		if(_goodsList.Count > 0)
		{
			for(int i = 0, max = _itemList.Count; i < max ; ++i)
			{
				if(i < _goodsList.Count)
				{
					_itemList[i].SetActive(true);
					_itemList[i].SendMessage("SetShopType", GameUtil.ParseInt(ShopType.ST_SOULITEM));
					_itemList[i].SendMessage("SetGoodsDataBasic", _goodsList[i]);
					_itemList[i].SendMessage("OnFlashing");
					_itemList[i].SendMessage("StartScaleChange");

					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._uiScoutCardAction);
				}
				// The 0.1 s wait runs for every slot, used or not, so a full pass takes 0.7 s.
				yield return new WaitForSeconds(0.1f);
			}
		}
	}

	void UpdateItemList()
	{
		for(int i = 0, max = _itemList.Count; i < max ; ++i)
		{
			if(i < _goodsList.Count)
			{
				_itemList[i].SetActive(true);
				_itemList[i].SendMessage("SetGoodsDataBasic", _goodsList[i]);
			}
			else
			{
				_itemList[i].SetActive(false);
			}
		}	

	}

	void UpdateBuyLimitItem()
	{
		// i only advances when nothing was removed, so the entry that slides into slot i is
		// checked next.
		for(int i = 0 ; i < _goodsList.Count ; )
		{
			if(_goodsList[i]._goodsLimitCount != 0)
			{
				if(_goodsList[i]._goodsLimitCountField == -1) //핫딜
				{
					// The real count becomes 1 if HotDealManager reports the item bought, else 0.
					_goodsList[i]._goodsRealCount = HotDealManager.IsBuyHotDealItem(_goodsList[i]._index) ? 1 : 0;
				}
				else
				{
					_goodsList[i]._goodsRealCount = ShopBuyLimitManager.GetLimitCount( _goodsList[i]._goodsLimitCountField );
				}

				//1개 이상 구매 불가 에치먼트 아이템..
				if(_goodsList[i]._goodsLimitCountField >= 10001 && _goodsList[i]._goodsLimitCountField <= 10040) 
				{
					// Inside the limit-field range checked above, an entry whose bought count has
					// reached its limit is removed from the shown list.
					if(_goodsList[i]._goodsRealCount >= _goodsList[i]._goodsLimitCount)
					{
						_goodsList.RemoveAt(i);	
						continue;
					}
				}
			}
			++i;
		}
	
		UpdateItemList();
	}
}
