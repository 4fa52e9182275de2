/*
 * Growth-success effect window: plays a sound, shows the character's card sprite and keeps the
 * close button hidden until _delaySec seconds of real time have passed. After that, OnClose tells
 * the trigger object and hides the window.
 */
using UnityEngine;
using System.Collections;

public class CombinationEffect : MonoBehaviour {

	public UISprite		_spriteChar = null;
	public GameObject	_objectButtonClose = null;

	public float		_delaySec = 2f;
	private GameObject	_eventTrigger = null;
	private bool		_isCombinationEvent = false;

	private float		_currentEventTime;

	private void OnEnable() {

		_currentEventTime = 0f;
		StartCoroutine( "Process" );
		_objectButtonClose.SetActive( false );
	}

	// 2초간 아무 버튼도 클릭되지 않도록 대기
	private IEnumerator Process() {

		// realtimeSinceStartup keeps counting while timeScale is changed or zero.
		float realTime = Time.realtimeSinceStartup;

		while(true) {
			_currentEventTime += Time.realtimeSinceStartup - realTime;
			realTime = Time.realtimeSinceStartup;

			// With the default 2 seconds, the close button appears on the first frame after the
			// total passes 2.
			if( _currentEventTime > _delaySec ) {
				_isCombinationEvent = false;
				_objectButtonClose.SetActive( true );
				yield break;
			}
			yield return null;
		}
	}

	private void SetEventTrigger( GameObject _object ) {
		_eventTrigger = _object;
	}

	public void OnClose() {
		// 2초 지났을 때만 버튼 클릭이 가능해야 한다.
		if( _isCombinationEvent == false ) {
			if( _eventTrigger != null ) {
				_eventTrigger.SendMessage( "OnCloseGrowEffect" );
			}
			this.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Sets the blocking flag; Process clears it once the delay has passed.
	/// </summary>
	private void SetEffect( GrowEffectWindowData _data ) {
		_isCombinationEvent = true;
		GameUtil.PlayAudio( SoundType.ST_EFFECT, "ui_chargrowsuccess" );
		CharBasic charBasic = CharInfoData.GetCharBasicByCode( _data.GetCharCode() );
		ChangeSpriteByPath( charBasic.GetCharDesignBasic(0)._uiCardImageName );
	}

	private void ChangeAtlasByName( string _name ) {
		// Skips the assignment when the atlas with that name is already set.
		if( _spriteChar.atlas != null && _spriteChar.atlas.name == _name ) return;
		_spriteChar.atlas = nguiSpriteManager.GetAtlas( _name );
	}

	private void ChangeSpriteByName( string _name ) {
		if( _spriteChar.spriteName == _name ) return;
		_spriteChar.spriteName = _name;
	}

	/// <summary>
	/// The path holds the atlas name and the sprite name separated by '*'. With fewer than two
	/// parts it logs the error and leaves the sprite as it is.
	/// </summary>
	private void ChangeSpriteByPath( string _path ) {
		string[] pathSplit = _path.Split( '*' );
		if( pathSplit.Length < 2 ) {
			GameUtil.Log("ChangeSpriteByPath Error Path!!!!! : " + _path );
			return;
		}
		ChangeAtlasByName( pathSplit[ 0 ] );
		ChangeSpriteByName( pathSplit[ 1 ] );
	}
}
