/*
 * Reads the deck slot expansion table once from "CharDeckAddSlotInfoData" and answers whether
 * another slot can be added and at what price, using the current slot count as a position in the
 * price list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class DeckAddSlotPriceBasic
{
	public int _index;
	public int _price;
}

public class CharDeckAddSlotInfoData
{
	public int _maxSlotAmt;

	[XmlElement(Type=typeof(DeckAddSlotPriceBasic))]
	public List<DeckAddSlotPriceBasic> _itemList;
}

public static class CharDeckInfoData
{
	public static readonly int	_customDeckSaveWindowScreenCount		= 10;

	private static CharDeckAddSlotInfoData _charDeckAddSlotInfoData = null;

	public static void ReGameInit()
	{
		_charDeckAddSlotInfoData = null;
	}
	
	private static void LoadXML()
	{
		if(_charDeckAddSlotInfoData == null)
		{
			_charDeckAddSlotInfoData = XmlManager.LoadXML("CharDeckAddSlotInfoData", typeof(CharDeckAddSlotInfoData)) as CharDeckAddSlotInfoData;
		}
	}

	public static int GetMaxSlot()
	{
		LoadXML();
		return _charDeckAddSlotInfoData._maxSlotAmt;
	}

	public static bool IsAbleAddSlot(int _currentCount)
	{
		LoadXML();
		// The number of price entries caps expansion: with 3 entries, counts 0 to 2 are allowed
		// and 3 is refused; _maxSlotAmt is not consulted here.
		if(_currentCount < _charDeckAddSlotInfoData._itemList.Count)
		{
			return true;
		}

		return false;
	}

	public static int GetAddSlotPrice(int _currentCount)
	{
		LoadXML();
		if(_currentCount < _charDeckAddSlotInfoData._itemList.Count)
		{
			// Example: count 1 returns the second entry's price, and a count past the list returns
			// 0.
			return _charDeckAddSlotInfoData._itemList[_currentCount]._price;
		}
		return 0;
	}
}
