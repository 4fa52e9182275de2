/*
 * Drives a scrolling, reused list of friendly-match candidates, either friends or guild members.
 * Awake creates seven row prefabs and points each row's click messages back to this object.
 * SetArenaFriendlyMatchType loads and sorts the chosen list, sets the UIWrapContent index range
 * and resets positions; UIWrapContent then calls OnInitializeItem to bind rows to entries. Row
 * clicks arrive as ShowUserInfo and StartMatching. StartMatching opens the matching window, starts
 * the shared friendly-match cooldown, refreshes the active matching buttons and closes the list
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaFriendlyMatchList : MonoBehaviour
{
	public GameObject _objectPanel = null;

	// 노멀 친선 이벤트를 다던질 곳
	public GameObject _objectMatchListWindow = null;

	public GameObject _objectArenaFriendlyMatchingButton		= null;
	public GameObject _objectTournamentFriendlyMatchingButton	= null;

	/// <summary>
	/// Only this many rows exist; UIWrapContent moves and rebinds them while scrolling, so the row
	/// count does not depend on the list length.
	/// </summary>
	private int _maxGridItem = 7;

	private UIWrapContent _uiWrapContent = null;

	// 친구 리스트
	private List<FriendDataBasic>  _friendDataBasicList = null;
	// 길드원 리스트
	private List<GuildMemberBasic> _guildMemberBasicList = new List<GuildMemberBasic>();

	private ArenaFriendlyMatchType _arenaFriendlyMatchType;

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// The hook is set before the rows are created so that each row UIWrapContent positions is
		// bound through OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tf = transform;

		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject gridObject = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaFriendlyMatchGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform gridTransform = gridObject.transform;
			gridTransform.parent		= tf;
			gridTransform.localScale	= Vector3.one;
			gridTransform.localPosition = Vector3.zero;

			// Each row keeps this object as its trigger, so its ShowUserInfo and StartMatching
			// messages land in the handlers below.
			gridObject.SendMessage("SetEventTrigger", gameObject);
			gridObject.SetActive(false);
		}
	}
	// 친구 정보 보기
	private void ShowUserInfo(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		uint userIndex = _gamePlayerInfoBasic.GetUserIndex();
		
		// 자신이면 리턴
		if ( userIndex == UserDataManager.UserData.GetUserIndex() )
		{
		    // For the local user's own row, the card is opened with OpenMyInfoCard instead of
		    // being looked up by index.
		    gameObject.SendMessage("OpenMyInfoCard");
			return;
		}

		gameObject.SendMessage("ShowPlayerInfoCard", userIndex);
	}

	// 매칭 시작 
	private void StartMatching(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		if ( _gamePlayerInfoBasic == null )
		{
			return;
		}

		if ( FindObjectManager.instance != null )
		{
			GameObject _objectArenaMatchingWindow = FindObjectManager.instance.GetObject("ArenaMatchingWindow");
			if ( _objectArenaMatchingWindow != null )
			{
				_objectArenaMatchingWindow.SetActive(true);
				_objectArenaMatchingWindow.SendMessage("StartArenaFriendlyMatching", _gamePlayerInfoBasic);

				// The cooldown is set only once the matching window was found. The buttons read
				// ArenaManager.FriendlyMatchingCoolTime in their SetCoolTime.
				ArenaManager.FriendlyMatchingCoolTime = ArenaBattleInfoData.Info._friendlyMatchInviteSeconds;

				// Inactive buttons are skipped; ArenaFriendlyMatchingButton calls SetCoolTime
				// itself in OnEnable, so it picks up the cooldown when it is shown.
				if ( _objectArenaFriendlyMatchingButton.activeInHierarchy )
				{
					_objectArenaFriendlyMatchingButton.SendMessage("SetCoolTime");
				}

				if ( _objectTournamentFriendlyMatchingButton.activeInHierarchy )
				{
					_objectTournamentFriendlyMatchingButton.SendMessage("SetCoolTime");
				}

				_objectMatchListWindow.SendMessage("OnClose");
			}
		}
	}

	private void SetArenaFriendlyMatchType(ArenaFriendlyMatchType _type)
	{
		_arenaFriendlyMatchType = _type;

		if ( _arenaFriendlyMatchType == ArenaFriendlyMatchType.AFMT_FRIEND )
		{
			_friendDataBasicList = FriendManager.GetFriendsList();
            // Sorts ascending by connect seconds, then by player name with string.CompareTo; for
            // example, friends at 30 and 600 seconds list the 30-second friend first.
            _friendDataBasicList.Sort(new System.Comparison<FriendDataBasic>(
                    (_friendX, _friendY) => { 
                        int yoursec = _friendX.GetConnectSeconds();
                        int mysec = _friendY.GetConnectSeconds();
                        if(yoursec.CompareTo(mysec) != 0)
                        {
                            return _friendX.GetConnectSeconds().CompareTo(_friendY.GetConnectSeconds());
                        }
                        
                        return _friendX.GetPlayerInfoData().GetPlayerName().CompareTo(_friendY.GetPlayerInfoData().GetPlayerName());
                    }
                ));
		
			// UIWrapContent real indices run from 0 down to negative values, so 5 friends give
			// minIndex -4 and maxIndex 0.
			_uiWrapContent.minIndex = -(_friendDataBasicList.Count - 1);
			_uiWrapContent.maxIndex = 0;
		}
		else if ( _arenaFriendlyMatchType == ArenaFriendlyMatchType.AFMT_GUILD_MEMBER )
		{
			List<GuildMemberBasic> _guildMemberBasicListTemp = GuildManager.GetMyGuildHomeInfo().GetMemberBasicList();

			// The member list is reused, so it is cleared before it is refilled. The local user is
			// skipped, so players cannot match against themselves.
			_guildMemberBasicList.Clear();

			for ( int i = 0, iMax = _guildMemberBasicListTemp.Count; i < iMax; ++i )
			{
				if ( _guildMemberBasicListTemp[i].GetPlayerInfoData().GetUserIndex() == UserDataManager.UserData.GetUserIndex() )
				{
					continue;
				}
				_guildMemberBasicList.Add( _guildMemberBasicListTemp[i] );
			}

            _guildMemberBasicList.Sort(new System.Comparison<GuildMemberBasic>(
                (_memberX, _memberY) =>
                {
                    int yoursec = _memberX.GetLoginSec();
                    int mysec = _memberY.GetLoginSec();
                    if (yoursec.CompareTo(mysec) != 0)
                    {
                        return _memberX.GetLoginSec().CompareTo(_memberY.GetLoginSec());
                    }

                    return _memberX.GetPlayerInfoData().GetPlayerName().CompareTo(_memberY.GetPlayerInfoData().GetPlayerName());
                }
            ));

			_uiWrapContent.minIndex = -(_guildMemberBasicList.Count - 1);
			_uiWrapContent.maxIndex = 0;
		}
		else
		{
			GameUtil.LogWarning("SetArenaFriendlyMatchType Invalid ArenaFriendlyMatchType : " + _type);
			return;
		}

		// Rows are repositioned after the index range changes, then the panel, if assigned,
		// receives Init.
		gameObject.SendMessage("ResetChildPositions");

		if ( _objectPanel )
		{
			_objectPanel.SendMessage("Init");
		}
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if ( !gameObject.activeInHierarchy )
		{
			return;
		}

		// Real indices are zero or negative here, so the absolute value maps -3 to list entry 3.
		int realIndex = Mathf.Abs(_realIndex);
		int listCount = 0;

		if ( _arenaFriendlyMatchType == ArenaFriendlyMatchType.AFMT_FRIEND )
		{
			if ( _friendDataBasicList == null )
			{
				_objectGrid.SetActive(false);
				return;
			}

			listCount = _friendDataBasicList.Count;

			// Rows past the end are hidden; with 3 friends and 7 rows, real indices 3 to 6 show
			// nothing.
			if ( realIndex < listCount )
			{
				_objectGrid.SetActive(true);
				_objectGrid.SendMessage("SetData", _friendDataBasicList[realIndex].GetPlayerInfoData() );
			}
			else
			{
				_objectGrid.SetActive(false);
			}
		}
		else if ( _arenaFriendlyMatchType == ArenaFriendlyMatchType.AFMT_GUILD_MEMBER )
		{
			if ( _guildMemberBasicList == null )
			{
				_objectGrid.SetActive(false);
				return;
			}

			listCount = _guildMemberBasicList.Count;

			if ( realIndex < listCount )
			{
				_objectGrid.SetActive(true);
				_objectGrid.SendMessage("SetData", _guildMemberBasicList[realIndex].GetPlayerInfoData() );
			}
			else
			{
				_objectGrid.SetActive(false);
			}
		}
	}
}
