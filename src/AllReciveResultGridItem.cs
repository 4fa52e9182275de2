/*
 * Shows one received-goods entry as an icon and a text label. Icons are cached per type slot:
 * GetIcon instantiates the prefab named in _stringIconName on first use. SetReciveResultItem hides
 * every cached icon, switches on the goods type, looks up that type's data by code, then activates
 * one icon and configures it through SendMessage. OnClickShow opens a viewer for the current
 * entry, and OnDisable clears it.
 */
using System.Text;
using UnityEngine;
public class AllReciveResultGridItem : MonoBehaviour
{
	public UILabel _labelItemInfo;
	/// <summary>
	/// Uses the same slot numbers as _stringIconName; each newly created icon takes its local scale
	/// from this array.
	/// </summary>
	public Vector3[] _iconScale = new Vector3[21];
	public Vector3 _iconPosition = new Vector3(-167f, 0f, 0f);

	private RandomGoodsBasic _goodsBasic;
	private StringBuilder _sb = new StringBuilder();
	private GameObject[] _objectIconList = new GameObject[21];
	/// <summary>
	/// Maps a slot number to a prefab name under Prefabs/Icon. For a slot with an empty name
	/// GetIcon returns null, and the case using that slot then skips both icon and label.
	/// </summary>
	private string[] _stringIconName = new string[21]
	{
		string.Empty,
		"CharSimpleIcon",
		"EquipIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		"ItemIcon",
		"CurrencyIcon",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"SoulItemIcon",
		string.Empty
	};
	private GameObject GetIcon(int _type)
	{
		// The prefab is loaded once per slot, parented here and left inactive; later calls return
		// the cached object.
		if (_objectIconList[_type] == null)
		{
			if (string.IsNullOrEmpty(_stringIconName[_type]))
			{
				return null;
			}
			_objectIconList[_type] = Object.Instantiate((GameObject)Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform iconTransform = _objectIconList[_type].transform;
			iconTransform.parent = base.gameObject.transform;
			iconTransform.localScale = _iconScale[_type];
			iconTransform.localPosition = _iconPosition;
			iconTransform.gameObject.SetActive(false);
		}
		return _objectIconList[_type];
	}
	private void AllClearIcon()
	{
		for (int i = 0; i < 21; i++)
		{
			if (_objectIconList[i] != null)
			{
				_objectIconList[i].SetActive(false);
			}
		}
	}
	private void OnDisable()
	{
		// With _goodsBasic cleared, OnClickShow does nothing until the item is filled again.
		_goodsBasic = null;
		AllClearIcon();
	}
	private void SetReciveResultItem(RandomGoodsBasic _goods)
	{
		// Empties the shared builder so text from the previous entry does not carry over.
		_sb.Length = 0;
		_goodsBasic = _goods;
		AllClearIcon();
		// Only a case that finds both its data and its icon writes _labelItemInfo, so every other
		// path leaves the label's previous text; a type with no case ends with all icons hidden.
		switch ((ElementType)_goodsBasic._type)
		{
		case ElementType.ET_CHAR:
		{
			CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(_goodsBasic._code);
			if (charBasicByCode != null)
			{
				// Slot 1 is shared with costumes, so this case sets star, type and level every
				// time rather than relying on the icon's earlier state.
				GameObject icon8 = GetIcon(1);
				if (icon8 == null)
				{
					break;
				}
				icon8.SetActive(true);
				icon8.SendMessage("SetCharPath", charBasicByCode.GetCharDesignBasic(0)._uiIconImageName);
				icon8.SendMessage("SetStar", charBasicByCode);
				icon8.SendMessage("SetCharType", charBasicByCode._type);
				// The shown level is the count, but at least 1: a count of 0 displays level 1
				// against the character's maximum level.
				icon8.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _goodsBasic._count), charBasicByCode._growthInfo._maxLevel));
				_sb.Append(charBasicByCode._name);
				_labelItemInfo.text = _sb.ToString();
			}
			else
			{
				GameUtil.Log("SetReciveResultItem > _charBasic null " + _goodsBasic._code);
			}
			break;
		}
		case ElementType.ET_EQUIP:
		{
			EquipmentBasic equipmentByCode = EquipmentInfoData.GetEquipmentByCode(_goodsBasic._code);
			if (equipmentByCode != null)
			{
				GameObject icon7 = GetIcon(2);
				if (icon7 == null)
				{
					break;
				}
				icon7.SetActive(true);
				icon7.SendMessage("SetEquipmentBasic", equipmentByCode);
				icon7.SendMessage("SetEquipmentGrade");
				_sb.Append(equipmentByCode._mainBasic._name);
				_labelItemInfo.text = _sb.ToString();
			}
			else
			{
				GameUtil.Log("SetReciveResultItem > _equipBasic null " + _goodsBasic._code);
			}
			break;
		}
		case ElementType.ET_RESOURCES:
		{
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(_goodsBasic._code);
			if (resourcesBasicByCode != null)
			{
				// Resources and random boxes share the slot 6 icon; their label is the name, a
				// space and the count, so a count of 3 ends in " 3".
				GameObject icon6 = GetIcon(6);
				if (icon6 == null)
				{
					break;
				}
				icon6.SetActive(true);
				icon6.SendMessage("SetResourcesInvenBasic", resourcesBasicByCode);
				icon6.SendMessage("OnColliderEnabled", false);
				_sb.Append(resourcesBasicByCode._nameNoneBB).Append(" ").Append(_goodsBasic._count);
				_labelItemInfo.text = _sb.ToString();
			}
			else
			{
				GameUtil.Log("SetReciveResultItem > _resourcesBasic null " + _goodsBasic._code);
			}
			break;
		}
		case ElementType.ET_RANDOM_BOX:
		{
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_goodsBasic._code);
			if (randomBoxBasic != null)
			{
				GameObject icon5 = GetIcon(6);
				if (icon5 == null)
				{
					break;
				}
				icon5.SetActive(true);
				icon5.SendMessage("SetRandomBoxBasic", randomBoxBasic);
				icon5.SendMessage("OnColliderEnabled", false);
				_sb.Append(randomBoxBasic._nameNoneBB).Append(" ").Append(_goodsBasic._count);
				_labelItemInfo.text = _sb.ToString();
			}
			else
			{
				GameUtil.Log("SetReciveResultItem > _randomBoxBasic null " + _goodsBasic._code);
			}
			break;
		}
		case ElementType.ET_COSTUME:
		{
			CostumeBasic costumeBasicByCostumeCode = CostumeData.GetCostumeBasicByCostumeCode(_goodsBasic._code);
			if (costumeBasicByCostumeCode != null)
			{
				GameObject icon4 = GetIcon(1);
				if (icon4 == null)
				{
					break;
				}
				icon4.SetActive(true);
				icon4.SendMessage("SetCharPath", costumeBasicByCostumeCode.GetCharDesignBasic()._uiIconImageName);
				// A costume reuses the character icon with star, type icon and level turned off,
				// and its label is the costume name without a count.
				icon4.SendMessage("DisableStar");
				icon4.SendMessage("DisableCharTypeIcon");
				icon4.SendMessage("DisableLevel");
				_labelItemInfo.text = costumeBasicByCostumeCode.GetCostumeName();
			}
			break;
		}
		case ElementType.ET_SOUL_ITEM:
		{
			// A soul item that is not found shows up as GetBasic returning null, and unlike the
			// lookups above nothing is logged.
			SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_goodsBasic._code);
			if (soulItemExtendsData.GetBasic() != null)
			{
				GameObject icon3 = GetIcon(19);
				if (icon3 == null)
				{
					break;
				}
				icon3.SetActive(true);
				icon3.SendMessage("SetSoulItemExtendsData", soulItemExtendsData);
				icon3.SendMessage("SetBackGoundSacle", Vector3.one);
				_labelItemInfo.text = soulItemExtendsData.GetBasic()._fullName;
			}
			break;
		}
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
		{
			// Every currency type uses the slot 7 icon with its collider off, and the label is the
			// currency name plus the count.
			GameObject icon = GetIcon(7);
			if (icon == null)
			{
				break;
			}
			icon.SetActive(true);
			icon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_goodsBasic._type, 0));
			icon.SendMessage("OnColliderEnabled", false);
			_sb.Append(LocalTextData.GetCurrencyNameNoneBB(_goodsBasic._type)).Append(" ").Append(_goodsBasic._count);
			_labelItemInfo.text = _sb.ToString();
			break;
		}
		}
	}
	public void OnClickShow()
	{
		if (_goodsBasic != null && (bool)FindObjectManager.instance)
		{
			// Sends type, code and count, with "OnCompleteClose" as the callback name; the other
			// arguments are fixed.
			FindObjectManager.instance.SetViewer(new ViewerCardInfo(_goodsBasic._type, _goodsBasic._code, _goodsBasic._count, 0u, 0u, null, null, "OnCompleteClose", false, 0));
		}
	}
}
