/*
 * Lists owned characters for the growth screens in a scrolling grid of reusable rows, filters and
 * orders them, and reports which ones may be picked as material. InitializeInventory, SetSortType,
 * SetMainTargetCharIndex and SetEventTrigger store the window type, sort data, main target and
 * receiver that later calls read. SetGrowInvenState and the Update*GridItem methods rebuild
 * _itemSortList through SetSortItemContainList, then resize the scroll range in UpdateWrapContent.
 * As rows scroll into view, OnInitializeItem gives each slot an inventory index and a silent
 * IsUseAbleItem verdict. Clicks return through OnSelectTrigger, which records picks in
 * _selectedItemList and forwards them to _eventTriggerObject according to _growInvenState; picked
 * characters drop out of the grid at the next rebuild.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharGrowInventory : MonoBehaviour 
{
	GameObject _eventTriggerObject;							// Event Trigger 받아줄 객체.
	
	/// <summary>
	/// Reference character for the star, unique-code and group-code comparisons in IsUseAbleItem;
	/// it is written only by SetSortItemContainList.
	/// </summary>
	uint _selectedIndex;									// 강화, 등급업 객체.
	/// <summary>
	/// Stored as int and cast to GrowthWindowType at each comparison; only InitializeInventory sets
	/// it.
	/// </summary>
	int _curGrowthWindowType;								// 강화 종류.
	/// <summary>
	/// Written by SetMainTargetCharIndex. In level-up, evolution and skill-up this character is
	/// left out of the sorted pass, appended at the tail, and refused by IsUseAbleItem.
	/// </summary>
	uint _mainTargetCharIndex;								// 강화 재료로 사용 불가능한 Upgrade or Levelup Target.

	/// <summary>
	/// NGUI wrap content on this same object; UpdateWrapContent sets its index range and it calls
	/// back into OnInitializeItem.
	/// </summary>
	UIWrapContent _uiWrapContent;
	/// <summary>
	/// Result of CharInvenManager.CharItemListSortByType, replaced rather than appended on every
	/// rebuild.
	/// </summary>
	List<CharInvenBasic> _charInvenList = new List<CharInvenBasic>();
	/// <summary>
	/// The list the grid shows, filtered and score-ordered; OnInitializeItem and the auto-select
	/// passes read it by position.
	/// </summary>
	List<CharInvenBasic> _itemSortList = new List<CharInvenBasic>();
	/// <summary>
	/// Unique indices picked so far, kept free of duplicates by the handlers; emptied by
	/// InitializeInventory, and any index in it is hidden at the next rebuild.
	/// </summary>
	List<uint> _selectedItemList = new List<uint>();

	/// <summary>
	/// Sizes the scroll range; computed only while 0, so it keeps the first count after
	/// InitializeInventory. Min of Max(capacity, count) and count is the count: capacity 100 with
	/// 40 listed gives 40, capacity 20 with 40 listed also gives 40.
	/// </summary>
	int _maxSortItem;										// Max 수
	/// <summary>
	/// Only this many row objects exist; the wrap content repositions them to cover the whole list.
	/// </summary>
	int _maxGridItem = 5;									// Max Grid Item Count 1Grid당 Count(Grid = 3 Item)
	/// <summary>
	/// The index math in OnInitializeItem and UpdateWrapContent assumes each row prefab holds this
	/// many slots.
	/// </summary>
	int _itemInMaxItem = 3;									// 1Grid당 Count
	GrowInvenState _growInvenState;
	SortInfoData _sortInfoData;
	/// <summary>
	/// Scratch list shared by the auto-select passes, cleared at the start of each.
	/// </summary>
	List<uint> _autoSelectList = new List<uint>();

	/// <summary>
	/// Optional scroll panel; StartPosition skips it when unassigned.
	/// </summary>
	public GameObject _objectPanel;

	void Awake() 
	{
		// This object must carry a UIWrapContent, as it is dereferenced on the next line.
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();

		// Every row the wrap content repositions is refilled through OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tf = gameObject.transform;
		// Row prefabs are loaded from Resources and parented under this object at its origin with
		// unit scale, so the wrap content can lay them out.
		for ( int i = 0; i < _maxGridItem; i++ )
		{
			GameObject createGridObject = (GameObject)Object.Instantiate( (GameObject)Resources.Load("Prefabs/ManagerGUI/CharGridItem_x3", typeof(GameObject) ), Vector3.zero, Quaternion.identity );
			Transform gridTf = createGridObject.transform;
			gridTf.parent = tf;
			gridTf.localScale = Vector3.one;
			gridTf.localPosition = Vector3.zero;
		}
	}
	
	// 전달받은 Inventory에서 Target Index 제외하고, 강화 종류에 따라 정렬.
	void SetSortItemContainList( uint _targetIndex = 0 )
	{
		// Cleared first, so an early return below leaves the grid empty.
		_itemSortList.Clear();

		CharInvenBasic selectedInvenBasic = null;
		// Chooses the character that CharItemListSortByType sorts against and, in synthesis and
		// skill transmission, the reference used by IsUseAbleItem.
		switch ( (GrowthWindowType)_curGrowthWindowType )
		{
		case GrowthWindowType.GWT_SYNTHESIS:
		case GrowthWindowType.GWT_SKILL_TRANSMISSION:
			{
				// These two modes always overwrite _selectedIndex, even with 0; IsUseAbleItem
				// reads 0 here as no target chosen yet.
				_selectedIndex = _targetIndex;
				selectedInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
			}
			break;
		default:
			{
				// Other modes keep the previous _selectedIndex when the target is 0, and fall back
				// to the first picked character only as the sort reference.
				if ( _targetIndex != 0 )
				{
					_selectedIndex = _targetIndex;
					selectedInvenBasic = CharInvenManager.GetCharInvenByIndex(_targetIndex);
				}
				else if ( _selectedItemList.Count > 0 )
				{
					selectedInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedItemList[0]);
				}
				
				// With neither a target nor a pick, nothing is listed and _maxSortItem keeps its
				// value.
				if ( selectedInvenBasic == null )
					return;
			}
			break;
		}

		CharBasic _selectedCharBasic = null;
		if ( selectedInvenBasic != null)
		{
			_selectedCharBasic = selectedInvenBasic.GetCharBasic();
		}

		// Entries of the sort result may be null; they are skipped below.
		_charInvenList = CharInvenManager.CharItemListSortByType(_sortInfoData, _selectedCharBasic);
		
		for ( int i = 0,cnt = _charInvenList.Count; i < cnt; i++ )
		{
			CharInvenBasic charInvenBasic = _charInvenList[i];
			if ( charInvenBasic == null )
				continue;

			// Drops characters that are already picked.
			if ( !IsContainItem(charInvenBasic) )
				continue;

			// Drops the main target in level-up, evolution and skill-up; it is re-added after
			// sorting.
			if ( IsMainTarget( charInvenBasic) )
				continue;
			
			_itemSortList.Add(_charInvenList[i]);
		}

		// 정렬
		_itemSortList.Sort(delegate(CharInvenBasic x, CharInvenBasic y)
		{
			// Orders by score descending, then by index ascending: scores 50, 80, 80 at indices 7,
			// 9, 4 come out as indices 4, 9, 7.
			long xTotalScore = x.GetSortTotalScore();
			long yTotalScore = y.GetSortTotalScore();

			if(xTotalScore < yTotalScore)
			{
				return	1;
			}
			else if(xTotalScore == yTotalScore)
			{
				// The index tie-break makes equal scores land in a fixed order, since List.Sort
				// alone does not keep the order of equal elements.
				return	x.GetIndex().CompareTo(y.GetIndex());
			}

			return	-1;
		});
		// 강화 가능 객체를 뒤에 추가.
		CharInvenBasic mainTargetInvenBasic = CharInvenManager.GetCharInvenByIndex(_mainTargetCharIndex);
		// Appended after sorting, so the main target sits at the end whatever its score, and only
		// while it is not picked.
		if ( mainTargetInvenBasic != null )
		{
			if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_LEVELUP 
			    || _curGrowthWindowType == (int)GrowthWindowType.GWT_EVOLUTION 
			    || _curGrowthWindowType == (int)GrowthWindowType.GWT_SKILLUP )
			{
				if ( IsContainItem(mainTargetInvenBasic) )
				{
					_itemSortList.Add(mainTargetInvenBasic);
				}
			}
		}
		
		// 인벤의 전체 갯수.
		if ( _maxSortItem == 0 )
			_maxSortItem = Mathf.Min( Mathf.Max(UserDataManager.UserData.GetMaxCharInventory(), _itemSortList.Count), _itemSortList.Count );
	}

	// uniqueindex가 이미 선택된 객체인지 체크.
	bool IsSelectIndex( uint _uniqueIndex )
	{
		// Linear scan of the picked indices, giving the same answer as _selectedItemList.Contains.
		for ( int i = 0; i < _selectedItemList.Count; i++ )
		{
			if ( _selectedItemList[i] == _uniqueIndex )
				return true;
		}
		
		return false;
	}
	
	void SetEventTrigger( GameObject _go )
	{
		// Receiver of OnSelectTarget and OnSelectStuff; the OnSelect* handlers call SendMessage on
		// it with no null check, so it must be set before any pick in the target or stuff state.
		_eventTriggerObject = _go;
	}

	#region Inventory Effect
	// UI
	void InitializeInventory( int _type )
	{
		// Zero lets the next rebuild recompute the scroll size for the new mode.
		_maxSortItem = 0;
		_curGrowthWindowType = _type;
		// Clearing the picks makes previously chosen characters listed again.
		_selectedItemList.Clear();
		_itemSortList.Clear();
	}
	
	void SetSortType( SortInfoData _data )
	{
		// Only stored; it takes effect at the next SetSortItemContainList.
		_sortInfoData = _data;
	}
	
	void StartPosition( int _position )
	{
		// SendMessage reaches any component on this object that has a method with this name.
		gameObject.SendMessage("ResetChildPositions");
		if ( _objectPanel )
		{
			_objectPanel.SendMessage("Init");
			// Offset is position times row size: position 2 with itemSize 100 moves the panel by
			// 200.
			_objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
		}
	}
	#endregion


	#region Utility
	// _invenBasic의 Index가 강화 대상 Index인지 체크.
	bool IsMainTarget( CharInvenBasic _invenBasic )
	{
		// Outside these three modes the main target is treated like any other character and stays
		// in the sorted list.
		if ( _curGrowthWindowType != (int)GrowthWindowType.GWT_EVOLUTION 
		    && _curGrowthWindowType != (int)GrowthWindowType.GWT_SKILLUP 
		    && _curGrowthWindowType != (int)GrowthWindowType.GWT_LEVELUP )
			return false;
		
		return ( _mainTargetCharIndex == _invenBasic.GetIndex() );
	}
	
	// _invenBasic가 선택되어있는지 체크.
	bool IsContainItem( CharInvenBasic _invenBasic )
	{
		// True means not yet picked, so the character may be listed.
		if ( IsSelectIndex( _invenBasic.GetIndex() ) )
			return false;
		
		return true;
	}
	
	// _invenBasic가 선택할 수 있는 상태인지 체크.
	bool IsUseAbleItem( CharInvenBasic _invenBasic, bool _msg)
	{
		// Checks run in a fixed order per mode and the first failure returns false, showing its
		// message only when _msg is set and FindObjectManager.instance exists; modes without a
		// branch accept every character.
		CharBasic charBasic = _invenBasic.GetCharBasic();

		if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_LEVELUP )
		{
			// Level-up refuses, in order: the leader, locked characters, members of any of the
			// three deck kinds, territory characters, ones not usable as experience material, and
			// the main target.
			if ( UserDataManager.UserData.GetLeaderChar() == _invenBasic.GetIndex() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsLock() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1004), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsTerritory() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsStuffExpPossibleChar() == false )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1639), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.GetIndex() == _mainTargetCharIndex )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2709), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
		}
		else if( _curGrowthWindowType == (int)GrowthWindowType.GWT_AWAKEN )
		{
			// Awakening refuses every character in this grid, whatever it is.
			if( _msg && FindObjectManager.instance )
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1643), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
			return false;
		}
		else if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_EVOLUTION )
		{
			//변신 가능한 캐릭터가 아닙니다.
			if ( charBasic.IsEvolutionStuffPossible() == false )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1642), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			
			// After the material check, evolution repeats the leader, lock, deck and territory
			// checks of level-up.
			if ( UserDataManager.UserData.GetLeaderChar() == _invenBasic.GetIndex() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			
			if ( _invenBasic.IsLock() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1004), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			
			if ( CharDeckManager.GetDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsTerritory() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			// Once anything is picked, each further pick must match the star of the _selectedIndex
			// character; if that character no longer resolves, the candidate is refused without a
			// message.
			if ( _selectedItemList.Count > 0 )
			{
				CharInvenBasic selectedInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
				if ( selectedInvenBasic == null )
					return false;
				
				if ( selectedInvenBasic.GetStar() != _invenBasic.GetStar() )
				{
					if ( _msg && FindObjectManager.instance )
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1640), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
			}

			if ( _invenBasic.GetIndex() == _mainTargetCharIndex )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2709), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
		}
		else if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_SKILLUP )
		{
			// Skill-up checks leader and lock, then a rule that depends on the candidate's grow
			// type, then decks, territory and the main target.
			if ( UserDataManager.UserData.GetLeaderChar() == _invenBasic.GetIndex() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			
			if ( _invenBasic.IsLock() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1004), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			// A non-upgrade candidate must have the same unique code as the reference and not be
			// at maximum skill level; an upgrade-type candidate only needs the same group code.
			if ( charBasic._growType != (int)SortTypeTable.GT_UPGRADE )
			{
				CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
				if ( charInvenBasic == null )
					return false;
				
				if ( charInvenBasic.GetUniqueCode() != _invenBasic.GetUniqueCode() )
				{
					if ( _msg && FindObjectManager.instance )
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1641), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
				
				if ( _invenBasic.IsMaxSkillLevel() )
				{
					if ( _msg && FindObjectManager.instance )
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2794), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
			}
			else
			{
				CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
				if ( charInvenBasic == null )
					return false;
				
				if ( ( charInvenBasic.GetCharBasic()._groupCode != _invenBasic.GetCharBasic()._groupCode ) )
				{
					// The message has the reference's group code put in place of its @
					// placeholder.
					if ( _msg && FindObjectManager.instance )
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2412).Replace("@", charInvenBasic.GetCharBasic()._groupCode.ToString()), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
			}
			

			if ( CharDeckManager.GetDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsTerritory() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.GetIndex() == _mainTargetCharIndex )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2709), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
		}
		else if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_SYNTHESIS )
		{
			// Synthesis wants a candidate at maximum skill level, with a synthesis entry for its
			// group and combination approval, and in the reference's group when _selectedIndex is
			// nonzero.
			if ( UserDataManager.UserData.GetLeaderChar() == _invenBasic.GetIndex() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			
			if ( _invenBasic.IsLock() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1004), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( charBasic._growthInfo._skillGrowMaxLevel == 0 )
			{
				// 스킬 레벨이 없으면 합성 불가.
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2771), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			else
			{
				if ( _invenBasic.IsMaxSkillLevel() == false )
				{
					if ( _msg && FindObjectManager.instance )
					{
						// Only the message differs: one text when total skill level equals the
						// growth cap, another otherwise; both cases refuse.
						if( _invenBasic.GetTotalSkillLevel() == _invenBasic.GetGrowthInfo()._skillGrowMaxLevel )
						{	// 풀이면..
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6684), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
						}
						else
						{
							FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2772), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
						}
					}
					return false;
				}
				
				if ( CharSynthesisData.GetSynthesisBasicByGroupCode(_invenBasic.GetCharBasic()._groupCode) == null )
				{
					if ( _msg && FindObjectManager.instance )
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2773), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}

				if ( CharCombinationData.IsAbleSynthesisChar( _invenBasic.GetCharBasic().GetUniqueCode() ) == false )
				{
					if ( _msg && FindObjectManager.instance )
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2774), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
					
				// With _selectedIndex at 0, or an index that no longer resolves, the group match
				// is skipped.
				if(_selectedIndex != 0)
				{
					CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
					if(charInvenBasic != null)
					{
						if(charInvenBasic.GetCharBasic()._groupCode != _invenBasic.GetCharBasic()._groupCode)
						{
							if ( _msg && FindObjectManager.instance )
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2775), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							return false;
						}
					}
				}
			}
			
			if ( CharDeckManager.GetDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1 )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}

			if ( _invenBasic.IsTerritory() )
			{
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
		}
		else if ( _curGrowthWindowType == (int)GrowthWindowType.GWT_SKILL_TRANSMISSION )
		{
			// Skill transmission makes none of the leader, lock, deck or territory checks of the
			// other modes.
			if ( charBasic._growthInfo._skillGrowMaxLevel == 0 )
			{
				// 스킬 레벨이 없으면 전수 불가.
				if ( _msg && FindObjectManager.instance )
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2771), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
				return false;
			}
			else
			{
				// 전수이용가능 캐릭인지
				if (CharSkillTransmissionData.IsUseableCharByGroupCode(charBasic._groupCode) == false)
				{
					if (_msg && FindObjectManager.instance)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1746), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}

				// 신규 판매 캐릭이 아닌지
				if (CharSkillTransmissionData.IsUseableCharByUnicode(charBasic.GetUniqueCode()) == false)
				{
					if (_msg && FindObjectManager.instance)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1742), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}

				// 타겟이 없으면 ( 전수를 사용하기위한 캐릭이라면 ) 전수캐릭 고를때 스킬레벨이 1 이상이어야함.
				if (_selectedIndex == 0)
				{
					if (_invenBasic.GetSkillLevel() <= 0)
					{
						if (_msg && FindObjectManager.instance)
						{
							// Only the message depends on total skill level: a nonzero total with
							// zero own level gets one text, an all-zero character another.
							if( _invenBasic.GetTotalSkillLevel() != 0 )
							{
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6682), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							}
							else
							{
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1743), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							}
						}
						return false;
					}
				}

				// 타겟이 수여자이고
				if (_selectedIndex != 0)
				{
					// With a receiver chosen, the candidate must still have room to level, the
					// receiver must pass both transmission tables, and both must share a group
					// code; an unresolved receiver skips these checks.
					CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_selectedIndex);
					if (charInvenBasic != null)
					{
						CharBasic target = charInvenBasic.GetCharBasic();
						if (target == null)
							return false;

						// 타겟의 레벨 증가여유가 있는지 검사
						if (_invenBasic.IsMaxSkillLevel())
						{
							if (_msg && FindObjectManager.instance)
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1744), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							return false;
						}

						// 타겟이 전수이용가능 캐릭인지
						if (CharSkillTransmissionData.IsUseableCharByGroupCode(target._groupCode) == false)
						{
							if (_msg && FindObjectManager.instance)
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1746), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							return false;
						}

						// 타겟이 신규 판매 캐릭이 아닌지
						if (CharSkillTransmissionData.IsUseableCharByUnicode(target.GetUniqueCode()) == false)
						{
							if (_msg && FindObjectManager.instance)
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1742), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							return false;
						}

						// 전수가능하지않은 캐릭
						if (target._groupCode != _invenBasic.GetCharBasic()._groupCode)
						{
							if (_msg && FindObjectManager.instance)
								FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1741), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
							return false;
						}
					}
				}

				// 스킬전수 연계에서만 사용가능한 캐릭
				if (SortUtil.IsUseAbleCheckSkillTransmission(charBasic._groupCode) == false)
				{
					// This final rule applies whether or not a receiver is chosen.
					if (_msg && FindObjectManager.instance)
						FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2894), null, MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
					return false;
				}
			}
		}

		// Reached when every check of the current mode passed, or when the mode has no branch
		// above.
		return true;
	}
	#endregion
	

	#region EventFunction
	/// <summary>
	/// Rebuilds with no target, which in synthesis and skill transmission resets _selectedIndex to
	/// 0.
	/// </summary>
	void UpdateGridItem()
	{
		SetSortItemContainList();

		UpdateWrapContent();
	}

	/// <summary>
	/// The per-mode update methods are identical; each passes its target so _selectedIndex is
	/// refreshed before the rebuild, except that a 0 target in the other modes keeps the old one.
	/// </summary>
	void UpdateEvolutionGridItem( uint _targetIndex )
	{
		SetSortItemContainList(_targetIndex);

		UpdateWrapContent();
	}

	void UpdateSkillGridItem( uint _targetIndex )
	{
		SetSortItemContainList(_targetIndex);

		UpdateWrapContent();		
	}

	void UpdateSynthesisGridItem( uint _targetIndex )
	{
		SetSortItemContainList(_targetIndex);
		
		UpdateWrapContent();
	}

	void UpdateTransmissionGridItem( uint _targetIndex )
	{
		SetSortItemContainList(_targetIndex);

		UpdateWrapContent();		
	}

	void UpdateWrapContent()
	{
		// Ceiling division into rows, then the range runs from minus the last row index to 0: 7
		// items at 3 per row give (7+2)/3 = 3 rows, so minIndex -2 and maxIndex 0.
		int maxSortItem = (_maxSortItem + (_itemInMaxItem - 1)) / _itemInMaxItem;

		maxSortItem = maxSortItem - 1;
		_uiWrapContent.minIndex = -maxSortItem;
		_uiWrapContent.maxIndex = 0;

		// Refreshes every live row, which routes each through OnInitializeItem.
		_uiWrapContent.UpdateAllItem();
	}

	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		// Fill requests are ignored while the object is inactive, so rows keep their old contents
		// until the next update.
		if ( !gameObject.activeInHierarchy )
			return;

		_objectGrid.SetActive(true);

		int realCount =_itemSortList.Count;
		// Wrap indices run from 0 down into negatives, so the absolute value is the row number:
		// real index -2 at 3 per row starts at entry 6.
		int invenIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
		GridItemListOut gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
		for ( int i = 0; i < gridItemListOut.GetCount(); i++ ) {

			GameObject _object = gridItemListOut.GetItem(i);
			if ( _object == null )
				continue;
			
			// Slots past the end of the list get index 0 and are only bound and disabled.
			uint createIndex = 0;
			
			_object.SetActive(true);
			if ( invenIndex < realCount )
				createIndex = _itemSortList[invenIndex].GetIndex();
			
			// Each slot is first bound and disabled; only real entries then get the window type
			// and a silent usability check.
			_object.SendMessage("SetEventTrigger", gameObject);
			_object.SendMessage("SetInvenIndex", createIndex);
			_object.SendMessage("SetDisable");
			
			if ( invenIndex < realCount )
			{
				_object.SendMessage("SetWindowType", (GrowthWindowType)_curGrowthWindowType);
				_object.SendMessage("SetUseAble", IsUseAbleItem(_itemSortList[invenIndex], false));
			}
			
			invenIndex++;
		}
	}
	#endregion

	#region Receive Message
	void SetGrowInvenState( GrowInvenState _state )
	{
		// The scroll returns to the top only when the state actually changes; the list is rebuilt
		// either way.
		if ( _growInvenState != _state )
		{
			StartPosition(0);
		}
		_growInvenState = _state;
		
		UpdateGridItem();
	}

	void SetMainTargetCharIndex( uint _uniqueIndex )
	{
		// Only stored; SetSortItemContainList and IsUseAbleItem read it at the next rebuild or
		// check.
		_mainTargetCharIndex = _uniqueIndex;
	}

	void SetGrowTargetCharIndex( uint _uniqueIndex )
	{
		// Unlike OnSelectTrigger, this path skips IsUseAbleItem, so the given target is recorded
		// even if it would fail the checks.
		if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_LEVELUP )
			OnSelectLevelUp( _uniqueIndex );
		else if( _curGrowthWindowType == (int) GrowthWindowType.GWT_AWAKEN)
			OnSelectAwaken( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SKILLUP )
			OnSelectSkillUp( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_EVOLUTION )
			OnSelectUpgrade( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SYNTHESIS )
			OnSelectSynthesis( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SKILL_TRANSMISSION )
			OnSelectTransmission( _uniqueIndex );
	}
	
	void OnSelectTrigger( uint _uniqueIndex )
	{
		// With messages on, a refused click shows its reason and nothing is recorded.
		if ( !IsUseAbleItem(CharInvenManager.GetCharInvenByIndex(_uniqueIndex), true) )
			return;
		
		if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_LEVELUP ) 
			OnSelectLevelUp( _uniqueIndex );
		else if(_curGrowthWindowType == 	(int) GrowthWindowType.GWT_AWAKEN)
			OnSelectAwaken( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SKILLUP ) 
			OnSelectSkillUp( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_EVOLUTION )
			OnSelectUpgrade( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SYNTHESIS )
			OnSelectSynthesis( _uniqueIndex );
		else if ( _curGrowthWindowType == (int) GrowthWindowType.GWT_SKILL_TRANSMISSION )
			OnSelectTransmission(_uniqueIndex);
	}
	
	void OnSelectLevelUp( uint _uniqueIndex )
	{
		// All six OnSelect* handlers share this body: ignore picks during GIS_CHANGE_EVENT and
		// duplicates, record the pick, then notify the receiver as target or stuff by state; in
		// any other state the pick is only recorded.
		if ( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
			return;
		
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			return;
		
		_selectedItemList.Add( _uniqueIndex );	
		
		if ( _growInvenState == GrowInvenState.GIS_MAIN_TARGET )
			_eventTriggerObject.SendMessage("OnSelectTarget",_uniqueIndex);
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
			_eventTriggerObject.SendMessage("OnSelectStuff",_uniqueIndex);
	}

	void OnSelectAwaken( uint _uniqueIndex)
	{
		if ( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
			return;
		
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			return;
		
		_selectedItemList.Add( _uniqueIndex );	
		
		if ( _growInvenState == GrowInvenState.GIS_MAIN_TARGET )
			_eventTriggerObject.SendMessage("OnSelectTarget",_uniqueIndex);
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
			_eventTriggerObject.SendMessage("OnSelectStuff",_uniqueIndex);
	}

	void OnSelectUpgrade( uint _uniqueIndex )
	{
		if ( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
			return;
		
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			return;
		
		_selectedItemList.Add( _uniqueIndex );	
		
		if ( _growInvenState == GrowInvenState.GIS_MAIN_TARGET )
			_eventTriggerObject.SendMessage("OnSelectTarget",_uniqueIndex);
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
			_eventTriggerObject.SendMessage("OnSelectStuff",_uniqueIndex);
	}
	
	void OnSelectSkillUp( uint _uniqueIndex )
	{
		if ( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
			return;
		
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			return;
		
		_selectedItemList.Add( _uniqueIndex );	
		
		if ( _growInvenState == GrowInvenState.GIS_MAIN_TARGET )
			_eventTriggerObject.SendMessage("OnSelectTarget",_uniqueIndex);
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
			_eventTriggerObject.SendMessage("OnSelectStuff",_uniqueIndex);
	}

	void OnSelectSynthesis( uint _uniqueIndex )
	{
		if ( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
			return;
		
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			return;
		
		_selectedItemList.Add( _uniqueIndex );	
		
		if ( _growInvenState == GrowInvenState.GIS_MAIN_TARGET )
			_eventTriggerObject.SendMessage("OnSelectTarget",_uniqueIndex);
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
			_eventTriggerObject.SendMessage("OnSelectStuff",_uniqueIndex);
	}

	void OnSelectTransmission(uint _uniqueIndex)
	{
		if (_growInvenState == GrowInvenState.GIS_CHANGE_EVENT)
			return;

		if (_selectedItemList.Contains(_uniqueIndex))
			return;

		_selectedItemList.Add(_uniqueIndex);

		if (_growInvenState == GrowInvenState.GIS_MAIN_TARGET)
			_eventTriggerObject.SendMessage("OnSelectTarget", _uniqueIndex);
		else if (_growInvenState == GrowInvenState.GIS_STUFF_SELECT)
			_eventTriggerObject.SendMessage("OnSelectStuff", _uniqueIndex);
	}

	void OnUnSelect( uint _uniqueIndex )
	{
		// Only drops the index from this list; the character shows again at the next rebuild.
		if ( _selectedItemList.Contains( _uniqueIndex ) )
			_selectedItemList.Remove( _uniqueIndex );
	}
	
	void OnAddGrowTarget( uint _uniqueIndex )
	{
		// Adds silently, ignoring _growInvenState and not notifying the receiver, unlike the
		// OnSelect* handlers.
		if ( !_selectedItemList.Contains( _uniqueIndex ) )
			_selectedItemList.Add( _uniqueIndex );
	}
	#endregion
	
	#region Auto Inventory Sort
	void OnUpgradeStuffAutoSelect(int _autoSelectCount)
	{
		// Candidates are collected first and selected afterwards, so every check in the loop sees
		// the picks as they were before this pass.
		_autoSelectList.Clear();
		
		for ( int i = 0; i < _autoSelectCount; i++ )
		{
			if ( i >= _itemSortList.Count )
				break;
			
			// Stops at the first unusable entry rather than skipping it: with entries usable,
			// unusable, usable and a count of 3, only the first is taken.
			if ( !IsUseAbleItem(_itemSortList[i],false) )
				break;
			
			_autoSelectList.Add(_itemSortList[i].GetIndex());
		}
		
		for ( int i = 0, cnt = _autoSelectList.Count; i < cnt; i++ )
		{
			// Each pick goes through OnSelectUpgrade, so it is dropped during GIS_CHANGE_EVENT and
			// forwarded as stuff or target by state.
			OnSelectUpgrade(_autoSelectList[i]);
		}
	}

	void OnLevelupStuffAutoSelect(int _autoSelectCount)
	{
		_autoSelectList.Clear();
		
		// Level-up auto-select also stops at the first entry whose grow type is not GT_LEVELUP; an
		// entry with a null CharBasic is skipped instead.
		for ( int i = 0; i < _autoSelectCount; i++ )
		{	
			if ( i >= _itemSortList.Count )
				break;
			
			if ( !IsUseAbleItem(_itemSortList[i],false) )
				break;
			
			CharBasic charBasic = _itemSortList[i].GetCharBasic();
			if ( charBasic == null )
				continue;
			
			if ( charBasic._growType != (int)SortTypeTable.GT_LEVELUP )
				break;
			
			_autoSelectList.Add(_itemSortList[i].GetIndex());
		}

		for ( int i = 0, cnt = _autoSelectList.Count; i < cnt; i++ )
		{
			OnSelectLevelUp(_autoSelectList[i]);
		}
	}

	void OnSkillupStuffAutoSelect(int _autoSelectCount)
	{
		_autoSelectList.Clear();
		
		// This loop walks the whole list and counts picks, so skipped entries do not use up the
		// requested count, unlike the other two passes.
		for ( int i = 0, cnt = _itemSortList.Count; i < cnt; i++ )
		{
			if ( _autoSelectCount <= _autoSelectList.Count )
				break;
			
			// An unusable entry still ends the pass.
			if ( !IsUseAbleItem(_itemSortList[i],false) )
				break;
			
			CharBasic charBasic = _itemSortList[i].GetCharBasic();
			if ( charBasic == null )
				continue;
			
			// Upgrade-type entries, grow type 3 and any with a nonzero total skill level are
			// skipped without counting.
			if ( charBasic._growType == (int)SortTypeTable.GT_UPGRADE )
				continue;
			if ( charBasic._growType == 3 )
				continue;
			if ( _itemSortList[i].GetTotalSkillLevel() != 0 )
				continue;
			
			_autoSelectList.Add(_itemSortList[i].GetIndex());
		}

		for ( int i = 0, cnt = _autoSelectList.Count; i < cnt; i++ )
		{
			OnSelectSkillUp(_autoSelectList[i]);
		}
	}
	#endregion
}
