/*
 * Shows a scrolling list of raid parties for one of three tabs (public, guild or history), reusing
 * a pool of row objects through a UIWrapContent. Initialize is reached by SendMessage with a tab
 * number. It picks the list and empty-message text, then SetList resizes the wrap range and
 * redraws. OnInitializeItem fills each row as it scrolls into place and, on the public tab,
 * fetches the next page from the server once scrolling nears the end of what has been loaded.
 * Claiming a reward runs OnRewardRequest, the server request, then OnCompleteGetRewardRequest,
 * which shuffles _rewardGoodsList and hands it to the reward window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartyRaidPartyList : MonoBehaviour
{
	public GameObject _objectPanel;

	public GameObject _objectEmptyMessage;

	public GameObject _objectNpcContainer;

	public GameObject _objectRewardWindow;

	/// <summary>
	/// Row index where the next public-tab page fetch starts; reset to 0 by Initialize and advanced
	/// by _partyRequestCount on each fetch.
	/// </summary>
	private int _partyRequestIndex;

	private int _partyRequestCount;

	private int _partyRequestSubCount;

	/// <summary>
	/// Number of pooled rows created in Awake, and also the minimum row count shown, so short lists
	/// are padded with empty rows.
	/// </summary>
	private int _maxGridItem = 6;

	private UIPanel _uiPanel;

	private UIWrapContent _uiWrapContent;

	private List<PartyInvenBasic> _itemList;

	/// <summary>
	/// Rewards for the reward window; cleared before each reward request, grown only through
	/// AddRewardBasic, and reordered when the request completes.
	/// </summary>
	private List<RandomGoodsBasic> _rewardGoodsList = new List<RandomGoodsBasic>();

	private PartyListTabType _currentListTab;

	/// <summary>
	/// Party being claimed, stored before the request so AddRewardBasic and the completion callback
	/// can read it.
	/// </summary>
	private PartyInvenBasic _rewardPartyInvenBasic;

	private void Awake()
	{
		_partyRequestCount = PartyRaidData.Data._partyRequestCount;
		// Margin for the page fetch check in OnInitializeItem: a fetch starts when a row beyond
		// start + page size minus this value is drawn.
		_partyRequestSubCount = PartyRaidData.Data._maxPartyRaidAp;
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(base.gameObject);
		// The wrap content calls OnInitializeItem whenever it places a row, so this must be set
		// before any UpdateAllItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform listTransform = base.transform;
		for (int i = 0; i < _maxGridItem; i++)
		{
			// Rows are created inactive and parented to this object so the wrap content treats
			// them as its children; OnInitializeItem turns each one on when it has something to
			// show.
			GameObject gridItem = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/PartyRaid/PartyRaidPartyGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform itemTransform = gridItem.transform;
			itemTransform.parent = listTransform;
			itemTransform.localScale = Vector3.one;
			itemTransform.localPosition = Vector3.zero;
			gridItem.SetActive(value: false);
		}
	}

	private void Initialize(int _tabType)
	{
		_partyRequestIndex = 0;
		_objectEmptyMessage.SetActive(value: false);
		int emptyTextCode = 0;
		string npcHelpText = string.Empty;
		_currentListTab = (PartyListTabType)_tabType;
		switch (_currentListTab)
		{
		case PartyListTabType.PLTT_PUBLIC:
			emptyTextCode = 6559;
			npcHelpText = PartyRaidData.Data._partyTabNpcText;
			_itemList = PartyRaidManager.GetJoinablePartyInvenBasicList();
			break;
		case PartyListTabType.PLTT_GUILD:
			// The guild tab picks a different empty message depending on whether the player
			// belongs to a guild.
			emptyTextCode = ((!GuildManager.IsGuild()) ? 6535 : 6548);
			npcHelpText = PartyRaidData.Data._partyTabNpcText;
			_itemList = PartyRaidManager.GetMyGuildPartyInvenBasicList();
			break;
		case PartyListTabType.PLTT_HISTORY:
			emptyTextCode = 6547;
			npcHelpText = PartyRaidData.Data._historyTabNpcText;
			_itemList = PartyRaidManager.GetMyPartyInvenBasicList(false);
			// Orders history by RewardState descending, then RemainTime ascending; e.g. states 1
			// and 0 put the 1 first, and two state-0 rows with times 50 and 20 put the 20 first.
			_itemList.Sort((PartyInvenBasic x, PartyInvenBasic y) => (x.RewardState <= y.RewardState) ? ((x.RewardState != y.RewardState) ? 1 : x.RemainTime.CompareTo(y.RemainTime)) : (-1));
			break;
		}
		// A null list leaves the previous rows and help text as they were; an empty list still
		// runs SetList, which hides every row under the empty message.
		if (_itemList != null)
		{
			if (_itemList.Count <= 0)
			{
				_objectEmptyMessage.SetActive(value: true);
				_objectEmptyMessage.SendMessage("SetText", LocalTextData.GetLocalText(emptyTextCode));
			}
			_objectNpcContainer.SendMessage("SetHelpText", npcHelpText);
			SetList();
		}
	}

	private void SetList()
	{
		// Rows count downwards, so the range runs from minus the display count to 0; e.g. 3
		// parties give minIndex -6, rows 0–2 with data and rows 3–5 as empty slots.
		_uiWrapContent.minIndex = -GetMaxDisplayCount();
		_uiWrapContent.maxIndex = 0;
		base.gameObject.SendMessage("ResetChildPositions");
		_objectPanel.SendMessage("Init");
		_uiWrapContent.UpdateAllItem();
	}

	private void RequestPartyList()
	{
		GameUtil.LogWarning("RequestPartyList RequestIndex : " + _partyRequestIndex);
		WebServerModule.instance.Request(new PartyRaidDataListRequest(_partyRequestIndex, false, OnCompleteDataListRequest));
	}

	private void OnCompleteDataListRequest()
	{
		// A finished page fetch re-reads the joinable list and widens the range without resetting
		// child positions, so scrolling carries on from where it was.
		_itemList = PartyRaidManager.GetJoinablePartyInvenBasicList();
		_uiWrapContent.minIndex = -GetMaxDisplayCount();
		_uiWrapContent.maxIndex = 0;
		_uiWrapContent.UpdateAllItem();
	}

	private int GetMaxDisplayCount()
	{
		// Never fewer than _maxGridItem rows, so 2 parties give 6 and 10 parties give 10;
		// _itemList must not be null here.
		return Mathf.Max(_itemList.Count, _maxGridItem);
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// The wrap content can call this while the list is hidden; rows are then left unchanged.
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// The range set in SetList makes realIndex 0 or negative, so its absolute value is the
		// list position.
		int itemIndex = Mathf.Abs(_realIndex);
		int maxDisplayCount = ((_itemList != null) ? GetMaxDisplayCount() : 0);
		if (_itemList != null && _itemList.Count > 0 && itemIndex < maxDisplayCount)
		{
			_objectGrid.SetActive(value: true);
			// Rows past the data but inside the padded minimum are shown as empty slots instead of
			// hidden.
			if (_itemList.Count > itemIndex)
			{
				_objectGrid.SendMessage("SetEventTrigger", base.gameObject);
				_objectGrid.SendMessage("SetTabType", GameUtil.ParseInt((int)_currentListTab));
				_objectGrid.SendMessage("SetData", _itemList[itemIndex]);
			}
			else
			{
				_objectGrid.SendMessage("SetEmpty");
			}
		}
		else
		{
			_objectGrid.SetActive(value: false);
		}
		// Public tab only. With a page size of 20, a margin of 5 and a start of 0, drawing row 16
		// moves the start to 20 and requests that page; the next fetch waits until row 36 is
		// drawn.
		if (_currentListTab == PartyListTabType.PLTT_PUBLIC && itemIndex > _partyRequestIndex + _partyRequestCount - _partyRequestSubCount)
		{
			_partyRequestIndex += _partyRequestCount;
			RequestPartyList();
		}
	}

	private void RefreshPartyList()
	{
		switch (_currentListTab)
		{
		// Public and guild tabs both reload from page 0 and differ only in the guild flag, while
		// history uses its own request; each completion re-runs Initialize for the current tab.
		case PartyListTabType.PLTT_PUBLIC:
			WebServerModule.instance.Request(new PartyRaidDataListRequest(0, false, OnCompleteRefreshRequest));
			break;
		case PartyListTabType.PLTT_GUILD:
			WebServerModule.instance.Request(new PartyRaidDataListRequest(0, true, OnCompleteRefreshRequest));
			break;
		case PartyListTabType.PLTT_HISTORY:
			WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(OnCompleteRefreshRequest, false));
			break;
		}
	}

	private void OnCompleteRefreshRequest()
	{
		Initialize((int)_currentListTab);
	}

	private void OnRewardRequest(PartyInvenBasic _invenBasic)
	{
		// Checks whether the claim period has closed; if it has, the player sees a message and the
		// tab refreshes instead of sending a request.
		bool flag = false;
		int num = _invenBasic.RemainTime;
		if (num <= 0)
		{
			flag = true;
			if (_invenBasic.RewardState == 0)
			{
				// A party in reward state 0 gets _getRewardHour extra hours after it ends; e.g.
				// RemainTime -1800 with 1 hour gives 1800 (still open), while -7200 gives -3600
				// (closed).
				num += PartyRaidData.Data._getRewardHour * 3600;
				flag = num <= 0;
			}
			if (flag)
			{
				if ((bool)FindObjectManager.instance)
				{
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6669), null, MsgBoxType.MSG_SHADOW_OK));
				}
				RefreshPartyList();
				return;
			}
		}
		_rewardPartyInvenBasic = _invenBasic;
		_rewardGoodsList.Clear();
		WebServerModule.instance.Request(new PartyRaidRewardRequest(base.gameObject, _invenBasic.Index, OnCompleteGetRewardRequest));
	}

	/// <summary>
	/// Keeps a reward only if its sort value equals the slot number of a member flagged
	/// _isDamageCutLine in _rewardPartyInvenBasic, which OnRewardRequest must have set first; all
	/// other rewards are dropped.
	/// </summary>
	private void AddRewardBasic(RandomGoodsBasic _basic)
	{
		List<PartyRaidMemberInfo> memberInfoList = _rewardPartyInvenBasic.MemberInfoList;
		bool isCutLineMember = false;
		int sortValue = _basic.GetSortValue();
		int i = 0;
		for (int count = memberInfoList.Count; i < count; i++)
		{
			PartyRaidMemberInfo partyRaidMemberInfo = memberInfoList[i];
			if (partyRaidMemberInfo._slotNumber == sortValue && memberInfoList[i]._isDamageCutLine)
			{
				isCutLineMember = true;
			}
		}
		if (isCutLineMember)
		{
			_rewardGoodsList.Add(_basic);
		}
	}

	private void OnFailedRewardRequest(uint _partyIndex)
	{
		// Removes the party from the manager's list before redrawing history, so the failed entry
		// no longer appears.
		PartyRaidManager.RemoveMyPartyInvenBascic(_partyIndex);
		RefreshHistoryList();
	}

	private void RefreshHistoryList()
	{
		Initialize((int)PartyListTabType.PLTT_HISTORY);
	}

	private void OnCompleteGetRewardRequest()
	{
		// The manager's random source is prepared with the party index, then each reward draws a
		// value from GetRandom(0, count).
		PartyRaidManager.CreateRandom(_rewardPartyInvenBasic.Index);
		int i = 0;
		for (int count = _rewardGoodsList.Count; i < count; i++)
		{
			_rewardGoodsList[i]._random = PartyRaidManager.GetRandom(0, count);
		}
		// Sorts descending by the drawn value, then by code, then by sort value, so equal draws
		// still come out in a fixed order.
		_rewardGoodsList.Sort(delegate(RandomGoodsBasic x, RandomGoodsBasic y)
		{
			if (y._random != x._random)
			{
				return y._random.CompareTo(x._random);
			}
			return (y._code != x._code) ? y._code.CompareTo(x._code) : y.GetSortValue().CompareTo(x.GetSortValue());
		});
		_objectRewardWindow.SetActive(value: true);
		_objectRewardWindow.SendMessage("SetPartyInvenBasic", _rewardPartyInvenBasic);
		_objectRewardWindow.SendMessage("SetData", _rewardGoodsList);
	}
}
