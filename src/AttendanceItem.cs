/*
 * Shows one day's attendance reward in a slot, building a matching icon prefab on demand and
 * marking whether that day has been received. The slot list sends it SetEventTrigger once, then
 * SetAttendanceItem for each week shown, and then OnCheckIcon with the last received day. When a
 * reward has just been granted, FillActioniCheckIcon plays the icon's touch effect and the
 * FillAmount coroutine draws the check in. Taps on the icon are forwarded to the slot list as
 * SelectItem with a viewer request for this reward.
 */
using System.Collections;
using UnityEngine;

public class AttendanceItem : MonoBehaviour
{
	public GameObject _objectCheckIcon;

	public GameObject _objectItemCount;

	public UISprite _spriteCheckIcon;

	public UILabel _labelDayCount;

	public Transform _objectButton;

	public Color _unReciveColorTop;

	public Color _unReciveColorBot;

	public Color _reciveColorTop;

	public Color _reciveColorBot;

	private AttendanceRewardBasic _dataBasic;

	private GameObject _objectEventTrigger;

	/// <summary>
	/// Cache with one icon instance per index. Only indices 1, 2, 6, 7 and 19 are ever filled,
	/// matching the non-empty prefab names in _stringIconName.
	/// </summary>
	private GameObject[] _objectIcon = new GameObject[21];

	/// <summary>
	/// Prefab names under Prefabs/Icon, looked up by the same index as _objectIcon. Empty entries
	/// have no prefab.
	/// </summary>
	private string[] _stringIconName = new string[21]
	{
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

	private void Awake()
	{
		_objectItemCount.SetActive(value: false);
		_objectCheckIcon.SetActive(value: false);
	}

	private void OnDisable()
	{
		// Stops a running FillAmount and restores full fill, so an interrupted check animation
		// does not leave a partly drawn icon. The check stays hidden until OnCheckIcon runs again.
		StopAllCoroutines();
		_objectCheckIcon.SetActive(value: false);
		_spriteCheckIcon.fillAmount = 1f;
	}

	private void SetEventTrigger(GameObject _object)
	{
		// Receives the slot list object. All selections from this item are reported to it as
		// SelectItem.
		_objectEventTrigger = _object;
	}

	private void CreateIcon(AttendanceRewardBasic _basic)
	{
		// Every cached icon is hidden first because the slot is reused across weeks and item
		// types. SetAttendanceItem later shows only the one it needs.
		for (int i = 0; i < 21; i++)
		{
			if (_objectIcon[i] != null)
			{
				_objectIcon[i].SetActive(value: false);
			}
		}
		_objectItemCount.SetActive(value: false);
		// Each icon kind is instantiated on first need and then reused, parented to the button at
		// local origin with 0.9 scale and left inactive. Characters and costumes share CharIcon,
		// random boxes and resources share ItemIcon, and every currency type shares CurrencyIcon.
		// Other item types create nothing and show no icon.
		switch ((ElementType)(byte)_basic._itemType)
		{
		case ElementType.ET_CHAR:
			if (_objectIcon[1] == null)
			{
				_objectIcon[1] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[1], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[1].transform.parent = _objectButton;
				_objectIcon[1].transform.localPosition = Vector3.zero;
				_objectIcon[1].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[1].SetActive(value: false);
			}
			break;
		case ElementType.ET_EQUIP:
			if (_objectIcon[2] == null)
			{
				_objectIcon[2] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[2], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[2].transform.parent = _objectButton;
				_objectIcon[2].transform.localPosition = Vector3.zero;
				_objectIcon[2].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[2].SetActive(value: false);
			}
			break;
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			if (_objectIcon[6] == null)
			{
				_objectIcon[6] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[6], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[6].transform.parent = _objectButton;
				_objectIcon[6].transform.localPosition = Vector3.zero;
				_objectIcon[6].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[6].SetActive(value: false);
			}
			break;
		case ElementType.ET_COSTUME:
			if (_objectIcon[1] == null)
			{
				_objectIcon[1] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[1], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[1].transform.parent = _objectButton;
				_objectIcon[1].transform.localPosition = Vector3.zero;
				_objectIcon[1].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[1].SetActive(value: false);
			}
			break;
		case ElementType.ET_SOUL_ITEM:
			if (_objectIcon[19] == null)
			{
				_objectIcon[19] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[19], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[19].transform.parent = _objectButton;
				_objectIcon[19].transform.localPosition = Vector3.zero;
				_objectIcon[19].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[19].SetActive(value: false);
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
			if (_objectIcon[7] == null)
			{
				_objectIcon[7] = Object.Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[7], typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				_objectIcon[7].transform.parent = _objectButton;
				_objectIcon[7].transform.localPosition = Vector3.zero;
				_objectIcon[7].transform.localScale = new Vector3(0.9f, 0.9f, 1f);
				_objectIcon[7].SetActive(value: false);
			}
			break;
		}
	}

	private void SetAttendanceItem(AttendanceRewardBasic _basic)
	{
		// Stops the fill animation of the previous item before the slot is rebuilt.
		StopCoroutine("FillAmount");
		CreateIcon(_basic);
		_dataBasic = _basic;
		// The localized day label has its @ replaced by the reward day; day 12 puts 12 in place of
		// @.
		_labelDayCount.text = LocalTextData.GetLocalText(2892).Replace("@", _basic._day.ToString());
		switch ((ElementType)(byte)_dataBasic._itemType)
		{
		case ElementType.ET_CHAR:
		{
			_objectIcon[1].SetActive(value: true);
			CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(_basic._itemCode);
			_objectIcon[1].SendMessage("SetCharPath", charBasicByCode.GetCharDesignBasic(0)._uiIconImageName);
			_objectIcon[1].SendMessage("SetStar", charBasicByCode);
			_objectIcon[1].SendMessage("SetCharType", charBasicByCode._type);
			_objectIcon[1].SendMessage("SetEventTrigger", base.gameObject);
			// The displayed level is the reward count with a floor of 1, so a count of 0 still
			// shows level 1. It is paired with the character's max level.
			_objectIcon[1].SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _basic._itemCount), charBasicByCode._growthInfo._maxLevel));
			_objectIcon[1].SendMessage("DisableTouchEffect");
			_objectItemCount.SetActive(value: true);
			_objectItemCount.SendMessage("SetText", _dataBasic._itemCount.ToString());
			break;
		}
		case ElementType.ET_EQUIP:
		{
			EquipmentBasic equipmentByCode = EquipmentInfoData.GetEquipmentByCode(_basic._itemCode);
			if (equipmentByCode != null)
			{
				_objectIcon[2].SetActive(value: true);
				_objectIcon[2].SendMessage("SetEquipmentBasic", equipmentByCode);
				_objectIcon[2].SendMessage("SetEquipmentGrade");
				_objectIcon[2].SendMessage("SetEventTrigger", base.gameObject);
				_objectIcon[2].SendMessage("DisableTouchEffect");
				_objectItemCount.SetActive(value: true);
				_objectItemCount.SendMessage("SetText", _dataBasic._itemCount.ToString());
			}
			break;
		}
		case ElementType.ET_RESOURCES:
		{
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(_dataBasic._itemCode);
			if (resourcesBasicByCode != null)
			{
				_objectIcon[6].SetActive(value: true);
				_objectIcon[6].SendMessage("SetResourcesInvenBasic", resourcesBasicByCode);
				// The count is pushed to the icon only when it is above 1, so a single item shows
				// no number.
				if (_dataBasic._itemCount > 1)
				{
					_objectIcon[6].SendMessage("SetItemCount", _dataBasic._itemCount);
				}
				_objectIcon[6].SendMessage("SetEventTrigger", base.gameObject);
				_objectIcon[6].SendMessage("DisableTouchEffect");
			}
			break;
		}
		case ElementType.ET_RANDOM_BOX:
		{
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_dataBasic._itemCode);
			if (randomBoxBasic != null)
			{
				_objectIcon[6].SetActive(value: true);
				_objectIcon[6].SendMessage("SetRandomBoxBasic", randomBoxBasic);
				if (_dataBasic._itemCount > 1)
				{
					_objectIcon[6].SendMessage("SetItemCount", _dataBasic._itemCount);
				}
				_objectIcon[6].SendMessage("SetEventTrigger", base.gameObject);
				_objectIcon[6].SendMessage("DisableTouchEffect");
			}
			break;
		}
		case ElementType.ET_GOLD:
			_objectIcon[7].SetActive(value: true);
			_objectIcon[7].SendMessage("SetCurrencyIcon", new CurrencyIconData(_dataBasic._itemType, _dataBasic._itemCount));
			_objectItemCount.SetActive(value: true);
			// Gold shows its count on the separate count label with group separators; 12000
			// becomes 12,000 under an English culture.
			_objectItemCount.SendMessage("SetText", string.Format("{0:n0}", _dataBasic._itemCount));
			_objectIcon[7].SendMessage("SetEventTrigger", base.gameObject);
			_objectIcon[7].SendMessage("DisableTouchEffect");
			break;
		case ElementType.ET_COSTUME:
		{
			_objectIcon[1].SetActive(value: true);
			CostumeBasic costumeBasicByCostumeCode = CostumeData.GetCostumeBasicByCostumeCode(_basic._itemCode);
			_objectIcon[1].SendMessage("SetCharPath", costumeBasicByCostumeCode.GetCharDesignBasic()._uiIconImageName);
			_objectIcon[1].SendMessage("DisableStar");
			_objectIcon[1].SendMessage("DisableCharTypeIcon");
			_objectIcon[1].SendMessage("DisableLevel");
			break;
		}
		case ElementType.ET_SOUL_ITEM:
		{
			// The lookup key packs code and count as code*100 + count, so code 35 with count 2
			// gives 3502. If no basic data exists for that key, the item is logged and left
			// without an icon.
			SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_basic._itemCode * 100 + _basic._itemCount);
			if (soulItemExtendsData.GetBasic() == null)
			{
				GameUtil.Log("mail soulItem null" + _basic._itemCode);
				break;
			}
			_objectIcon[19].SetActive(value: true);
			_objectIcon[19].SendMessage("SetSoulItemExtendsData", soulItemExtendsData);
			break;
		}
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			_objectIcon[7].SetActive(value: true);
			_objectIcon[7].SendMessage("SetCurrencyIcon", new CurrencyIconData(_dataBasic._itemType, _dataBasic._itemCount));
			_objectIcon[7].SendMessage("SetEventTrigger", base.gameObject);
			_objectIcon[7].SendMessage("DisableTouchEffect");
			if (_dataBasic._itemCount > 1)
			{
				_objectIcon[7].SendMessage("SetItemCount", _dataBasic._itemCount);
			}
			break;
		}
	}

	public void OnSelectTrigger()
	{
		// Builds the same viewer request as SelectIcon from this item's reward type, code and
		// count.
		_objectEventTrigger.SendMessage("SelectItem", new ViewerCardInfo(_dataBasic._itemType, _dataBasic._itemCode, _dataBasic._itemCount, 0u, 0u, null, null, "OnCompleteClose"));
	}

	private void SelectIcon()
	{
		_objectEventTrigger.SendMessage("SelectItem", new ViewerCardInfo(_dataBasic._itemType, _dataBasic._itemCode, _dataBasic._itemCount, 0u, 0u, null, null, "OnCompleteClose"));
	}

	private void OnCheckIcon(int _checkDay)
	{
		// Does nothing until SetAttendanceItem has assigned data. With _checkDay 9, items for days
		// 1 to 9 get the check and the received colours, and day 10 onward gets the unreceived
		// ones.
		if (_dataBasic != null)
		{
			_spriteCheckIcon.fillAmount = 1f;
			if (_checkDay >= _dataBasic._day)
			{
				_objectCheckIcon.SetActive(value: true);
				_labelDayCount.gradientTop = _reciveColorTop;
				_labelDayCount.gradientBottom = _reciveColorBot;
			}
			else
			{
				_objectCheckIcon.SetActive(value: false);
				_labelDayCount.gradientTop = _unReciveColorTop;
				_labelDayCount.gradientBottom = _unReciveColorBot;
			}
		}
	}

	private void FillActioniCheckIcon()
	{
		// Plays the touch effect on the icon this item's type uses, then animates the check. Types
		// with no case here, such as costume, only get the check animation.
		switch ((ElementType)(byte)_dataBasic._itemType)
		{
		case ElementType.ET_CHAR:
			_objectIcon[1].SendMessage("OnTouchEffect");
			break;
		case ElementType.ET_EQUIP:
			_objectIcon[2].SendMessage("OnTouchEffect");
			break;
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
			_objectIcon[6].SendMessage("OnTouchEffect");
			break;
		case ElementType.ET_SOUL_ITEM:
			_objectIcon[19].SendMessage("OnTouchEffect");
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
			_objectIcon[7].SendMessage("OnTouchEffect");
			break;
		}
		StartCoroutine("FillAmount");
	}

	private IEnumerator FillAmount()
	{
		// Waits 0.2 s after the touch effect before revealing the check icon.
		yield return new WaitForSeconds(0.2f);
		_objectCheckIcon.SetActive(value: true);
		float _effectSec = 0.5f;
		_spriteCheckIcon.fillAmount = 0f;
		while (_spriteCheckIcon.fillAmount != 1f)
		{
			// The fill rises at 1/0.5 = 2 units per second, so an empty check fills in about 0.5
			// s. MoveTowards lands exactly on 1, which lets the inequality test end the loop.
			float maxDelta = Time.deltaTime * (1f / _effectSec);
			_spriteCheckIcon.fillAmount = Mathf.MoveTowards(_spriteCheckIcon.fillAmount, 1f, maxDelta);
			yield return null;
		}
		// Reapplies the received state for this item's own day, which sets the final label
		// colours.
		OnCheckIcon(_dataBasic._day);
	}
}
