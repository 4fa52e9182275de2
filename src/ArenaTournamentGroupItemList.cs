using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Horizontal wrap list of 19 selectable slots: 16 group cells, 2 one-versus-one matches, then the
/// final.
/// </summary>
public class ArenaTournamentGroupItemList : MonoBehaviour
{
	//윈도우 구조체 정보 테이블 마다 다른 값
	
	//통과하기 위한 승리횟수
	private	const int ROUND2_WIN_COUNT			= 3;	//승리 라운드-> 승리 횟수가 몇번 이상일때 최후32강에 대한 정보를 보여줄지 기준
	/// <summary>
	/// Item indices 0-15 are cells; 16-17 are the match slots and 18 the final.
	/// </summary>
	private	const int ROUND1_MATCH_GROUP_COUNT	= (32 / 2); //16	//최후 32강
	private	const int ROUND2_MATCH_GROUP_COUNT	= 2;	//1대1 매치 그룹
	private	const int ROUND3_MATCH_GROUP_COUNT	= 1;	//파이널
	
	public GameObject	_objectPanel;					//그리드들을 관리할 패널
	public GameObject	_objectTournamentWindow;		//이벤트 주기 위한 부모 객체
	
	private UIPanel		_uiPanel;						//패널
	private UIWrapContent		_uiWrapContent;			//그리드들을 옆으로 나열시킴
	private int	_currentMaxItemCount = ROUND1_MATCH_GROUP_COUNT;//현재 최대 그리드 아이템 개수	
	private List<GameObject>	_itemList = new List<GameObject>();	//그리드 리스트
	
	/// <summary>
	/// Size of the recycled pool; more than the 19 slots would never be needed at once.
	/// </summary>
	private readonly int 		_maxScreenCount = 9;			//실제 화면에 보이는 그리드 개수
	
	private int					_selectUniqueIndex = -1;		//선택된 그리드 유니크 인덱스
	
	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform baseTransform = gameObject.transform;
		for(int i = 0 ; i < _maxScreenCount; ++i)
		{
			GameObject gridItem = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaTournamentGroupGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			gridItem.gameObject.transform.parent = baseTransform;
			gridItem.gameObject.transform.localScale = Vector3.one;
			gridItem.gameObject.transform.localPosition = Vector3.zero;
			_itemList.Add(gridItem);
		}
		Initialize();
	}
	
	//utility
	private void OnSelectEvent(int _uniqueIndex)
	{
		// Reselecting the current item sends nothing, so no duplicate OnSelectGroup is raised.
		if(_selectUniqueIndex == _uniqueIndex)
			return;
		//선택된 그룹 정보 쏨
		_objectTournamentWindow.SendMessage("OnSelectGroup", new ArenaTournamentSelectGroupData( GetConvertGroupIndex(_uniqueIndex), 
			(ArenaTournamentMatchRoundType)GetMatchRoundType(_uniqueIndex),  !(_selectUniqueIndex == -1) ), SendMessageOptions.RequireReceiver);
		_selectUniqueIndex = _uniqueIndex;
		// Redraws every item so only the newly selected one keeps the selected background.
		_uiWrapContent.UpdateAllItem();
	}
	//리스트 리프래쉬
	private void RefreshItemList()
	{
		//응원 정보 갱신후 SetInfo 함수에서 호출함
		_uiWrapContent.UpdateAllItem();
	}
	
	//일반적으로 초기화
	private void Initialize()
	{
		// Reset so the default selection below is treated as the first one and is not skipped as a
		// repeat.
		_selectUniqueIndex = -1;
		_currentMaxItemCount = GetCurrentGroupItemCount();
		
		if(_uiWrapContent!=null)
		{
			_uiWrapContent.minIndex = 0;
			_uiWrapContent.maxIndex = _currentMaxItemCount-1;
			_objectPanel.SendMessage("Init");
			//현재 상황에 맞는 라운드 선택
			OnSelectEvent(GetDefaultItemIndex());
			StartPosition(_selectUniqueIndex);
		}
	}
	
	//그룹 리스트 개수
	private int GetCurrentGroupItemCount()
	{
		// Fixed at 16 + 2 + 1 = 19 regardless of the current step.
		return ROUND1_MATCH_GROUP_COUNT+ROUND2_MATCH_GROUP_COUNT+ROUND3_MATCH_GROUP_COUNT;
	}
	
	//시작 위치 
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");
		if(_objectPanel != null)
		{
			if(_uiPanel == null)
				_uiPanel =GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			float panelEnd;
			panelEnd = _uiPanel.GetViewSize().x;
			float gridEnd = GetCurrentGroupItemCount() *_uiWrapContent.itemSize;
			float sub = gridEnd -panelEnd;
			float pos = (_position * _uiWrapContent.itemSize);
			//그룹이 항상 이동하는 일을 막음
			pos = Mathf.Min(sub, pos);
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", pos);
			if(pos == sub)
			{
				// At the clamped end, shifts back by the pool width beyond the view so the pool
				// covers the final slots.
				pos -= (_maxScreenCount  * _uiWrapContent.itemSize - panelEnd);
			}
			pos = Mathf.Abs(pos);
			StartCoroutine("RepositionChildItme", pos);
		}
	}
	
	//새롭게 팀리스트 재배치
	private IEnumerator RepositionChildItme(float _pos)
	{
		// Waits a frame so the panel moves applied above are in place before repositioning.
		yield return null;
		
		for(int i = 0 , max = _itemList.Count ; i < max; ++i)
		{		
			Transform childTransform = _itemList[i].transform;
			childTransform.localPosition = new Vector3(_pos + ( i * _uiWrapContent.itemSize) , 0f , 0f );
		}
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{		
		if(gameObject.activeInHierarchy == false)
			return;
		int currentIndex = Mathf.Abs(_realIndex);
		if(currentIndex >= _currentMaxItemCount)
		{
			_objectGrid.SetActive(false);
		}
		else
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetUniqueIndex", currentIndex);
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			
			//라운드 타입과 그룹 인덱스 설정
			_objectGrid.SendMessage("SetMatchRoundType", GetMatchRoundType(currentIndex));
			_objectGrid.SendMessage("SetGroupIndex", GetConvertGroupIndex(currentIndex));
			//배경색 설정
			_objectGrid.SendMessage("SetBackground", currentIndex == _selectUniqueIndex ? true : false);
		}
	}

	//기본 아이템 인덱스
	private int GetDefaultItemIndex()
	{
		// Chooses which slot is preselected from the tournament step and the player's own
		// standing.
		ArenaTournamentStep step = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
		//32강 시작 전
		if(step < ArenaTournamentStep.ATS_START_GROUP)
		{	
			if(ArenaTournamentManager.ArenaTournamentInfo.IsTournamentPlayer())//토너먼트 유저 이지만 32강 시작전이면 자신의 그룹(셀) 정보로 책갈피를 맞춤
			{	//승리한 횟수가 3회 이상일때
				if(ArenaTournamentManager.ArenaTournamentInfo.WinCount >= ROUND2_WIN_COUNT)
					return ROUND1_MATCH_GROUP_COUNT + ArenaTournamentManager.ArenaTournamentInfo.GroupIndex - 1;
				else
					return ArenaTournamentManager.ArenaTournamentInfo.GroupIndex - 1;
			}
			else//일반유저 이면 셀(그룹) 첫번째로 선택됨
				return 0;
		}
		else if(step < ArenaTournamentStep.ATS_FIRST_NOTICE)//32강 시작 후 결과전
		{	//승리한 횟수가 3회 이상일때
			if(ArenaTournamentManager.ArenaTournamentInfo.WinCount >= ROUND2_WIN_COUNT)//승리 횟수가 3회 이상일때
				return ROUND1_MATCH_GROUP_COUNT + ArenaTournamentManager.ArenaTournamentInfo.GroupIndex - 1;
			else//그전이라면 최후 32강의 첫번째 그룹 선택됨
				return ROUND1_MATCH_GROUP_COUNT;
		}
		else if(step >= ArenaTournamentStep.ATS_FIRST_NOTICE)
		{//최후의 16강 이상이면 결승전 기본
			// 16 + 2 + 1 - 1 = 18, the final slot.
			return ROUND1_MATCH_GROUP_COUNT + ROUND2_MATCH_GROUP_COUNT + ROUND3_MATCH_GROUP_COUNT - 1;
		}
		//셀(그룹) 첫번째로 기본 선택됨
		return 0;
	}
	
	//셀 그룹 타입에 따른 그룹 인덱스 설정
	private int GetConvertGroupIndex(int _itemIndex)
	{	
		// Items 16 and 17 map to groups 1 and 2; item 18 maps to group 1.
		if(_itemIndex /ROUND1_MATCH_GROUP_COUNT> 0)//최후 32강 이후 부터는 1개의 그룹으로 취급
			return (_itemIndex % ROUND1_MATCH_GROUP_COUNT) / 2 > 0 ? 1 : (_itemIndex % ROUND1_MATCH_GROUP_COUNT) + 1;
		else
			return _itemIndex+1;
	}

	//셀 그룹 타입 설정	
	private int GetMatchRoundType(int _itemIndex)
	{
		if(_itemIndex /ROUND1_MATCH_GROUP_COUNT <= 0)//최후 32강 이전까지는 셀로 취급
			return (int)ArenaTournamentMatchRoundType.ATMRT_CELL;
		else
		{
			// Item 18 is the final; 16 and 17 are one-versus-one matches.
			return (_itemIndex % ROUND1_MATCH_GROUP_COUNT) / 2 > 0 ? (int)ArenaTournamentMatchRoundType.ATMRT_FINAL: (int)ArenaTournamentMatchRoundType.ATMRT_1VS1MATCH;
		}
	}
}
