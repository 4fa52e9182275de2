/*
 * One XML entry mapping price-text markers, comma-separated in _checkPriceText, to a currency
 * code; the markers are split once and any one found in a price string matches.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BillingPriceBasic
{
	public string	_checkPriceText;
	public string	_currencyCode;
	
	private string[]	_splitList	=	null;
	
	private void SetCurrencyInfo()
	{
		if ( _splitList == null || _splitList.Length == 0 )
		{
			_splitList = _checkPriceText.Split(',');
		}
	}
	
	public bool IsContainCurrency(string _text)
	{
		SetCurrencyInfo();
		
		for ( int i = 0, count = _splitList.Length; i < count; ++i )
		{
			if ( _text.Contains(_splitList[i]) == true )
			{
				return true;
			}
		}
		
		return false;
	}
	
	public string GetCurrencyCode()
	{
		return _currencyCode;
	}
}
