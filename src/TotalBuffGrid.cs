/*
 * Collects the buffs that currently apply into a list of TotalBuffGridData and shows them through
 * a recycled UIWrapContent list. Each entry holds one integer and a type code: 0 for a star
 * result, 1 for a buff item code, 2 for an event code and 3 for a weekly mission code. UpdateBuff
 * rebuilds the list through SortList. It closes the parent window when the list is empty, and
 * otherwise sets the wrap range and resets the scroll. OnInitializeItem then hands each visible
 * item its entry.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// The meaning of the integer depends on the type code: a star count, item code, event code or
/// mission code, as filled in by TotalBuffGrid.SortList.
/// </summary>
public class TotalBuffGridData
{
	#region [Private Variable]
	private int												_magicValue							= 0;
	private int												_type								= 0;
	#endregion
	
	#region [Constructor]
	public TotalBuffGridData(int _value, int _t)
	{
		_magicValue												= _value;
		_type													= _t;
	}
	#endregion
	
	#region [Public Method]
	public int GetMagicValue()
	{
		return _magicValue;
	}
	
	public int GetBuffType()
	{
		return _type;
	}
	
	#endregion
}

public class TotalBuffGrid : MonoBehaviour 
{
	#region [Const]
	#endregion
	
	#region [Property]
	public GameObject										_objectParent							= null;
	public GameObject										_objectPanel							= null;
	#endregion
	
	#region [Variable]
	private UIWrapContent									_uiWrapContent							= null;
	private BuffButtonCheckerType							_buffWindowType							= BuffButtonCheckerType.BBCT_LOBBY;
	
	/// <summary>
	/// Six item instances are created once and reused by the wrap content for however many entries
	/// the list holds.
	/// </summary>
	private int												_maxGridItem							= 6;
	
	private List<TotalBuffGridData>							_itemBasicList						= new List<TotalBuffGridData>();
	#endregion
	
	#region [Protected Method]
	private void OnApplicationPause(bool _pause)
	{
		//pause일때는 아무런처리 안함
		if(_pause == true)
			return;
		
		StartCoroutine("AfterApplicationPause");
	}

	private IEnumerator AfterApplicationPause()
	{
		//pause 다음 frame을 대기해야 사용량이 바로 갱신된다, 안그러면 3초정도 후에 사용량이 갱신된다.
		yield return null;
		
		UpdateBuff();
	}

	#endregion
	
	#region [MonoBehaviour Method]
	private void Awake()
	{
		_uiWrapContent										= gameObject.GetComponent<UIWrapContent>();
		// The callback is hooked before the items are spawned, so every item the wrap content
		// initialises reaches OnInitializeItem.
		_uiWrapContent.onInitializeItem						= OnInitializeItem;
		
		Transform _transform								= gameObject.transform;
		
		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject _gameobject										= (GameObject)GameObject.Instantiate((GameObject)Resources.Load("Prefabs/TotalBuffWindowGUI/TotalBuffGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity);
			Transform _instantiateTranform								= _gameobject.transform;
			
			_instantiateTranform.parent									= _transform;
			_instantiateTranform.localScale								= Vector3.one;
			_instantiateTranform.localPosition							= Vector3.zero;
			
			// Items start inactive; OnInitializeItem activates only those that receive an entry.
			_gameobject.SetActive(false);
		}
		
	}
	#endregion
	
	#region [Private Method]
	/// <summary>
	/// Rebuilds the list from scratch on each call, so repeated refreshes do not stack duplicate
	/// entries.
	/// </summary>
	private void SortList()
	{
		//리스트 초기화			
		_itemBasicList.Clear();
		
		//Lobby
		switch(_buffWindowType)
		{
		case BuffButtonCheckerType.BBCT_LOBBY:
		case BuffButtonCheckerType.BBCT_CAMPAIGN_LOBBY:
		{									
		}
		break;
		
		case BuffButtonCheckerType.BBCT_CAMPAIGN_BATTLE_RESULT:
		{
		    // The star entry is added only for a campaign battle result where IsOwnerWin is true
		    // and the exp rate for the earned stars is above 1.0. Lobby types add nothing here.
		    if(BattlePlayManager.IsOwnerWin() == true)
		    {
				var _resultStarCount 												= BattlePlayManager.GetResultStar();
				
				if(CharBalanceData.GetBalanceBasicList().GetResultExpRate(_resultStarCount) > 1.0f)
					_itemBasicList.Add(new TotalBuffGridData(_resultStarCount, 0));
			}
		}
		break;
		}
		
		//Buff Item
		if(UseItemInvenManager.GetBuffCount((int)eITEM_LIST_TYPE.STATUS_BUFF) > 0)
		{
			List<UseItemInvenBasic> _receiveList				= UseItemInvenManager.GetBuffList((int)eITEM_LIST_TYPE.STATUS_BUFF);
			
			for(int i = 0, _max = _receiveList.Count; i < _max; ++i)
			{
				_itemBasicList.Add(new TotalBuffGridData(_receiveList[i].GetCode(), 1));
			}
		}
		
		//Event
		if(EventDateManager.GetEventCountByEventType((int)eEVENT_TYPE.ET_BUFF_STATUS, 1) > 0)
		{
			List<EventDateData> _receiveList											= EventDateManager.GetEventListByType((int)eEVENT_TYPE.ET_BUFF_STATUS, 1);
			
			for(int i = 0, _max = _receiveList.Count; i < _max; ++i)
			{
				_itemBasicList.Add(new TotalBuffGridData((int)_receiveList[i].GetCode(), 2));
			}
		}
		
		//성장의 서map
		List<MissionDataBasic>	_talentBookMapList				= MissionData.GetMissionBasicListByTerm((int)ePERIOD_TYPE.OT_WEEK);
		
		// Only weekly missions whose happen day equals WeekBoostData.CrrentWeek and whose success
		// condition is SELF_PVP are listed.
		for(int i = 0, _max = _talentBookMapList.Count; i < _max; ++i)
		{
			//이번주 추가된 self교전, self부대전이 아니면 넘어간다.
			if(_talentBookMapList[i]._happenDay != WeekBoostData.CrrentWeek)
				continue;
			
			if(_talentBookMapList[i]._successCondition != (int)eWEEK_BOOST_SUCCESS_CONDITION.SELF_PVP)
				continue;
			
            _itemBasicList.Add(new TotalBuffGridData(_talentBookMapList[i]._code, 3));
		}
	}
	
	
	#endregion
	
	#region [Public Method]
	//wintype 설정
	private void SetBuffGridBuffType(BuffButtonCheckerType _type)
	{
		_buffWindowType										= _type;
		
		UpdateBuff();
	}
	
	private void UpdateBuff()
	{
		//리스트 설정
		SortList();
		
		if(_itemBasicList.Count == 0)
		{
			//보여야 될 버프가 없으니 창을 닫는다.
			if(_objectParent.activeInHierarchy == true)
				_objectParent.SendMessage("OnClose");
		}
		else
		{
			// Indices run from minus the count up to zero. With three entries minIndex is -3, and
			// OnInitializeItem maps real indices 0, -1 and -2 to entries 0, 1 and 2.
			_uiWrapContent.minIndex							= -_itemBasicList.Count;
			_uiWrapContent.maxIndex							= 0;
			
			StartPosition(0);		
		}
	}
	
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		
		if(_objectPanel != null)
		{
			_objectPanel.SendMessage("Init");
			// The panel offset is position times item size, so position 0 returns the list to its
			// first entry.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}
	#endregion
	
	#region [Wrap Function]
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		//비활성화된 상태에서 들어오면 진행할 필요 없음
		if(gameObject.activeInHierarchy == false)
			return;
		
		// Real indices are zero or negative because of the range set in UpdateBuff, so the
		// absolute value gives the list position. An index past the end hides its item.
		int _absIndex								= Mathf.Abs(_realIndex);
		
		if(_absIndex < _itemBasicList.Count)
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetTotalBuffItemBasic", _itemBasicList[_absIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
	#endregion
	
}
