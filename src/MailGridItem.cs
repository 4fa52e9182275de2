/*
 * One pooled row of the mail list, configured only through messages from the list. SetEventTrigger
 * and SetItemArray give the row the list object to report to and the row's list position.
 * CreateInvenBasic fills the labels and an icon chosen by item type, while NoneInvenBasic shows an
 * empty placeholder. OnSelectArray switches the highlight line, and clicks send the row position
 * back to the list.
 */
using UnityEngine;

public class MailGridItem : MonoBehaviour {

	public GameObject			_objectNull;
	public GameObject			_objectBack;
	public GameObject			_objectCollider;
	public GameObject			_objectButton;
	public GameObject			_objectLineEffect;

	public UILabel				_labelSender;			// 보낸이
	public UILabel				_labelSenderTitle;		// 보낸이 제목
	public UILabel				_labelTimeOut;			// 유효 시간
	public UILabel				_labelTitle;			//아이템 이름

	private GameObject			_objectEventTrigger;
	private MailDataBasic		_invenBasic;
	/// <summary>
	/// _itemArray is this row's position in the list. _selectArray is the last selected position
	/// this row was told about.
	/// </summary>
	private uint				_itemArray;
	private uint				_selectArray;

	/// <summary>
	/// Scale applied to each icon type when it is created, indexed like the icon name table.
	/// </summary>
	public Vector3[]			_iconScale = new Vector3[(int)ItemInvenGridViewType.IIGVT_MAX_COUNT];

	private GameObject[]		_objectIconList = new GameObject[(int)ItemInvenGridViewType.IIGVT_MAX_COUNT];
	/// <summary>
	/// Icon prefab names by type. Random boxes and resources both use entry 6.
	/// </summary>
	private string[]			_stringIconName = new string[(int)ItemInvenGridViewType.IIGVT_MAX_COUNT] {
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

	/// <summary>
	/// Loads the prefab from Resources on first use and parents it to this row. It applies the
	/// per-type scale and a fixed position, turns off the icon's collider by message, and leaves
	/// the icon hidden, so callers must activate it. Types with an empty name return null.
	/// </summary>
	private GameObject			GetIcon(int _type) {
		// 데이터 lazy loading
		if(_objectIconList[_type] == null) {
			if(string.IsNullOrEmpty(_stringIconName[_type])) return null;
			_objectIconList[_type] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[_type], typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;

			Transform			transform = _objectIconList[_type].transform;
			transform.parent = gameObject.transform;
			transform.localScale = _iconScale[_type];
			transform.localPosition = new Vector3(-268, 0, 0);
			transform.SendMessage("OnColliderEnabled", false);
			transform.gameObject.SetActive(false);
		}

		return _objectIconList[_type];
	}

	private void				AllClearIcon() {
		for(int i = 0; i < (int)ItemInvenGridViewType.IIGVT_MAX_COUNT; ++i) {
			if(_objectIconList[i] == null) continue;
			_objectIconList[i].SetActive(false);
		}
	}

	private void				SetEventTrigger(GameObject _object) {
		_objectEventTrigger = _object;
	}

	private void				SetItemArray(uint _array) {
		_itemArray = _array;
	}

	/// <summary>
	/// Turns the row's visible parts on before checking the mail. A null mail only logs, and the
	/// labels keep whatever text they had before.
	/// </summary>
	private void				CreateInvenBasic(MailDataBasic _basic) {
		_invenBasic = _basic;
		_objectNull.SetActive(false);

		AllClearIcon();

		_objectButton.SetActive(true);
		_objectBack.SetActive(true);
		_labelSender.gameObject.SetActive(true);
		_labelSenderTitle.gameObject.SetActive(true);
		_labelTimeOut.gameObject.SetActive(true);
		_labelTitle.gameObject.SetActive(true);

		if(_invenBasic == null) {
			GameUtil.Log("ItemInvenGridItem :: CreateItemInvenItem _itemInvenBasic == null");
		}
		else {
			// The row is highlighted when its position equals the last selection stored through
			// OnSelectArray.
			if(_itemArray == _selectArray) {
				_objectLineEffect.SetActive(true);
			}
			else {
				_objectLineEffect.SetActive(false);
			}

			ElementType		nType = (ElementType)_invenBasic.GetItemType();
			switch(nType) {
			case ElementType.ET_RANDOM_BOX : {
					RandomBoxBasic		randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_invenBasic.GetItemCode());
					if(randomBoxBasic != null) {
						_labelTitle.text = randomBoxBasic._name;
						
						GameObject		objectGUI = GetIcon(6);
						if(objectGUI == null)return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetUniqueIndex", _invenBasic.GetIndex());
						objectGUI.SendMessage("SetRandomBoxBasic", randomBoxBasic);
					}
				} break;
			case ElementType.ET_CHAR : {
					CharBasic			charBasic = CharInfoData.GetCharBasicByCode(_invenBasic.GetItemCode());
					if(charBasic != null) {
						_labelTitle.text = charBasic._name;
						
						GameObject		objectGUI = GetIcon(1);
						if(objectGUI == null) return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
							objectGUI.SendMessage("SetStar", charBasic);
						objectGUI.SendMessage("SetCharType", charBasic._type);
						// The level shows the mail's item count, raised to at least 1, against the
						// character's maximum level. For example, a count of 0 is shown as level
						// 1.
						objectGUI.SendMessage("SetLevelByData", new IconLevelData(Mathf.Max(1, _invenBasic.GetItemCount()), charBasic._growthInfo._maxLevel));
					}
				} break;
			case ElementType.ET_EQUIP : {
					EquipmentBasic		equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_invenBasic.GetItemCode());
					if(equipmentBasic != null) {
						_labelTitle.text = equipmentBasic._mainBasic._name;

						GameObject		objectGUI = GetIcon(2);
						if(objectGUI == null) return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetEquipmentBasic", equipmentBasic);
						objectGUI.SendMessage("SetEquipmentGrade");
					}
				} break;
			case ElementType.ET_SOUL_ITEM: {
					SoulItemExtendsData soulItem = new SoulItemExtendsData(_invenBasic.GetItemCode());
					if(soulItem.GetBasic() != null) {
						_labelTitle.text = soulItem.GetBasic()._fullName;

						GameObject objectGUI = GetIcon(19);
						if(objectGUI == null) return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetSoulItemExtendsData", soulItem);
						objectGUI.SendMessage("SetBackGoundSacle", Vector3.one);
					}
				} break;
			case ElementType.ET_RESOURCES : {
					ResourcesBasic		resourcesBasic = ResourcesData.GetResourcesBasicByCode(_invenBasic.GetItemCode());
					if(resourcesBasic != null) {
						_labelTitle.text = resourcesBasic._name;

						GameObject		objectGUI = GetIcon(6);
						if(objectGUI == null) return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetResourcesInvenBasic", resourcesBasic);
						// The count is set only when it is above 1, so a single resource shows no
						// count.
						if(_invenBasic.GetItemCount() > 1) objectGUI.SendMessage("SetItemCount", _invenBasic.GetItemCount());
					}
				} break;
			case ElementType.ET_COSTUME : {
					CostumeBasic	costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_invenBasic.GetItemCode());
					if(costumeBasic != null) {
						// Line breaks in a costume name are replaced with spaces so the title fits
						// on one line.
						_labelTitle.text = costumeBasic.GetCostumeName().Replace("\n", " ");
						
						GameObject		objectGUI = GetIcon(1);
						if(objectGUI == null) return;
						objectGUI.SetActive(true);
						objectGUI.SendMessage("SetCharPath", costumeBasic.GetCharDesignBasic()._uiIconImageName);
						objectGUI.SendMessage("DisableStar");
						objectGUI.SendMessage("DisableCharTypeIcon");
						objectGUI.SendMessage("DisableLevel");
					}
				} break;
			case ElementType.ET_DUELSWORD :
			case ElementType.ET_GOLD :
			case ElementType.ET_JEWELRY :
			case ElementType.ET_ESCORTSTONE :
			case ElementType.ET_ENERGY :
			case ElementType.ET_MOVEMENT :
			case ElementType.ET_MEDAL :
			case ElementType.ET_HONORPOINT :
			case ElementType.ET_ARENASWORD :
			case ElementType.ET_NEWSTAR_DUELSWORD:
			case ElementType.ET_MONSTER_HORN  : {
					_labelTitle.text = LocalTextData.GetCurrencyName(_invenBasic.GetItemType());

					GameObject		objectGUI = GetIcon(7);
					if(objectGUI == null) return;
					objectGUI.SetActive(true);
					objectGUI.SendMessage("SetCurrencyIcon", new CurrencyIconData(_invenBasic.GetItemType(), _invenBasic.GetItemCount()));
					objectGUI.SendMessage("SetItemCount", _invenBasic.GetItemCount());
				} break;
			}

			_labelSenderTitle.text = _invenBasic.GetMessageText();
			_labelSender.text = LocalTextData.GetLocalText(1040) + _invenBasic.GetSenderName();
			// 시간
			string timeString = LocalTextData.GetLocalText(1041);
			// The remaining seconds are cast to int and shown in the largest unit that applies.
			// Whole days alone are shown when at least one day remains, hours and minutes when at
			// least one hour remains, and minutes otherwise. For example, 5400 seconds gives 1
			// hour 30 minutes, and 90000 seconds gives 1 day with the hour dropped.
			System.TimeSpan t = new System.TimeSpan(0, 0, (int)_invenBasic.GetRecvRemainSeconds());
			string strTime = string.Empty;
			if( t.Days > 0)
				strTime = string.Format(" {0}{1}", t.Days, LocalTextData.GetLocalText(11));
			else if( t.Hours > 0 )
				strTime = string.Format(" {0}{1} {2}{3}", t.Hours, LocalTextData.GetLocalText(10),t.Minutes, LocalTextData.GetLocalText(9));
			else
				strTime = string.Format(" {0}{1}", t.Minutes, LocalTextData.GetLocalText(9));

			_labelTimeOut.text = timeString +  strTime;

		}
	}

	/// <summary>
	/// Fills a slot past the end of the mail list: shows the placeholder object and hides every
	/// content element, including the highlight.
	/// </summary>
	private void				NoneInvenBasic() {
		_objectNull.SetActive(true);

		AllClearIcon();

		_objectButton.SetActive(false);
		_objectBack.SetActive(false);
		_objectLineEffect.SetActive(false);
		_labelSender.gameObject.SetActive(false);
		_labelSenderTitle.gameObject.SetActive(false);
		_labelTimeOut.gameObject.SetActive(false);
		_labelTitle.gameObject.SetActive(false);
	}

	/// <summary>
	/// The highlight is always cleared first. A new selection is stored only when the row holds a
	/// mail, and the row lights up if the selection matches its position.
	/// </summary>
	private void				OnSelectArray(uint _array) {
		_objectLineEffect.SetActive(false);
		if(_invenBasic == null) return;

		_selectArray = _array;

		if(_itemArray == _selectArray) {
			_objectLineEffect.SetActive(true);
		}
	}

	/// <summary>
	/// Sends the selection before the receive request. These messages are synchronous, so the owner
	/// window has already been given this row's mail by the time it receives.
	/// </summary>
	public void					ReceiveClick() {
		_objectEventTrigger.SendMessage("OnSelectItem", _itemArray);
		_objectEventTrigger.SendMessage("ReceiveButton");
	}

	public void					ColliderClick() {
		_objectEventTrigger.SendMessage("OnSelectItem", _itemArray);
	}
}
