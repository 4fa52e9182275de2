/*
 * Drives one row of the character dictionary reward list, showing the character icon for the
 * reward's success condition, the condition text, the reward item icon and a claim button. The
 * owning list sends SetEventTrigger once, then SetCharUniqueCode followed by SetData each time the
 * row is reused, so _rewardState is already fetched when SetData derives _buttonState from it and
 * from the reward's _progress. Every display step reads that single button state, so text colour,
 * claimed mark, alert icon and button stay consistent. Reward icons are created lazily per element
 * slot and cached in _objectIcon across reuses.
 */
using System.Collections.Generic;
using UnityEngine;

public class DictionaryCharRewardGridItem : MonoBehaviour
{
	public GameObject	_objectGetIcon;
	public GameObject	_objectIssueIcon;
	public GameObject	_objectRewardButton;
	public GameObject	_objectRewardButtonText;
	public GameObject	_objectSuccessConditionText;

	public Transform	_transformCharIcon;
	public Transform	_transformItemIcon;

	public Color		_colorEnableTop;
	public Color		_colorEnableBottom;
	public Color		_colorDisableTop;
	public Color		_colorDisableBottom;

	/// <summary>
	/// Character icon created once in Awake and refilled by SetCharIcon on every SetData.
	/// </summary>
	private GameObject	_objectCharIcon;
	/// <summary>
	/// Receiver of OnGetReward when the claim button is clicked; DictionaryCharRewardItemList
	/// passes its reward window here.
	/// </summary>
	private GameObject	_objectEventTrigger;

	private const	int	MAX_ELEMENT_TYPE	= 21;

	/// <summary>
	/// Icon cache indexed by the int value of ElementType; several reward types share one slot, so
	/// most entries stay null.
	/// </summary>
	private GameObject[]	_objectIcon		= new GameObject[MAX_ELEMENT_TYPE];
	/// <summary>
	/// Prefab names under "Prefabs/Icon/", read by CreateIcon at the same ElementType index; only
	/// the indexes CreateIcon uses need a name.
	/// </summary>
	private string[]		_stringIconName	= new string[MAX_ELEMENT_TYPE]{
																					string.Empty,
																					"CharIcon",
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

	private int	_charUniqueCode;
	private int	_buttonState;

	private CharDictionaryReward	_charDictionaryReward;

	/// <summary>
	/// Reward progress for the character from CharInvenManager; -1 means no progress and makes
	/// every reward inactive.
	/// </summary>
	private int		_rewardState	= -1;

	/// <summary>
	/// Divisor that splits _rewardState into a progress step (quotient) and a claimed flag (lowest
	/// bit).
	/// </summary>
	private const	int	MAX_CHAR_ICON_LEVEL_ARRAY	= 2;

	private	void	Awake()
	{
		Transform	transformLocal;

		// The icon is parented under _transformCharIcon at unit scale and origin, and its collider
		// is turned off so it cannot be clicked.
		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
		transformLocal = _objectCharIcon.transform;
		transformLocal.parent = _transformCharIcon;
		transformLocal.localScale    = Vector3.one;
		transformLocal.localPosition = Vector3.zero;
		_objectCharIcon.SendMessage("OnColliderEnabled", false);
	}

	public	void	OnClickGetReward()
	{
		// The trigger is skipped when unset or inactive, so a click on a hidden window has no
		// effect.
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
			_objectEventTrigger.SendMessage("OnGetReward");
	}

	private void	SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private	void	SetCharUniqueCode(int _charUniqueCode)
	{
		this._charUniqueCode = _charUniqueCode;

		// Must run before SetData, because SetButtonState reads _rewardState.
		_rewardState = CharInvenManager.GetCollectionCharRewardState(_charUniqueCode);
	}

	private	void	SetData(CharDictionaryReward _charDictionaryReward)
	{
		this._charDictionaryReward = _charDictionaryReward;

		// The button state goes first because the text, icon and button steps below all read it.
		SetButtonState();

		SetCharIcon();
		SetSuccessConditionText();

		SetRewardIcon();
		SetButton();
	}

	/// <summary>
	/// Compares the step _rewardState / 2 with the reward's _progress. Example: _rewardState 5
	/// gives step 2 with the low bit set. For _progress 1 the reward is complete; for _progress 2
	/// the set bit means complete (4 would mean possible); for _progress 3 it is inactive.
	/// </summary>
	private	void	SetButtonState()
	{
		if (_rewardState == -1)
			_buttonState = (int)DictionaryCharRewardButtonState.REWARD_GET_INACTIVE;
		else
		{
			int		temp = _rewardState / MAX_CHAR_ICON_LEVEL_ARRAY;

			if (temp > _charDictionaryReward._progress)
				_buttonState = (int)DictionaryCharRewardButtonState.REWARD_GET_COMPLETE;
			else if (temp == _charDictionaryReward._progress)
				_buttonState = (_rewardState & 1) != 0 ? (int)DictionaryCharRewardButtonState.REWARD_GET_COMPLETE : (int)DictionaryCharRewardButtonState.REWARD_GET_POSSIBLE;
			else
				_buttonState = (int)DictionaryCharRewardButtonState.REWARD_GET_INACTIVE;
		}
	}

	private	void	SetCharIcon()
	{
		int				skillLevel	= 0;
		CharBasic		charBasic	= null;
		// Looks up every CharBasic for the unique code and picks one by condition: the first, the
		// third (index 2), or the last. The awaken case needs at least three entries.
		List<CharBasic>	charBasicAll= CharInfoData.GetCharBasicListByUnicode(_charUniqueCode);

		switch ((CharDIctionaryRewardCondition)_charDictionaryReward._successCondition)
		{
		case CharDIctionaryRewardCondition.CDRC_GET:
			charBasic = charBasicAll[0];
			_objectCharIcon.SendMessage("DisableLevel");
			break;
		case CharDIctionaryRewardCondition.CDRC_AWAKEN:
			charBasic = charBasicAll[2];
			_objectCharIcon.SendMessage("DisableLevel");
			break;
		case CharDIctionaryRewardCondition.CDRC_MAX_LEVEL:
			charBasic = charBasicAll[charBasicAll.Count - 1];
			// Max-level and skill-level conditions both show the last entry at its max level; only
			// skill level also passes a nonzero skill level.
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(charBasic._growthInfo._maxLevel, charBasic._growthInfo._maxLevel));
			break;
		case CharDIctionaryRewardCondition.CDRC_SKILL_LEVEL:
			charBasic = charBasicAll[charBasicAll.Count - 1];
			skillLevel = _charDictionaryReward._successItemValue;
			_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(charBasic._growthInfo._maxLevel, charBasic._growthInfo._maxLevel));
			break;
		default:
			// An unknown condition returns before any message, so the icon keeps whatever the
			// previous row set on it.
			return;
		}
		_objectCharIcon.SendMessage("SetStar", charBasic);
		_objectCharIcon.SendMessage("SetCharType", charBasic._type);
		_objectCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
		_objectCharIcon.SendMessage("SetSkillLevel", skillLevel);
		_objectCharIcon.SendMessage("OnColliderEnabled", false);
	}

	private	void	SetSuccessConditionText()
	{
		_objectSuccessConditionText.SendMessage("SetText", _charDictionaryReward._text);

		// Any state with a value above REWARD_GET_INACTIVE counts as enabled and gets the enable
		// gradient colours.
		bool	result = _buttonState > (int)DictionaryCharRewardButtonState.REWARD_GET_INACTIVE;
		_objectSuccessConditionText.SendMessage("SetTextTopGradation", !result ? _colorDisableTop : _colorEnableTop);
		_objectSuccessConditionText.SendMessage("SetTextBottomGradation", !result ? _colorDisableBottom : _colorEnableBottom);
	}

	private	void	SetRewardIcon()
	{
		// Hides every cached icon first, because a reused row may still show the icon of a
		// different reward type.
		for (int i = 0; i < MAX_ELEMENT_TYPE; i++)
		{
			if (_objectIcon[i] == null)
				continue;

			_objectIcon[i].SetActive(false);
		}

		CreateIcon();
		// The type is cut to a byte before the cast, so only its low eight bits pick the case.
		ElementType		type	= (ElementType)(byte)_charDictionaryReward._type;
		switch (type)
		{
		case ElementType.ET_CHAR:
			{
				CharBasic	charBasic	= CharInfoData.GetCharBasicByCode(_charDictionaryReward._code);
				if (charBasic != null)
				{
					_objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetEventTrigger", gameObject);
				}
				break;
			}
		case ElementType.ET_EQUIP:
			{
				EquipmentBasic	equipmentBasic	= EquipmentInfoData.GetEquipmentByCode(_charDictionaryReward._code);
				if (equipmentBasic != null)
				{
					_objectIcon[(int)ElementType.ET_EQUIP].SetActive(true);
					_objectIcon[(int)ElementType.ET_EQUIP].SendMessage("SetEquipmentBasic", equipmentBasic);
					_objectIcon[(int)ElementType.ET_EQUIP].SendMessage("SetEventTrigger", gameObject);
				}
				break;
			}
		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic	resourcesBasic	= ResourcesData.GetResourcesBasicByCode(_charDictionaryReward._code);
				if (resourcesBasic != null)
				{
					_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetResourcesInvenBasic", resourcesBasic);
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetEventTrigger", gameObject);
				}
				break;
			}
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic	randomBoxBasic	= RandomBoxData.GetRandomBoxBasic(_charDictionaryReward._code);
				if (randomBoxBasic != null)
				{
					// Random boxes reuse the resources icon slot, which CreateIcon also fills for
					// ET_RANDOM_BOX.
					_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(true);
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetRandomBoxBasic", randomBoxBasic);
					_objectIcon[(int)ElementType.ET_RESOURCES].SendMessage("SetEventTrigger", gameObject);
				}
				break;
			}
		case ElementType.ET_COSTUME:
			{
				CostumeBasic	costumBasic	= CostumeData.GetCostumeBasicByCostumeCode(_charDictionaryReward._code);
				if (costumBasic != null)
				{
					// Costumes reuse the character icon and hide its star, type and level, which
					// fit only real characters.
					_objectIcon[(int)ElementType.ET_CHAR].SetActive(true);
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetCharPath", costumBasic.GetCharDesignBasic()._uiIconImageName);
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableStar");
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableCharTypeIcon");
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("DisableLevel");
					_objectIcon[(int)ElementType.ET_CHAR].SendMessage("SetEventTrigger", gameObject);
				}
				break;
			}
		case ElementType.ET_SOUL_ITEM:
			{
				// The soul item key combines code and count as code * 100 + count, e.g. code 12
				// with count 3 gives 1203.
				SoulItemExtendsData	soulItemExtendsData	= new SoulItemExtendsData(_charDictionaryReward._code * 100 + _charDictionaryReward._count);
				if (soulItemExtendsData.GetBasic() != null)
				{
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SetActive(true);
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SendMessage("SetSoulItemExtendsData", soulItemExtendsData);
					_objectIcon[(int)ElementType.ET_SOUL_ITEM].SendMessage("SetEventTrigger", gameObject);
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
				// All currency-like types share one ET_CURRENCY icon; the type and count go into
				// CurrencyIconData, and the count is also set as the shown item count.
				_objectIcon[(int)ElementType.ET_CURRENCY].SetActive(true);
				_objectIcon[(int)ElementType.ET_CURRENCY].SendMessage("SetCurrencyIcon", new CurrencyIconData(_charDictionaryReward._type, _charDictionaryReward._count));
				_objectIcon[(int)ElementType.ET_CURRENCY].SendMessage("SetItemCount", _charDictionaryReward._count);
				_objectIcon[(int)ElementType.ET_CURRENCY].SendMessage("SetEventTrigger", gameObject);
				break;
			}
		}

		// The claimed mark shows only in the complete state.
		_objectGetIcon.SetActive(_buttonState == (int)DictionaryCharRewardButtonState.REWARD_GET_COMPLETE);
	}

	private	void	SetButton()
	{
		// Only the possible state turns on the alert icon and enables the button; the label uses
		// one local text for complete and another for every other state.
		bool	result = _buttonState == (int)DictionaryCharRewardButtonState.REWARD_GET_POSSIBLE;
		_objectIssueIcon.SetActive(result);
		_objectRewardButton.SendMessage("SetButtonEnable", result);

		if (_buttonState != (int)DictionaryCharRewardButtonState.REWARD_GET_COMPLETE)
			_objectRewardButtonText.SendMessage("SetText", LocalTextData.GetLocalText(686));
		else
			_objectRewardButtonText.SendMessage("SetText", LocalTextData.GetLocalText(685));
	}

	/// <summary>
	/// Instantiates the prefab for the reward type's slot only if that slot is still empty. The
	/// icon starts inactive under _transformItemIcon at origin and unit scale, and SetRewardIcon
	/// then shows it. Its case groups must match the slots SetRewardIcon writes.
	/// </summary>
	private	void	CreateIcon()
	{
		switch ((ElementType)(byte)_charDictionaryReward._type)
		{
		case ElementType.ET_CHAR:
			if (_objectIcon[(int)ElementType.ET_CHAR] == null)
			{
				_objectIcon[(int)ElementType.ET_CHAR] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_CHAR].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_CHAR].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one;
			}
			break;
		case ElementType.ET_EQUIP:
			if (_objectIcon[(int)ElementType.ET_EQUIP] == null)
			{
				_objectIcon[(int)ElementType.ET_EQUIP] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_EQUIP], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_EQUIP].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_EQUIP].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one;
			}
			break;
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			if (_objectIcon[(int)ElementType.ET_RESOURCES] == null)
			{
				_objectIcon[(int)ElementType.ET_RESOURCES] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_RESOURCES], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_RESOURCES].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_RESOURCES].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one;
			}
			break;
		case ElementType.ET_COSTUME:
			if (_objectIcon[(int)ElementType.ET_CHAR] == null)
			{
				_objectIcon[(int)ElementType.ET_CHAR] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CHAR], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_CHAR].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_CHAR].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one;
			}
			break;
		case ElementType.ET_SOUL_ITEM:
			if (_objectIcon[(int)ElementType.ET_SOUL_ITEM] == null)
			{
				_objectIcon[(int)ElementType.ET_SOUL_ITEM] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_SOUL_ITEM], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_SOUL_ITEM].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_SOUL_ITEM].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one;
			}
			break;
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
			if (_objectIcon[(int)ElementType.ET_CURRENCY] == null)
			{
				_objectIcon[(int)ElementType.ET_CURRENCY] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[(int)ElementType.ET_CURRENCY], typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[(int)ElementType.ET_CURRENCY].SetActive(false);
				Transform	transformLocal	= null;
				transformLocal				= _objectIcon[(int)ElementType.ET_CURRENCY].transform;
				transformLocal.parent		= _transformItemIcon;
				transformLocal.localPosition= Vector3.zero;
				transformLocal.localScale	= Vector3.one; 
			}
			break;
		}
	}

	/// <summary>
	/// Opens the shared viewer with the reward's type, code and count whenever a viewer manager
	/// exists; the index argument is not used.
	/// </summary>
	private	void	OnSelectTrigger(uint _uindex)
	{
		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)_charDictionaryReward._type, (int)_charDictionaryReward._code, (int)_charDictionaryReward._count));
	}
}
