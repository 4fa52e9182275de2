using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Recycles a fixed set of four cells across the whole character list through UIWrapContent.
/// </summary>
public class ResolveGridList : MonoBehaviour {
	public GameObject						_objectPanel;			//정보 입력
	public GameObject						_objectWindow;

	UIWrapContent							_uiWrapContent;

	List<CharInvenBasic>					_charInvenBasicList;	//외부 전달

	int										_maxGridItem	= 4;	//생성 가능한 아이템 갯수
	uint									_selectInvenIndex;		//선택된 캐릭터 인벤 인덱스(로컬만)

	void Awake () {
		_uiWrapContent					= gameObject.GetComponent<UIWrapContent>();
		//업데이트 핸들러 등록
		_uiWrapContent.onInitializeItem	= OnInitializeItem;

		//---------------------------------//
		Transform _innerTransform		= gameObject.transform;

		for(int i = 0; i < _maxGridItem; i++) {
			GameObject	_objectGird					= Instantiate(Resources.Load("Prefabs/RecoverReward/ResolveGirdItem")) as GameObject;
			Transform	_transformGrid				= _objectGird.transform;
			_transformGrid.parent						= _innerTransform;
			_transformGrid.localScale					= Vector3.one;
			_transformGrid.localPosition				= Vector3.zero;
			_objectGird.SetActive(false);
		}
	}

	/// <summary>
	/// Resets the selection, so a new list never shows a stale highlight.
	/// </summary>
	void SetData(List<CharInvenBasic> _invenBasicList) {
		_charInvenBasicList					= _invenBasicList;

		_selectInvenIndex					= 0;

		int _maxWrapIndex					= _charInvenBasicList.Count - 1;

		//최소 1개는 값이 입력 되어 있어야 정상 작동된다.
		if(_maxWrapIndex == 0) {
			_maxWrapIndex = 1;
		}

		_uiWrapContent.minIndex			= 0;
		_uiWrapContent.maxIndex			= _maxWrapIndex;

		StartPosition(0);
	}

	/// <summary>
	/// Every visible cell is refreshed so the old highlight is removed and the new one drawn.
	/// </summary>
	void SetSelectChar(uint _charInvenIndex) {
		//로컬로 선택된 캐릭터
		_selectInvenIndex	= _charInvenIndex;

		//부모에 지급
		_objectWindow.SendMessage("OnSelectTrigger", _selectInvenIndex);

		//전체 갱신
		_uiWrapContent.UpdateAllItem();
	}

	//DOC : 멤버 -> UI
	void StartPosition(int _position) {
		//자식 초기화
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel) {
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
		}
	}

	//DOC : 외부 리스트 -> UI
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
		//비활성화 중이면 리턴
		if(gameObject.activeInHierarchy == false) {
			return;
		}

		//리스트 정보가 들어오지 않음.
		if(_charInvenBasicList == null) {
			return;
		}

		//일단 비활성화
		_objectGrid.SetActive(false);

		int _totalCount		= _charInvenBasicList.Count;

		//내부 정보로 변경
		_realIndex			= Mathf.Abs(_realIndex);

		//최소한 방어코드
		if(_realIndex < _totalCount) {
			//켜주고
			_objectGrid.SetActive(true);

			//자신을 출력하여야 하는 캐릭터 정보 대입
			//이벤트 트리거
			_objectGrid.SendMessage("SetEventTrigger", gameObject);
			//캐릭 인벤 정보
			_objectGrid.SendMessage("CreateSimpleCharObject", _charInvenBasicList[_realIndex]);
			//그리드 정보
			_objectGrid.SendMessage("SetSelect", _selectInvenIndex);
		} else {
			// Out-of-range cells stay active with only the icon hidden, keeping the grid layout
			// intact.
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetCharIconDisable");
		}
	}
}
