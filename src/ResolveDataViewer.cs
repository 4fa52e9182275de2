/*
 * Preview panel for resolving a character. It shows the chosen inventory character on the left and
 * the icon for _skillBookCode on the right, and sends the resolve request after a yes/no
 * confirmation. Its inputs arrive by message as three ids, where zero means unset. SetDataClear
 * resets them and hides both icons, both on disable and after a successful request. Both icons are
 * created lazily from the same prefab and reused. On success, the window set through
 * SetObjectTrriger is told to refresh through SetRecoveryRewardData.
 */
using UnityEngine;

public class ResolveDataViewer : MonoBehaviour {

	public Transform	_transformLeftChar;				//외부주입
	public Transform	_transformRightChar;			//외부주입
	public GameObject	_objectSkillBookCount;			//외부주입

	public GameObject	_objectResolveButton;			//외부주입

	GameObject			_objectLeftChar;				//선택한 캐릭터 아이콘
	GameObject			_objectRightChar;				//추가 옵션에 들어갈 경험치 북 아이콘
	GameObject			_objectRecoveryWindow;			//외부주입

	uint				_charInvenIndex;
	uint				_eventIndex;
	int					_skillBookCode;

	void SetObjectTrriger(GameObject _objectTerriger) {
		_objectRecoveryWindow = _objectTerriger;
	}

	void OnEnable(){ 
		//버튼 불가
		_objectResolveButton.SendMessage("SetButtonEnable", false);
	}

	void OnDisable() {
		SetDataClear();
	}

	void SetDataClear() {
		if(_objectLeftChar != null) {
			_objectLeftChar.SetActive(false);
		}

		if(_objectRightChar != null) {
			_objectRightChar.SetActive(false);
		}

		_objectSkillBookCount.SetActive(false);
		_eventIndex		= 0;
		_skillBookCode	= 0;
		_charInvenIndex	= 0;
	}

	void SetEventIndex(uint _eventIndex) {
		this._eventIndex = _eventIndex;
	}

	void SetSkillBookCode(int _skillBookCode) {
		this._skillBookCode = _skillBookCode;
	}

	/// <summary>
	/// SetEventIndex and SetSkillBookCode should arrive before this, because SetSkillBookData reads
	/// _skillBookCode during this call. A zero index leaves the button as OnEnable set it.
	/// </summary>
	void SetResolveData(uint _charInvenIndex) {
		this._charInvenIndex = _charInvenIndex;

		if(_charInvenIndex != 0) {
			//버튼 설정 가능
			_objectResolveButton.SendMessage("SetButtonEnable", true);
		}

		//캐릭 아이콘 만들어주기
		SetCharIconData();

		//스킬북 설정
		SetSkillBookData();
	}

	void SetCharIconData() {
		CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_charInvenIndex);

		if(_charInvenBasic == null) {
			return;
		}

		// The icon is created once and then reused, and it is created even when the data checks
		// below return early.
		if(_objectLeftChar == null) {
			CreateCharIcon(ref _objectLeftChar, _transformLeftChar);
		}

		if(_charInvenBasic.GetCharBasic() == null 
		|| _charInvenBasic.GetCharDesignBasic() == null
		|| _charInvenBasic.GetCharBasic()._growthInfo == null) {
			return;
		}

		_objectLeftChar.SetActive(true);
		_objectLeftChar.SendMessage("SetStar", _charInvenBasic.GetCharBasic());
		_objectLeftChar.SendMessage("SetCharPath", _charInvenBasic.GetCharDesignBasic()._uiIconImageName);
		_objectLeftChar.SendMessage("SetCharType", _charInvenBasic.GetCharType());
		_objectLeftChar.SendMessage("SetLevelByData", new IconLevelData(_charInvenBasic.GetLevel(), _charInvenBasic.GetCharBasic()._growthInfo._maxLevel));
        // The icon gets the total skill level minus the character's own level, and the label gets
        // the own level. With a total of 7 and an own level of 3, the icon shows 4 and the label
        // shows 3.
        _objectLeftChar.SendMessage("SetSkillLevel", _charInvenBasic.GetTotalSkillLevel() - _charInvenBasic.GetSkillLevel());
        _objectLeftChar.SendMessage("SetRune", _charInvenBasic);

        //스킬북 갯수 표시.
		_objectSkillBookCount.SetActive(true);
		_objectSkillBookCount.SendMessage("SetText", _charInvenBasic.GetSkillLevel().ToString());
	}

	/// <summary>
	/// The ref parameter lets one helper create either icon and store it in the caller's field.
	/// </summary>
	void CreateCharIcon(ref GameObject _objectChar, Transform _parent) {

		_objectChar 				= Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
		Transform	_innerTransform = _objectChar.transform;
		_innerTransform.parent		= _parent;
		_innerTransform.localScale	= Vector3.one;
		_innerTransform.localPosition = Vector3.zero;

	}

	void SetSkillBookData() {
		CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_skillBookCode);

		if(_charBasic == null) {
			return;
		}

		if(_objectRightChar == null) {
			CreateCharIcon(ref _objectRightChar, _transformRightChar);
		}

		_objectRightChar.SetActive(true);
		_objectRightChar.SendMessage("SetStar", _charBasic);
		_objectRightChar.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(0)._uiIconImageName);
		_objectRightChar.SendMessage("SetCharType", _charBasic._type);
		// The book is shown at level 1 of its max level, with a skill level of 0.
		_objectRightChar.SendMessage("SetLevelByData", new IconLevelData(1, _charBasic._growthInfo._maxLevel));
        _objectRightChar.SendMessage("SetSkillLevel", int.Parse("0"));
    }

	public void OnClickResolve() {
		//이벤트 인덱스 , 캐릭 인벤 인덱스
		//어떤 스킬북을 받는지 팝업
		if(_eventIndex == 0 || _charInvenIndex == 0) {
			return;
		}

		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6759), gameObject, MsgBoxType.MSG_YESNO, 0, TextureAltasIndex.BATTLE_INDEX));
	}

	void OnMsgOk() {
		//확인을 누르면
		WebServerModule.instance.Request(new RecoveryRewardRequest(_eventIndex, _charInvenIndex, OnCompleteRecoveryReward));
	}

	void OnMsgX() {

	}

	void OnCompleteRecoveryReward() {
		//처리 캐릭터 및 표시 둘다 클리어 해주기.
		SetDataClear();

		//완료 되면 부모에게 팝업 변경시점 알림.
		_objectRecoveryWindow.SendMessage("SetRecoveryRewardData");
	}
}
