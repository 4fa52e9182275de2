/*
 * Shows a scrolling list of shop goods through a small pool of grid items driven by the
 * UIWrapContent on the same object. Awake builds five items and hooks OnInitializeItem.
 * SetGoodsList stores the list and sets the wrap range. UpdateBuyLimitItem later refreshes
 * purchase counts and drops sold-out limited goods. When the range changes, StartPosition resets
 * the child positions and scrolls the panel to the top, and the wrap component then calls
 * OnInitializeItem to fill or hide each slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsList : MonoBehaviour {
	public GameObject			_objectPanel;
	public GameObject			_objectOwner = null;

	private UIWrapContent		_uiWrapContent = null;
	
	private List<GoodsDataBasic> _goodsList = null;
	private List<GameObject>	_objectItemList = null;

	private int					_maxGridItem									= 5;

	private void Awake()
	{
		_uiWrapContent							= this.gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem			= OnInitializeItem;

		_objectItemList							= new List<GameObject>();

		Transform _parent						= this.gameObject.transform;

		for(int i=0; i<_maxGridItem; ++i)
		{
			GameObject _objectInst				= Instantiate(Resources.Load( "Prefabs/ShopGUI/ShopGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

			Transform _trans					= _objectInst.transform;
			_trans.parent						= _parent;
			_trans.localScale					= Vector3.one;
			_trans.localPosition				= Vector3.zero;

			_objectInst.SetActive(true);
			// The item is active only around this message because Unity's SendMessage does not
			// reach inactive objects; it stays hidden until OnInitializeItem assigns goods to it.
			_objectInst.SendMessage("SetOwnerWindow", _objectOwner);
			_objectInst.SetActive(false);

			_objectItemList.Add(_objectInst);
		}
	}

	private void OnDisable()
	{
		if(LoadingManager.IsNotChangeLevel()) return;

		int count								= _objectItemList.Count;
		for(int i=0; i<count; ++i)
		{
			_objectItemList[i].SetActive(false);
		}
	}

	private void SetGoodsList(List<GoodsDataBasic> _list)
	{
		_goodsList								= _list;
		_uiWrapContent.minIndex					= 0;
		_uiWrapContent.maxIndex					= _goodsList.Count - 1;
		StartPosition(0);
	}

	private void UpdateBuyLimitItem()
	{
		for(int i=0; i<_goodsList.Count;)
		{
			if(_goodsList[i]._goodsLimitCount != 0)
			{
				if(_goodsList[i]._goodsLimitCountField == -1)			// hotdeal
				{
					_goodsList[i]._goodsRealCount		= HotDealManager.IsBuyHotDealItem(_goodsList[i]._index) ? 1 : 0;
				}
				else if(_goodsList[i]._goodsLimitCountField == -2)	// territory
				{
					_goodsList[i]._goodsRealCount		= TerritorialManager.IsBuyShopItem(_goodsList[i]._index) ? 1 : 0;
				}
				else
				{
					_goodsList[i]._goodsRealCount		= ShopBuyLimitManager.GetLimitCount(_goodsList[i]._goodsLimitCountField);
				}

				// Only goods whose limit field is 10001 to 10040 are removed once bought up. After
				// RemoveAt, i is not advanced, so the element that moved into position i is still
				// checked.
				if(_goodsList[i]._goodsLimitCountField >= 10001 && _goodsList[i]._goodsLimitCountField <= 10040)
				{
					if(_goodsList[i]._goodsRealCount >= _goodsList[i]._goodsLimitCount)
					{
						_goodsList.RemoveAt(i);
						continue;
					}
				}
			}

			++i;
		}

		// The range never drops below five rows. With 3 goods, max(5,3)-1 gives 4, which differs
		// from the 0..2 range SetGoodsList set, so the list is reset to the top.
		int max										= Mathf.Max(_maxGridItem, _goodsList.Count)-1;
		if(_uiWrapContent.maxIndex != max)
		{
			_uiWrapContent.minIndex					= 0;
			_uiWrapContent.maxIndex					= max;
			StartPosition(0);
		}
		else
		{
			_uiWrapContent.UpdateAllItem();
		}
	}

	private void StartPosition(int _position)
	{
		this.gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position*_uiWrapContent.itemSize));
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(_goodsList == null) return;
		if(!this.gameObject.activeInHierarchy) return;

		int count									= _goodsList.Count;
		// Wrap indices can be negative, so the absolute value is used; slots past the last goods
		// entry are hidden.
		int index									= Mathf.Abs(_realIndex);
		if(index<count)
		{
			_objectGrid.SetActive(true);

			_objectGrid.SendMessage("SetGoodsDataBasic", _goodsList[index]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
