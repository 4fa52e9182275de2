/*
 * Plays a standalone upgrade failure effect. It sets the item icon from the before state, waits
 * 2.5 s, plays the fail sound and shows the unchanged power grade, then sends OnCompleteEffect to
 * the event trigger a second later. _isEvent blocks OnClose during that sequence. On resume from
 * an application pause, the flag is cleared a frame later and the effect closes, sending
 * OnCloseResultEffect to the trigger.
 */
using UnityEngine;
using System.Collections;

public class EquipmentUpgradeFailEffect : MonoBehaviour {
	public UISprite _spriteRuneIcon;
	public GameObject _objectGrade;
	public UILabel _labelRuneGrade;

	private GameObject _eventTrigger;
	private bool _isEvent;

	void OnApplicationPause( bool _pause )
	{
		// Acts only on resume; the pause itself changes nothing.
		if( _pause == false )
		{
			StartCoroutine("AfterApplicationPause");
		}
	}
	
	IEnumerator AfterApplicationPause()
	{
		yield return null;
		
		_isEvent = false;
		
		OnClose();
	}

	void SetEventTrigger( GameObject _object )
	{
		_eventTrigger = _object;
	}
	
	public void OnClose()
	{
		if( _isEvent == true )
			return;
		
		if( _eventTrigger != null )
		{
			_eventTrigger.SendMessage("OnCloseResultEffect");
		}
		
		gameObject.SetActive(false);
	}

	void SetUpgradeRuneEffect( EquipUpgradeWindowData _data )
	{
		ChangeSpriteByPath (_data.GetBeforeBasic()._mainBasic._imageName );

		// The data is passed to the coroutine as an argument rather than kept in a field.
		StartCoroutine("StartFailProcess", _data );
	}

	IEnumerator StartFailProcess( EquipUpgradeWindowData _data )
	{
		_isEvent = true;

		_objectGrade.SetActive(false);

		EquipmentBasic _beforeBasic = _data.GetBeforeBasic();

		yield return new WaitForSeconds( 2.5f );

		// 이펙트 Sound
		GameUtil.PlayAudio (SoundType.ST_EFFECT,  SoundExtendData.Data._runeUpgradeFailed );

		_objectGrade.SetActive(true);
		_labelRuneGrade.text = string.Format ("+{0}", _beforeBasic._subBasic._powerGrade.ToString() );

		yield return new WaitForSeconds( 1.0f );

		// _eventTrigger must have been set through SetEventTrigger, since it is messaged directly
		// here.
		_eventTrigger.SendMessage("OnCompleteEffect");

		_isEvent = false;
	}

	void ChangeAtlasByName( string _name )
	{
		if( _spriteRuneIcon.atlas != null && _spriteRuneIcon.atlas.name == _name )
			return;
		
		_spriteRuneIcon.atlas = nguiSpriteManager.GetAtlas(_name);
	}
	
	void ChangeSpriteByName(string _name )
	{
		if( _spriteRuneIcon.spriteName == _name )
		{
			return;
		}
		
		_spriteRuneIcon.spriteName = _name;
	}

	void ChangeSpriteByPath( string _path )
	{		
		// Expects atlas*sprite. A path with fewer than two parts is logged, and the icon is left
		// as it was.
		string[] temp = _path.Split('*');
		if( temp.Length < 2 )
		{
			GameUtil.Log ("ChangeSpriteByPath Error Path!!!!! : " + _path );
		}
		else
		{
			ChangeAtlasByName(temp[0] );
			ChangeSpriteByName(temp[1] );
		}
	}

}
