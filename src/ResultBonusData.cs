/*
 * Holds a bonus title, a subtitle and named float values for one result bonus, exposed through
 * plain getters.
 */
using System.Collections.Generic;

public class ResultBonusData
{
	private string _bonusTitle;
	private string _subTitle;

	Dictionary<string, float> _bonusField  = new Dictionary<string, float>();

	public ResultBonusData(string _title)
	{
		_bonusTitle = _title;
	}

	public void SetSubTilte( string _title )
	{
		_subTitle = _title;
	}
	public void AddField( string _key, float _value )
	{
		// Dictionary.Add throws ArgumentException if the key is already present.
		_bonusField.Add( _key, _value );
	}

	public string GetBonusTitle()
	{
		return _bonusTitle;
	}

	public string GetSubTitle()
	{
		return _subTitle;
	}

	public Dictionary<string, float> GetBonusFieldList()
	{
		return _bonusField;
	}
}
