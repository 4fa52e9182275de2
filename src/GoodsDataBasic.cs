/*
 * Holds one goods entry as public fields with a parameterless constructor, the shape XmlSerializer
 * needs to fill it. The two string fields default to "none", and all other fields start at zero
 * unless a constructor sets them.
 */
using System.Xml.Serialization;

public class GoodsDataBasic  {	
	public int		_index;
	public int		_goodsTab;
	public int		_nextGoodsIndex;
	public int		_itemType;
	public int		_itemCode;
	public int		_itemCount;
	public int		_buyType;
	public int		_buyCode;
	public int		_buyCount;
	public int		_bonusType;
	public int		_bonusCode;
	public int		_bonusCount;
	public int		_buyMsgType;
	public int		_buyGuideMsgCode;
	public int		_buyAddMsgCode;
	public string	_extendGoodsIcon = "none";
	public int		_displayType;
	public int		_randValue;
	public int		_goodsLimitCount;
	public int		_goodsLimitCountField;
	public int		_goodsRealCount;
	public int		_repeatBuyCount;
	public int		_repeatItemCount;
	public int		_repeatBounsItemCount;
	public string	_efficiencyShow = "none";
	public int		_goodsSlotNumber;
	public int		_upperTextCode;
	public int		_logType;
	public int		_popularCount;
	public int		_useFreeScout;

	public GoodsDataBasic() {
	}
	
	/// <summary>
	/// Builds an entry in code: it copies the item, price and message fields from the arguments,
	/// zeroes the bonus, tab, limit and popularity fields, and sets display type to -1. Every other
	/// field keeps its default.
	/// </summary>
	public GoodsDataBasic(int _index, int _itemType, int _itemCode, int _itemCount, int _buyType, int _buyCode, int _buyCount, int _buyMsgType) {
		this._index					= _index;
		this._itemType				= _itemType;
		this._itemCode				= _itemCode;
		this._itemCount				= _itemCount;
		this._buyType				= _buyType;
		this._buyCode				= _buyCode;
		this._buyCount				= _buyCount;
		this._bonusType				= 0;
		this._bonusCode				= 0;
		this._bonusCount			= 0;
		this._buyMsgType			= _buyMsgType;
		this._displayType			= -1;
		this._goodsTab				= 0;
		this._goodsLimitCount		= 0;
		this._goodsLimitCountField	= 0;
		this._popularCount			= 0;
	}
}
