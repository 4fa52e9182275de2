/*
 * Plays the awakening result screen: the card image before and after evolution, a star animation
 * and the awakening buff icon. It holds back the close action until a delay has passed. OnEnable
 * prepares the hidden buff icon and starts the Process timer. SetEffect then sets _isWakeupEvent,
 * which makes OnClose ignore input until Process clears the flag after _delaySec. Closing reports
 * OnCloseGrowEffect to the object registered through SetEventTrigger and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowEffectWakeup : MonoBehaviour 
{
	public Animation _animStar;
	public string[] _nameStarAnim;
	public UISprite _spriteCharNormal;
	public UISprite _spriteCharWakeup;

	public Transform	_awakenSkillIconParnet;
	public GameObject	_objectButtonClose;

	public float		_delaySec = 2f;
	public float		_newEffectWaitSec = 5f;

	private GameObject	_eventTrigger;
	private GameObject	_objectSkillBuffIcon;

	private bool		_isWakeupEvent;
	private GrowEffectWindowData	_growEffectData;

	/// <summary>
	/// Seconds counted by Process since the last enable, measured in real time.
	/// </summary>
	private float				_currentEventTime;	
	private BuffBasic			_awakenBuffBasic;

	private void OnEnable()
	{
		CreateIcon();

		_currentEventTime = 0f;
		StartCoroutine("Process");

		// The close button stays hidden until Process finds that the delay has passed.
		_objectButtonClose.SetActive(false);
	}

	/// <summary>
	/// Adds real elapsed time each frame rather than Time.deltaTime, so the count keeps running
	/// when Time.timeScale is zero. Once the count exceeds _delaySec (for example, past 2 seconds
	/// with the default), it unlocks closing and ends.
	/// </summary>
	private IEnumerator Process()
	{
		float realTime = Time.realtimeSinceStartup;
		while (true)
		{
			_currentEventTime += Time.realtimeSinceStartup - realTime;
			realTime = Time.realtimeSinceStartup;

			if( _currentEventTime > _delaySec ){
				_isWakeupEvent = false;				
				_objectButtonClose.SetActive(true);
				yield break;
			}

			yield return null;
		}
	}

	private void SetEventTrigger( GameObject _object )
	{
		_eventTrigger	= _object;
	}

	public void OnClose()
	{
		// A close request that arrives before the delay ends is dropped, not queued.
		if( _isWakeupEvent == true )
			return;

		if( _eventTrigger!= null )
			_eventTrigger.SendMessage( "OnCloseGrowEffect" );

		gameObject.SetActive( false );		
	}

	/// <summary>
	/// GrowEffectWindow activates this object before sending SetEffect. So OnEnable has already
	/// reset the timer when the flag is set here, and Process clears it later.
	/// </summary>
	private void SetEffect( GrowEffectWindowData _data )
	{
		_isWakeupEvent = true;

		GameUtil.PlayAudio( SoundType.ST_EFFECT, "ui_chargrowsuccess" );

		_growEffectData = _data;

		CharBasic charBasic = CharInfoData.GetCharBasicByCode( _growEffectData.GetCharCode() );
		CharBasic beforeCharBasic = CharInfoData.GetBeforeEvolutionCharByCode( charBasic._code );

		ChangeSpriteByPath( _spriteCharNormal, beforeCharBasic.GetCharDesignBasic(0)._uiCardImageName );
		ChangeSpriteByPath( _spriteCharWakeup, charBasic.GetCharDesignBasic(0)._uiCardImageName );

		// A 1-star character uses _nameStarAnim[0]. A star index past the end of the array plays
		// nothing and logs nothing.
		int starIndex = charBasic._star - 1;
		if( starIndex < _nameStarAnim.Length ){
			if( string.IsNullOrEmpty( _nameStarAnim[ starIndex ] ) == false ){
				_animStar.Play( _nameStarAnim[ starIndex ] );
			} else {
				GameUtil.Log( "AnimationName is Empty? : " + charBasic._name + " " + charBasic._star );
			}
		}

		// Icon
		_awakenBuffBasic = BuffInfoData.GetAwakenBuff( charBasic );
		if( _awakenBuffBasic != null ){
			_objectSkillBuffIcon.SetActive( true );
			_objectSkillBuffIcon.SendMessage( "SetBuffBasic", _awakenBuffBasic );
			_objectSkillBuffIcon.SendMessage( "SetLockText", LocalTextData.GetLocalText( 2223 ) );
			_objectSkillBuffIcon.SendMessage( "OnColliderEnabled", true );

			// DelayBuffIconNewEffect waits with WaitForSeconds, which follows scaled time, unlike
			// Process.
			StartCoroutine( "DelayBuffIconNewEffect" );
		}
	}

	private IEnumerator DelayBuffIconNewEffect()
	{
		yield return new WaitForSeconds ( _newEffectWaitSec ); 
		_objectSkillBuffIcon.SendMessage( "SetUnLock" );
		_objectSkillBuffIcon.SendMessage( "SetUpgradeInfo", LocalTextData.GetLocalText( 2230 ) );
	}

	private void ChangeAtlasByName( UISprite _spriteChar, string _name )
	{
		if( _spriteChar.atlas != null && _spriteChar.atlas.name == _name )
			return;

		_spriteChar.atlas = nguiSpriteManager.GetAtlas( _name );
	}

	private void ChangeSpriteByName( UISprite _spriteChar, string _name )
	{
		if( _spriteChar.spriteName == _name )
			return;

		_spriteChar.spriteName = _name;
	}

	/// <summary>
	/// The path holds an atlas name and a sprite name separated by '*', as in
	/// "atlasName*spriteName". With fewer than two parts it logs and leaves the sprite unchanged;
	/// any parts after the second are ignored.
	/// </summary>
	private void ChangeSpriteByPath( UISprite _spriteChar, string _path )
	{
		string[] splitPath = _path.Split(new char[]{'*'});
		if( splitPath.Length < 2 ){
			GameUtil.Log( "ChangeSpriteByPath Error Path!!!!! : " + _path );
			return;
		}

		ChangeAtlasByName( _spriteChar, splitPath[ 0 ] );
		ChangeSpriteByName( _spriteChar, splitPath[ 1 ] );
	}

	/// <summary>
	/// Builds the buff icon only the first time, registering this object as its event trigger with
	/// index 0. The icon is hidden on every enable until SetEffect finds an awakening buff.
	/// </summary>
	private void CreateIcon()
	{	
		if( _objectSkillBuffIcon == null ){
			uint index = 0;
			_objectSkillBuffIcon = Instantiate(Resources.Load("Prefabs/Icon/BuffIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			_objectSkillBuffIcon.SendMessage( "SetEventTrigger", gameObject );
			_objectSkillBuffIcon.SendMessage( "SetUniqueIndex", index );

			Transform myTransform = _objectSkillBuffIcon.transform;

			myTransform.parent = _awakenSkillIconParnet;
			myTransform.localScale = Vector3.one;
			myTransform.localPosition = Vector3.zero;
		}
		_objectSkillBuffIcon.SetActive(false);

	}

	/// <summary>
	/// Called with the icon's index. It shows a tooltip only when an awakening buff was found and
	/// FindObjectManager has an instance.
	/// </summary>
	private void OnSelectTrigger( uint _index )
	{
		if( _awakenBuffBasic == null )
			return;

		if( FindObjectManager.instance != null ){			
			FindObjectManager.instance.SetBuffTooltip( new SkillBuffTooltipData( _awakenBuffBasic ) );		//Buff 툴팁
		}	
	}
}
