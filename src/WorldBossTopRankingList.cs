/*
 * Recycled top-ranking list. Awake creates eight hidden rows, Initialize requests the ranking, and
 * OnCompleteRankingRequest sizes the wrap content and resets the scroll. Player details are
 * fetched in windows of up to 100 entries centered on _playerInfoRequestIndex. Once a batch has
 * arrived, OnInitializeItem moves that centre by 50 whenever a shown row comes within 15 of the
 * window's edge. OpenUserInfo, called by rows, opens either the user's own card or another
 * player's card.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossTopRankingList : MonoBehaviour 
{
	/// <summary>
	/// Half-width of the fetched player-info window and the step by which its centre moves.
	/// </summary>
	private const int REQUEST_INFO_VALUE = 50;
	/// <summary>
	/// Margin inside the window edge at which a shown row causes the next fetch.
	/// </summary>
	private const int REQUEST_SUB_VALUE = 15;

	/// <summary>
	/// Upper clamp for the window centre.
	/// </summary>
	private const int MAX_RANKING = 1000;

	public GameObject _objectPanel;
	public GameObject _objectTitleGroup;
	public GameObject _objectEmptyMessage;

	private int _playerInfoRequestIndex = 0;
	/// <summary>
	/// Set once a player-info batch arrives and reset by Initialize; until it is set,
	/// OnInitializeItem does not move the window.
	/// </summary>
	private bool _isCompleteUserInfoRequest = false;

	private UIWrapContent _uiWrapContent;
	private List<GameObject> _itemList = new List<GameObject>();
	private List<uint> _playerInfoRequestList = new List<uint>();

	private List<WorldBossRankingData> _rankingDataList;

	private int _maxGridItem = 8;

	private void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>( this.gameObject );
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _parentTrans = base.transform;

		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _itemObject = Instantiate( Resources.Load("Prefabs/WorldBoss/WorldBossTopRankingGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform _itemTransform = _itemObject.transform;

			_itemTransform.parent = _parentTrans;
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = Vector3.zero;

			_itemObject.SendMessage("SetOwner", this.gameObject );
			_itemObject.SetActive(false);
		
			_itemList.Add(_itemObject);			
		}
	}
	
	private void Initialize()
	{
		_isCompleteUserInfoRequest = false;
		_playerInfoRequestIndex = 0;

		WebServerModule.instance.Request( new WorldBossGroupRankingRequest(1, OnCompleteRankingRequest, true) );
	}

	private void OnCompleteRankingRequest()
	{
		_rankingDataList = WorldBossManager.GetWorldBossTopRankingDataList();

		SetEmptyMessage();

		// The minimum index is -Count, one slot beyond the entries; that extra real index is
		// hidden by OnInitializeItem. Example: 20 entries give real indexes 0 to -20, and -20 is
		// hidden.
		_uiWrapContent.minIndex = -_rankingDataList.Count;
		_uiWrapContent.maxIndex = 0;

		this.gameObject.SendMessage("ResetChildPositions");

		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
		}

		RequestPlayerInfo();
	}

	private void RequestPlayerInfo()
	{
		// Example: a centre of 100 covers indexes 50 to 149, and a centre of 0 covers 0 to 49,
		// both capped at the list count.
		int _minIndex = Mathf.Max(0, _playerInfoRequestIndex - REQUEST_INFO_VALUE);
		int _maxIndex = Mathf.Min(_rankingDataList.Count, _playerInfoRequestIndex + REQUEST_INFO_VALUE);

		_playerInfoRequestList.Clear();

		for(int i = _minIndex, max = _maxIndex; i < max; ++i)
		{
			// Only entries whose IsSync returns true are included in the request.
			if(_rankingDataList[i].IsSync() == true)
			{
				_playerInfoRequestList.Add( _rankingDataList[i]._ownerIndex );
			}
		}

		if(_playerInfoRequestList.Count > 0)
		{				
			WebServerModule.instance.Request( new OtherUserSimpleDataRequest(_playerInfoRequestList, OnCompleteRequestPlayerInfo) );
		}
	}

	private void SetEmptyMessage()
	{
		bool _check = (_rankingDataList.Count == 0);

		_objectEmptyMessage.SetActive(_check);
		_objectTitleGroup.SetActive(!_check);
	}

	private void OnCompleteRequestPlayerInfo()
	{
		_isCompleteUserInfoRequest = true;
		// Refreshes every row so it shows the newly fetched cards.
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(this.gameObject.activeInHierarchy == false)
		{
			return;
		}
		
		int _index = Mathf.Abs(_realIndex);
		int _maxCount = (_rankingDataList == null) ? 0 : _rankingDataList.Count;

		if(_index < _maxCount)
		{
			_objectGrid.SetActive(true);
			// Ranks are one-based: list index 0 shows rank 1.
			_objectGrid.SendMessage("SetRank", _index + 1 );
			_objectGrid.SendMessage("SetData", _rankingDataList[ _index ]);
			_objectGrid.SendMessage("SetFocus", ( _rankingDataList[ _index ]._ownerIndex == UserDataManager.UserData.GetUserIndex() ) );
		}
		else
		{
			_objectGrid.SetActive(false);
		}

		if(_isCompleteUserInfoRequest == true)
		{
			// Example: with a centre of 50, showing index 14 moves the centre to 0, and showing
			// index 86 moves it to 100.
			if(_index < (_playerInfoRequestIndex - REQUEST_INFO_VALUE + REQUEST_SUB_VALUE) )
			{
				_playerInfoRequestIndex = Mathf.Max(0, _playerInfoRequestIndex - REQUEST_INFO_VALUE);
				RequestPlayerInfo();
			}
			else if(_index > (_playerInfoRequestIndex + REQUEST_INFO_VALUE - REQUEST_SUB_VALUE ) )
			{
				_playerInfoRequestIndex = Mathf.Min(MAX_RANKING, _playerInfoRequestIndex + REQUEST_INFO_VALUE);
				RequestPlayerInfo();
			}
		}
	}

	private void OpenUserInfo(uint _ownerIndex)
	{
		// Both cards are opened by SendMessage to other components on this same object.
		if( _ownerIndex == UserDataManager.UserData.GetUserIndex() )
		{
			this.gameObject.SendMessage("OpenMyInfoCard");
		}
		else
		{
			this.gameObject.SendMessage("ShowPlayerInfoCard", _ownerIndex);
		}
	}
}
