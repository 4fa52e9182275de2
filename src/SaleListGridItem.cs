/*
 * Displays one sale entry: an icon chosen by element type, two text labels, the price with its
 * currency sprite, and a layout sort at the end. Awake creates one icon for each non-empty prefab
 * name, indexed by element type value, and keeps them hidden. SetSaleItemBasic hides any icons
 * that are showing, then switches on the goods element type to show and fill one icon. Clicks come
 * back from the icon through OnSelectTrigger and are passed on to the object set by
 * SetEventTrigger, which SaleList sets to itself.
 */
using UnityEngine;

public class SaleListGridItem : MonoBehaviour
{
	public GameObject							_objectLabelText1						= null;
	public GameObject							_objectLabelText2						= null;
	public GameObject							_objectLabelValue						= null;
	public GameObject							_objectSpriteCurrency					= null;
	public GameObject							_objectSort								= null;

	private GameObject							_objectEventTrigger						= null;

	private const int							_iconCount								= 21;
	private GameObject[]						_objectIconList							= new GameObject[ _iconCount ];
	/// <summary>
	/// The index is the element type value. Slots with an empty name get no icon and stay null, and
	/// the hide loop in SetSaleItemBasic skips them.
	/// </summary>
	private string[]							_stringIconName							= new string[]{string.Empty,"CharIcon",string.Empty,string.Empty,string.Empty, string.Empty,"ItemIcon","CurrencyIcon", string.Empty,string.Empty,string.Empty, string.Empty,string.Empty,string.Empty, string.Empty,string.Empty,string.Empty, string.Empty,string.Empty,"SoulItemIcon", string.Empty};

	// NEED : Basic
	private SaleItemBasic						_saleBasic								= null;

	//----------------------------------------------------------------------------------------------------
	// Functional
	//----------------------------------------------------------------------------------------------------

	void Awake()
	{
		Transform _parent = this.transform;

		for (int i = 0; i != _iconCount; ++i)
		{
			if(string.IsNullOrEmpty(_stringIconName[i])) continue;

			_objectIconList[i]							= Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[i], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;

			Transform _trans							= _objectIconList[i].transform;
			_trans.parent								= _parent;
			// Every icon is scaled to 80 percent and placed 170 units left of the item centre.
			_trans.localScale							= new Vector3(0.8f, 0.8f, 1.0f);
			_trans.localPosition						= new Vector3(-170f, 0f, 0f);
			_objectIconList[i].SetActive(false);
		}
	}

	//----------------------------------------------------------------------------------------------------
	// Functional
	//----------------------------------------------------------------------------------------------------
	private void SetEventTrigger(GameObject _go)
	{
		this._objectEventTrigger					= _go;
	}

	/// <summary>
	/// The icon sends this when clicked, because each shown icon gets this object as its event
	/// trigger. The unique index is not used, and nothing happens before data is set.
	/// </summary>
	private void OnSelectTrigger(uint	_uniqueIndex)
	{
		if(_saleBasic == null) return;

		if(_objectEventTrigger != null)
		{
			_objectEventTrigger.SendMessage("OnShowDetailCharInfoClick", _saleBasic);
		}
	}

	// Data Setting
	private void SetSaleItemBasic(SaleItemBasic _basic)
	{
		_saleBasic									= _basic;

		// Release
		for (int i = 0; i != _iconCount; ++i)
		{
			if(_objectIconList[i] == null) continue;
			if(!_objectIconList[i].activeInHierarchy) continue;
			
			_objectIconList[i].SetActive(false);
		}

		// Types not listed in the switch show no icon and keep the labels set by the previous
		// entry.
		ElementType eType							= (ElementType)_saleBasic.GetGoodsBasic()._itemType;

		switch ( eType )
		{
		case ElementType.ET_CHAR:
			CharBasic _charBasic					= CharInfoData.GetCharBasicByCode(_saleBasic.GetGoodsBasic()._itemCode);
			// A return here skips the price, currency sprite and sort steps at the end of the
			// method.
			if(_charBasic == null) return;

			_objectIconList[(int)eType].SetActive(true);
			_objectIconList[(int)eType].SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
			_objectIconList[(int)eType].SendMessage("SetStar", _charBasic);
			_objectIconList[(int)eType].SendMessage("SetCharType", _charBasic._type);
			_objectIconList[(int)eType].SendMessage("SetEventTrigger", this.gameObject);
			_objectIconList[(int)eType].SendMessage("SetLevelByData", new IconLevelData(1, _charBasic._growthInfo._maxLevel));
			
			_objectLabelText1.SendMessage("SetText", _charBasic._name);
		
			SkillBasic _skillBasic					= SkillInfoData.GetSkillBasicByCode(_charBasic.GetSkillCode(0));
			if(_skillBasic == null)		_objectLabelText2.SendMessage("SetText", "null SkillBasic ");
			else						_objectLabelText2.SendMessage("SetText", _charBasic._help);
			break;

		case ElementType.ET_RESOURCES:
			ResourcesBasic _resourcesBasic			= ResourcesData.GetResourcesBasicByCode(_saleBasic.GetGoodsBasic()._itemCode);
			if(_resourcesBasic == null) return;
			
			_objectIconList[(int)eType].SetActive(true);
			_objectIconList[(int)eType].SendMessage("SetResourcesInvenBasic", _resourcesBasic);
			_objectIconList[(int)eType].SendMessage("SetItemCount", _saleBasic.GetGoodsBasic()._itemCount);
			_objectIconList[(int)eType].SendMessage("SetEventTrigger", this.gameObject);

			_objectLabelText1.SendMessage("SetText", _resourcesBasic._name);
			_objectLabelText2.SendMessage("SetText", string.Format("no.{0}", _resourcesBasic._code));
			break;

		case ElementType.ET_RANDOM_BOX:
			RandomBoxBasic _randomBasic				= RandomBoxData.GetRandomBoxBasic(_saleBasic.GetGoodsBasic()._itemCode);
			if(_randomBasic == null) return;

			// Random boxes reuse the resources icon slot, which is filled with box data instead.
			_objectIconList[(int)ElementType.ET_RESOURCES].SetActive(true);
			_objectIconList[(int)ElementType.ET_RESOURCES].SendMessage("SetRandomBoxBasic", _randomBasic);
			_objectIconList[(int)ElementType.ET_RESOURCES].SendMessage("SetEventTrigger", this.gameObject);

			_objectLabelText1.SendMessage("SetText", _randomBasic._name);
			_objectLabelText2.SendMessage("SetText", _randomBasic._help);
			break;

		case ElementType.ET_COSTUME:
			CostumeBasic _costumeBasic				= CostumeData.GetCostumeBasicByCostumeCode(_saleBasic.GetGoodsBasic()._itemCode);
			_objectLabelText1.SendMessage("SetText", string.Empty);
			_objectLabelText2.SendMessage("SetText", string.Empty);
			if(_costumeBasic != null)
			{
				// Costumes reuse the character icon with star, type and level hidden. Both labels
				// are cleared first, so a missing costume leaves them empty.
				_objectIconList[(int)ElementType.ET_CHAR].SetActive(true);
				_objectIconList[(int)ElementType.ET_CHAR].SendMessage("SetCharPath", _costumeBasic.GetCharDesignBasic()._uiIconImageName);
				_objectIconList[(int)ElementType.ET_CHAR].SendMessage("DisableStar");
				_objectIconList[(int)ElementType.ET_CHAR].SendMessage("DisableCharTypeIcon");
				_objectIconList[(int)ElementType.ET_CHAR].SendMessage("DisableLevel");
			
				_objectLabelText1.SendMessage("SetText", _costumeBasic.GetCostumeName());
			}
			break;

		case ElementType.ET_SOUL_ITEM:
			// The lookup key packs code and count as code times 100 plus count, so code 12 with
			// count 3 gives 1203.
			SoulItemExtendsData _soulExtends		= new SoulItemExtendsData(_saleBasic.GetGoodsBasic()._itemCode * 100 + _saleBasic.GetGoodsBasic()._itemCount);	// "CODE", "CODE+COUNT"
			_objectLabelText2.SendMessage("SetText", string.Empty);
			if(_soulExtends.GetBasic() != null)
			{
				_objectIconList[(int)ElementType.ET_SOUL_ITEM].SetActive(true);
				_objectIconList[(int)ElementType.ET_SOUL_ITEM].SendMessage("SetSoulItemExtendsData", _soulExtends);
			
				_objectLabelText1.SendMessage("SetText", _soulExtends.GetBasic()._fullName);
			}
			break;

		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL :
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			// All currency types share the one icon in the ET_MOVEMENT slot, which is told the
			// actual type and amount.
			_objectIconList[(int)ElementType.ET_MOVEMENT].SetActive(true);
			_objectIconList[(int)ElementType.ET_MOVEMENT].SendMessage("SetCurrencyIcon", new CurrencyIconData(_saleBasic.GetGoodsBasic()._itemType, _saleBasic.GetGoodsBasic()._itemCount));
			_objectLabelText1.SendMessage("SetText", LocalTextData.GetCurrencyNameNoneBB(_saleBasic.GetGoodsBasic()._itemType));
			// n0 adds group separators and no decimals, so 12345 shows as 12,345 in an English
			// culture.
			_objectLabelText2.SendMessage("SetText", string.Format("{0:n0}", _saleBasic.GetGoodsBasic()._itemCount));
			break;
		}

		// Price display runs for every type that gets past the switch, including types with no
		// case.
		string _iconPath							= ElementResourceData.GetElementResourceIconPath(_saleBasic.GetGoodsBasic()._buyType, _saleBasic.GetGoodsBasic()._buyCode);
		_objectSpriteCurrency.SendMessage("ChangeSpriteByPath", _iconPath);
		_objectLabelValue.SendMessage("SetText", string.Format("{0:n0}", _saleBasic.GetGoodsBasic()._buyCount));
		_objectSort.SendMessage("Sort");
	}
}
