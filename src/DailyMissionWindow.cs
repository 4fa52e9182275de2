/*
 * Drives a daily mileage mission panel. SetWindow stores a MissionMileageDataBasic and refreshes
 * the countdown, event image, reward icon, mileage item icon, progress gauge and reward list. The
 * gauge reads the player's inventory count of the mileage resource. When that count reaches the
 * target, it asks the owner window for the reward, so SetOwnerWindow has to run before any gauge
 * refresh. ProcessGauge animates the fill toward a new ratio. The countdown coroutine ticks once a
 * second, stops on disable and on pause, and restarts from the global date on resume.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class DailyMissionWindow : MonoBehaviour {
	public Transform _transformMileageIcon;
	public GameObject _objectLimitTime;
	public GameObject _objectEventImage;
	public GameObject _objectRewardIcon;
	public GameObject _objectRewardEffect;
	public GameObject _objectProcessGauge;
	public GameObject _objectProgressCountText;
	public GameObject _objectEventRewardList;
	public GameObject _objectRotationRewardList;
	/// <summary>
	/// Seconds the ProcessGauge animation takes to go from the stored fill to the target fill.
	/// </summary>
	public float _gaugeProcessTime = 0.5f;
	/// <summary>
	/// Last inventory count read. UpdateProgressGauge animates only when a fresh count differs from
	/// this.
	/// </summary>
	private int _curMileage = 0;
	/// <summary>
	/// Current fill ratio, used as the starting point of the next animation. It is not clamped, so
	/// it can exceed 1.
	/// </summary>
	private float _curGauge = 0f;
	private MissionMileageDataBasic _missionMileageDataBasic;
	private GameObject _objectMileageIcon;
	private GameObject _objectOwnerWindow;
	/// <summary>
	/// Opens the card viewer for the panel's reward, so SetWindow must have stored data first. It
	/// does nothing when no FindObjectManager instance exists.
	/// </summary>
	public void OnClickRewardView(){
		if(FindObjectManager.instance){
			FindObjectManager.instance.SetViewer( new ViewerCardInfo( _missionMileageDataBasic._rewardType, _missionMileageDataBasic._rewardCode
				, _missionMileageDataBasic._rewardCount, 0, 0, null, null, "OnCompleteClose", false ) );
		}
	}

	void SetOwnerWindow( GameObject _objectOwner ) {
		_objectOwnerWindow = _objectOwner;
	}

	void SetWindow( MissionMileageDataBasic _basic ) {
		// Cancels a gauge animation or countdown left over from the previous data before the panel
		// is refilled. The countdown is started again by the next step.
		StopAllCoroutines();
		_missionMileageDataBasic = _basic;
		SetRemainSeconds( GlobalDateManager.GetTodayRemainSeconds() );
		SetEventImage();
		SetRewardIcon();
		SetMileageIcon();
		SetProgressGauge();
		SetRewardList();
	}

	void SetRewardList() {
		// Missions before the rotation start use the event list and the rest use the rotation
		// list. If the rotation start were 10, index 3 shows the event list and index 10 shows the
		// rotation list.
		if( _missionMileageDataBasic._index < MissionMileageData.GetRotationStart() ) {
			_objectRotationRewardList.SetActive( false );
			_objectEventRewardList.SetActive( true );
			_objectEventRewardList.SendMessage( "SetList", MissionMileageData.GetEventList() );
		} else {	
			_objectEventRewardList.SetActive( false );
			_objectRotationRewardList.SetActive( true );
			_objectRotationRewardList.SendMessage( "SetList", MissionMileageData.GetRotationList() );
		}
	}

	void SetMileageCountText( int _curCount, int _maxCount ) {
		// For example, 3 collected of 5 shows "3/5".
		_objectProgressCountText.SendMessage( "SetText", string.Format( "{0}/{1}", _curCount, _maxCount ) );
	}

	void SetEventImage() {
		if( _missionMileageDataBasic.IsSubImage() ) {
			_objectEventImage.SetActive( true );
			_objectEventImage.SendMessage( "ChangeSpriteByPath", _missionMileageDataBasic._uiBackGround1 );
		} else {
			_objectEventImage.SetActive( false );
		}
	}
	void SetMileageIcon() {
		ResourcesBasic resourceBasic = ResourcesData.GetResourcesBasicByCode( _missionMileageDataBasic._mileageCode );
		// If no resource data matches the mileage code, the icon is neither created nor updated.
		if( resourceBasic != null ) {
			// The item icon prefab is created only once and then reused across SetWindow calls.
			// Its collider is turned off so the icon does not take clicks.
			if( _objectMileageIcon == null ) {
				_objectMileageIcon = Instantiate( Resources.Load( "Prefabs/Icon/ItemIcon", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
				_objectMileageIcon.transform.parent = _transformMileageIcon;
				_objectMileageIcon.transform.localScale = Vector3.one;
				_objectMileageIcon.transform.localPosition = Vector3.zero;
				_objectMileageIcon.transform.SendMessage( "OnColliderEnabled", false );
			}
			_objectMileageIcon.SendMessage( "SetResourcesInvenBasic", resourceBasic );
		}
	}

	void SetRewardIcon() {
		_objectRewardIcon.SendMessage( "ChangeSpriteByPath", _missionMileageDataBasic._rewardIconPath );
	}

	void SetProgressGauge() {
		_curMileage = ItemInvenManager.GetItemInvenCountByCode( ItemType.IT_RESOURCES_ETC, _missionMileageDataBasic._mileageCode );
		int maxMileage = _missionMileageDataBasic._mileageCount;
		SetMileage( _curMileage, maxMileage );
		// The stored ratio is left unclamped, while the scale is clamped to the range 0 to 1. For
		// example, 7 of 5 stores 1.4 and draws a full bar.
		_curGauge = (float)_curMileage / (float)maxMileage;
		_objectProcessGauge.transform.localScale = new Vector3( Mathf.Max( 0f, Mathf.Min( _curGauge, 1f ) ), 1f, 1f );
	}

	void UpdateProgressGauge() {
		int curMieage = ItemInvenManager.GetItemInvenCountByCode( ItemType.IT_RESOURCES_ETC, _missionMileageDataBasic._mileageCode );
		int maxMieage = _missionMileageDataBasic._mileageCount;
		SetMileage( curMieage, maxMieage );
		// The count text and the reward check run on every call, but an animation starts only when
		// the count has changed.
		if( _curMileage != curMieage ) {
			_curMileage = curMieage;
			StartCoroutine( "ProcessGauge", (float)curMieage / (float)maxMieage );
		}
	}

	void SetMileage( int _currentMileage, int _maxMileage ) {
		// This runs on each refresh while the count stays at or above the target, so the owner
		// receives the request every time.
		if( _currentMileage >= _maxMileage ) {
			_objectOwnerWindow.SendMessage( "OnDailyMileageRewardRequest" );
		}
		SetMileageCountText( _currentMileage, _maxMileage );
	}

	/// <summary>
	/// Interpolates the fill linearly and shows the reward effect while it runs. With start 0.2,
	/// target 0.6 and a 0.5 s duration, the fill after 0.25 s is 0.4 × 0.5 + 0.2 = 0.4.
	/// </summary>
	IEnumerator ProcessGauge( float _fillGauge ) {
		_objectRewardEffect.SetActive( true );
		float startGauge = _curGauge;
		float curTime = 0f;
		while( true ) {
			curTime += Time.deltaTime;
			// Once the elapsed time reaches the duration, the fill snaps exactly to the target and
			// the loop ends.
			if( curTime >= _gaugeProcessTime ) {
				_curGauge = _fillGauge;
				_objectProcessGauge.transform.localScale = new Vector3( _curGauge, 1f, 1f );
				break;
			}
			_curGauge = ( _fillGauge - startGauge ) * ( curTime / _gaugeProcessTime ) + startGauge;
			// Ends early with a full bar when both the interpolated fill and the target are at or
			// past full.
			if( _curGauge >= 1f && _fillGauge >= 1f ) {
				_objectProcessGauge.transform.localScale = Vector3.one;
				break;
			}
			_objectProcessGauge.transform.localScale = new Vector3( Mathf.Min( _curGauge, 1f ), 1f, 1f );
			yield return null;
		}
		_objectRewardEffect.SetActive( false );
	}

	void SetRemainSeconds( int _seconds ) {
		_objectLimitTime.SetActive( true );
		StopCoroutine( "ProcessCheckDateSeconds" );
		// Stopping by name before starting keeps a single countdown running. Negative seconds
		// start at 0.
		StartCoroutine( "ProcessCheckDateSeconds", Mathf.Max( 0, _seconds ) );
	}

	/// <summary>
	/// Each unit is appended only if it is nonzero or a larger unit was already written. Hours 0,
	/// minutes 5, seconds 0 give the minute part followed by a "0" seconds part. All zeros leave
	/// only the limit text and a space.
	/// </summary>
	IEnumerator ProcessCheckDateSeconds( int _seconds ) {
		string limit = LocalTextData.GetLocalText( 118 );
		StringBuilder stringTime = new StringBuilder();
		while( true ) {
			int remainHour = GameUtil.GetRemainHour( _seconds );
			int remainMinute = GameUtil.GetRemainMin( _seconds );
			int remainSeconds = GameUtil.GetRemainSec( _seconds );
			// Clears the reused builder without allocating a new one.
			stringTime.Length = 0;
			if( remainHour > 0 ) {
				stringTime.Append( remainHour.ToString() ).Append( LocalTextData.GetLocalText( 10 ) );
			}
			if( stringTime.Length != 0 || remainMinute > 0 ) {
				stringTime.Append( remainMinute.ToString() ).Append( LocalTextData.GetLocalText( 9 ) );
			}
			if( stringTime.Length != 0 || remainSeconds > 0 ) {
				stringTime.Append( remainSeconds.ToString() ).Append( LocalTextData.GetLocalText( 8 ) );
			}
			_objectLimitTime.SendMessage( "SetText", string.Format( "{0} {1}", limit, stringTime ) );
			yield return new WaitForSeconds( 1f );
			// The count decrements after each wait and stays at 0. The loop never ends on its own;
			// only a StopCoroutine or StopAllCoroutines call ends it.
			_seconds = Mathf.Max( 0, _seconds - 1 );
		}
	}

	/// <summary>
	/// Resets the stored fill to 0, so an animation after re-enabling starts from empty unless
	/// SetProgressGauge runs first.
	/// </summary>
	void OnDisable() {
		_curGauge = 0f;
		_objectRewardEffect.SetActive( false );
		StopAllCoroutines();
	}
	/// <summary>
	/// Pausing stops only the countdown. Resuming reads the remaining seconds again, so time spent
	/// paused is counted.
	/// </summary>
	void OnApplicationPause( bool pause ) {
		if(pause) {
			StopCoroutine( "ProcessCheckDateSeconds" );
		} else {
			SetRemainSeconds( GlobalDateManager.GetTodayRemainSeconds() );
		}
	}
}
