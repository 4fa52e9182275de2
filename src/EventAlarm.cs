/*
 * Shows queued alarms as a sliding popup. Process waits 10 s, then polls EventAlarmManager every
 * second. When an alarm is queued and none of the blocking objects is active, it takes the alarm,
 * starts ShowAlram, removes it from the queue and waits 3 s. Once the queue is empty, the shown
 * popup fades out once. ShowAlram sets the icon, texts and colours, plays a sound and slides the
 * popup in two eased steps that ignore time scale.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EventAlarm : MonoBehaviour
{
	public UILabel _labelTitle;
	public UILabel _labelText;
	public GameObject _objectSpecialSprite;
	public Transform _moveObject;
	public GameObject[] _objectChilds;
	public string[] _spritIconName;

	public Color _yellowTitleColorTop;
	public Color _yellowTitleColorBot;

	public Color _brownSenderColorTop;
	public Color _brownSenderColorBot;

	public Color _redColorTop;
	public Color _redColorBot;

	[HideInInspector]
	public string _territoryInvasionImage;

	/*
	 * 이 리스트가 활성화 된 상태면 보이지 않는다.
	 * 
	 */
	public GameObject[] _objectActiveCheckList;
	

	////////////////////////////////////////////////////////////////////////////////////////

	private Vector3 _startPos;

	/// <summary>
	/// End positions of the first and second slide steps in ShowAlram.
	/// </summary>
	private Vector3 _targetPos1 = new Vector3( 0, -77, 0 );
	private Vector3 _targetPos2 = new Vector3( 0, -77, 0 );
	
	/// <summary>
	/// Lets OnDisable skip its cleanup while the application is quitting.
	/// </summary>
	private bool _isApplicationQuit = false;


	private void OnApplicationQuit()
	{
		_isApplicationQuit = true;
	}

	private void OnEnable()
	{
		StartCoroutine( "Process" );
	}
	

	private void OnDisable()
	{
		if( _isApplicationQuit == true )
			return;


		// Cleanup is also skipped when LoadingManager reports no level change.
		if( LoadingManager.IsNotChangeLevel() == true )
			return;






		if( _objectSpecialSprite )
		{
			_objectSpecialSprite.SetActive(false);
		}
	}
	
	private void OnDestory()
	{
		StopCoroutine( "ShowAlram" );
	}
	
	
	/// <summary>
	/// Returns false if any listed non-null object is active in the hierarchy. An empty list
	/// returns true.
	/// </summary>
	private bool CheckActiveList()
	{
		int _maxCount = 0;
		int _arrayCount = 0;
		

		_maxCount = _objectActiveCheckList.Length;
		
		
		for( _arrayCount = 0; _arrayCount < _maxCount; _arrayCount++ )
		{
			if( _objectActiveCheckList[_arrayCount] == null )
				continue;
			
			
			if( _objectActiveCheckList[_arrayCount].activeInHierarchy == true )
				return false;
		}
		
		return true;
	}




	private bool CheckMissionInven( int _missionCode )
	{
		MissionInvenBasic _missionInvenBasic = MissionManager.GetMissionBasicByCode( _missionCode );
		
		if( _missionInvenBasic == null )
			return false;

		return true;
	}










	private IEnumerator Process()
	{
		yield return new WaitForSeconds( 10.0f );


		bool _isShow = false;
		
		
		while( true )
		{
			if( EventAlarmManager.GetEventAlarmCount() > 0 )
			{
				if( CheckActiveList() == true )
				{
					EventAlarmBasic _data = EventAlarmManager.GetEventAlarmItem();



					// 보여지면 안되는 조건.
					if( _data._eType == EventAlarmType.ET_MISSION_COMPLET )
					{
						// 보유 하고 있지 않은 미션인가.
						if( CheckMissionInven( _data._magicCode ) == false )
						{
							// An alarm for a mission not held is dropped, and the loop rechecks at
							// once without waiting.
							EventAlarmManager.RemoveEventAlarmItem( _data );
							continue;
						}
					}



					_isShow = true;

					// Stopping first replaces a popup that is still sliding.
					StopCoroutine( "ShowAlram" );
                    
					StartCoroutine( "ShowAlram", _data );
					if (_data._eType == EventAlarmType.ET_NOTIFICATION)
                    {
						// Notifications are also passed to the channel's in-game alarm list.
						ChannelManager.instance.AddInGameAlarm(_data);
                    }

					EventAlarmManager.RemoveEventAlarmItem( _data );

					yield return new WaitForSeconds( 3.0f );
					
				}
			}


			else
			{
				// Fades only once after a batch, and is reset by the next shown alarm.
				if( _isShow == true )
				{
					FadeOut();
					_isShow = false;
				}
				
			}

			yield return new WaitForSeconds( 1.0f );
		}
	}
	
	private IEnumerator ShowAlram( EventAlarmBasic _data )
	{
		// 팝 되기 전에 기본 좌표로 변경해 준다.
		_moveObject.localPosition = Vector3.zero;
		
		// The special sprite is hidden first, then re-enabled only by the mission, notification or
		// territory cases.
		if( _data != null )
		{
			_objectSpecialSprite.SetActive( false );

			SetEventMissionSprite( _data );
			SetNotificationSprite( _data );

			_labelTitle.text = _data._title;
			_labelText.text = _data._text;

			if( _data._eType == EventAlarmType.ET_TERRITORIAL_DEFEAT )
			{
				_labelTitle.gradientTop = _redColorTop;
				_labelTitle.gradientBottom = _redColorBot;

				_labelText.gradientTop = _redColorTop;
				_labelText.gradientBottom = _redColorBot;
				
				SetTerritoryInvasionEvent();
			}

			else
			{
				_labelTitle.gradientTop = _yellowTitleColorTop;
				_labelTitle.gradientBottom = _yellowTitleColorBot;

				_labelText.gradientTop = _brownSenderColorTop;
				_labelText.gradientBottom = _brownSenderColorBot;
			}




		}
		
		else
		{
			GameUtil.Log( "EventAlarm : is null." );
			yield break;
		}

	
		// 사운드 플레이.
		GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._eventAlarm );

	
		SetColorObject();
		

		float _moveSeconds = 0.2f;
		float _currentTime = 0;
		_startPos = _moveObject.localPosition;
		

		while( true )
		{
			if( Time.timeScale > 0 )
			{
				// Dividing by timeScale gives real time, so game speed doesn't change the slide.
				// At time scale 0 the slide pauses. 1.5707964 is π/2, so the easing goes from 0 to
				// 1.
				_currentTime += ( Time.deltaTime / Time.timeScale );

				if( _currentTime >= _moveSeconds )
				{
					_moveObject.localPosition = _targetPos1;
					break;
				}


				else
				{
					_moveObject.localPosition = _startPos - ( ( _startPos - _targetPos1 ) * ( 1 - Mathf.Cos( _currentTime / _moveSeconds * 1.5707964f ) ) );
				}
			}

			yield return null;
		}
		
		
		_moveSeconds = 0.1f;
		_currentTime = 0;
		_startPos = _moveObject.localPosition;
		
		
		while( true )
		{
			if( Time.timeScale > 0 )
			{
				_currentTime += ( Time.deltaTime / Time.timeScale );

				if( _currentTime >= _moveSeconds )
				{
					_moveObject.localPosition = _targetPos2;
					break;
				}


				else
				{
					_moveObject.localPosition = _startPos - ( ( _startPos - _targetPos2 ) * ( 1 - Mathf.Cos( _currentTime / _moveSeconds * 1.5707964f ) ) );
				}
			}

			yield return null;
		}
	}

	
	/// <summary>
	/// Stops any running fade and resets the popup to opaque, so a new alarm arriving during a
	/// fade-out is fully visible. _objectChilds needs at least one element.
	/// </summary>
	private void SetColorObject()
	{
		_objectChilds[0].SendMessage("StopFadeEffect");
		_objectChilds[0].SendMessage( "SetColor", new Color( 1, 1, 1, 1 ) );


		for( int i = 1; i < _objectChilds.Length; i++ )
		{
			_objectChilds[i].SendMessage( "StopFadeEffect" );
			_objectChilds[i].SendMessage( "SetColor", new Color( 1, 1, 1, 1 ) );
		}
		
		
		if( _objectSpecialSprite.activeSelf == true )
		{
			_objectSpecialSprite.SendMessage( "StopFadeEffect" );
			_objectSpecialSprite.SendMessage( "SetColor", new Color( 1, 1, 1, 1 ) );
		}
		
	}
	
	/// <summary>
	/// Fades every child, and the special sprite if active, from opaque to clear over 0.5 s.
	/// </summary>
	private void FadeOut()
	{
		_objectChilds[0].SendMessage( "StartFadeEffect", new ColorFadeData( new Color( 1, 1, 1, 1 ), 0.0f, new Color( 1, 1, 1, 0 ), 0.5f ) );

		for( int i = 1; i < _objectChilds.Length; i++ )
		{
			_objectChilds[i].SendMessage( "StartFadeEffect",  new ColorFadeData( new Color( 1, 1, 1, 1 ), 0.0f, new Color( 1, 1, 1, 0 ), 0.5f ) );
		}
		
		if( _objectSpecialSprite.activeSelf == true )
		{
			_objectSpecialSprite.SendMessage( "StartFadeEffect",  new ColorFadeData( new Color( 1, 1, 1, 1 ), 0.0f, new Color( 1, 1, 1, 0 ), 0.5f ) );
		}
		
	}

	private void SetEventMissionSprite( EventAlarmBasic _data )
	{
		if( _data._eType != EventAlarmType.ET_MISSION_COMPLET )
			return;

		MissionInvenBasic _missionInvenBasic = MissionManager.GetMissionBasicByCode( _data._magicCode );
		if( _missionInvenBasic == null )
		{
			GameUtil.Log( "EventAlarm - SetEventMissionSprite _missionInvenBasic is null Mission Code : " + _data._magicCode );
			return;
		}

		MissionDataBasic _missionDataBasic = _missionInvenBasic.GetMissionDataBasic();
		if( _missionDataBasic == null )
		{
			GameUtil.Log( "EventAlarm - SetEventMissionSprite _missionDataBasic is null Mission Code : " + _data._magicCode);
			return;
		}
		
		// Only personal-term missions with an icon name other than "none" show a mission icon.
		if( _missionDataBasic._term != (int)MissionManager._termEnum.MTE_PERSONN )
			return;

		if( _missionDataBasic._iconFileName.CompareTo( "none" ) == 0 )
			return;

		_objectSpecialSprite.SetActive(true);
		
		_objectSpecialSprite.SendMessage( "ChangeSpriteByPath", _missionDataBasic._iconFileName );
	}
	
	private void SetNotificationSprite( EventAlarmBasic _data )
	{
		if( _data._eType != EventAlarmType.ET_NOTIFICATION )
			return;
		
		NotificationBasic _notification = NotificationData.GetNotificationBasic( _data._magicCode );
		if( _notification != null )
		{
			_objectSpecialSprite.SetActive(true);
			_objectSpecialSprite.SendMessage( "ChangeSpriteByPath", _notification._alarmIconPath );
		}
	}

	private void SetTerritoryInvasionEvent()
	{
		_objectSpecialSprite.SetActive( true );
		_objectSpecialSprite.SendMessage( "ChangeSpriteByPath", _territoryInvasionImage );
	}
}

/// <summary>
/// _magicCode is read as a mission code or a notification code, depending on _eType.
/// </summary>
public class EventAlarmBasic
{
	public int _magicCode = 0;
	
	public EventAlarmType _eType;

	public string _title = string.Empty;
	public string _text = string.Empty;

	public EventAlarmBasic( int _code, EventAlarmType _setType, string _setTitle, string _setText )
	{
		_magicCode = _code;
		_eType = _setType;
		_title = _setTitle;
		_text = _setText;
	}
}

/// <summary>
/// Holds a lobby alarm's type, numeric value, string value and text, all set by the constructor.
/// </summary>
public class LobbyEventAlarmBasic
{
	public LobbyEventAlarmType _type;
	public uint _magicValue = 0;
	
	public string _text = string.Empty;
	public string _magicValueString = string.Empty;

	public LobbyEventAlarmBasic( LobbyEventAlarmType _type,uint _magicValue, string _text, string _magicValueString )
	{
		this._type = _type;
		this._magicValue = _magicValue;
		this._text = _text;
		this._magicValueString = _magicValueString;
	}
}
