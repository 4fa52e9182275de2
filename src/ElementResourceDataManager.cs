/*
 * Loads element-resource rows from XML on first use and groups them by element type, keeping file
 * order within each group. The icon-path and sound lookups scan a type's group for the first row
 * whose standard max count covers the requested count; for the resources type, only rows with the
 * matching resource code count. GetElementResourceIconPath does not use this table; it maps types
 * to fixed sprite names. ReGameInit clears the dictionary and the list, so both rebuild together.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class ElementResourceBasic
{
	public int						_elementType;
	public int						_resourceCode;
	public int						_standardMaxCount;
	public string					_uiIconImagePath;
	/// <summary>
	/// Stays "none" when the XML leaves this element out.
	/// </summary>
	public string					_acquireSound = "none";
}

public class ElementResourceBasicList
{
	[XmlElement(Type=typeof(ElementResourceBasic))]
	public List<ElementResourceBasic> _itemList;
}

public static class ElementResourceData
{
    public static ElementResourceBasicList _elementResourceBasicList = null;
    /// <summary>
    /// Filled only inside LoadXml; each row is added to the group for its element type.
    /// </summary>
    public static Dictionary<int, List<ElementResourceBasic>> _dicElementResourceBasicList = new Dictionary<int, List<ElementResourceBasic>>();

	public static void ReGameInit()
	{
		_dicElementResourceBasicList.Clear();
		_elementResourceBasicList = null;
	}
	
	static void LoadXml()
	{
        if (_elementResourceBasicList == null)
        {
			_elementResourceBasicList = XmlManager.LoadXML("ElementResourceBasicList", typeof(ElementResourceBasicList)) as ElementResourceBasicList;

			int		max = _elementResourceBasicList._itemList.Count;
			for (int i = 0; i < max; ++i)
			{
				int eType = _elementResourceBasicList._itemList[i]._elementType;
				List<ElementResourceBasic>		elementResourceList = null;

				// File order is kept within each type, and the threshold scans below depend on
				// that order.
				if (!_dicElementResourceBasicList.ContainsKey(eType))
				{
					elementResourceList = new List<ElementResourceBasic>();
					elementResourceList.Add(_elementResourceBasicList._itemList[i]);
					_dicElementResourceBasicList.Add(eType, elementResourceList);
				}
				else
				{
					elementResourceList = _dicElementResourceBasicList[eType];
					elementResourceList.Add(_elementResourceBasicList._itemList[i]);
				}
			}
        }
	}

    public static string GetElementResourceUiImagePath(int _eType, int _resourceCode, int _count)
    {
        LoadXml();

		if (_dicElementResourceBasicList.ContainsKey(_eType))
		{
			List<ElementResourceBasic> elementResourceList = _dicElementResourceBasicList[_eType];
			int eCount = elementResourceList.Count;

			if (eCount == 0)
			{
				return string.Empty;
			}

			int lastIndex = -1;
			for (int i = 0; i < eCount; ++i)
			{
				// Only the resources type filters by resource code; all other types ignore
				// _resourceCode.
				if ((ElementType)(_eType) == ElementType.ET_RESOURCES)
				{
					if (elementResourceList[i]._resourceCode != _resourceCode)
						continue;
				}

				lastIndex = i;
				// With caps 10, 100 and 1000, a count of 50 picks the second row, and a count of
				// 5000 finds no row, so the last matching row is used.
				if (elementResourceList[i]._standardMaxCount >= _count)
				{
					return elementResourceList[i]._uiIconImagePath;
				}
			}

			// A count above every cap uses the last matching row of the type.
			if (lastIndex < 0)
			{
				// lastIndex stays -1 only for the resources type when no row has the code.
				return string.Empty;
			}
			return elementResourceList[lastIndex]._uiIconImagePath;
		}

        return string.Empty;
    }

	public static string GetElementAcquireSoundName(int _eType, int _resourceCode, int _count)
    {
        LoadXml();

		if (_dicElementResourceBasicList.ContainsKey(_eType))
		{
			List<ElementResourceBasic> elementResourceList = _dicElementResourceBasicList[_eType];
			int eCount = elementResourceList.Count;

			if (eCount == 0)
			{
				return string.Empty;
			}

			int lastIndex = -1;
			for (int i = 0; i < eCount; ++i)
			{
				if ((ElementType)(_eType) == ElementType.ET_RESOURCES)
				{
					if (elementResourceList[i]._resourceCode != _resourceCode)
						continue;
				}

				lastIndex = i;
				if (elementResourceList[i]._standardMaxCount >= _count)
				{
					return elementResourceList[i]._acquireSound;
				}
			}

			if (lastIndex < 0)
			{
				return string.Empty;
			}
			return elementResourceList[lastIndex]._acquireSound;
		}

        // An unknown type gives "none" here, while the icon lookup gives an empty string.
        return "none";
    }

	public static string GetElementResourceIconPath(int _eType, int _code = 0)
	{
		string imageIconPath = string.Empty;

		// The byte cast keeps only the low 8 bits, so 257 maps to the same type as 1.
		ElementType eType = (ElementType)(byte)(_eType);
		switch (eType)
		{
			case ElementType.ET_RESOURCES:
				// Uses the resource row's small icon, or an empty path when ResourcesData has no
				// such code.
				ResourcesBasic bindBasic = ResourcesData.GetResourcesBasicByCode(_code);
				if (bindBasic != null)
				{
					imageIconPath = bindBasic._imageSmallIcon;
				}
				break;
			case ElementType.ET_ARENASWORD:
				imageIconPath = "GUI1*icon_arena";
				break;
			case ElementType.ET_ENERGY:
				imageIconPath = "GUI1*icon_arena";
				break;
			case ElementType.ET_GOLD:
				imageIconPath = "GUI1*icon_gold";
				break;
			case ElementType.ET_JEWELRY:
				imageIconPath = "GUI1*icon_magicstone";
				break;
			case ElementType.ET_ESCORTSTONE:
				imageIconPath = "GUI1*icon_escortstone";
				break;
			case ElementType.ET_MEDAL:
				imageIconPath = "GUI1*icon_medal";
				break;
			case ElementType.ET_HONORPOINT:
				imageIconPath = "GUI1*icon_arenapoint";
				break;
			case ElementType.ET_MOVEMENT:
				imageIconPath = "GUI1*icon_hoof";
				break;
			case ElementType.ET_DUELSWORD:
				imageIconPath = "GUI1*icon_arena";
				break;
			case ElementType.ET_NEWSTAR_DUELSWORD:
				imageIconPath = "GUI1*icon_sword_newstar";
				break;
			case ElementType.ET_MONSTER_HORN:
				imageIconPath = "GUI1*icon_partyraid";
				break;
			case ElementType.ET_EX_ACHIEVEMENT_SCORE:
				imageIconPath = "IconGUI12*currency_achievescore";
				break;
			default:
				// Types not listed log a warning and return an empty path.
				Debug.LogWarning("GetElementResourceIconPath case exception _eType : " + _eType.ToString());
				break;
		}

		return imageIconPath;
	}
}
