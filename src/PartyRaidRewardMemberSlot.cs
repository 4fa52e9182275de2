/*
 * Shows one party member's raid result card: name, leader mark, damage share and a row of reward
 * icons that fill in as rewards arrive. The reward window drives it through SendMessage, so its
 * private methods are the entry points. SetEventTrigger and then SetData or SetEmpty prepare the
 * card. Rewards then come one at a time through SetItemGetProcess, or are queued with
 * AddRewardGoods and played by SetAllItemGetProcess. _rewardDisplayCount marks the next free icon,
 * and one enable effect is moved onto whichever icon was filled last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartyRaidRewardMemberSlot : MonoBehaviour
{
	public Transform[] _transformIconArray;

	public GameObject _objectActiveGroup;

	public GameObject _objectLeaderIcon;

	public GameObject _objectMemberName;

	public UIProgressBar _uiProgressBar;

	public GameObject _objectDamageText;

	public Color _damageTextEnableColor;

	public Color _damageTextDisableColor;

	public GameObject _objectRewardFailText;

	public GameObject _objectFocus;

	public int _maxIconCount = 5;

	public string _iconEnableEffect = string.Empty;

	private List<GameObject> _rewardIconList = new List<GameObject>();

	private List<RandomGoodsBasic> _rewardGoodsList = new List<RandomGoodsBasic>();

	private int _rewardDisplayCount;

	private Transform _transIconEnableEffect;

	private GameObject _objectIconEnableEffect;

	private GameObject _objectEventTrigger;

	/// <summary>
	/// Relays the help click to the window registered through SetEventTrigger, only while that
	/// window is active in the hierarchy; before registration nothing happens.
	/// </summary>
	public void OnClickDamageHelp()
	{
		if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnCutLineDamageTooltip");
		}
	}

	private void Awake()
	{
		// _transformIconArray must hold at least _maxIconCount anchors, since icon i is parented
		// to anchor i.
		for (int i = 0; i < _maxIconCount; i++)
		{
			GameObject rewardIcon = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidRewardItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform iconTransform = rewardIcon.transform;
			iconTransform.parent = _transformIconArray[i];
			iconTransform.localScale = Vector3.one;
			iconTransform.localPosition = Vector3.zero;
			_rewardIconList.Add(rewardIcon);
		}
		_objectIconEnableEffect = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/" + _iconEnableEffect, typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
		_transIconEnableEffect = _objectIconEnableEffect.transform;
		_transIconEnableEffect.parent = base.gameObject.transform;
		_transIconEnableEffect.localPosition = Vector3.zero;
		_transIconEnableEffect.localScale = Vector3.one;
		_objectIconEnableEffect.SetActive(false);
	}

	private void OnDisable()
	{
		// Stops a running ProcessAllRewardIcon so icons are not filled while the card is hidden.
		StopAllCoroutines();
		_objectIconEnableEffect.SetActive(false);
	}

	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	private void SetData(PartyRaidMemberInfo _info)
	{
		_objectActiveGroup.SetActive(true);
		_objectLeaderIcon.SetActive(_info._isPartyLeader);
		_objectMemberName.SendMessage("SetText", _info._memberName);
		_objectDamageText.SendMessage("SetText", _info._damage.ToString());
		// Damage share is clamped to 0..1, e.g. 300 of 1200 gives 0.25; a total of zero or less
		// shows an empty bar.
		_uiProgressBar.value = ((_info._totalDamage <= 0) ? 0f : Mathf.Min(1f, Mathf.Max(0f, (float)_info._damage / (float)_info._totalDamage)));
		_objectDamageText.SendMessage("SetTextColor", (!_info._isDamageCutLine) ? _damageTextDisableColor : _damageTextEnableColor);
		// Members not flagged _isDamageCutLine are set up as failed: their icons show the failed
		// state and the fail text appears.
		SetReady(!_info._isDamageCutLine);
	}

	private void SetReady(bool _isFailed)
	{
		// Resets the fill position and any queued rewards so a reused card starts again from its
		// first icon.
		_rewardDisplayCount = 0;
		_rewardGoodsList.Clear();
		for (int i = 0; i < _rewardIconList.Count; i++)
		{
			_rewardIconList[i].SendMessage("DisableItemIcon");
			_rewardIconList[i].SendMessage("SetFailedIcon", _isFailed);
		}
		_objectRewardFailText.SetActive(_isFailed);
	}

	private void SetFocus(bool _isFocus)
	{
		_objectFocus.SetActive(_isFocus);
	}

	private void SetEmpty()
	{
		_rewardGoodsList.Clear();
		_objectActiveGroup.SetActive(false);
	}

	private void SetItemGetProcess(RandomGoodsBasic _rewardGoodsBasic)
	{
		// Rewards beyond the icon count are dropped rather than shown.
		if (_rewardDisplayCount >= _rewardIconList.Count)
		{
			return;
		}
		_rewardIconList[_rewardDisplayCount].SendMessage("SetIcon", _rewardGoodsBasic);
		// The post-increment fills icon n and advances the count, so the next call uses icon n +
		// 1; the shared effect moves onto the icon just filled.
		_transIconEnableEffect.parent = _rewardIconList[_rewardDisplayCount++].transform;
		_transIconEnableEffect.localPosition = Vector3.zero;
		_objectIconEnableEffect.SetActive(true);
	}

	private void SetAllItemGetProcess(float _iconEffectPassSeconds)
	{
		if (_rewardGoodsList.Count == 0)
		{
			return;
		}
		// A queue larger than the icon count plays nothing at all, e.g. six goods with five icons.
		if (_rewardGoodsList.Count > _rewardIconList.Count)
		{
			return;
		}
		StartCoroutine("ProcessAllRewardIcon", _iconEffectPassSeconds);
	}

	private void AddRewardGoods(RandomGoodsBasic _basic)
	{
		_rewardGoodsList.Add(_basic);
	}

	private IEnumerator ProcessAllRewardIcon(float _iconEffectPassSeconds)
	{
		int _goodsCount = 0;
		// Starts at the first icon not already filled by SetItemGetProcess while reading the queue
		// from its start, and shows one icon per _iconEffectPassSeconds until icons or queued
		// goods run out.
		int _loopCount = _rewardDisplayCount;
		int _maxCount = _rewardIconList.Count;
		while (_loopCount < _maxCount)
		{
			if (_goodsCount >= _rewardGoodsList.Count)
			{
				break;
			}
			_rewardIconList[_loopCount++].SendMessage("SetIcon", _rewardGoodsList[_goodsCount++]);
			yield return new WaitForSeconds(_iconEffectPassSeconds);
		}
	}
}
