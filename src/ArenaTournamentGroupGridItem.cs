/*
 * Drives one tournament group cell: a title, the cheered player's name with gradient colours, a
 * failed icon and a background sprite, all set through SendMessage from the lists and windows that
 * own it. SetMatchRoundType must be sent before SetGroupIndex and SetBackground, because both
 * branch on the stored round type. SetBackground also looks up cheer info by the group index that
 * SetGroupIndex stored. A click is passed to the registered trigger object as OnSelectEvent with
 * this item's unique index.
 */
using UnityEngine;

/// <summary>
/// The group list sends this selection payload with OnSelectGroup, and it passes _isSyncCheck false
/// only for its first selection, when no item was selected yet.
/// </summary>
public struct ArenaTournamentSelectGroupData
{
	public bool	_isSyncCheck;	//탭선택 여부
	public int	_groupIndex;	//그룹 인덱스
	public ArenaTournamentMatchRoundType _matchRoundType;//토너먼트 라운드
	
	public ArenaTournamentSelectGroupData(int _groupIndex, ArenaTournamentMatchRoundType _matchRoundType,  bool _isSyncCheck = true)
	{
		this._isSyncCheck = _isSyncCheck;
		this._groupIndex = _groupIndex;
		this._matchRoundType = _matchRoundType;
	}
}

public class ArenaTournamentGroupGridItem : MonoBehaviour
{	
	public GameObject 	_objectGroupTitle;
	public GameObject 	_objectUpperRoundGroupTitle;
	public GameObject 	_objectCheerUserName;
	public GameObject 	_objectFailedIcon;
	public BoxCollider	_boxCollider;
	public GameObject	_objectBackground;
	public Color		_notCheerBackgroundColor = Color.white;	//응원하지 않은 그리드의 배경색
	
	public Color		_cheerTextTopColor = Color.white;		//응원한 팀 텍스트 상단 그라데이션 색상
	public Color		_cheerTextBottomColor = Color.white;	//응원한 팀 텍스트 하단 그라데이션 색상
	public Color		_notCheerTextTopColor = Color.gray;		//응원하지 않은 팀 텍스트 상단 그라데이션 색상
	public Color		_notCheerTextBottomColor = Color.gray;	//응원하지 않은 팀 텍스트 하단 그라데이션 색상
	
	public string		_selectButtonImagePath 	= string.Empty;	//선택된 버튼 이미지경로
	public string		_unSelectButtonImagePath = string.Empty;//선택되지 않은 버튼 이미지경로
//=================================
	private int		_uniqueIndex;		//고유 인덱스
	/// <summary>
	/// This stays null until SetEventTrigger is sent, and until then clicks do nothing.
	/// </summary>
	private GameObject _objectEventTrigger;	//부모 객체에 이벤트 트리거
	
	private int 		_groupIndex;			//그룹인덱스
	private ArenaTournamentMatchRoundType _matchRoundType;		//현재 아이템의 라운드 타입
	
	public void OnClickSelect()
	{
		if(_objectEventTrigger != null)
			if(_objectEventTrigger.activeInHierarchy)
				_objectEventTrigger.SendMessage("OnSelectEvent", _uniqueIndex);
	}	

	//===================================================
	//set
	private void SetUniqueIndex(int _uniqueIndex)
	{
		this._uniqueIndex =_uniqueIndex;
	}
	
	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}
	
	private void SetMatchRoundType(int _matchRoundType)
	{
		this._matchRoundType = (ArenaTournamentMatchRoundType)_matchRoundType;
	}
	
	private void SetGroupIndex(int _groupIndex)
	{
		this._groupIndex = _groupIndex;
		// Cell rows show the group title and the cheered name, while any other round type shows
		// only the upper-round title.
		if(_matchRoundType == ArenaTournamentMatchRoundType.ATMRT_CELL)
		{//셀 항목이면
			_objectUpperRoundGroupTitle.SetActive(false);
			_objectGroupTitle.SetActive(true);
			_objectGroupTitle.SendMessage("SetText",ArenaTournamentManager.GetGroupTitle(_groupIndex, _matchRoundType));
			ArenaTournamentCheerInfo cheerInfo = ArenaTournamentManager.GetCheerInfo(_groupIndex);
			_objectCheerUserName.SetActive(true);
			if(cheerInfo != null)
			{
				_objectCheerUserName.SendMessage("SetText", cheerInfo.PlayerName);
				_objectCheerUserName.SendMessage("SetTextTopGradation", _cheerTextTopColor);
				_objectCheerUserName.SendMessage("SetTextBottomGradation", _cheerTextBottomColor);
			}
			else
			{
				_objectCheerUserName.SendMessage("SetText", "-");
				_objectCheerUserName.SendMessage("SetTextTopGradation", _notCheerTextTopColor);
				_objectCheerUserName.SendMessage("SetTextBottomGradation", _notCheerTextBottomColor);
			}
			// A null cheerInfo means no cheer in this group, so the icon stays hidden.
			_objectFailedIcon.SetActive(cheerInfo != null && cheerInfo.AdvanceStatus >= 2);
		}
		else
		{
			#region 상위 라운드 표시
			_objectGroupTitle.SetActive(false);
			_objectCheerUserName.SetActive(false);
			_objectUpperRoundGroupTitle.SetActive(true);
			_objectUpperRoundGroupTitle.SendMessage("SetText", ArenaTournamentManager.GetGroupTitle(_groupIndex, _matchRoundType));
			_objectFailedIcon.SetActive(false);
			#endregion
		}
	}
	
	//탭 클릭시
	private void SetBackground(bool _isSelect)
	{
		// The tint is reset first because items are reused, so a not-cheered colour left from an
		// earlier group would otherwise stay on a selected or cheered item.
		_objectBackground.SendMessage("SetSpriteColor", Color.white);
		
		if(_isSelect)
		{
			_objectBackground.SendMessage("ChangeSpriteByName", _selectButtonImagePath);
		}
		else
		{
			_objectBackground.SendMessage("ChangeSpriteByName", _unSelectButtonImagePath);
			//배경색
			if(_matchRoundType == ArenaTournamentMatchRoundType.ATMRT_CELL)
			{//셀 항목이면
				// Only unselected cell rows without cheer info get the not-cheered tint, while
				// selected rows and upper rounds stay white.
				ArenaTournamentCheerInfo cheerInfo = ArenaTournamentManager.GetCheerInfo(_groupIndex);
				//응원현황이 없는경우 배경색 변경
				if(cheerInfo == null)
					_objectBackground.SendMessage("SetSpriteColor", _notCheerBackgroundColor);
			}
		}
	}
	
	//보이지 않지만 잔존해있기때문에 이를 막아줌
	private void SetCollider(bool _isSet)
	{
		// The cheer status window sends false here because its items are for display only.
		_boxCollider.enabled =_isSet;
	}
	
	//빈 데이터
	private void SetEmpty()
	{
		// Fills placeholder texts and not-cheered colours for a slot with no cheer entry. It
		// changes no active states and leaves _groupIndex unchanged.
		_objectGroupTitle.SendMessage("SetText",LocalTextData.GetLocalText(1636));
		_objectCheerUserName.SendMessage("SetText", LocalTextData.GetLocalText(1904));
		_objectCheerUserName.SendMessage("SetTextTopGradation", _notCheerTextTopColor);
		_objectCheerUserName.SendMessage("SetTextBottomGradation", _notCheerTextBottomColor);
		_objectBackground.SendMessage("ChangeSpriteByName", _unSelectButtonImagePath);
		_objectBackground.SendMessage("SetSpriteColor", _notCheerBackgroundColor);
	}
}
