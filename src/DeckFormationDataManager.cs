/*
 * Loads formation rows from XML on first use and picks the row whose grid range covers a given
 * grid value; ReGameInit drops the table so it reloads.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class FormationBasic
{
	public int				_code;
	public int				_minGrid;
	public int				_maxGrid;
	public float			_damageValueRate;
	public float			_supportValueRate;
	public float			_healthRate;
	public float			_dodgeRate;
	public float			_criticalRate;
	public float			_criticalEffectRate;
	public float			_damageReduce;
	public string			_imageIcon;
	public string			_imageFieldIcon;
}

public class FormationBasicList
{
	[XmlElement( Type=typeof(FormationBasic) )]
	public List<FormationBasic>		_itemList;
}

public static class DeckFormationData
{
	static FormationBasicList		_formationBasicList;

	public static void ReGameInit()
	{
		_formationBasicList = null;
	}

	static void LoadXML()
	{
		if( _formationBasicList == null )
		{
			_formationBasicList = XmlManager.LoadXML("FormationBasicList", typeof(FormationBasicList)) as FormationBasicList;
		}
	}

	public static FormationBasic GetFormationBasicByGrid( int _grid )
	{
		LoadXML();
		
		// Bounds are inclusive and the first covering row in file order wins: with rows [1,3] and
		// [3,5], grid 3 gives the first row. A grid that no row covers gives null.
		for( int i=0; i<_formationBasicList._itemList.Count; ++i )
		{
			if( _grid < _formationBasicList._itemList[i]._minGrid )
			{
				continue;
			}

			if( _grid > _formationBasicList._itemList[i]._maxGrid )
			{
				continue;
			}

			return _formationBasicList._itemList[i];
		}

			return null;
	}
}
