/*
 * Holds weighted reward entries and caches the sum of their weights.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class RandomGoodsBasicList  {	
	[XmlElement(Type = typeof(RandomGoodsBasic))]
	public List<RandomGoodsBasic> _itemList;	

	private int		_maxRandValue;
	
	public RandomGoodsBasicList() {
	}

	/// <summary>
	/// Must run before GetMaxRandValue; weights of 10, 30 and 60 give 100.
	/// </summary>
	public void CreateMaxRandValue() {
		_maxRandValue = 0;
		for (int i = 0 ; i < _itemList.Count ; i++)
			_maxRandValue += _itemList[i]._random;
	}

	public int GetMaxRandValue() {
		return _maxRandValue;
	}	
}
