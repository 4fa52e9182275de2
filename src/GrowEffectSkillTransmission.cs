/*
 * Plays a skill-up result effect for one character. SetEffect builds the five icon slots once.
 * SetSkillUpResultEffect then restarts the animation, hides the slots and, when the request
 * carries character info, shows the card sprite, the total skill level and the per-slot changes
 * set by CheckNewAndUpgradeSkill. Slot 0 holds the skill icon and slots 1 to 4 hold buff icons,
 * whose first contents come from the level just below the current total. While _isSkillupEvent is
 * set, closing is refused; timed coroutines call GrowEffectEnd, which clears the flag and shows
 * the close button.
 */
using System.Collections;
using UnityEngine;

public class GrowEffectSkillTransmission : MonoBehaviour
{
	public Animation _animParent;

	public UISprite _spriteChar;

	public GameObject _objectSkillSort;

	public UILabel _labelSkillName;

	public UILabel _labelSkillLevel;

	public Transform[] _iconParent;

	public Animation[] _newAnimList;

	public GameObject[] _objectAdd;

	public GameObject _objectCloseButton;

	/// <summary>
	/// Indexed by slot: 0 is the skill range icon and 1 to 4 are buff icons. CreateIcon fills it
	/// and CheckNewAndUpgradeSkill reads it by index, so _iconParent also needs at least five
	/// entries.
	/// </summary>
	private GameObject[] _objectSkillBuffIcon = new GameObject[5];

	private GameObject _eventTrigger;

	private CharInvenBasic _charInvenBasic;

	/// <summary>
	/// Set from the start of an effect until GrowEffectEnd; OnClose and OnClickBackground do
	/// nothing while it is true.
	/// </summary>
	private bool _isSkillupEvent;

	private CharGrowthUpRequestData _growthUpRequestData;

	/// <summary>
	/// Skill data for the character's current total skill level. OnSelectTrigger reads it, and it
	/// stays null until the first CheckNewAndUpgradeSkill.
	/// </summary>
	private CharSkillBuffExtendBasicList _currentBasicList;

	public string _animName = "charskillup_Anim";

	public Vector3 _iconScale = new Vector3(0.8f, 0.8f, 1f);

	private void CreateIcon()
	{
		// Slot 0 marks that all five icons exist, so they are made once per component and reused
		// by later effects.
		if (_objectSkillBuffIcon[0] == null)
		{
			_objectSkillBuffIcon[0] = Object.Instantiate(Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform iconTransform = _objectSkillBuffIcon[0].transform;
			iconTransform.parent = _iconParent[0];
			iconTransform.localScale = _iconScale;
			iconTransform.localPosition = Vector3.zero;
			_objectSkillBuffIcon[0].SetActive(false);
			for (int i = 1; i < 5; i++)
			{
				_objectSkillBuffIcon[i] = Object.Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
				// Buff icons receive this object and their slot number, 1 to 4; the skill icon in
				// slot 0 gets neither.
				_objectSkillBuffIcon[i].SendMessage("SetEventTrigger", base.gameObject);
				_objectSkillBuffIcon[i].SendMessage("SetUniqueIndex", (uint)i);
				iconTransform = _objectSkillBuffIcon[i].transform;
				iconTransform.parent = _iconParent[i];
				iconTransform.localScale = _iconScale;
				iconTransform.localPosition = Vector3.zero;
				_objectSkillBuffIcon[i].SetActive(false);
			}
		}
	}

	private void OnEnable()
	{
		for (int i = 0; i < _objectAdd.Length; i++)
		{
			if (!(_objectAdd[i] == null))
			{
				_objectAdd[i].SetActive(false);
			}
		}
		_objectCloseButton.SetActive(false);
	}

	private void SetEventTrigger(GameObject _object)
	{
		_eventTrigger = _object;
	}

	public void OnClose()
	{
		// Ignored while the effect runs, so closing only works after GrowEffectEnd.
		if (!_isSkillupEvent)
		{
			if (_eventTrigger != null)
			{
				_eventTrigger.SendMessage("OnCloseGrowEffect");
			}
			base.gameObject.SetActive(false);
		}
	}

	public void OnClickBackground()
	{
		if (!_isSkillupEvent)
		{
			OnClose();
		}
	}

	private void SetEffect(CharGrowthUpRequestData _data)
	{
		CreateIcon();
		_growthUpRequestData = _data;
		SetSkillUpResultEffect();
		// This sets the sprite again after SetSkillUpResultEffect, which has already done so. With
		// no request data or no CharInfo the sprite is left as it is.
		if (_growthUpRequestData != null && _growthUpRequestData.CharInfo != null)
		{
			ChangeSpriteByPath(_charInvenBasic.GetCharDesignBasic()._uiCardImageName);
		}
	}

	private void SetSkillUpResultEffect()
	{
		_animParent.Stop();
		// Stopping first makes a repeated call replay the animation from its start.
		_animParent.Play(_animName);
		ObjectDisable();
		_isSkillupEvent = true;
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._skillupSuccess);
		if (_growthUpRequestData != null)
		{
			_charInvenBasic = _growthUpRequestData.CharInfo;
			if (_charInvenBasic != null)
			{
				ChangeSpriteByPath(_charInvenBasic.GetCharDesignBasic()._uiCardImageName);
				_labelSkillLevel.text = string.Format("+{0}", _charInvenBasic.GetTotalSkillLevel().ToString());
				CheckNewAndUpgradeSkill(_growthUpRequestData);
			}
			else
			{
				// Without character info there is nothing to show, so the effect ends at once and
				// only the close button appears.
				GrowEffectEnd();
			}
		}
		else
		{
			GrowEffectEnd();
		}
	}

	private void GrowEffectEnd()
	{
		_isSkillupEvent = false;
		_objectCloseButton.SetActive(true);
	}

	private void ChangeAtlasByName(string _name)
	{
		// Fetches the atlas only when none is set or its name differs, so showing the same card
		// again does not fetch it again.
		if (!(_spriteChar.atlas != null) || !(_spriteChar.atlas.name == _name))
		{
			_spriteChar.atlas = nguiSpriteManager.GetAtlas(_name);
		}
	}

	private void ChangeSpriteByName(string _name)
	{
		if (!(_spriteChar.spriteName == _name))
		{
			_spriteChar.spriteName = _name;
		}
	}

	private void ChangeSpriteByPath(string _path)
	{
		// The path holds the atlas and sprite names joined by '*'. For example, "AtlasA*Card01"
		// gives atlas "AtlasA" and sprite "Card01". A path without '*' yields one part and is only
		// logged, and any parts after the second are ignored.
		string[] pathParts = _path.Split('*');
		if (pathParts.Length < 2)
		{
			GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _path);
		}
		else
		{
			ChangeAtlasByName(pathParts[0]);
			ChangeSpriteByName(pathParts[1]);
		}
	}

	private void CheckNewAndUpgradeSkill(CharGrowthUpRequestData _growInfoData)
	{
		// Two levels are compared: the new total and the one just below it. With a total of 6,
		// _currentBasicList is level 6 and skillLevelInfo is level 5.
		CharSkillBuffInfoBasic charSkillBuffInfoBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_charInvenBasic.GetCharBasic());
		int totalSkillLevel = _growInfoData.CharInfo.GetTotalSkillLevel();
		int totalSkillLevel2 = totalSkillLevel - 1;
		_currentBasicList = charSkillBuffInfoBasic.GetSkillLevelInfo(totalSkillLevel);
		CharSkillBuffExtendBasicList skillLevelInfo = charSkillBuffInfoBasic.GetSkillLevelInfo(totalSkillLevel2);
		_labelSkillName.text = _currentBasicList._skillBasic._name;
		// Each slot is first filled from the level data, then marked by its result type from the
		// request.
		for (int i = 0; i < 5; i++)
		{
			if (i == 0)
			{
				_objectSkillBuffIcon[i].SetActive(true);
				_objectSkillBuffIcon[i].SendMessage("SetSkillBasic", _currentBasicList._skillBasic);
				_objectSkillBuffIcon[i].SendMessage("SetSkillPositionType", SkillTooltipShowPositionType.STSPT_SKILLUP_RESULT);
			}
			else
			{
				// Buff slots start with the lower level's buff; a new buff reaches its slot later
				// through DelaySetSkillBuffIcon.
				BuffBasic buffBasic = skillLevelInfo._itemList[i]._buffBasic;
				if (buffBasic != null)
				{
					_objectSkillBuffIcon[i].SetActive(true);
					_objectSkillBuffIcon[i].SendMessage("SetBuffBasic", buffBasic);
					_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", true);
					// Lock text follows the current level's entry. Slot 4 gets local text 2223,
					// and other slots get '+' and their unlock level before local text 1750, so
					// unlock level 8 gives "+8 " followed by that text.
					if ((CharSkillBuffUpgradeDataType)_currentBasicList._itemList[i]._charSkillBuffUpgradeDataType == CharSkillBuffUpgradeDataType.CSBUDT_LOCK)
					{
						if (i == 4)
						{
							_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
						}
						else
						{
							_objectSkillBuffIcon[i].SendMessage("SetLockText", string.Format("+{0} {1}", _currentBasicList._itemList[i]._unLockLevel, LocalTextData.GetLocalText(1750)));
						}
					}
					else if (i == 4 && _charInvenBasic.GetCharBasic()._growType != 3)
					{
						_objectSkillBuffIcon[i].SendMessage("SetLockText", LocalTextData.GetLocalText(2223));
					}
				}
				else if (i == 4)
				{
					_objectSkillBuffIcon[i].SetActive(false);
				}
				else
				{
					_objectSkillBuffIcon[i].SetActive(true);
					_objectSkillBuffIcon[i].SendMessage("SetEmptySkillBuffIcon");
					_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", false);
				}
			}
			// Default, NONE and LOCK keep the slot as set above. NEW and NEW_UPGRADE play the slot
			// animation, label the slot and schedule the current-level buff. UPGRADE and
			// UPGRADE_EXTEND break out to the shared label below.
			switch (_growInfoData.GetSkillUpResultType(i))
			{
			default:
				continue;
			case CharSkillBuffUpgradeDataType.CSBUDT_NEW:
			{
				if (_newAnimList[i] != null)
				{
					_newAnimList[i].Play("charskillup_Anim2");
				}
				string localText = LocalTextData.GetLocalText(2230);
				_objectSkillBuffIcon[i].SetActive(true);
				_objectSkillBuffIcon[i].SendMessage("SetUpgradeInfo", localText);
				StartCoroutine(DelaySetSkillBuffIcon(_objectSkillBuffIcon[i], _currentBasicList._itemList[i]._buffBasic, localText));
				continue;
			}
			case CharSkillBuffUpgradeDataType.CSBUDT_NEW_UPGRADE:
			{
				if (_newAnimList[i] != null)
				{
					_newAnimList[i].Play("charskillup_Anim2");
				}
				string localText = LocalTextData.GetLocalText(2229);
				_objectSkillBuffIcon[i].SetActive(true);
				_objectSkillBuffIcon[i].SendMessage("SetUpgradeInfo", localText);
				StartCoroutine(DelaySetSkillBuffIcon(_objectSkillBuffIcon[i], _currentBasicList._itemList[i]._buffBasic, localText));
				continue;
			}
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
				break;
			case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
			case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
				continue;
			}
			// Reached only for UPGRADE and UPGRADE_EXTEND, which keep the buff already shown and
			// only add the upgrade label.
			_objectSkillBuffIcon[i].SetActive(true);
			_objectSkillBuffIcon[i].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2229));
		}
		// Sort is sent once all five slots have their final active state.
		_objectSkillSort.SendMessage("Sort");
		// Ends the effect after two seconds. Each delayed icon also starts a one-second timer, and
		// every timer that finishes calls GrowEffectEnd, which only sets the same state again.
		StartCoroutine("DelayEndEffect", 2f);
	}

	private IEnumerator DelaySetSkillBuffIcon(GameObject _objectIcon, BuffBasic _basic, string _newLocalText)
	{
		// Waits a second so the lower-level buff is shown before the current-level one replaces
		// it.
		yield return new WaitForSeconds(1f);
		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("SetBuffBasic", _basic);
		_objectIcon.SendMessage("SetUpgradeInfo", _newLocalText);
		StartCoroutine("DelayEndEffect", 1f);
	}

	private IEnumerator DelayEndEffect(float _sec)
	{
		yield return new WaitForSeconds(_sec);
		GrowEffectEnd();
	}

	private void ObjectDisable()
	{
		for (int i = 0; i < _objectSkillBuffIcon.Length; i++)
		{
			if (!(_objectSkillBuffIcon[i] == null))
			{
				_objectSkillBuffIcon[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The index is the slot number each buff icon received in CreateIcon. Nothing happens before
	/// any effect has run, for slot 0, for an index past the current list, or for an entry without
	/// a buff.
	/// </summary>
	private void OnSelectTrigger(uint _index)
	{
		if (_currentBasicList == null)
		{
			return;
		}

		if (_index == 0)
		{
			return;
		}

		if (_currentBasicList._itemList.Count > _index)
		{
			if (_currentBasicList._itemList[(int)_index]._buffBasic == null)
			{
				return;
			}
			// The tooltip is shown only when the FindObjectManager instance exists.
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_currentBasicList._itemList[(int)_index]._buffBasic));
			}
		}
	}
}
