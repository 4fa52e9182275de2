/*
 * Plays skill-up results for several characters one after another. SetEffect keeps the requests,
 * collects the target indices of those that used materials into _skillupSuccesList and starts the
 * chain. SetSkillUpResultEffect shows the entry at _listArray and advances it, and
 * CheckNewAndUpgradeSkill fills the five icon slots and starts WaitNextEffect, which calls
 * SetSkillUpResultEffect again until the list is used up and GrowEffectEnd runs. OnClickSkip stops
 * the timers and jumps to the last entry. With more than one entry, the skip button appears during
 * playback and the result window opens at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrowEffectSkillup : MonoBehaviour
{
	/// <summary>
	/// Found by name through FindObjectManager in Awake; it stays null without that manager, and
	/// every use checks for null.
	/// </summary>
	private GameObject _objectResultWindow;

	public Animation _animParent;

	public UISprite _spriteChar;

	public GameObject _objectSkillSort;

	public UILabel _labelSkillName;

	public UILabel _labelSkillLevel;

	public Transform[] _iconParent;

	public Animation[] _newAnimList;

	public GameObject[] _objectAdd;

	public GameObject _objectSkipButton;

	public GameObject _objectSkillUpResultButton;

	public GameObject _objectCloseButton;

	private GameObject[] _objectSkillBuffIcon = new GameObject[5];

	private GameObject _eventTrigger;

	private CharInvenBasic _charInvenBasic;

	private bool _isSkillupEvent;

	private List<CharGrowthUpRequestData> _growthUpRequestDataList;

	/// <summary>
	/// Target indices of requests with a nonzero target and at least one material, in request
	/// order; both the sequence and the result window read it.
	/// </summary>
	private List<uint> _skillupSuccesList = new List<uint>();

	private CharSkillBuffExtendBasicList _currentBasicList;

	/// <summary>
	/// Position of the next entry in _skillupSuccesList to show. It advances as each entry starts,
	/// so it is one past the entry on screen.
	/// </summary>
	private int _listArray;

	public string _animName = "charskillup_Anim";

	public Vector3 _iconScale = new Vector3(0.8f, 0.8f, 1f);

	private void Awake()
	{
		if ((bool)FindObjectManager.instance)
		{
			_objectResultWindow = FindObjectManager.instance.GetObject("CharSkillupResultWindow - Modal");
		}
	}

	private void CreateIcon()
	{
		if (_objectSkillBuffIcon[0] == null)
		{
			_objectSkillBuffIcon[0] = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Icon/CharSkillRangeIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform iconTransform = _objectSkillBuffIcon[0].transform;
			iconTransform.parent = _iconParent[0];
			iconTransform.localScale = _iconScale;
			iconTransform.localPosition = Vector3.zero;
			_objectSkillBuffIcon[0].SetActive(false);
			for (int i = 1; i < 5; i++)
			{
				_objectSkillBuffIcon[i] = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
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
		_objectSkipButton.SetActive(false);
		_objectSkillUpResultButton.SetActive(false);
		_objectCloseButton.SetActive(false);
		if (_objectResultWindow != null)
		{
			_objectResultWindow.SetActive(false);
		}
	}

	private void SetEventTrigger(GameObject _object)
	{
		_eventTrigger = _object;
	}

	public void OnClose()
	{
		if (!_isSkillupEvent)
		{
			if (_eventTrigger != null)
			{
				_eventTrigger.SendMessage("OnCloseGrowEffect");
			}
			if (_objectResultWindow != null)
			{
				_objectResultWindow.SetActive(false);
			}
			base.gameObject.SetActive(false);
		}
		else
		{
			// Closing while the sequence runs jumps to the last result instead of closing.
			OnClickSkip();
		}
	}

	public void OnClickBackground()
	{
		if (!_isSkillupEvent)
		{
			OnClose();
		}
	}

	public void OnClickSkip()
	{
		// Stops pending steps so that no earlier entry is shown after the jump.
		StopAllCoroutines();
		_listArray = _skillupSuccesList.Count - 1;
		_charInvenBasic = CharInvenManager.GetCharInvenByIndex(_skillupSuccesList[_listArray]);
		ChangeSpriteByPath(_charInvenBasic.GetCharDesignBasic()._uiCardImageName);
		_labelSkillLevel.text = string.Format("+{0}", _charInvenBasic.GetTotalSkillLevel().ToString());
		// Looks up the request by the last successful target index. The post-increment leaves
		// _listArray at Count, so the next WaitNextEffect ends the sequence.
		CheckNewAndUpgradeSkill(GetGrowthRequestData(_skillupSuccesList[_listArray++]), true);
	}

	public void OnSkillupResultWindow()
	{
		if (_objectResultWindow != null)
		{
			_objectResultWindow.SetActive(true);
			// Passes the whole list of target indices so the window can list each successful
			// character.
			_objectResultWindow.SendMessage("SetCharSkillUpResultList", _skillupSuccesList);
		}
	}

	private void SetEffect(List<CharGrowthUpRequestData> _dataList)
	{
		CreateIcon();
		_growthUpRequestDataList = _dataList;
		_skillupSuccesList.Clear();
		for (int i = 0; i < _growthUpRequestDataList.Count; i++)
		{
			// Only requests with a nonzero TargetIndex and a non-empty _stuffList count. For
			// example, three requests of which one used no materials give two entries.
			if (_dataList[i].TargetIndex != 0 && _dataList[i]._stuffList.Count != 0)
			{
				_skillupSuccesList.Add(_dataList[i].TargetIndex);
			}
		}
		_listArray = 0;
		// Cleared so the check after SetSkillUpResultEffect shows whether any entry was displayed.
		_charInvenBasic = null;
		SetSkillUpResultEffect();
		// If the sequence ended at once, _charInvenBasic is null here and the sprite is not
		// changed.
		if (_charInvenBasic != null)
		{
			ChangeSpriteByPath(_charInvenBasic.GetCharDesignBasic()._uiCardImageName);
		}
	}

	/// <summary>
	/// Linear search by TargetIndex that returns the first match, or null after logging. A null
	/// result makes SetSkillUpResultEffect end the effect and makes CheckNewAndUpgradeSkill move on
	/// to the next entry.
	/// </summary>
	private CharGrowthUpRequestData GetGrowthRequestData(uint _index)
	{
		for (int i = 0; i < _growthUpRequestDataList.Count; i++)
		{
			if (_growthUpRequestDataList[i].TargetIndex == _index)
			{
				return _growthUpRequestDataList[i];
			}
		}
		GameUtil.Log(" !!!!!!! GetGrowthRequestData null " + _index);
		return null;
	}

	private void SetSkillUpResultEffect()
	{
		StopCoroutine("WaitNextEffect");
		StopCoroutine("DelaySetSkillBuffIcon");
		// Once _listArray reaches Count, every entry has been shown and the effect ends; an empty
		// list ends it at once.
		if (_listArray < _skillupSuccesList.Count)
		{
			_animParent.Stop();
			_animParent.Play(_animName);
			ObjectDisable();
			_isSkillupEvent = true;
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._skillupSuccess);
			// Reads the current entry and advances _listArray, for example from 0 to 1, so the
			// next WaitNextEffect shows the following entry.
			CharGrowthUpRequestData growthRequestData = GetGrowthRequestData(_skillupSuccesList[_listArray++]);
			if (growthRequestData != null)
			{
				_charInvenBasic = growthRequestData.CharInfo;
				if (_charInvenBasic != null)
				{
					ChangeSpriteByPath(_charInvenBasic.GetCharDesignBasic()._uiCardImageName);
					_labelSkillLevel.text = string.Format("+{0}", _charInvenBasic.GetTotalSkillLevel().ToString());
					CheckNewAndUpgradeSkill(growthRequestData, false);
					// Skipping is offered only when there is more than one character to show.
					if (1 < _skillupSuccesList.Count)
					{
						_objectSkipButton.SetActive(true);
					}
				}
				else
				{
					GrowEffectEnd();
				}
			}
			else
			{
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
		_objectSkipButton.SetActive(false);
		_objectSkillUpResultButton.SetActive(true);
		_objectCloseButton.SetActive(true);
		// The result window opens by itself only for two or more successes; otherwise only a
		// direct OnSkillupResultWindow call opens it.
		if (1 < _skillupSuccesList.Count)
		{
			OnSkillupResultWindow();
		}
	}

	private void ChangeAtlasByName(string _name)
	{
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

	private void CheckNewAndUpgradeSkill(CharGrowthUpRequestData _growInfoData, bool _skip)
	{
		// A missing request shows nothing, and the sequence moves straight to the next entry
		// through WaitNextEffect.
		if (_growInfoData == null)
		{
			StopCoroutine("WaitNextEffect");
			StartCoroutine("WaitNextEffect", 0f);
			return;
		}
		CharSkillBuffInfoBasic charSkillBuffInfoBasic = SkillInfoData.GetCharSkillBuffInfoBasic(_charInvenBasic.GetCharBasic());
		int totalSkillLevel = _growInfoData.CharInfo.GetTotalSkillLevel();
		// The lower level subtracts the materials used, so a total of 7 with UseStuffCount 3
		// compares level 7 with level 4.
		int totalSkillLevel2 = totalSkillLevel - _growInfoData.UseStuffCount;
		_currentBasicList = charSkillBuffInfoBasic.GetSkillLevelInfo(totalSkillLevel);
		CharSkillBuffExtendBasicList skillLevelInfo = charSkillBuffInfoBasic.GetSkillLevelInfo(totalSkillLevel2);
		_labelSkillName.text = _currentBasicList._skillBasic._name;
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
				BuffBasic buffBasic = null;
				// In skip mode each slot shows the current level's buff at once.
				buffBasic = ((!_skip) ? skillLevelInfo._itemList[i]._buffBasic : _currentBasicList._itemList[i]._buffBasic);
				if (buffBasic != null)
				{
					_objectSkillBuffIcon[i].SetActive(true);
					_objectSkillBuffIcon[i].SendMessage("SetBuffBasic", buffBasic);
					_objectSkillBuffIcon[i].SendMessage("OnColliderEnabled", true);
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
				// With _skip, NEW slots get no delayed swap because the current buff is already
				// shown.
				if (!_skip)
				{
					StartCoroutine(DelaySetSkillBuffIcon(_objectSkillBuffIcon[i], _currentBasicList._itemList[i]._buffBasic, localText));
				}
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
			// UPGRADE and UPGRADE_EXTEND break to the shared label below; default, NONE and LOCK
			// continue and keep the slot as set.
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE:
			case CharSkillBuffUpgradeDataType.CSBUDT_UPGRADE_EXTEND:
				break;
			case CharSkillBuffUpgradeDataType.CSBUDT_NONE:
			case CharSkillBuffUpgradeDataType.CSBUDT_LOCK:
				continue;
			}
			_objectSkillBuffIcon[i].SetActive(true);
			_objectSkillBuffIcon[i].SendMessage("SetUpgradeInfo", LocalTextData.GetLocalText(2229));
		}
		_objectSkillSort.SendMessage("Sort");
		// Normal play waits two seconds before the next entry. A skip waits zero, so the next step
		// ends the sequence because OnClickSkip already moved _listArray to Count.
		float waitSeconds = 2f;
		if (_skip)
		{
			waitSeconds = 0f;
		}
		StopCoroutine("WaitNextEffect");
		StartCoroutine("WaitNextEffect", waitSeconds);
	}

	private IEnumerator DelaySetSkillBuffIcon(GameObject _objectIcon, BuffBasic _basic, string _newLocalText)
	{
		yield return new WaitForSeconds(1f);
		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("SetBuffBasic", _basic);
		_objectIcon.SendMessage("SetUpgradeInfo", _newLocalText);
		// Restarts the wait at one second after the swap, replacing the two-second timer. A new
		// buff swapped in after one second therefore still advances the sequence two seconds after
		// the entry started.
		StopCoroutine("WaitNextEffect");
		StartCoroutine("WaitNextEffect", 1f);
	}

	private IEnumerator WaitNextEffect(float _sec)
	{
		// Resumes by calling SetSkillUpResultEffect, which shows the next entry or ends the
		// sequence.
		yield return new WaitForSeconds(_sec);
		SetSkillUpResultEffect();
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

		// Uses the current level's list, even when the slot still displays the lower level's buff.
		if (_currentBasicList._itemList.Count > _index)
		{
			if (_currentBasicList._itemList[(int)_index]._buffBasic == null)
			{
				return;
			}
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetBuffTooltip(new SkillBuffTooltipData(_currentBasicList._itemList[(int)_index]._buffBasic));
			}
		}
	}
}
