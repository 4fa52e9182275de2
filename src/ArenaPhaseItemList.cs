/*
 * Phase schedule list built from four reused rows. Initialize refreshes the phase states, sets the
 * wrap index range to the phase count, and resets the rows and panel. StartPosition then scrolls
 * so the open phase is in view and rebinds every row. OnInitializeItem gives each row the phase at
 * the absolute value of its real index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaPhaseItemList : MonoBehaviour 
{
	public float _maxOffset = 5f;

	public GameObject _objectPanel = null;
	private UIPanel _uiPanel = null;

	/// <summary>
	/// Four rows are created while three count as one screen when scrolling to the open phase.
	/// </summary>
	private int _maxGridItem = 4;
	private int _maxScreenCount = 3;

	private UIWrapContent _uiWrapContent = null;

	// 페이즈 데이터
	private int _maxPhaseCount = 0;
	private ArenaPhaseInfo _arenaPhaseInfo = null;
	private List<ArenaPhaseData> _phaseDataList = null;

	private List<GameObject> _itemList = new List<GameObject>();

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tf = transform;

		for(int i = 0; i < _maxGridItem; ++i)
		{
			GameObject gridObject = Instantiate(Resources.Load("Prefabs/ArenaGUI/ArenaPhaseGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform gridTransform = gridObject.transform;
			gridTransform.parent		= tf;
			gridTransform.localScale	= Vector3.one;
			gridTransform.localPosition = Vector3.zero;
			
			_itemList.Add(gridObject);
		}
	}

	private void Initialize()
	{ 
		// A phase data
		_arenaPhaseInfo = ArenaManager.GetArenaPhaseInfo();

		if ( _arenaPhaseInfo == null )
		{
			return;
		}

		// States are refreshed before the list is read, so rows show current phase states.
		_arenaPhaseInfo.CheckPhaseState();

		_phaseDataList = _arenaPhaseInfo.PhaseDataList;

		_maxPhaseCount = _phaseDataList.Count;

		// Grid Item
		if ( _uiWrapContent != null )
		{
			_uiWrapContent.minIndex = -(_maxPhaseCount - 1);
			_uiWrapContent.maxIndex = 0;
			gameObject.SendMessage("ResetChildPositions");

			if ( _objectPanel != null )
			{
				_objectPanel.SendMessage("Init");
			}
		}

		int _openPhaseIndex = _arenaPhaseInfo.GetOpenPhaseIndex();
		StartPosition(_openPhaseIndex);
	}

	// 오픈된 페이즈 위치로 출발
	private void StartPosition(int _position)
	{
		gameObject.SendMessage("ResetChildPositions");

		if ( _objectPanel )
		{
			if ( _uiPanel == null )
			{
				_uiPanel = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
			}

			float _viewHeight = _uiPanel.GetViewSize().y;
			float _contentHeight = _maxPhaseCount * _uiWrapContent.itemSize;
			// Scroll target: with 10 phases, item size 100, view 300 and _maxOffset 5, the max is
			// 705. Open phase 5 gives (5-3+1)*100 = 300, phase 0 gives -200, which clamps to 0,
			// and phase 9 gives 700.
			float _maxOff = _contentHeight - _viewHeight + _maxOffset;	// - 고정값, 여기서 이미지의 위치차이 기타 조정값을 설정함
			float _positionY = (_position - _maxScreenCount + 1) * _uiWrapContent.itemSize;

			// Screen Position
			float _realy = Mathf.Max(0f, Mathf.Min(_maxOff, _positionY));

			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", _realy);
		}

		// Rebinds every row after the panel moves, so the rows show the phases now in view.
		_uiWrapContent.UpdateAllItem();
	}

	private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if ( !gameObject.activeInHierarchy )
		{
			return;
		}

		int realIndex = Mathf.Abs(_realIndex);
		// _maxPhaseCount stays 0 until Initialize succeeds, so rows bound before then are all
		// hidden.
		int listCount = _maxPhaseCount;

		if ( realIndex < listCount )
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData", _phaseDataList[realIndex]);
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
