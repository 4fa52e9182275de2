/*
 * One reusable cell of the resolve character list: it owns a single character icon, fills it from
 * a CharInvenBasic and relays selection up to the list. The icon is made once in Awake and left
 * hidden. The list then sends SetEventTrigger, CreateSimpleCharObject and SetSelect in that order,
 * which matters because SetSelect reads the stored inventory entry. Indices arriving at
 * OnSelectTrigger are forwarded to the list's SetSelectChar, and dropped while the list is
 * inactive in the hierarchy.
 */
using UnityEngine;

public class ResolveGridItem : MonoBehaviour
{
	GameObject			_objectSimpleCharIcon;	//아이콘
	GameObject			_objectGrid;			//부모 아이콘
	CharInvenBasic		_charInvenBasic;		//자신 인벤

	void Awake() {
		Transform _innerTransform	= gameObject.transform;

		//캐릭 아이콘 생성.
		_objectSimpleCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform _transformSimpleIcon = _objectSimpleCharIcon.transform;
		_transformSimpleIcon.parent						= _innerTransform;
		_transformSimpleIcon.localScale					= Vector3.one;
		_transformSimpleIcon.localPosition				= Vector3.zero;
		_objectSimpleCharIcon.SetActive(false);
	}

	void SetEventTrigger(GameObject _objectEventTrigger) {
		_objectGrid = _objectEventTrigger;
	}

	void CreateSimpleCharObject(CharInvenBasic _invenBasic) {
		_charInvenBasic				= _invenBasic;

		//캐릭터 정보
		CharBasic	_charBasic		= _charInvenBasic.GetCharBasic();

		//정보 설정. 캐릭 인벤 인덱스, 이벤트 트리거
		_objectSimpleCharIcon.SetActive(true);

		//-------------------------------------------------//

		//캐릭 인벤 인덱스
		_objectSimpleCharIcon.SendMessage("SetUniqueIndex", _charInvenBasic.GetIndex());

		//이벤트 트리거
		_objectSimpleCharIcon.SendMessage("SetEventTrigger", gameObject);

		//별 갯수
		_objectSimpleCharIcon.SendMessage("SetStar", _charBasic);

		//이미지
		_objectSimpleCharIcon.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);

		//오브젝트 
		_objectSimpleCharIcon.SendMessage("SetCharType", _charBasic._type);

		//현재레벨
		_objectSimpleCharIcon.SendMessage("SetLevelByData",new IconLevelData(_charInvenBasic.GetLevel(), _charBasic._growthInfo._maxLevel));

		//스킬
		_objectSimpleCharIcon.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel());

        _objectSimpleCharIcon.SendMessage("SetRune", _charInvenBasic);

    }

	void OnSelectTrigger(uint _index) {
		if(_objectGrid != null && _objectGrid.activeInHierarchy) {
			_objectGrid.SendMessage("SetSelectChar", _index);
		}
	}

	void SetCharIconDisable() {
		//자신 아이콘 비활성화.
		_objectSimpleCharIcon.SetActive(false);
	}

	void SetSelect(uint _invenIndex) {
		//선택됨 추가.
		if(_charInvenBasic.GetIndex() == _invenIndex) {
			_objectSimpleCharIcon.SendMessage("ShowLineEffect");
		} else {
			_objectSimpleCharIcon.SendMessage("HideLineEffect");
		}
	}
}
