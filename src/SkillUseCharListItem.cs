/*
 * One character row in a buff's user list. It shows the character's name and icon and fills five
 * icon slots from skill level info 0: one skill icon and four buff icons. CreateSkillBuffIcon
 * creates the icons once per row, and SetSkillIcon refills them each time SetCharData gives the
 * row a new character. The info button sends the character back to the grid, and OnSelectTrigger
 * opens a tooltip for the buff in a slot chosen by index.
 */
using UnityEngine;

public class SkillUseCharListItem : MonoBehaviour 
{
	public GameObject _objectCharName;
	public GameObject _objectCharIcon;

	private GameObject 			_objectItemListGrid;
    private CharSkillBuffExtendBasicList	_extendBasicList;

	private CharBasic 			_charBasic;
    /// <summary>
    /// Slot 0 holds the skill icon and slots 1 to 4 hold buff icons. CreateSkillBuffIcon fills the
    /// array on first use.
    /// </summary>
    private GameObject[] 		_objectSkillIcons 		= new GameObject[5];
	/// <summary>
	/// Assigned in the inspector; it needs at least five parents, one for each icon slot.
	/// </summary>
	public Transform[]			_transformSkillIcons;

	public void OnClickInfo() 
	{
		if(_charBasic == null) {
			return;
		}

		if(_objectItemListGrid != null && _objectItemListGrid.activeInHierarchy) {
			_objectItemListGrid.SendMessage("OnClickInfo", _charBasic);
		}
	}

	private void SetTrigger(GameObject _objectGrid) 
	{
		_objectItemListGrid = _objectGrid;
	}

	private void SetCharData(int _charCode) 
	{
		_charBasic = CharInfoData.GetCharBasicByCode(_charCode);
		// A code that is not found is logged and leaves _charBasic null, so OnClickInfo ignores
		// the row.
		if(_charBasic == null) {
			GameUtil.Log("Not Find CharCode : " + _charCode);
			return;
		}

		_objectCharName.SendMessage("SetText", _charBasic._name);
		_objectCharIcon.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);

		// The icons must exist before SetSkillIcon, which uses every slot of the array.
		CreateSkillBuffIcon();
		SetSkillIcon();
	}

	private void SetSkillIcon()
	{
		CharSkillBuffInfoBasic skillBuffBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_charBasic);

		if(skillBuffBasic == null) {
			return;
		}

		// Only level info 0 is used. Slots 1 to 4 index its _itemList directly, so it needs at
		// least five entries.
		_extendBasicList = skillBuffBasic.GetSkillLevelInfo(0);

		for(int i = 0; i < 5; ++i) {
			if(i == 0) {
				_objectSkillIcons[i].SetActive(true);
				_objectSkillIcons[i].SendMessage("SetSkillBasic", _extendBasicList._skillBasic);
				_objectSkillIcons[i].SendMessage("SetSkillPositionType", SkillTooltipShowPositionType.STSPT_CHAR_CARD_ABILLTY);
			} else {
				_objectSkillIcons[i].SetActive(true);

				if(_extendBasicList._itemList[i]._buffBasic == null) {
					// Without a buff, slot 4 is hidden. Slots 1 to 3 show an empty icon with its
					// collider off, so they cannot be clicked.
					if(i == 4) {
						_objectSkillIcons[i].SetActive(false);
					} else {
		                _objectSkillIcons[i].SendMessage("SetEmptySkillBuffIcon");
						_objectSkillIcons[i].SendMessage("OnColliderEnabled", false);
					}
				} else {
					_objectSkillIcons[i].SetActive(true);
					_objectSkillIcons[i].SendMessage("SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
					_objectSkillIcons[i].SendMessage("OnColliderEnabled", true);

					// The upgrade type only decides the lock text; the upgrade and new types add
					// none.
					switch((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType) {
						case CharSkillBuffUpgradeDataType.CSBUDT_NONE: {
									// On slot 4, the none type still shows lock text 2223 unless
									// the character's grow type is NPC.
									if(i == 4 && _charBasic._growType != (int)GrowType.GT_NPC) {
                            			_objectSkillIcons[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
			                        }
							   }
							break;
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
						case CharSkillBuffUpgradeDataType.CSBUDT_NEW: {
							}
							break;
						case CharSkillBuffUpgradeDataType.CSBUDT_LOCK: {
								if(i == 4) {
									_objectSkillIcons[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
								} else {
									// Other locked slots show the unlock level before text 1750;
									// for example, unlock level 3 gives "+3 " followed by that
									// text.
									_objectSkillIcons[i].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
			                    }
							}
							break;
					}
				}
			}
		}
	}

    private void CreateSkillBuffIcon() 
    {
        // Slot 0 stands for the whole set, so the icons are made only on the first call and reused
        // when the row is recycled.
        if(_objectSkillIcons[0] == null) {
			Transform tr = null;
            _objectSkillIcons[0] = GameObject.Instantiate((Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
			tr = _objectSkillIcons[0].transform;
			tr.parent = _transformSkillIcons[0];
			tr.localScale = Vector3.one;
			tr.localPosition = Vector3.zero;
            _objectSkillIcons[0].SetActive(false);

            for (int i = 1; i < 5; ++i)
            {
                _objectSkillIcons[i] = GameObject.Instantiate((Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity) as GameObject;
                _objectSkillIcons[i].SendMessage("SetEventTrigger", gameObject);
                // Each buff icon gets this row as its event target and its slot number as a uint
                // index, the same kind of index OnSelectTrigger receives.
                _objectSkillIcons[i].SendMessage("SetUniqueIndex", (uint)i);
                tr = _objectSkillIcons[i].transform;
                tr.parent = _transformSkillIcons[i];
                tr.localScale = Vector3.one;
                tr.localPosition = Vector3.zero;
                _objectSkillIcons[i].SetActive(false);
            }
        }
    }

    private void OnSelectTrigger(uint _index)
    {
        // Index 0 is the skill slot, so it opens no buff tooltip. Nothing happens before level
        // info has been loaded.
        if(_extendBasicList == null || _index == 0) {
            return;
        }

        // The bounds check and the null-buff check leave out-of-range or empty slots without a
        // tooltip.
        if(_extendBasicList._itemList.Count > (int)_index) {
            if (_extendBasicList._itemList[(int)_index]._buffBasic == null)
                return;

            if(FindObjectManager.instance != null) {
                FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic));
            }
        }
    }
}
