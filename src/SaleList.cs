/*
 * Lists sale goods in a scroll of seven rows with two items each, reusing the same item objects as
 * the scroll moves. InitalizeList wraps each goods entry in a SaleItemBasic, which looks up
 * character data for character goods. It then tells the scroller how many rows exist and scrolls
 * to the top. The scroller reports positions back through UpdateCurrentScroll, which moves the
 * rows and refills the items from the flat list. The comparer classes order SaleItemBasic entries
 * by star-weighted sort point, star or type, and use the goods index for entries that are not
 * characters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//--------------------------------------------------------------------//
// 세일 아이템 헬퍼
// Using : SortSaleItemGetSortPointCompare, SortSaleItemStarCompare, SortSaleItemTypeCompare
public class SaleItemBasic
{
	private GoodsDataBasic				_goodsBasic									= null;// Only (SALE_SHOP_LIST)
	private	CharBasic					_charBasic									= null;

	public SaleItemBasic(GoodsDataBasic			_goodsBasic)
	{
		this._goodsBasic							= _goodsBasic;

		if(this._goodsBasic._itemType == (int)ElementType.ET_CHAR)
			_charBasic								= CharInfoData.GetCharBasicByCode(this._goodsBasic._itemCode);
	}

	public GoodsDataBasic		GetGoodsBasic()										{ return _goodsBasic; }
	/// <summary>
	/// A character's sort point is its star times 100000, so a 5-star character gets 500000; other
	/// goods use their index instead.
	/// </summary>
	public int					GetSortPoint()										{ if(_charBasic == null) return (int)_goodsBasic._index; return _charBasic._star * 100000; }
	public int					GetStar()											{ if(_charBasic == null) return (int)_goodsBasic._index; return _charBasic._star; }
	public int					GetSortType()										{ if(_charBasic == null) return (int)_goodsBasic._index; return _charBasic._type; }
};

// Class Helper
// DESC : CharInfo Sort by SortPoint
public class SortSaleItemGetSortPointCompare : IComparer
{
	public SortSaleItemGetSortPointCompare()										{ }
	/// <summary>
	/// The arguments are swapped, so higher sort points come first.
	/// </summary>
	public int	Compare(SaleItemBasic x ,SaleItemBasic y )							{ return y.GetSortPoint().CompareTo(x.GetSortPoint()); }
	public int	Compare(object x, object y )										{ return Compare( (SaleItemBasic)x, (SaleItemBasic)y ); }
}

// Class Helper
// DESC : CharInfo Sort by ascending or descending
public class SortSaleItemStarCompare : IComparer
{
	private bool					_decending									= false;

	public SortSaleItemStarCompare(bool			asc)								{ this._decending = asc; }
	public int	Compare(SaleItemBasic x ,SaleItemBasic y )							{ return y.GetStar().CompareTo(x.GetStar()); }
	/// <summary>
	/// The typed overload orders by star from high to low. Passing true to the constructor keeps
	/// that order, and false reverses it to low to high.
	/// </summary>
	public int	Compare(object x, object y )										{ return Compare( (SaleItemBasic)x, (SaleItemBasic)y ) * (_decending ? 1 : -1); }
}

// Class Helper
// DESC : CharInfo Sort by ascending or descending
public class SortSaleItemTypeCompare : IComparer
{
	private bool					_decending									= false;

	public SortSaleItemTypeCompare(bool			asc)								{ this._decending = asc; }
	public int	Compare(SaleItemBasic x ,SaleItemBasic y )							{ return y.GetSortType().CompareTo(x.GetSortType()); }
	public int	Compare(object x, object y )										{ return Compare( (SaleItemBasic)x, (SaleItemBasic)y ) * (_decending ? 1 : -1); }
}

//--------------------------------------------------------------------//
// 세일 리스트 (SALE_SHOP_LIST)
public class SaleList : MonoBehaviour
{
	public GameObject				_objectPanel							= null;
	public GameObject				_objectOnwer							= null;

	private List<GameObject>		_itemList								= new List<GameObject>();
	private List<GameObject>		_scrollItemList							= new List<GameObject>();
	private ArrayList				_itemSortList							= new ArrayList();
	private int						_scrollCurrent							= 0;

	private int						_maxGridItem							= 7;
	private int						_itemInMaxItem							= 2;
	private float					_gridItemHeight							= -83.0f;	

	void Awake()
	{
		Transform _parent = this.gameObject.transform;

		for (int i = 0; i != _maxGridItem; ++i)
		{	
			GameObject _objectInst = Instantiate(Resources.Load("Prefabs/ShopGUI/SaleGridItemx2", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_objectInst.gameObject.transform.parent			= _parent;
			_objectInst.gameObject.transform.localScale		= Vector3.one;
			_objectInst.gameObject.transform.localPosition	= new Vector3(0f, i * _gridItemHeight, 0f);

			// Each row prefab holds its own item slots. Every non-null slot is told to report
			// clicks to this list and is added to the flat item list, so that list follows row
			// order.
			GridItemListOut _outer = GameUtil.GetSafeComponent<GridItemListOut>(_objectInst);

			for (int j = 0; j < _outer.GetCount(); ++j)
			{
				GameObject item		= _outer.GetItem(j);
				if (item == null)	continue;

				item.SendMessage("SetEventTrigger", this.gameObject);
				_itemList.Add(item);
			}

			_scrollItemList.Add(_objectInst);
		}

		this.gameObject.SendMessage("SetGridMax", _maxGridItem);
	}

	private void InitalizeList(List<GoodsDataBasic> _goodsList)
	{
		StopAllCoroutines();

		_objectPanel.SendMessage("Init");

		// CALCULATE
		_itemSortList.Clear();
		for(int i=0; i<_goodsList.Count; ++i)
		{
			_itemSortList.Add( new SaleItemBasic(_goodsList[i]) );
		}

		// REASSIGN
		this.gameObject.SendMessage("SetMaxScroll", (int)(Mathf.Max(_maxGridItem, _itemSortList.Count)+(_itemInMaxItem-1)) / _itemInMaxItem);

		// UPDATE
		_scrollCurrent = 0;
		this.gameObject.SendMessage("UpdateScroll", _scrollCurrent);
	}

	private void SetSortType()
	{
		// UPDATE
		_scrollCurrent = 0;
		this.gameObject.SendMessage("UpdateScroll", _scrollCurrent);
	}

	private void UpdateCurrentScroll(int _scrollNew)
	{
		_scrollCurrent = _scrollNew;

		foreach (GameObject item in _scrollItemList)
			item.transform.localPosition = new Vector3(0f, _scrollNew++ * _gridItemHeight, 0f);

		UpdateGridItem();
	}

	private void UpdateGridItem()
	{
		// Converts the row offset into the first item index. At scroll 3 the first item shows
		// entry 6, and items past the last entry are hidden.
		int _scrollCurrent		= this._scrollCurrent * _itemInMaxItem;
		int _keepCount			= _itemSortList.Count;

		foreach (GameObject item in _itemList)
		{
			if (_scrollCurrent < _keepCount)
			{
				item.SetActive(true);
				item.SendMessage("SetSaleItemBasic", _itemSortList[_scrollCurrent++] as SaleItemBasic);
			}
			else
			{
				item.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Received when a grid item is clicked, and passed on to the owner window as the goods data.
	/// </summary>
	private void OnShowDetailCharInfoClick(SaleItemBasic _saleBasic)
	{
		if(_objectOnwer != null) _objectOnwer.SendMessage("ShowCharCardViewer", _saleBasic.GetGoodsBasic());
	}
}
