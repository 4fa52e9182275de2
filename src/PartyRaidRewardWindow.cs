/*
 * Runs the party raid result screen: a grid of pooled reward icons, a row of member cards, dungeon
 * details, progress and a result title. SetPartyInvenBasic must be called before SetData, which
 * fills the grid and cards and focuses the lowest slot flagged _isDamageCutLine. Rewards then move
 * from the grid to the cards of flagged members, either one per click through OnClickRewardResult
 * or all at once through OnClickRewardBatchResult. _isPlayingEffect blocks new clicks while a
 * transfer plays. Each reward's GetSortValue is taken as its owner's 1-based slot number, and
 * ProcessResultEnd shows the close button and releases the back-button block set in OnEnable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartyRaidRewardWindow : MonoBehaviour
{
	public GameObject _objectPartyList;

	public GameObject _objectDamageTooltip;

	public GameObject _objectDungeonBackground;

	public GameObject _objectDungeonIcon;

	public GameObject _objectRaidResultTitle;

	public GameObject _objectDungeonName;

	public GameObject _objectDungeonLevel;

	public UIProgressBar _uiProgressBar;

	public GameObject _objectProgressRate;

	public GameObject _objectResultText;

	public GameObject _objectCloseButton;

	public GameObject _objectResultButton;

	public Transform _transformTotalReward;

	public Vector3 _itemIconStartPos;

	public float _itemIconGapX;

	public float _itemIconGapY;

	public Vector3 _userSlotStartPos;

	public float _userSlotGapX;

	public int _maxLineCount = 10;

	public int _maxIconCount = 20;

	public int _maxUserSlotCount = 4;

	public string _iconDisableEffect = string.Empty;

	public float _iconDisableEffectSeconds = 0.2f;

	public float _iconEnableEffectSeconds = 0.2f;

	public float _iconEffectPassSeconds = 0.15f;

	/// <summary>
	/// Holds the 1-based slot numbers of flagged members in ascending order; _focusingCount picks
	/// the next one, wrapping around.
	/// </summary>
	private List<int> _focusingSlotList = new List<int>();

	private List<GameObject> _memberSlotList = new List<GameObject>();

	private List<GameObject> _rewardIconList = new List<GameObject>();

	private int _focusingCount;

	private bool _isPlayingEffect;

	private PartyInvenBasic _partyInvenBasic;

	/// <summary>
	/// Shares the list passed to SetData; entries are set to null as they are handed to members.
	/// </summary>
	private List<RandomGoodsBasic> _rewardGoodsList;

	private List<PartyRaidMemberInfo> _memberInfoList;

	private Transform _transIconDisableEffect;

	private GameObject _objectIconDisableEffect;

	private void Awake()
	{
		for (int i = 0; i < _maxIconCount; i++)
		{
			GameObject _rewardIcon = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidRewardItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _iconTransform = _rewardIcon.transform;
			_iconTransform.parent = _transformTotalReward;
			_iconTransform.localScale = Vector3.one;
			// Icons fill rows of _maxLineCount: with 10 per line, icon 13 sits in column 3 of row
			// 1.
			_iconTransform.localPosition = new Vector3(_itemIconStartPos.x + _itemIconGapX * (float)(i % _maxLineCount), _itemIconStartPos.y + _itemIconGapY * (float)(i / _maxLineCount), 0f);
			_rewardIcon.SendMessage("SetEmpty");
			_rewardIconList.Add(_rewardIcon);
		}
		for (int j = 0; j < _maxUserSlotCount; j++)
		{
			GameObject _memberSlot = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidRewardMemberSlot", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform _slotTransform = _memberSlot.transform;
			_slotTransform.parent = _transformTotalReward;
			_slotTransform.localScale = Vector3.one;
			_slotTransform.localPosition = new Vector3(_userSlotStartPos.x + _userSlotGapX * (float)j, _userSlotStartPos.y, 0f);
			// Registers this window so a card's damage help click can reach
			// OnCutLineDamageTooltip.
			_memberSlot.SendMessage("SetEventTrigger", base.gameObject);
			_memberSlotList.Add(_memberSlot);
		}
		_objectIconDisableEffect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/" + _iconDisableEffect, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_transIconDisableEffect = _objectIconDisableEffect.transform;
		_transIconDisableEffect.parent = base.gameObject.transform;
		_transIconDisableEffect.localPosition = Vector3.zero;
		_transIconDisableEffect.localScale = Vector3.one;
		_objectIconDisableEffect.SetActive(false);
	}

	private void OnEnable()
	{
		// The back button stays blocked until ProcessResultEnd runs.
		BackButtonManager.BackButtonBlock(true);
		_objectResultText.SetActive(false);
		_objectCloseButton.SetActive(false);
		_objectResultButton.SetActive(true);
		_isPlayingEffect = false;
	}

	private void OnDisable()
	{
		_objectIconDisableEffect.SetActive(false);
	}

	/// <summary>
	/// Reached from a member card's help click; shows the cut-line damage for the current dungeon
	/// and level, and does nothing if a lookup fails or no tooltip is assigned.
	/// </summary>
	private void OnCutLineDamageTooltip()
	{
		if (_partyInvenBasic == null)
		{
			return;
		}
		if (_objectDamageTooltip != null)
		{
			PartyRaidBattleBasic partyRaidBattleBasicByIndex = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
			if (partyRaidBattleBasicByIndex == null)
			{
				return;
			}
			PartyRaidBattleLevelBasic partyRaidBattleLevelBasic = partyRaidBattleBasicByIndex.GetPartyRaidBattleLevelBasic(_partyInvenBasic.DungeonLevel);
			if (partyRaidBattleLevelBasic == null)
			{
				return;
			}
			_objectDamageTooltip.SetActive(true);
			_objectDamageTooltip.SendMessage("SetInfo", partyRaidBattleLevelBasic._rewardCutLineDamage);
		}
	}

	private void SetPartyInvenBasic(PartyInvenBasic _basic)
	{
		_partyInvenBasic = _basic;
		_memberInfoList = _basic.MemberInfoList;
	}

	private void SetData(List<RandomGoodsBasic> _rewardList)
	{
		// SetPartyInvenBasic must run first; without it nothing is shown.
		if (_partyInvenBasic == null)
		{
			return;
		}
		_rewardGoodsList = _rewardList;
		// Grid position i shows reward i, and positions beyond the reward count are emptied.
		for (int i = 0; i < _rewardIconList.Count; i++)
		{
			if (i < _rewardGoodsList.Count)
			{
				_rewardIconList[i].SendMessage("SetIcon", _rewardGoodsList[i]);
			}
			else
			{
				_rewardIconList[i].SendMessage("SetEmpty");
			}
		}
		SetMemberInfo();
		SetDungeonInfo();
		SetProgressBar();
		SetPartyRaidResult();
	}

	private void SetMemberInfo()
	{
		int _slotIndex;
		// Every card is cleared first so cards of departed members do not keep old data.
		for (_slotIndex = 0; _slotIndex < _memberSlotList.Count; _slotIndex++)
		{
			_memberSlotList[_slotIndex].SendMessage("SetEmpty");
		}
		_focusingCount = 0;
		_focusingSlotList.Clear();
		_memberInfoList.Sort((PartyRaidMemberInfo x, PartyRaidMemberInfo y) => x._slotNumber.CompareTo(y._slotNumber));
		int _placedCount = 0;
		for (int i = 0; i < _memberInfoList.Count; i++)
		{
			// Slot numbers are 1-based and must lie within the party's MaxMemberCount; others are
			// skipped.
			if (_memberInfoList[i]._slotNumber <= 0 || _memberInfoList[i]._slotNumber > _partyInvenBasic.MaxMemberCount)
			{
				continue;
			}
			if (_memberInfoList[i]._isDamageCutLine)
			{
				_focusingSlotList.Add(_memberInfoList[i]._slotNumber);
			}
			// A card is chosen by slot number but placed by order, so occupied cards sit side by
			// side in ascending slot order; e.g. members in slots 1 and 3 take positions 0 and 1.
			_memberSlotList[_memberInfoList[i]._slotNumber - 1].SendMessage("SetData", _memberInfoList[i]);
			Transform _slotTransform = _memberSlotList[_memberInfoList[i]._slotNumber - 1].transform;
			_slotTransform.parent = _transformTotalReward;
			_slotTransform.localScale = Vector3.one;
			_slotTransform.localPosition = new Vector3(_userSlotStartPos.x + _userSlotGapX * (float)_placedCount, _userSlotStartPos.y, 0f);
			_placedCount++;
		}
		// Cards whose index matches no member's slot are placed after the occupied ones; with four
		// cards, the example above puts slot 2 at position 2 and slot 4 at position 3.
		for (int j = 0; j < _memberSlotList.Count; j++)
		{
			bool _isUnused = true;
			for (int k = 0; k < _memberInfoList.Count; k++)
			{
				if (j == _memberInfoList[k]._slotNumber - 1)
				{
					_isUnused = false;
					break;
				}
			}
			if (_isUnused)
			{
				Transform _slotTransform = _memberSlotList[j].transform;
				_slotTransform.parent = _transformTotalReward;
				_slotTransform.localScale = Vector3.one;
				_slotTransform.localPosition = new Vector3(_userSlotStartPos.x + _userSlotGapX * (float)_placedCount, _userSlotStartPos.y, 0f);
				_placedCount++;
			}
		}
		_focusingSlotList.Sort((int x, int y) => x.CompareTo(y));
		if (_focusingSlotList.Count > 0)
		{
			// The lowest flagged slot gets the first focus, since _focusingCount is 0 here.
			SetMemberSlotFocus(_focusingSlotList[_focusingCount]);
		}
	}

	private void SetMemberSlotFocus(int _focusingSlotNum)
	{
		for (int i = 0; i < _memberSlotList.Count; i++)
		{
			// Only card slot - 1 is focused, so passing 0 unfocuses every card.
			_memberSlotList[i].SendMessage("SetFocus", i == _focusingSlotNum - 1);
		}
	}

	private void SetDungeonInfo()
	{
		PartyRaidBattleBasic partyRaidBattleBasicByIndex = PartyRaidData.GetPartyRaidBattleBasicByIndex(_partyInvenBasic.DungeonIndex);
		if (partyRaidBattleBasicByIndex != null)
		{
			_objectDungeonName.SendMessage("SetText", partyRaidBattleBasicByIndex._dungeonNameText);
			_objectDungeonLevel.SendMessage("SetText", LocalTextData.GetLocalText(PartyRaidData.GetDungeonLevelTextCode(_partyInvenBasic.DungeonLevel)));
			_objectDungeonLevel.SendMessage("SetLevelColor", _partyInvenBasic.DungeonLevel);
			_objectDungeonIcon.SendMessage("ChangeSpriteByPath", partyRaidBattleBasicByIndex._dungeonIconPath);
			_objectDungeonBackground.SendMessage("ChangeSpriteByPath", partyRaidBattleBasicByIndex._rewardWindowBackgroundPath);
		}
	}

	private void SetProgressBar()
	{
		// ProgressRate is read as a percentage: 75 gives a bar value of 0.75 and the label 75%.
		_uiProgressBar.value = (float)_partyInvenBasic.ProgressRate / 100f;
		_objectProgressRate.SendMessage("SetText", $"{_partyInvenBasic.ProgressRate}%");
	}

	private void SetPartyRaidResult()
	{
		int _titleTextCode = 0;
		// RewardState 0 and 2 share one title and 1 has another; any other state leaves text code
		// 0.
		if (_partyInvenBasic.RewardState == 2 || _partyInvenBasic.RewardState == 0)
		{
			_titleTextCode = 6544;
		}
		else if (_partyInvenBasic.RewardState == 1)
		{
			_titleTextCode = 6543;
		}
		_objectRaidResultTitle.SendMessage("SetText", LocalTextData.GetLocalText(_titleTextCode));
	}

	public void OnClickClose()
	{
		OnClose();
	}

	private void OnClose()
	{
		_objectPartyList.SendMessage("RefreshHistoryList");
		base.gameObject.SetActive(false);
	}

	public void OnClickRewardBatchResult()
	{
		// With no flagged member there is nothing to hand out, so the result ends at once.
		if (_focusingSlotList.Count == 0)
		{
			ProcessResultEnd();
		}
		else
		{
			// The click is ignored when there are more rewards than grid icons or when a transfer
			// is still playing.
			if (_rewardGoodsList.Count > _rewardIconList.Count || _isPlayingEffect)
			{
				return;
			}
			_isPlayingEffect = true;
			StopAllCoroutines();
			StartCoroutine("ProcessBatchResult");
		}
	}

	public void OnClickRewardResult()
	{
		if (_focusingSlotList.Count == 0)
		{
			ProcessResultEnd();
			return;
		}
		if (_rewardGoodsList.Count > _rewardIconList.Count || _isPlayingEffect)
		{
			return;
		}
		_isPlayingEffect = true;
		// Cycles the focus through flagged slots: with slots 1 and 3, clicks go to 1, 3, 1 and so
		// on.
		int _focusingSlotNum = _focusingSlotList[_focusingCount % _focusingSlotList.Count];
		_focusingCount++;
		SetMemberSlotFocus(_focusingSlotNum);
		StopAllCoroutines();
		StartCoroutine("ProcessRewardResult", _focusingSlotNum);
	}

	private IEnumerator ProcessRewardResult(int _slotNum)
	{
		for (int i = 0; i < _rewardGoodsList.Count; i++)
		{
			// Only the first unclaimed reward owned by this slot moves per click; its grid icon is
			// emptied under the disable effect before the card receives it.
			if (_rewardGoodsList[i] != null && _slotNum == _rewardGoodsList[i].GetSortValue())
			{
				_rewardIconList[i].SendMessage("SetEmpty");
				_transIconDisableEffect.parent = _rewardIconList[i].transform;
				_transIconDisableEffect.localPosition = Vector3.zero;
				_objectIconDisableEffect.SetActive(true);
				yield return new WaitForSeconds(_iconDisableEffectSeconds);
				_memberSlotList[_slotNum - 1].SendMessage("SetItemGetProcess", _rewardGoodsList[i]);
				// Nulling the entry keeps later searches and HasRemainingCutLineReward from
				// counting it again.
				_rewardGoodsList[i] = null;
				yield return new WaitForSeconds(_iconEnableEffectSeconds);
				break;
			}
		}
		// The results end once no item owned by a cut-line member is left to hand out.
		if (!HasRemainingCutLineReward())
		{
			SetMemberSlotFocus(0);
			ProcessResultEnd();
		}
		_isPlayingEffect = false;
	}

	private bool HasRemainingCutLineReward()
	{
		// Returns true while any unclaimed reward belongs to a slot in _focusingSlotList.
		for (int i = 0; i < _rewardGoodsList.Count; i++)
		{
			if (_rewardGoodsList[i] != null && _focusingSlotList.Contains(_rewardGoodsList[i].GetSortValue()))
			{
				return true;
			}
		}
		return false;
	}

	private IEnumerator ProcessBatchResult()
	{
		// Clears focus and empties the whole grid before handing everything out.
		SetMemberSlotFocus(0);
		for (int iconIndex = 0; iconIndex < _rewardIconList.Count; iconIndex++)
		{
			_rewardIconList[iconIndex].SendMessage("SetEmpty");
		}
		int _remainGoodsCount = 0;
		for (int i = 0; i < _rewardGoodsList.Count; i++)
		{
			if (_rewardGoodsList[i] != null)
			{
				_remainGoodsCount++;
				int _ownerSlotNum = _rewardGoodsList[i].GetSortValue();
				// An owner slot outside the card range logs a warning and ends the coroutine
				// before any card plays its queue.
				if (_ownerSlotNum < 1 || _ownerSlotNum > _memberSlotList.Count)
				{
					GameUtil.LogWarning("PartyRaidRewardWindow ProcessResult Invalid Slot Number : " + _ownerSlotNum);
					yield break;
				}
				bool _isCutLine = false;
				for (int j = 0; j < _memberInfoList.Count; j++)
				{
					if (_memberInfoList[j]._slotNumber == _ownerSlotNum && _memberInfoList[j]._isDamageCutLine)
					{
						_isCutLine = true;
						break;
					}
				}
				// Rewards whose owner is not flagged _isDamageCutLine are counted in
				// _remainGoodsCount but queued on no card.
				if (_isCutLine)
				{
					_memberSlotList[_ownerSlotNum - 1].SendMessage("AddRewardGoods", _rewardGoodsList[i]);
				}
			}
		}
		// _focusingSlotList is non-empty on this path, so the division is defined; it is integer
		// division, so 5 rewards over 2 slots waits 2 × 0.15 = 0.3 seconds with the default pass
		// time.
		float _totalEffectSeconds = _iconEffectPassSeconds * (float)(_remainGoodsCount / _focusingSlotList.Count);
		for (int k = 0; k < _memberSlotList.Count; k++)
		{
			// Every active card is told to play its queue; cards with an empty queue return at
			// once.
			if (_memberSlotList[k].activeInHierarchy)
			{
				_memberSlotList[k].SendMessage("SetAllItemGetProcess", _iconEffectPassSeconds);
			}
		}
		yield return new WaitForSeconds(_totalEffectSeconds);
		_isPlayingEffect = false;
		ProcessResultEnd();
	}

	private void ProcessResultEnd()
	{
		_objectResultText.SetActive(true);
		_objectCloseButton.SetActive(true);
		_objectResultButton.SetActive(false);
		BackButtonManager.BackButtonBlock(false);
	}
}
