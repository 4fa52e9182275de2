/*
 * Fills a skill panel for one character: help text, skill name, current and maximum level,
 * cooldown, target type, and a row of five lazily created icons (one skill-range icon, then four
 * buff icons). Callers send SetViewerType, optionally SetInvenBasic, then
 * SetSkillByBattleCharData. That last call builds the icons, fills the labels, and picks which
 * buttons and markers to show from the viewer type and the level headroom. Icon clicks come back
 * through OnSelectTrigger, which reads the buff list kept by the last SetSkillBuffIcon call.
 */
using UnityEngine;

public class CharAbilltySkillInfo : MonoBehaviour {

	/// <summary>
	/// Slot 0 holds the skill-range icon and slots 1 to 4 hold buff icons; every slot stays null
	/// until CreateIcon runs.
	/// </summary>
	private GameObject[] _objectSkillBuffIcon = new GameObject[5];

	public GameObject	_objectButton;
	public GameObject	_objectPreviewButtonBig;
	public GameObject	_objectIssueIcon;
	public GameObject	_objectIssueIconTab;
	public UILabel		_labelHelp;
	public UILabel		_labelSkillName;
	public UILabel		_labelSkillLevel;
	public UILabel		_labelSkillTarget;
	public UILabel		_labelSkillCool;
	public UILabel		_labelSkillMaxLevel;
	public GameObject	_objectSort;

	public Color		_attackTypeColorTop;
	public Color		_attackTypeColorBottom;

	public Color		_buffTypeColorTop;
	public Color		_buffTypeColorBottom;

	public Vector3[]	_iconPos = new Vector3[5];
	public Vector3		_iconScale = new Vector3(0.8f, 0.8f, 1.0f);
	private SkillBasic	_skillBasic;

	private int					_charViewerType;
	private CharInvenBasic		_charInvenBasic;
	private BattleCharData		_charData;
	private CharSkillBuffExtendBasicList	_extendBasicList;

	void CreateIcon()
	{
		// Slot 0 doubles as the created flag, so icons are built once per component and reused on
		// later calls.
		if(_objectSkillBuffIcon[0] == null)
		{
			Transform transform=null;

			_objectSkillBuffIcon[0] = Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			transform = _objectSkillBuffIcon[0].transform;
			transform.parent			= this.transform;
			transform.localScale		= _iconScale;
			transform.localPosition		= _iconPos[0];

			_objectSkillBuffIcon[0].SetActive(false);


			for(int i=1; i<5; ++i)
			{
				_objectSkillBuffIcon[i] = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
				_objectSkillBuffIcon[i].SendMessage("SetEventTrigger", this.gameObject);
				// Buff icons get indexes 1 to 4, which come back as the _index of OnSelectTrigger.
				_objectSkillBuffIcon[i].SendMessage("SetUniqueIndex", (uint)i);
				transform					= _objectSkillBuffIcon[i].transform;
				transform.parent			= this.transform;
				transform.localScale		= _iconScale;
				transform.localPosition		= _iconPos[i];

				_objectSkillBuffIcon[i].SetActive(false);
			}
		}

	}


	void SetViewerType(int _type)
	{
		// Clearing this drops a stale inventory record from an earlier character, so SetInvenBasic
		// must follow SetViewerType to take effect.
		_charInvenBasic				= null;
		_charViewerType				= _type;
	}


	void SetInvenBasic(CharInvenBasic _invenBasic)
	{
		_charInvenBasic			= _invenBasic;
	}

	void SetSkillByBattleCharData(BattleCharData _data)
	{
		CreateIcon();

		_charData							= _data;

		CharGrowthBasic	charGrowthBasic		= _charData.GetChar()._growthInfo;

		int	currentSkillLevel				= _charData.GetTotalSkillLevel();
		// Max level is the growth cap plus the soul item bonus: a cap of 5 and a bonus of 2 give
		// 7. Without growth info the cap counts as 0, so only the bonus remains.
		int	maxSkillLevel					= (charGrowthBasic != null ? charGrowthBasic._skillGrowMaxLevel : 0) + _charData.GetAddSoulItemSkillLevel();

		_skillBasic							= _charData.GetSkill();

		if(_skillBasic == null)
		{
			GameUtil.Log("SetSkillByBattleCharData is SkillBasic null " + _charData.GetChar()._name);
		}
		else
		{
			_labelHelp.text							= _charData.GetChar()._help;
			_labelSkillName.text					= _skillBasic._name;
			_labelSkillLevel.text					= currentSkillLevel.ToString();
			// The cooldown is shown as the stored count plus one, so a count of 2 displays as 3
			// followed by local text 317.
			_labelSkillCool.text					= (_skillBasic._coolTimeCount + 1).ToString() + LocalTextData.GetLocalText(317);

			SetText(_skillBasic);

			SetSkillBuffIcon(_charData.GetChar());
		}

		if(charGrowthBasic == null)
		{
			GameUtil.Log("SetSkillByBattleCharData is CharGrowthBasic null " + _charData.GetChar()._name);
		}
		else
		{
			_labelSkillMaxLevel.text				= string.Format("/{0}", maxSkillLevel);
		}

		_objectSort.SendMessage("Sort");

		// Every button and marker is hidden first, so only the viewer-type branch below decides
		// what shows; a viewer type not listed leaves them all hidden.
		_objectButton.SetActive(false);
		_objectIssueIcon.SetActive(false);
		_objectIssueIconTab.SetActive(false);

		_objectPreviewButtonBig.SetActive(false);

		switch((CharViewerType)_charViewerType)
		{
		case CharViewerType.CVT_INVEN_SELECT:

			// At level 4 of 7 the button shows, and the markers appear only if an inventory record
			// was sent and it allows a skill-up. At 7 of 7 the preview button shows instead,
			// unless the max is 0.
			if(currentSkillLevel < maxSkillLevel)
			{
				_objectButton.SetActive(true);

				if(_charInvenBasic != null)
				{
					if(_charInvenBasic.IsAbleSkillup())
					{
						_objectIssueIcon.SetActive(true);

						_objectIssueIconTab.SetActive(true);

					}
				}
			}
			else
			{
				if(maxSkillLevel != 0)
				{
					_objectPreviewButtonBig.SetActive(true);
				}
			}
		break;
		case CharViewerType.CVT_NORMAL:
		case CharViewerType.CVT_NEW:
		case CharViewerType.CVT_OTHER_PLAYER_CHAR:
		case CharViewerType.CVT_JUST_DISPLAY_CHAR:
			if(maxSkillLevel != 0)
			{
				_objectPreviewButtonBig.SetActive(true);
			}
		break;
		}
	}

	void SetText(SkillBasic _skillBasic)
	{
		// Skill types 1, 2 and 4 get the attack gradient; every other type gets the buff gradient.
		if(_skillBasic._type == 1 || _skillBasic._type == 4 || _skillBasic._type == 2)
		{
			_labelSkillTarget.gradientTop = _attackTypeColorTop;
			_labelSkillTarget.gradientBottom = _attackTypeColorBottom;
		}
		else
		{
			_labelSkillTarget.gradientTop = _buffTypeColorTop;
			_labelSkillTarget.gradientBottom = _buffTypeColorBottom;
		}

		_labelSkillTarget.text		= SkillInfoData.GetSkillTargetSearchTypeLocalText(_skillBasic._searchType);
	}

	void SetSkillBuffIcon(CharBasic _charBasic)
	{
		CharSkillBuffInfoBasic	skillBuffBasic		= SkillInfoData.GetCharSkillBuffInfoBasic(_charData.GetChar());

		// The buff list is chosen by total skill level and kept so that OnSelectTrigger can look
		// up tooltips later.
		_extendBasicList	= skillBuffBasic.GetSkillLevelInfo(_charData.GetTotalSkillLevel());

		// With no entry for this level, a message box is shown when the manager exists, and the
		// icons keep whatever state they had.
		if(_extendBasicList == null)
		{
			if(FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData("스킬없음 :" + _charData.GetTotalSkillLevel().ToString()));
			}

			return;
		}

		for(int i=0, iEnd=_extendBasicList._itemList.Count; i<iEnd; ++i)
		{
			//스킬 아이콘은 무조건 있음
			if(i == 0)
			{
				_objectSkillBuffIcon[i].SetActive(true);

				_objectSkillBuffIcon[0].SendMessage("SetSkillBasic", _extendBasicList._skillBasic);

			}
			else
			{
				_objectSkillBuffIcon[i].SetActive(true);

				// A buff entry turns on the icon's collider so it can be clicked; the upgrade type
				// then adds lock text only in the NONE and LOCK cases.
				if(_extendBasicList._itemList[i]._buffBasic != null)
				{
					_objectSkillBuffIcon[i].SendMessage("SetBuffBasic", _extendBasicList._itemList[i]._buffBasic);
					_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", true);

					switch((CharSkillBuffUpgradeDataType)_extendBasicList._itemList[i]._charSkillBuffUpgradeDataType)
					{
						case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
						// In slot 4 the NONE case shows lock text 2223 unless the character's grow
						// type is 3.
						if(i == 4)
						{
							if(_charBasic._growType != 3)
							{
								_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
							}
						}
						break;

						case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:

							if(i == 4)
							{
								_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
							}
							else
							{
								// Other locked slots show their unlock level: an unlock level of 3
								// gives "+3 " followed by local text 1750.
								_objectSkillBuffIcon[i].SendMessage("SetLockText", string.Format("+{0} {1}", _extendBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
							}
						break;
						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
						break;

						case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
						break;

						case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
						break;
					}
					
				}
				else
				{
					// An empty slot 4 is hidden, while empty slots 1 to 3 stay visible as empty
					// icons that cannot be clicked.
					if(i == 4)
					{
						_objectSkillBuffIcon[i].SetActive(false);
					}
					else
					{
						_objectSkillBuffIcon[i].SendMessage("SetEmptySkillBuffIcon");
						_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", false);
					}

				}
			}
		}
	}

	void OnNewSkill(int _skillSlotIndex)
	{
		if(_objectSkillBuffIcon[_skillSlotIndex] == null)
			return;

		_objectSkillBuffIcon[_skillSlotIndex].SetActive(true);
		_objectSkillBuffIcon[_skillSlotIndex].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2230));
	}

	void OnSelectTrigger(uint	_index)
	{
		if(_extendBasicList == null)
			return;

		// Index 0 is the skill-range icon, which has no tooltip.
		if(_index == 0)
			return;

		//버프툴팁 월드에 보여줌
		if(_extendBasicList._itemList.Count > _index)
		{
			if(_extendBasicList._itemList[(int)_index]._buffBasic == null)
			{
				return;
			}

			if(FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_extendBasicList._itemList[(int)_index]._buffBasic));
			}
		}
	}
}
