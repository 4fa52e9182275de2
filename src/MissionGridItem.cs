using UnityEngine;

/// <summary>
/// One row in the wrapped mission list, reused for different missions as the list scrolls.
/// </summary>
public class MissionGridItem : MonoBehaviour {
	
	public GameObject _fullSpriteObject;											// 데이터가 없을때 감출 object
	public GameObject _blankSpriteObject;											// 데이터가 있을때 감출 object
	public GameObject _missionTalkerIconObject;										// 미션을 말하는 해당 대상의 img	object
	public GameObject[] _objectRewardIconList = new GameObject[ 3 ];				// 미션 보상 icon (최대 3개까지 표시됨)
	public GameObject _rewardBtnObject;												// 미션 보상 받기 버튼 복수 있을 시 이 객체를 껐다 켜면서 동적으로 변환
	public GameObject _issueIconObject;												// 미션 확인 필요 object
	public GameObject _missionQuickMoveObject;										// 퀵무브 object
	public GameObject _missionProgressStateTextObject;								// 진행중일 때 진행도가 없으면 "진행중" 표시
	public GameObject _missionSucessObject;											// 미션이 완료된 경우에만 표시
	public UILabel _missionSubjectLabel;											// 미션 제목 
	public UILabel _missionProgressLabel;											// 미션 진행도
	public UILabel _missionContentLabel;											// 미션 내용
	public Vector3 _buttonChildPos;													// 진행도 button의 자식 object들의 위치
	public GameObject _objectProgress;												// 진행도 child active로 온오프함
	public Transform[] _buttonChildObjects;											// child위치를 이동 시켜야할 object들
	public GameObject _objectAchiveScoreIcon;										// 업적 포인트 icon
	public Transform _transformRewardParent;										// achive icon에 의해 위치 변동을 일으키는 object
	public Vector3 _disableAchiveIconPos;
	public Vector3 _enableAchiveIconPos;

	private GameObject _eventTriggerObject;											// 이벤트 Trigger object
	private MissionInvenBasic _missionInven;										// 미션 인벤 basic정보

	/// <summary>
	/// Hides every part of the row so a reused row shows none of the previous mission's state.
	/// </summary>
	void Initialize() {
		NGUITools.SetActive( _fullSpriteObject, false );								// full sprite object 비활성
		NGUITools.SetActive( _blankSpriteObject, false );
		NGUITools.SetActive( _missionSubjectLabel.gameObject, false );					// 미션 제목 label 비활성
		NGUITools.SetActive( _objectProgress, false );
		NGUITools.SetActive( _missionTalkerIconObject, false );							// 미션 대상 icon 비활성
		NGUITools.SetActive( _issueIconObject, false );									// 미션 확인 필요 icon 비활성
		NGUITools.SetActive( _rewardBtnObject, false );									// 미션 보상 받기 버튼 비활성
		NGUITools.SetActive( _missionQuickMoveObject, false );							// 퀵무브 버튼 비활성
		NGUITools.SetActive( _missionProgressStateTextObject, false );					// 진행중 이라는 글씨 비활성
		NGUITools.SetActive( _missionSucessObject, false );								// 미션 완료 글씨 비활성
		NGUITools.SetActive( _missionContentLabel.gameObject, false );					// 미션 내용 label 비활성
		_objectAchiveScoreIcon.SetActive( false );
		for( int i = 0; i < _objectRewardIconList.Length; i++ ) {						// 미션 보상 icon 비활성
			_objectRewardIconList[ i ].SetActive( false );
		}
		StopAllCoroutines();
	}

	void NoneInvenBasic () {
		Initialize();
		NGUITools.SetActive( _blankSpriteObject, true );
	}

	void CreateInvenBasic( MissionInvenBasic _basic ) {
		_missionInven = _basic;
		// A null or dataless mission leaves the row as it was, without running Initialize.
		if( _basic == null ) {															// 기본 정보가 없으면 리턴
			return;
		}

		MissionDataBasic missionDataBasic = _missionInven.GetMissionDataBasic();
		if( missionDataBasic == null ) {												// 미션 기본 데이터가 없으면 리턴
			return;
		}

		Initialize();

		NGUITools.SetActive( _fullSpriteObject, true );									// full sprite켜기

		if( !string.IsNullOrEmpty( missionDataBasic._iconFileName ) && missionDataBasic._iconFileName .ToLower() != "none" ) {
			NGUITools.SetActive( _missionTalkerIconObject, true );								// 토커 icon 활성
			_missionTalkerIconObject.SendMessage( "ChangeSpriteByPath", missionDataBasic._iconFileName );		// icon 변경
		}
		NGUITools.SetActive( _missionSubjectLabel.gameObject, true );									// 미션 제목 label 활성
		_missionSubjectLabel.text = missionDataBasic._name;												// 미션 제목 갱신( Data에서 가져옴 )

		// 미션 진행도 갱신
		int currentMission = _missionInven.GetCurrentMissionCount();													// 현재 미션 진행도( 미션 성공점수 - 남은 미션 성공점수 )
		int maxMission = missionDataBasic._successItemCount;															// 최대 미션 진행도( 미션 성공점수 )
		// -1 from GetCurrentMissionCount is shown as a full count.
		if( currentMission == -1 ) {
			currentMission = maxMission;
		}
		// Missions with no target count show no progress button and pull its children to the
		// origin.
		if( maxMission == 0 ) {																							// 최대 미션 진행도가 0이면
			SetProgressButtonState( false );
			for( int i = 0, count = _buttonChildObjects.Length; i < count; i++ ) {										// 진행도 버튼 없애기
				_buttonChildObjects[ i ].localPosition = Vector3.zero;
			}
		} else if( currentMission == maxMission ) {																		// 현재 진행도가 최대 다 도달함
			SetProgressButtonState( true );
			_missionProgressLabel.text = string.Format( "[86D240]{0}/{1}", currentMission, maxMission );				// 진행도 Label 갱신
			for( int i = 0, count = _buttonChildObjects.Length; i < count; i++ ) {
				_buttonChildObjects[ i ].localPosition = _buttonChildPos;
			}
		} else {																										// 진행도중이면
			SetProgressButtonState( true );
			_missionProgressLabel.text = string.Format( "[C85050]{0}[-]/[86D240]{1}", currentMission, maxMission );		// 진행도 Label 갱신
		}

		NGUITools.SetActive( _missionContentLabel.gameObject, true );											// 미션 내용 label 활성화
		// For success condition 83 the description has its BB codes stripped before display.
		if( missionDataBasic._successCondition == 83 ) {																// 스티커의 갯수만 표시하는것이 아닌 스티커 title모두 리스트업함
			_missionContentLabel.text = LocalTextData.CutBBCodeToString( missionDataBasic._startDescription );	// 미션 내용 Label 갱신
		} else {
			_missionContentLabel.text = missionDataBasic._startDescription;											// 미션 내용 Label 갱신
		}

		SetRewardInfo();

		MissionInvenState invenSatate = _basic.GetMissionInvenState();													// 현재 미션 진행도 상태에 따라 표시하는 object를 바꾼다
		switch( invenSatate ) {
		case MissionInvenState.MIS_GOING:																				// 진행중이고, 진행도에 미달인 경우
			// A window type of -1 or below means there is no screen to jump to, so "in progress"
			// text is shown instead.
			if( _basic.GetMissionDataBasic()._windowType > -1 ) {
				NGUITools.SetActive( _missionQuickMoveObject, true );
			} else {
				NGUITools.SetActive( _missionProgressStateTextObject, true );											// 진행중이라는 textObject를 화면에 표시
			}
			break;
		case MissionInvenState.MIS_CLEAR:																				// 미션 완료했지만 보상을 아직 받지 않은경우
			NGUITools.SetActive( _rewardBtnObject, true );																// 보상받기 버튼을 화면에 표시
			NGUITools.SetActive( _issueIconObject, true );																// 확인필요 icon
			break;
		case MissionInvenState.MIS_GOTREWARD:																			// 미션을 완료하고, 보상받은 경우
			SetProgressButtonState( false );
			NGUITools.SetActive( _missionSucessObject, true );															// 미션완료 object화면에 표시
			break;
		}
		// Condition 83 never shows quick move or progress, overriding the state-based choices
		// above.
		if( _basic.GetMissionDataBasic()._successCondition == 83 ) {													// 스티커 제목 순차 진행으로 보여줌
			NGUITools.SetActive( _missionQuickMoveObject, false );
			NGUITools.SetActive( _objectProgress, false );
		}
	}
	void SetProgressButtonState( bool _isActive ) {
		_objectProgress.SetActive( _isActive );
		Vector3 childPos = Vector3.zero;
		if( _isActive ) {
			childPos = _buttonChildPos;
		}
		for( int i = 0, count = _buttonChildObjects.Length; i < count; i++ ) {
			_buttonChildObjects[ i ].localPosition = childPos;
		}
	}

	void SetRewardInfo() {
		MissionDataBasic missionDataBasic = _missionInven.GetMissionDataBasic();
		int rewardCount = missionDataBasic.GetRewardCount();
		if( missionDataBasic._achievementScore != 0 ) {
			_transformRewardParent.localPosition = _enableAchiveIconPos;
			_objectAchiveScoreIcon.SetActive( true );
			_objectAchiveScoreIcon.SendMessage( "SetScore", missionDataBasic._achievementScore );
		} else {
			_transformRewardParent.localPosition = _disableAchiveIconPos;
			_objectAchiveScoreIcon.SetActive( false );
		}
		// Only three icon slots exist, so more than three rewards would index past the array.
		for( int i = 0; i < rewardCount; i++ ) {																	// 보상 아이콘 세팅 3개까지 활성
			MissionRewardPropeties missionRewardPropeties = missionDataBasic.GetRewardProperties( i );
			_objectRewardIconList[ i ].SetActive( true );
			// Rewards clicked in the icon come back to this row, which forwards them to its
			// trigger.
			_objectRewardIconList[ i ].SendMessage( "SetEventTrigger", this.gameObject );
			_objectRewardIconList[ i ].SendMessage( "SetRewardIcon", missionRewardPropeties );
		}
	}
	void SetEventTrigger( GameObject _senderObject ) {
		_eventTriggerObject = _senderObject;
	}
	public void OnBtnReward() {	
		if( _eventTriggerObject != null ) {																	// button의 부모 Trigger가 있으면
			_eventTriggerObject.SendMessage( "OnRewardItem", _missionInven );								// 부모에게 보낸다
		}
	}
	public void OnBtnQuickMove() {
		if( _eventTriggerObject != null ) {
			_eventTriggerObject.SendMessage( "SetSelectTarget", _missionInven.GetMissionDataBasic() );
		}
	}
	public void OnSelectRewardIcon( MissionRewardPropeties _propeties ) {
		// No null check here, unlike the buttons above; SetEventTrigger must have run first.
		_eventTriggerObject.SendMessage( "OnSelectRewardIcon", _propeties );
	}
}
