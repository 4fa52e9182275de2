/*
 * Lays out one tournament bracket of match items for a group and round, and routes clicks on them
 * to a detail window. Awake builds one item per position slot and links each lower item to the
 * item it feeds: items 0–3 feed 4–5, and 4–5 feed 6. SetInfo stores the group and round. It then
 * draws from cached group data, or requests that data and draws in the request's callback. Drawing
 * fills the lowest matches first, so their winners reach the higher slots before those slots
 * redraw. The separate final item is used only for the final round.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaTournamentMatchInfoContain : MonoBehaviour
{
	public GameObject _objectTournamentWindow;
	public GameObject _objectMatchDetailInfoWindow;

	public GameObject _objectGroupTitle;

	/// <summary>
	/// One bracket item is created per entry. Awake and OnCompleteArenaTournamentEntryInfo index
	/// items 0 to 6 directly, so at least seven entries are needed.
	/// </summary>
	public Transform[] _transformItemPosArrayFor8;

	public GameObject _objectLineFor8;
	public GameObject _objectLineForFinal;

	public GameObject _objectFinalMatchInfoItem;

	/// <summary>
	/// Set by SetInfo and read later by RequestMatchInfo and the request callback, so SetInfo must
	/// run before either of them.
	/// </summary>
	private int _groupIndex;
	private ArenaTournamentMatchRoundType _roundType;

	/// <summary>
	/// Kept in bracket order: indices 0–3 are the first matches, 4–5 the next, and 6 the last.
	/// </summary>
	private List<GameObject> _matchInfoItemList = new List<GameObject>();

	void OnClickMatchInfo(ArenaTournamentMatchInfo _info)
	{
		// The window is activated before it receives its owner, state and match data.
		_objectMatchDetailInfoWindow.SetActive(true);

		_objectMatchDetailInfoWindow.SendMessage("SetOwnerWindow", gameObject);
		_objectMatchDetailInfoWindow.SendMessage("SetWindowState", ArenaTournamentMatchDetailInfoWindowState.ATMDIWS_LOBBY);
		_objectMatchDetailInfoWindow.SendMessage("SetInfo", _info);
	}

	// Use this for initialization
	void Awake ()
	{
		int index = 0;
		int length = 0;

		for (index = 0, length = _transformItemPosArrayFor8.Length; index < length; ++index)
		{
			GameObject objectMatchInfoItem = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaTournamentMatchInfoItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform transformMatchInfoItem = objectMatchInfoItem.transform;

			// Items are first parented to the container itself, and SetTransform later moves each
			// one under its position slot.
			transformMatchInfoItem.parent = transform;
			transformMatchInfoItem.localScale = Vector3.one;
			transformMatchInfoItem.localPosition = Vector3.zero;

			// Routes each item's click back to OnClickMatchInfo on this object.
			objectMatchInfoItem.SendMessage("SetEventTrigger", gameObject);

			_matchInfoItemList.Add(objectMatchInfoItem);
		}

		bool isSetTopPosition = true;

		// The last item has no upper slot. For example, item 3 gets upper 3/2+4 = 5 and, being
		// odd, fills the bottom side, while item 4 gets upper 6 on the top side.
		for (int i = 0, iMax = _matchInfoItemList.Count - 1; i < iMax; ++i)
		{
			_matchInfoItemList[i].SendMessage("SetUpperObject", _matchInfoItemList[i / 2 + 4]);
			_matchInfoItemList[i].SendMessage("SetNextTopPosition", isSetTopPosition);

			isSetTopPosition = !isSetTopPosition;
		}

		// These are the wins a player already holds on reaching each slot. The item adds this to
		// the required count when deciding whether a winner moves up.
		_matchInfoItemList[0].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(0));
		_matchInfoItemList[1].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(0));
		_matchInfoItemList[2].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(0));
		_matchInfoItemList[3].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(0));

		_matchInfoItemList[4].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(1));
		_matchInfoItemList[5].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(1));

		_matchInfoItemList[6].SendMessage("SetDefaultWinCount", GameUtil.ParseInt(2));

		// Items stay hidden until group data arrives.
		for (int i = 0, iMax = _matchInfoItemList.Count; i < iMax; ++i)
		{
			_matchInfoItemList[i].SetActive(false);
		}

		_objectFinalMatchInfoItem.SendMessage("SetEventTrigger", gameObject);

		_objectFinalMatchInfoItem.SetActive(false);
	}

	void OnDisable()
	{
		// Closes any open detail window when the bracket is hidden.
		if (_objectMatchDetailInfoWindow.activeInHierarchy == true)
		{
			_objectMatchDetailInfoWindow.SetActive(false);
		}
	}

	/// <summary>
	/// _data : ArenaTournamentSelectGroupData
	/// </summary>
	/// <param name="_data"></param>
	void SetInfo(ArenaTournamentSelectGroupData _data)
	{
		ArenaTournamentSelectGroupData data = _data;

		_groupIndex = data._groupIndex;
		_roundType = data._matchRoundType;

		_objectGroupTitle.SendMessage("SetText", ArenaTournamentManager.GetGroupTitle(_groupIndex, _roundType));

		ArenaTournamentGroupInfo groupInfo = ArenaTournamentManager.GetGroupInfo(_roundType, _groupIndex);
		// Cached data is reused only when the caller asks for a sync check and the group reports
		// it is in sync. Otherwise the data is fetched from the server.
		if (groupInfo != null && data._isSyncCheck == true && groupInfo.IsSyncStep() == true)
		{
			OnCompleteArenaTournamentEntryInfo();
		}
		else
		{
			RequestMatchInfo();
		}
	}

	void RequestMatchInfo()
	{
		WebServerModule.instance.Request(new ArenaTournamentEntryInfoListRequest(_roundType, _groupIndex, _objectTournamentWindow, OnCompleteArenaTournamentEntryInfo));
	}

	void OnCompleteArenaTournamentEntryInfo()
	{
		ArenaTournamentGroupInfo groupInfo = ArenaTournamentManager.GetGroupInfo(_roundType, _groupIndex);

		// With no group info, nothing is redrawn and the items keep their previous state.
		if (groupInfo == null)
		{
			return;
		}

		for (int i = 0, iMax = _matchInfoItemList.Count; i < iMax; ++i)
		{
			if (_roundType == ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL)
			{
				_matchInfoItemList[i].SetActive(false);
			}
			else
			{
				_matchInfoItemList[i].SetActive(true);
			}

			// Items under an inactive parent are not reset here.
			if (_matchInfoItemList[i].activeInHierarchy == false)
			{
				continue;
			}

			// Clearing every slot first stops higher slots from keeping winners from an earlier
			// group. They are refilled only by what the lower matches push up.
			_matchInfoItemList[i].SendMessage("SetEmpty");
		}

		bool isFinalMatch = _roundType == ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL;

		_objectLineFor8.SetActive(!isFinalMatch);
		_objectLineForFinal.SetActive(isFinalMatch);

		_objectFinalMatchInfoItem.SetActive(isFinalMatch);

		int arrayIndex = 0;

		if (_roundType == ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL)
		{
			_objectFinalMatchInfoItem.SendMessage("SetEmpty");
			_objectFinalMatchInfoItem.SendMessage("SetRequireWinCount", GetRequireWinCount(_roundType));
			// The final uses the group's players 1 and 2, group index 1 and empty-state index 0.
			_objectFinalMatchInfoItem.SendMessage("SetData", new ArenaTournamentMatchInfo(groupInfo.GetPlayerInfo(1), groupInfo.GetPlayerInfo(2), (int)_roundType, 1, 0));
		}
		else
		{
			// The lower matches must run first, because their SetData pushes winners into items
			// 4–6.
			for (int i = 0; i < 4; ++i)
			{
				// 16강
				SetTransform(_transformItemPosArrayFor8, _matchInfoItemList[i].transform, arrayIndex++);
				_matchInfoItemList[i].SendMessage("SetRequireWinCount", GetRequireWinCount(_roundType));
				// Match i pairs players 2i+1 and 2i+2. In the 16 round the empty-state index is
				// ((group-1)*4+i)*2; for example, group 2 and i=1 give 10. Other rounds pass -1.
				_matchInfoItemList[i].SendMessage("SetData", new ArenaTournamentMatchInfo(groupInfo.GetPlayerInfo(i * 2 + 1), groupInfo.GetPlayerInfo(i * 2 + 2), (int)_roundType, _groupIndex, (_roundType == ArenaTournamentMatchRoundType.ATMRT_ROUND_16 ? ((_groupIndex - 1) * 4 + i) * 2 : -1)));
			}

			for (int i = 4; i < 6; ++i)
			{
				// 준결승
				SetTransform(_transformItemPosArrayFor8, _matchInfoItemList[i].transform, arrayIndex++);
				_matchInfoItemList[i].SendMessage("SetRequireWinCount", GetRequireWinCount(_roundType));
				// Redraws using only the players pushed up by items 0–3, and stays blank if none
				// advanced.
				_matchInfoItemList[i].SendMessage("UpdateData");
			}

			for (int i = 6; i < 7; ++i)
			{
				// 결승
				SetTransform(_transformItemPosArrayFor8, _matchInfoItemList[i].transform, arrayIndex++);
				// The last slot gets no required win count here, so it keeps whatever value it
				// held before.
				_matchInfoItemList[i].SendMessage("UpdateData");
			}
		}
	}

	void SetTransform(Transform[] _transformArray, Transform _transformItem, int _arrayIndex)
	{
		// Local scale and position are reset after reparenting so that the item sits exactly on
		// its slot.
		_transformItem.parent = _transformArray[_arrayIndex];
		_transformItem.localScale = Vector3.one;
		_transformItem.localPosition = Vector3.zero;
	}

	void UpdateData()
	{
		// Runs in list order, so lower items push their winners before the higher items redraw.
		for (int i = 0; i < _matchInfoItemList.Count; ++i)
		{
			if (_matchInfoItemList[i].activeInHierarchy == false)
			{
				continue;
			}

			_matchInfoItemList[i].SendMessage("UpdateData");
		}

		if (_objectFinalMatchInfoItem.activeInHierarchy == true)
		{
			_objectFinalMatchInfoItem.SendMessage("UpdateData");
		}
	}

	/// <summary>
	/// Rounds not listed also get 0.
	/// </summary>
	int GetRequireWinCount(ArenaTournamentMatchRoundType _roundType)
	{
		switch (_roundType)
		{
			case ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP:
				return 0;
			case ArenaTournamentMatchRoundType.ATMRT_ROUND_16:
				return 3;
			case ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL:
				return 6;
		}

		return 0;
	}
}
