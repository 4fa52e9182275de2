/*
 * Holds one borrowable leader entry and draws it as a cell in the friend list. FriendCharItemData
 * stores the friend or dummy identity, the leader character and the seconds since use, and derives
 * a sort key and a cooldown state from them. BattleReadyExtendFriendGridItem owns an icon created
 * in Awake. Its SetFriendCharItemData resets the cell, fills in the icon, the ID or gold cost and
 * the cooldown, and reapplies the selection. OnSelectTrigger forwards taps to the list object
 * given through SetEventTrigger.
 */
using UnityEngine;
using System;


public class FriendCharItemData
{
	ulong _friendInvenIndex = 0;
	uint _friendIndex = 0;
	long _useSeconds = 0;
	string _userID = string.Empty;
	SimpleBattleData _leaderChar = default;
	ulong _sortValue = 0;

	public FriendCharItemData(ulong _friendInvenIndex, uint _friendIndex, string _id, SimpleBattleData _leader, long _useSeconds, int _star)
	{
		this._friendInvenIndex = _friendInvenIndex;
		this._friendIndex = _friendIndex;
		this._userID = _id;
		this._leaderChar = _leader;
		this._useSeconds = _useSeconds;
		
		// Indexes above 2147483647 include the dummy entries. They get a large base value, so a
		// descending sort lists them before friends.
		if (this._friendInvenIndex > 2147483647)
		{
			_sortValue = 100000000000;
		}
		
		// Less remaining cooldown gives a larger key, and the star value is added on top.
		// _useSeconds must already be set here. Example: a dummy with 30 seconds left and star 3
		// gets 100000000000 + 9999999970 + 3 = 109999999973. A friend whose cooldown has passed,
		// with star 4, gets 10000000004.
		_sortValue += (ulong)(10000000000 - Mathf.Max(0, GetRaminSeconds()));
		_sortValue += (ulong)_star;

	}
	
	public string GetID()
	{
		return _userID;
	}
	
	public uint GetFriendIndex()
	{
		return _friendIndex;
	}
	
	public ulong GetFriendInvenIndex()
	{
		return _friendInvenIndex;
	}
	
	public SimpleBattleData GetLeaderChar()
	{
		return _leaderChar;
	}

	public ulong GetSortValue()
	{
		return _sortValue;
	}

	public bool IsDummy()
	{
		// The list builds dummy entries with 4294967295 plus the dummy code, so they pass this
		// test.
		return GetFriendInvenIndex() >= 4294967295;
	}

	public bool IsUse()
	{
		// An entry becomes ready only when the remaining seconds drop below zero. Exactly zero
		// still counts as cooling down.
		return GetRaminSeconds() < 0;
	}

	public int GetRaminSeconds()
	{
		int _cooltime=0;
		if(IsDummy() == true)
		{
			_cooltime = FriendInfoData.Data._dummyCoolTime;
		}
		else
		{
			_cooltime = FriendInfoData.Data._friendCoolTime;
		}
		
		
		// The cooldown length depends on whether the entry is a dummy. A cooldown of 600 with 650
		// seconds used gives -50, so IsUse returns true.
		return (int)(_cooltime - _useSeconds);
	}
}

public class BattleReadyExtendFriendGridItem : MonoBehaviour
{
	public GameObject _objectChecked;
	public GameObject _objectSelected;
	public GameObject _objectDisable;

	public UILabel _labelCoolTime;
	public GameObject _objectCoolTime;

	public UILabel _labelDummyGold;
	public GameObject _objectDummyGold;

	public GameObject _objectFriendID;

	public Color _goldGradationTopNormal;
	public Color _goldGradationBottomNormal;

	public Color _goldGradationTopRed;
	public Color _goldGradationBottomRed;

	public Color _dummyColorTop;
	public Color _dummyColorBot;
	public Color _friendColorTop;
	public Color _friendColorBot;

	GameObject _objectEventTrigger;
	FriendCharItemData _friendCharItemData;
	ulong _selectInvenIndex = 0;
	GameObject _objectCharIcon;

	void Awake()
	{
		// The icon is created once per cell and reused for each entry shown there.
		_objectCharIcon = (GameObject) Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon", typeof(GameObject)), new Vector3(0f, 0f, 0f), Quaternion.identity);
		Transform _transformCharIcon = _objectCharIcon.transform;
		_transformCharIcon.parent = transform;
		_transformCharIcon.localScale = new Vector3(0.9f, 0.9f, 1f);
		_transformCharIcon.localPosition = new Vector3(0f, 0f, 0f);
		_objectCharIcon.SetActive(false);
	}
	
	void SetEventTrigger(GameObject _go)
	{
		_objectEventTrigger = _go;		
	}
	
	void SetNoneItemData()
	{
		// This also clears the data reference, so SetFriendCharItemData reassigns it straight
		// after the call.
		_friendCharItemData = null;
		_objectCharIcon.SetActive(false);
		_objectChecked.SetActive(false);
		_objectSelected.SetActive(false);
		_objectCoolTime.SetActive(false);
		_objectDummyGold.SetActive(false);
		
		_objectFriendID.SetActive(false);
		_objectDisable.SetActive(false);
	}
	
	void SetFriendCharItemData(FriendCharItemData _data)
	{
		SetNoneItemData();
		_friendCharItemData = _data;
		SimpleBattleData leaderChar = _friendCharItemData.GetLeaderChar();
		CharBasic charBasic = leaderChar.GetCharBasic();

		// Without a CharBasic the cell stays blank but still keeps the data.
		if (charBasic  == null)
			return;
		
		_objectCharIcon.SetActive(true);
		
		_objectCharIcon.SendMessage("SetEventTrigger", gameObject);
		_objectCharIcon.SendMessage("SetStar", charBasic );
		_objectCharIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(_friendCharItemData.GetLeaderChar()._costumeCode)._uiIconImageName);
		_objectCharIcon.SendMessage("SetCharType", charBasic._type);
		_objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_friendCharItemData.GetLeaderChar()._level, charBasic._growthInfo._maxLevel));

		if (_friendCharItemData.IsDummy())
		{
			FriendDummyBasic _dummyBasic = FriendDummyData.GetDummyBasicByCode(_friendCharItemData.GetFriendIndex());
			if (_dummyBasic == null)
				return;

			// Dummies get empty rune data and the leader's own skill level, not the total skill
			// level.
			SimpleBattleData datumData = GameUtil.EmptySimpeCharData();
			_objectCharIcon.SendMessage("SetRuneBySimpleBattleData", datumData);
			_objectCharIcon.SendMessage("SetSkillLevel", _data.GetLeaderChar()._skillLevel);
				
			if (_dummyBasic._goldValue != 0)
			{
				_objectDummyGold.SetActive(true);
				// The cost is shown with thousands separators. It uses the red gradient when the
				// user's gold is below the cost.
				_labelDummyGold.text = string.Format("{0:n0}", _dummyBasic._goldValue);

				if (UserDataManager.UserData.GetGold() >= _dummyBasic._goldValue)
				{
					_labelDummyGold.gradientTop = _goldGradationTopNormal;
					_labelDummyGold.gradientBottom = _goldGradationBottomNormal;
				}
				else
				{
					_labelDummyGold.gradientTop = _goldGradationTopRed;
					_labelDummyGold.gradientBottom = _goldGradationBottomRed;
				}

				gameObject.SendMessage("Sort");
			}
			else
			{
				_objectFriendID.SetActive(true);
				_objectFriendID.SendMessage("SetText", LocalTextData.GetLocalText(1653));
				_objectFriendID.SendMessage("SetTextTopGradation", _dummyColorTop);
				_objectFriendID.SendMessage("SetTextBottomGradation", _dummyColorBot);
			}
		}
		else
		{
			_objectFriendID.SetActive(true);
			_objectFriendID.SendMessage("SetText", _friendCharItemData.GetID());
			_objectFriendID.SendMessage("SetTextTopGradation", _friendColorTop);
			_objectFriendID.SendMessage("SetTextBottomGradation", _friendColorBot);

			_objectCharIcon.SendMessage("SetRuneBySimpleBattleData", _data.GetLeaderChar());
			_objectCharIcon.SendMessage("SetSkillLevel", _data.GetLeaderChar().GetTotalSkillLevel());
		}


		// An unusable character type shows the disable cover and hides the ID. A running cooldown
		// is shown only when the type is usable.
		if (BattlePlayManager.IsUsableCharType(charBasic._type) == false)
		{
			_objectDisable.SetActive(true);
			_objectFriendID.SetActive(false);
		}
		else if (_friendCharItemData.IsUse() == false)
		{
			// Remaining seconds become hours and minutes: 5400 shows 1 hour 30 minutes, and 600
			// shows only 10 minutes.
			System.TimeSpan ramin = new System.TimeSpan(0,0, _friendCharItemData.GetRaminSeconds());
			_objectCoolTime.SetActive(true);
			string _text = string.Empty;
			if (ramin.Hours > 0)
				_text = string.Format("{0}{1} {2}{3}", ramin.Hours, LocalTextData.GetLocalText(10), ramin.Minutes, LocalTextData.GetLocalText(9));
			else
				_text = string.Format("{0}{1}", ramin.Minutes,LocalTextData.GetLocalText(9));
			
			_labelCoolTime.text = _text;
		}

		// Reapplies the highlight from the last stored index. Then it checks the cell if its entry
		// is the friend currently chosen for battle.
		OnSelectIndex(_selectInvenIndex);
		
		FriendCharItemData _selectData = BattlePlayManager.GetSelectFriendCharItemData();
		if (_selectData != null && _selectData.GetFriendInvenIndex() == _friendCharItemData.GetFriendInvenIndex())
		{
			SetChecked(true);
		}
	}
	
	void SetChecked(bool _isChecked)
	{
		// Checking a cell also highlights it. Unchecking falls back to the stored selection index.
		_objectChecked.SetActive(_isChecked);
		if (_isChecked == true)
		{
			_objectSelected.SetActive(_isChecked);
		}
		else
		{
			OnSelectIndex(_selectInvenIndex);
		}
	}
	
	void OnSelectTrigger(uint _uniqueIndex)
	{
		if (_objectEventTrigger == null)
			return;
		
		if (_friendCharItemData == null)
			return;

		// Entries on cooldown ignore taps. A checked entry asks the list to take it out of the
		// deck; any other entry asks to be selected.
		if (_friendCharItemData.IsUse() == false)
			return;

		if (_objectChecked.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnSelectFriendOut");	
		}
		else
		{
			_objectEventTrigger.SendMessage("OnSelectFriend", _friendCharItemData);
		}
	}
	
	void OnSelectIndex(ulong _invenIndex)
	{
		// The index is stored even while the cell is checked, so a later uncheck restores the
		// right highlight.
		_selectInvenIndex = _invenIndex;
		if (_objectChecked.activeInHierarchy)
		{
			return;
		}
		
		if (_friendCharItemData != null && _friendCharItemData.GetFriendInvenIndex() == _selectInvenIndex)
		{
			_objectSelected.SetActive(true);
		}
		else
		{
			_objectSelected.SetActive(false);
		}
	}
}
