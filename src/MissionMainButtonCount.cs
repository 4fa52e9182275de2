/*
 * Shows a "current/max" count on a button for the daily main mission. If that mission is missing
 * or its reward has been collected, the label is cleared, the background is hidden, and a
 * coroutine polls every 5 seconds. Polling stops once the mission appears or leaves the collected
 * state, and the count is refreshed at that point.
 */
using UnityEngine;
using System.Collections;

public class MissionMainButtonCount : MonoBehaviour {
	
	private MissionInvenBasic _missionInven;
	public UILabel _labelmissionCount;
	public GameObject _objectBackGround;
	
	void Awake() {
		SetMissionButtonCount();
	}

	void SetMissionButtonCount() {
		_missionInven = MissionManager.GetMissionBasicByCode( MissionData.GetDailyMissionMainCode() );						// 일일_활동_목표 미션의 정보 받아오기
		if( _missionInven == null || _missionInven.GetMissionInvenState() == MissionInvenState.MIS_GOTREWARD ) {			// 미션이 없거나 미션을 끝내면 
			_labelmissionCount.text = string.Empty;	
			_objectBackGround.SetActive( false );
			// Stopping by name before starting keeps at most one poll running.
			StopCoroutine( "CheckNewMenuProcess" );
			StartCoroutine( "CheckNewMenuProcess" );
			return;
		}

		MissionDataBasic missionDataBasic = _missionInven.GetMissionDataBasic();
		// When the mission data is missing, the label is cleared but no polling starts.
		if( missionDataBasic == null ) {																				// 정보가 없으면 return
			_labelmissionCount.text = string.Empty;
			_objectBackGround.SetActive( false );
			return;
		}

		int currentCount = _missionInven.GetCurrentMissionCount();														// 진행도 text표시
		int maxCount = missionDataBasic._successItemCount;
		_objectBackGround.SetActive( true );																			// 백그라운드 표시
		_labelmissionCount.text = string.Format( "{0}/{1}", currentCount, maxCount );
	}

	IEnumerator CheckNewMenuProcess() {
		while( true ) {
			if( _missionInven == null ) {																				// 미션이 없으면
				_missionInven = MissionManager.GetMissionBasicByCode( MissionData.GetDailyMissionMainCode() );				// 새로 달라고 한다
				if( _missionInven != null ) {																			// 미션이 들어왔으면
					SetMissionButtonCount();																			// 세팅...하고 코루틴 죽음
					break;
				}
			} else {
				_missionInven = MissionManager.GetMissionBasicByCode( MissionData.GetDailyMissionMainCode() );				// 미션 새로 갱신
				// The mission is fetched again on each tick, and polling ends as soon as its state
				// is anything but reward collected.
				if( _missionInven.GetMissionInvenState() != MissionInvenState.MIS_GOTREWARD ) {								// 미션 Update는 INVEN상태가 MIS_GOTREWARD인 경우에만 Update
					SetMissionButtonCount();																				// 세팅...하고 코루틴 죽음
					break;
				}
			}
			yield return new WaitForSeconds( 5.0f );
		}
	}
}
