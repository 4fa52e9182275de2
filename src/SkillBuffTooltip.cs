/*
 * Shows a skill-buff tooltip with up to four selectable buff icons. SetBuffTooltip resets every
 * icon and popup, stores the data, fills the shared header and selects index 0. OnSelectTrigger
 * later moves the highlight and the detail labels to another index. _selectIndex and _data are the
 * shared state read by the detail and exception handlers, so SetBuffTooltip must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Captures a buff and its tooltip entry list once, at construction; a default-constructed value
/// has a null list.
/// </summary>
public struct SkillBuffTooltipData
{
	private BuffBasic _basic;	
	private List<SkillTooltipDataBasic> _tooltipDataList;
	
	public SkillBuffTooltipData( BuffBasic _b )
	{
		_basic = _b;
		_tooltipDataList = BuffInfoData.GetSkillTooltipDataBasicListByBuffBasic( _basic );	
	}
	
	public BuffBasic GetBuffBasic()
	{
		return _basic;
	}
	
	public List<SkillTooltipDataBasic> GetTooltipList()
	{
		return _tooltipDataList;
	}
}

public class SkillBuffTooltip : MonoBehaviour {
	/// <summary>
	/// MAX sizes both icon arrays, and the inspector arrays must hold at least this many entries
	/// for the loops below.
	/// </summary>
	private enum SkillBuffTooltipIcon
	{
		MAX = 4,
	}
	
	public GameObject[] _objectBuffIcon = new GameObject[(int)SkillBuffTooltipIcon.MAX];
	public GameObject[] _objectSelectLine = new GameObject[(int)SkillBuffTooltipIcon.MAX];
	
	public UILabel _labelBuffTitle;
	public UILabel _labelBuffSubTitle;
	public UILabel _labelBuffName;
	public UILabel _labelSkillType;
	public UILabel _labelApplyTime;
	public UILabel _labelTurn;
	public UILabel _labelTargetInfo;
	public UILabel _labelBuffInfo;
	
	public GameObject _obejectExceptionButton;
	
	public GameObject _objectQuestionWindow;
	public GameObject _objectExceptionInfoWindow;
	
	private SkillBuffTooltipData _data;
	
	private int _selectIndex;
	
	private void OnDisable()
	{
		// While IsNotChangeLevel is true, the popups are left as they are; otherwise both are
		// closed.
		if(LoadingManager.IsNotChangeLevel() == true){return;}
		
		_objectQuestionWindow.SetActive(false);
		_objectExceptionInfoWindow.SetActive(false);
	}
	
	private void SetBuffTooltip(SkillBuffTooltipData _skillBuffTooltipData)
	{
		for(int i=0, count=(int)SkillBuffTooltipIcon.MAX; i<count ; ++i)
		{
			_objectBuffIcon[i].SetActive(false);
			_objectSelectLine[i].SetActive(false);
		}
		
		_objectQuestionWindow.SetActive(false);
		_objectExceptionInfoWindow.SetActive(false);
		
		_selectIndex = 0;
		_data = _skillBuffTooltipData;
		
		SetBaseInfo();
		SelectIconList(_selectIndex);
		SetTooltipText(_selectIndex);
	}
	
	//기본정보 Setting
	private void SetBaseInfo()
	{
		List<SkillTooltipDataBasic> _list = _data.GetTooltipList();
		// An empty list leaves the header and all icons untouched; otherwise the subtitle puts the
		// entry count into "@".
		if(_list.Count == 0){return;}
		
		_labelBuffTitle.text = _list[0]._name;
		_labelBuffSubTitle.text = LocalTextData.GetLocalText( 1830 ).Replace("@", _list.Count.ToString() );
		
		for(int i=0, count = (int)SkillBuffTooltipIcon.MAX ; i<count; ++i)
		{
			// Entries beyond the fourth get no icon. An entry without a buff record still shows
			// its icon, only without a new sprite.
			if(i < _list.Count)
			{
				_objectBuffIcon[i].SetActive(true);
				
				BuffBasic _buffBasic = _list[i]._buffBasic;
				if(_buffBasic != null)
				{
					_objectBuffIcon[i].SendMessage("ChangeSpriteByPath" ,  _buffBasic._buffBigIcon);
				}
				
				// Each icon is tagged with its slot index and this object as the event target;
				// OnSelectTrigger takes a uint index of the same form.
				_objectBuffIcon[i].SendMessage("SetUniqueIndex" , (uint)i );
				_objectBuffIcon[i].SendMessage("SetEventTrigger" , this.gameObject );
			}
		}
	}
	
	private void OnSelectTrigger(uint _index)
	{
		// Reselecting the current slot does nothing.
		if(_selectIndex == (int)_index){return;}
		_selectIndex = (int)_index;
		
		SelectIconList(_selectIndex);
		SetTooltipText(_selectIndex);
	}
	
	private void SelectIconList(int _index)
	{
		for(int i=0, count = (int)SkillBuffTooltipIcon.MAX ; i<count; ++i)
		{
			_objectSelectLine[i].SetActive(i == _index);
		}
	}
	
	private void SetTooltipText(int _index)
	{
		List<SkillTooltipDataBasic> _list = _data.GetTooltipList();
		if(_index < _list.Count)
		{
			SkillTooltipDataBasic _basic = _list[_index];
			
			//Setting
			_labelBuffName.text = _basic._name;
			_labelTargetInfo.text = _basic._targetText;
			_labelBuffInfo.text = _basic._helpText;
			_labelSkillType.text = _basic._skillTypeText;
			_labelApplyTime.text = _basic._applyTimeText;
			_labelTurn.text = _basic._turnText;
			
			// The exception button appears only for a nonzero exception text code, the same check
			// OnClickExceptionInfo makes before it opens the popup.
			_obejectExceptionButton.SetActive( _basic._exceptionTextCode != 0 );			
			_labelBuffInfo.UpdateNGUIText();
		}
	}
	
	public void OnClickExceptionInfo()
	{
		List<SkillTooltipDataBasic> _list = _data.GetTooltipList();
		if(_selectIndex < _list.Count)
		{
			SkillTooltipDataBasic _basic = _list[_selectIndex];
			if(_basic != null && _basic._exceptionTextCode != 0)
			{
				_objectExceptionInfoWindow.SetActive(true);			
				_objectExceptionInfoWindow.SendMessage("SetText" , _basic._exceptionText );
				
				return;
			}

		}

		// Reached when the selected entry is out of range, null or has no exception code; the buff
		// code and index are logged instead.
		GameUtil.Log("OnClickExceptionInfo Fail _code:" + _data.GetBuffBasic()._code.ToString() + " _selectIndex:" + _selectIndex.ToString());
	}
	
	public void OnClickQuestions()
	{
		_objectQuestionWindow.SetActive(true);
	}
}
