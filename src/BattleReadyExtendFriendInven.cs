/*
 * Runs the scrolling list of borrowable dummy and friend leaders and puts the chosen one into a
 * deck slot. Awake builds a fixed pool of cells that UIWrapContent recycles through
 * OnInitializeItem. SortList rebuilds the filtered, sorted entries, and UpdateGridItem pushes them
 * to the cells. Cells report taps through OnSelectFriend and OnSelectFriendOut.
 * OnChangeFriendCharGridIndex then tries to place the selection into a slot and reports the result
 * to _ownerWindow.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendFriendInven : MonoBehaviour
{
	List<FriendCharItemData> _itemSortList = new List<FriendCharItemData>();

	UIWrapContent _uiWrapContent;

	public int _maxGridItem = 11;

	public GameObject _objectPanel;
	public GameObject _ownerWindow;
	public GameObject _objectEmptyText;

	ulong _selectInvenIndex = 0;
	FriendCharItemData _selectFriendCharItemData = null;

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform _gridContainer = gameObject.transform;
		// Only _maxGridItem cells exist, 11 by default. They are recycled while scrolling, so this
		// number limits the visible rows but not the number of entries.
		for( int i = 0; i < _maxGridItem; i++)
		{
			GameObject _goItem = (GameObject)Instantiate(Resources.Load("Prefabs/BattleReadyGUI/BattleReadyExtendFriendGridItem", typeof(GameObject)), new Vector3(0,0,0), Quaternion.identity);
			Transform _itemTransform = _goItem.transform;
			_itemTransform.parent = _gridContainer;
			_itemTransform.localScale = new Vector3(0.9f,0.9f,0.9f);
			_itemTransform.localPosition = Vector3.zero;
			_goItem.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		_selectInvenIndex = 0;
		_selectFriendCharItemData = null;
		// Each enable resets the selection, and resets the filter to 1, which keeps every type.
		UserDataManager.BattleFriendInvenSortType = 1;
		StartCoroutine("EnableDelay");
	}
	

	private IEnumerator EnableDelay()
	{
		yield return null;
		SortList();
		StartPosition(0);
	}
	

	void SetFriendSortCommit()
	{
		SortList();
		StartPosition(0);	
	}

	/// <summary>
	/// Returns true to exclude a character. Filters 2 to 5 keep only _type 1 to 4 in that order; 1
	/// and any other value keep everything.
	/// </summary>
	bool IsFilterChar(CharBasic _charBasic)
	{
		switch(UserDataManager.BattleFriendInvenSortType)
		{
		case 1:
			return false;

		case 2: //오버클럭
			if (_charBasic._type != 1)
			{
				return true;
			}
			break;
			
		case 3: //백업
			if (_charBasic._type != 2)
			{
				return true;
			}
			break;

		case 4: //웨폰
			if (_charBasic._type != 3)
			{
				return true;
			}
			break;
			
		case 5: //가디언
			if (_charBasic._type != 4)
			{
				return true;
			}
			break;
		}
		
		return false;
	}
	
	void SortList()
	{
		_itemSortList.Clear();
		int i = 0;

		List<FriendDummyBasic> _dummyList = FriendManager.GetDummyFriend();
		if (_dummyList != null)
		{
			for(i=0; i<_dummyList.Count;i++)
			{
				SimpleBattleData leaderChar = _dummyList[i].LeaderChar;
				CharBasic charBasic = CharInfoData.GetCharBasicByCode(leaderChar._code);
				if (IsFilterChar(charBasic))
				{
					continue;
				}

				// Dummy inventory indexes are 4294967295 plus the code. IsDummy and the sort key
				// rely on this to tell dummies apart and to list them first.
				_itemSortList.Add(new FriendCharItemData(4294967295ul + _dummyList[i]._code, _dummyList[i]._code, _dummyList[i]._name, _dummyList[i].LeaderChar, _dummyList[i].GetUseLeaderSeconds(), charBasic._star));
			}
		}
		
		List<FriendDataBasic> _myFriendList = FriendManager.GetTypeFriendsList(FriendItemType.My);
		for(i=0; i<_myFriendList.Count;i++)
		{
			SimpleBattleData _data = _myFriendList[i].GetPlayerInfoData().GetLeaderCharData();
			// A friend is skipped when its leader code is empty, its CharBasic is missing, its
			// _friendCharEnable is 1, or the filter excludes it.
			if (_data._code == 0)
			{
				continue;
			}
			
			CharBasic tempBasic = _myFriendList[i].GetPlayerInfoData().GetLeaderCharData().GetCharBasic();
			if (tempBasic == null)
			{
				continue;
			}
			
			if (tempBasic._friendCharEnable == 1)
			{
				continue;
			}
			
			if (IsFilterChar(tempBasic))
			{
				continue;
			}

			_itemSortList.Add(new FriendCharItemData(_myFriendList[i].GetIndex(), _myFriendList[i].GetPlayerInfoData().GetUserIndex(), _myFriendList[i].GetPlayerInfoData().GetPlayerName(), _myFriendList[i].GetPlayerInfoData().GetLeaderCharData(), _myFriendList[i].GetUseLeaderSeconds(), tempBasic._star));
		}

		// Sorts in descending order of sort key, because y is compared with x.
		_itemSortList.Sort(
			delegate (FriendCharItemData x, FriendCharItemData y) {
				return y.GetSortValue().CompareTo(x.GetSortValue());});
		
		_uiWrapContent.minIndex = 0;
		// An empty list gives a maxIndex of -1 and shows the empty text.
		_uiWrapContent.maxIndex = _itemSortList.Count - 1;
		_objectEmptyText.SetActive(_itemSortList.Count == 0);
	}
	
	void UpdateGridItem()
	{
		SortList();
		_uiWrapContent.UpdateAllItem();
	}
	
	void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)_position*_uiWrapContent.itemSize);	
		}
	}
	
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (gameObject.activeInHierarchy == false)
			return;
		
		int _maximun = _itemSortList.Count;
		// The real index is folded to its absolute value to map it onto the list. Indexes past the
		// end hide the cell.
		int _itemIndex = Mathf.Abs(_realIndex);
		
		if (_itemIndex < _maximun)
		{
			_objectGrid.SetActive(true);	
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			// The selection index is sent before the data, so the re-highlight in
			// SetFriendCharItemData uses the current selection.
			_objectGrid.SendMessage("OnSelectIndex", _selectInvenIndex);
			_objectGrid.SendMessage("SetFriendCharItemData", _itemSortList[_itemIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
	
	void OnChangeFriendCharGridIndex(int _selectGrid)
	{
		if (_selectFriendCharItemData == null)	
			return;
		
		BattlePlayData _myPlayData = BattlePlayManager.GetOwnerPlayData();		
		if (_myPlayData == null)
			return;

		List<BattleCharData> _playDataList = _myPlayData.GetBattleCharDataList();	
		if (_selectGrid < 0 || _selectGrid >= _playDataList.Count)
		{
			return;
		}

		// A slot holding one of the player's own characters refuses the friend. Empty slots and
		// slots holding a friend accept it.
		if (_playDataList[_selectGrid].GetChar() != null && _playDataList[_selectGrid].IsBattleCharByFriend()  == false)
		{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
			return;
		}
		
		
		// In special total mode the leader's type must be usable, and a dummy needs at least its
		// gold cost. Each failure messages the owner window and plays the disabled sound.
		if (BattlePlayManager.IsSpecialTotalMode())
		{
			CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_selectFriendCharItemData.GetLeaderChar()._code);
			if (_charBasic != null && (BattlePlayManager.IsUsableCharType(_charBasic._type) == false))
			{
				_ownerWindow.SendMessage("MessageSpecialModeNotUsableCharType", _charBasic._type);	
				GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
				return;
			}
		}

		if (_selectFriendCharItemData.IsDummy())
		{
			FriendDummyBasic _dummyBasic = FriendDummyData.GetDummyBasicByCode(_selectFriendCharItemData.GetFriendIndex());
			if (UserDataManager.UserData.GetGold() < _dummyBasic._goldValue)
			{
				_ownerWindow.SendMessage("MessageFriendGoldFailed");	
				GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
				return;
			}
		}
		
		// On success the choice is recorded in BattlePlayManager, the owner window refreshes the
		// deck, formation and set effects, and the list is rebuilt so the cells show the new
		// check.
		if (_myPlayData.FriendDeckIn(_selectFriendCharItemData, _selectGrid))
		{
			BattlePlayManager.SetSelectFriendCharItemData(_selectFriendCharItemData);
			
			_ownerWindow.SendMessage("OnFriendChangCancel");	
			_ownerWindow.SendMessage("OnOwnerCharDeckIn", _selectGrid);	
			_ownerWindow.SendMessage("OnDeckGridFormationShow", BattlePlayManager.GetOwnerTeam());	
			_ownerWindow.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());

			UpdateGridItem();

			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckAddCharacter);
		}
		else
		{
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._touchDisable);
		}
	}

	void OnSelectFriendOut()
	{
		_ownerWindow.SendMessage("OnFriendDeckOut");	

		UpdateGridItem();
	}
	
	void OnUnSelect()
	{
		_selectInvenIndex = 0;
		_selectFriendCharItemData = null;
		UpdateGridItem();
	}

	void OnSelectFriend(FriendCharItemData _friendCharItemData)
	{
		// Tapping the entry that is already selected clears the selection. Any other entry becomes
		// selected, and the rebuild passes its index to the cells.
		_selectInvenIndex = 0;

		if (_selectFriendCharItemData != null && _selectFriendCharItemData.GetFriendInvenIndex() == _friendCharItemData.GetFriendInvenIndex())
		{
			_selectFriendCharItemData = null;
			_ownerWindow.SendMessage("OnFriendChangCancel");	
		}
		else
		{
			_selectFriendCharItemData = _friendCharItemData;
			_selectInvenIndex = _selectFriendCharItemData.GetFriendInvenIndex();
			
			_ownerWindow.SendMessage("OnFriendChangeSelect", _selectFriendCharItemData);	
		}
		
		UpdateGridItem();
	}
}
