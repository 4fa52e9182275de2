/*
 * Shows one soul item dictionary entry as a character icon with a star-coloured name plus up to
 * three soul item slot icons. Awake builds the icons from inspector positions and scales and tags
 * them with unique indexes 0 to 3. SetDictionaryBasic fills them. OnSelectTrigger turns a clicked
 * icon's index back into a slot state and opens the matching viewer.
 */
using UnityEngine;

public class DictionarySoulItemGridItem : MonoBehaviour
{
	public GameObject	_objectCharName;
	public GameObject	_objectNewIcon;

	public Vector3	_charIconPos;
	public Vector3	_charIconScale;
	/// <summary>
	/// Needs at least three entries, one position per slot icon.
	/// </summary>
	public Vector3[]	_soulItemIconPos;
	public Vector3		_soulItemIconScale;

	/// <summary>
	/// Name colours are indexed by star minus one, so each array needs an entry for every star
	/// value used.
	/// </summary>
	public Color[]	_colorNormalChar;
	public Color[]	_colorAwakeChar;
	public Color[]	_colorAwakenCompletChar;

	private	GameObject	_objectCharIcon;
	private	GameObject[]	_slotIcon	= new GameObject[3];

	private	SoulItemDictionaryBasic		_dicBasic;
	private GameObject	_objectEventTrigger;

	private void	Awake()
	{
		Transform	transformLocal;
		Transform	transformParent;

		transformParent = transform;

		_objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
		transformLocal = _objectCharIcon.transform;
		transformLocal.parent = transformParent;
		transformLocal.localScale    = _charIconScale;
		transformLocal.localPosition = _charIconPos;
		_objectCharIcon.SendMessage("SetEventTrigger", gameObject);
		// The character icon gets unique index 0 and the slot icons 1 to 3; OnSelectTrigger casts
		// these indexes to SoulItemSlotState.
		_objectCharIcon.SendMessage("SetUniqueIndex", GameUtil.ParseUInt((uint)0));
		_objectCharIcon.SetActive(false);

		for (int i = 0; i < 3; ++i)
		{
			_slotIcon[i] = Instantiate(Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject))	as GameObject, Vector3.zero, Quaternion.identity);
			_slotIcon[i].transform.parent		= transformParent;
			_slotIcon[i].transform.localPosition= (_soulItemIconPos[i]);
			_slotIcon[i].transform.localScale	= _soulItemIconScale;
			_slotIcon[i].SendMessage("SetEventTrigger", gameObject);
			_slotIcon[i].SendMessage("SetUniqueIndex", (uint)(i + 1));
			_slotIcon[i].SetActive(false);
		}
	}

	private void	SetEventTrigger(GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	private	void	SetDictionaryBasic(SoulItemDictionaryBasic	_basic)
	{
		_dicBasic = _basic;
		SetCharIcon();
		SetSlot(0);
		SetSlot(1);
		SetSlot(2);

		// The new-title label is fetched from _dicBasic before the null check below.
		NewTitleDictionaryBasic	_newTitleDictionaryBasic	= SoulItemDictionaryData.GetDicinaryItemNewSoulItemLabel(_dicBasic);

		// The new icon shows only when the entry has a nonzero title code.
		if (_basic != null && _basic._titleCode != 0)
		{
			_objectNewIcon.SetActive(true);

			_objectNewIcon.SendMessage("SetTitleCodeObject", _newTitleDictionaryBasic);
		}
		else
		{
			_objectNewIcon.SetActive(false);
		}
	}

	private	void	SetCharIcon()
	{
		CharBasic	charBasic	= _dicBasic._charBasic;

		_objectCharName.SetActive(false);
		if (charBasic == null)
			return;
		_objectCharIcon.SetActive(true);

		_objectCharIcon.SendMessage("DisableLevel");
		_objectCharIcon.SendMessage("SetDisable", false);

		_objectCharIcon.SendMessage("SetStar", charBasic);
		_objectCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", charBasic._type);

		Color		nameColor;
		// Grow type 3 picks the awaken-complete colours, any other positive grow type the awake
		// colours, and zero or less the normal colours.
		if (charBasic._growType == 3)
			nameColor = _colorAwakenCompletChar[charBasic._star - 1];
		else if (charBasic._growType > 0)
			nameColor = _colorAwakeChar[charBasic._star - 1];
		else
			nameColor = _colorNormalChar[charBasic._star - 1];

		_objectCharName.SetActive(true);
		_objectCharName.SendMessage("SetTextColor", nameColor);
		_objectCharName.SendMessage("SetText", charBasic._name);
	}

	private	void	SetSlot(int _array)
	{
		SoulItemBasic soulItemBasic = _dicBasic.GetSoulItemBasicByArray(_array);

		if (soulItemBasic != null)
		{
			// 할당된  슬롯들 보여주기.
			_slotIcon[_array].SetActive(true);
			_slotIcon[_array].SendMessage("SetSoulItemIcon", soulItemBasic);
			// A slot is drawn disabled until the soul item is collected.
			bool bSlotEnable = SoulItemInvenManager.IsCollection(soulItemBasic._code);
			_slotIcon[_array].SendMessage("SetDisable", !bSlotEnable);
		}
		else
		{
			// 미할당 슬롯은 제거하기
			_slotIcon[_array].SetActive(false);
		}
	}

	private	void	OnSelectTrigger(uint _index)
	{
		if (_objectEventTrigger == null)
			return;

		SoulItemSlotState	state	= (SoulItemSlotState)((int)_index);
		switch (state)
		{
		case SoulItemSlotState.NONE:
			{
				if (_objectEventTrigger == null)
					return;
				CharBasic	charBasic	= _dicBasic._charBasic;
				if (charBasic == null)
					return;

				if (_objectEventTrigger.activeInHierarchy)
					_objectEventTrigger.SendMessage("ShowCharViewer", charBasic);
				break;
			}
		case SoulItemSlotState.SISS_SLOT1:
		case SoulItemSlotState.SISS_SLOT2:
		case SoulItemSlotState.SISS_SLOT3:
			{

				// Slot indexes 1 to 3 map to array positions 0 to 2.
				SoulItemBasic soulItemBasic = _dicBasic.GetSoulItemBasicByArray((int)_index - 1);
				if (soulItemBasic == null)
					return;
				if (FindObjectManager.instance)
				{
					// The viewer key is code * 100 + max level, e.g. code 57 with max level 5
					// gives 5705.
					int	code	= soulItemBasic._code * 100 + soulItemBasic.GetMaxLevel();
					FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)ElementType.ET_SOUL_ITEM, code, 0));
				}
			}
			break;
		}
	}
}
