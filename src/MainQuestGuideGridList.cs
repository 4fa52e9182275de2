using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainQuestGuideGridList : MonoBehaviour
{
	public GameObject _objectPanel = null;
	public GameObject _objectMainQuestGuideWindow = null;

	private List<GameObject> _itemList = new List<GameObject>();
	private List<MissionDataBasic> _missionDataBasicList = null;
	private MissionInvenBasic _missionInvenBasic = null;
	private MissionDataBasic _selectMissionDataBasic = null;

	private UIPanel _uiPanel = null;
	private UIWrapContent _uiWrapContent = null;

	private int _maxScreenCount = 9;
	private CampaignModeSeasonType _seasonType = CampaignModeSeasonType.CAMPAIGN_MODE_NONE_TYPE;

	/// <summary>
	/// 초기화
	/// </summary>
	void Awake()
	{
		/// <summary> UIWrapContent 컴포넌트 찾아둔다 </summary>
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// Set before the grid items exist so NGUI calls back for every recycled entry.
		_uiWrapContent.onInitializeItem = this.OnInitializeItem;

		//------------------------------------------------------------
		// 그리드 생성
		//------------------------------------------------------------
		Transform _trGrid = gameObject.transform;
		GameObject _gridPrefab = Resources.Load("Prefabs/MainQuestGuideWindow/QuestGridItem", typeof(GameObject)) as GameObject;
		// Only _maxScreenCount items are built; UIWrapContent reuses them for any number of
		// quests.
		for (int i = 0 ; i < _maxScreenCount ; i++) {
			GameObject _gridItemObj = Instantiate(_gridPrefab, Vector3.zero, Quaternion.identity) as GameObject;

			_gridItemObj.gameObject.transform.parent = _trGrid;
			_gridItemObj.gameObject.transform.localScale = Vector3.one;
			_gridItemObj.gameObject.transform.localPosition = Vector3.zero;
			_itemList.Add(_gridItemObj);
		}
	}

	/// <summary>
	/// UIWindow에 MainQuestGuideWindowManager 에서 사용할 CampaignModeSeasonType 가져오는 함수
	/// </summary>
	void SetCampaignModeSeasonType(int _type)
	{
		_seasonType = (CampaignModeSeasonType)_type;
	}

	/// <summary>
	/// UIWindow에 MainQuestGuideWindowManager 에서 얼마나(MissionInvenBasic) 진행 중 인지 가져오는 함수
	/// </summary>
	void SetMissionInvenBasic(MissionInvenBasic _missionBasic)
	{
		_missionInvenBasic = _missionBasic;
		_selectMissionDataBasic = _missionInvenBasic.GetMissionDataBasic();
		int _missionTerm = MissionManager.GetMainQuestMissionTermByCampaignModeSeasonType(_seasonType);
		_missionDataBasicList = MissionData.GetMissionBasicListByTerm(_missionTerm);

		CampaignModeSeasonData _campaignData = CampaignModeData.Data((int)_seasonType);
		CampaignModeChapterBasicList _campaignModeChapterBasicList = _campaignData.GetCampaignSeasonModeData();
		
		// Without chapter data the list range and scroll position are left unchanged.
		if (_campaignModeChapterBasicList == null) {
			return;
		}
		
		// Mission codes run on from the chapter list's offset; with offset 100, code 101 gives
		// index 0.
		int _startIndex = _selectMissionDataBasic._code - _campaignModeChapterBasicList._mainQuestIndexOffset - 1;
		
		_objectPanel.SendMessage("Init");
		_uiWrapContent.minIndex = 0;
		// Limits wrapping to the season's quest list so scrolling stops at the last quest.
		_uiWrapContent.maxIndex = (_missionDataBasicList.Count - 1);
		StartPosition(_startIndex);
	}

	/// <summary>
	/// 그리드 아이템 선택 된 경우
	/// </summary>
	void SelectQuestGridItem(MissionDataBasic _missionBasic)
	{
		/// <summary> 선택한 동일 아이템이면 리턴 </summary>
		if (_selectMissionDataBasic == _missionBasic) {
			return;
		}
		_selectMissionDataBasic = _missionBasic;

		/// <summary> 윈도우 UI에 선택 한 미션 보낸다 </summary>
		_objectMainQuestGuideWindow.SendMessage("SetMissionDataBasic", _selectMissionDataBasic);
		
		// Redraws every visible entry so the highlight moves to the new selection.
		_uiWrapContent.UpdateAllItem();
	}

	/// <summary>
	/// 그리드 전체 화면 재구성
	/// </summary>
	void StartPosition(int _position)
	{
		/// <summary> 그리드 리포지션 </summary>
		gameObject.SendMessage("ResetChildPositions");

		/// <summary> 그리드 상자에 부착된 스크롤 패널의 포지션 제어 </summary>
		if (_objectPanel)  {

			if (_uiPanel == null) {
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}
			
			float _viewWidth;
			Vector2 _viewSize = _uiPanel.GetViewSize();
			_viewWidth = _viewSize.x;

			//------------------------------------------------------------
			// 가능한 모든 리스트에서 최대 길이 			
			//-------------------------------------------------------------
			float _allListWidth = _missionDataBasicList.Count * _uiWrapContent.itemSize;

			//------------------------------------------------------------
			// 한 화면에서 최대 길이 			
			//-------------------------------------------------------------
			float _maxMoveWidth = (_allListWidth - _viewWidth);

			//------------------------------------------------------------
			// 특정 포지션까지의 길이 
			//-------------------------------------------------------------
			float _positionWidth = (_position * _uiWrapContent.itemSize);
	
			// Clamped so the panel never scrolls past the end of the list; a list shorter than the
			// view gives a negative limit, so the offset is also kept at zero or above.
			float _setPosition = Mathf.Max(0f, Mathf.Min(_maxMoveWidth, _positionWidth));

			/// <summary> 스크롤 패널의 수직 포지션 제어 </summary>
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", _setPosition);

			// At the end of the list, the recycled items are shifted back by the part of the
			// nine-item row that lies outside the view, so the last items line up with the view
			// edge.
			if (_setPosition == _maxMoveWidth) {
				_setPosition = _setPosition - (_maxScreenCount * _uiWrapContent.itemSize - _viewWidth);
			}
			_setPosition = Mathf.Abs(_setPosition);

			StartCoroutine("RepositionChildItme", _setPosition);			
		}
	}


	IEnumerator RepositionChildItme(float _pos)
	{
		// Waits one frame so the panel move and ResetChildPositions have taken effect before the
		// items are placed.
		yield return null;

		int _count = _itemList.Count;
		for (int i = 0; i < _count; i++) {
			Transform _trans = _itemList[i].transform;
			// Items sit one itemSize apart starting at the scroll offset, so item i is at _pos + i
			// * itemSize.
			_trans.localPosition = new Vector3(_pos + (i * _uiWrapContent.itemSize), 0, 0);
		}

		_uiWrapContent.UpdateAllItem();
	}

	/// <summary>
	/// 그리드 컨텐츠를 재초기화 할때
	/// </summary>
	/// <param name="_objectGrid">재설정할 오브젝트</param>
	/// <param name="_wrapIndex">현재 아이템의 wrap index</param>
	/// <param name="_realIndex">현재 아이템의 실제 index (음수 가능)</param>
	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if (gameObject.activeInHierarchy == false) {
			return;
		}

		// Fills in the selection when an item is initialized before any selection has been made.
		if (_selectMissionDataBasic == null) {
			_selectMissionDataBasic = _missionInvenBasic.GetMissionDataBasic();
		}

		// NGUI can pass negative real indices; the absolute value is used, and indices past the
		// list hide their item.
		int _setIndex = Mathf.Abs(_realIndex);		
		if (_setIndex >= _missionDataBasicList.Count) {
			_objectGrid.SetActive(false);
		}
		else {
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetEventTrigger",  gameObject);
			_objectGrid.SendMessage("SetCurrentMissionInvenBasic", _missionInvenBasic);
			_objectGrid.SendMessage("SetMissionDataBasic", _missionDataBasicList[_setIndex]);
			_objectGrid.SendMessage("SetSelectCode", _selectMissionDataBasic._code);
		}		
	}
}
