/*
 * Plays the tier-change effect shown after an arena game result. SetTierEffect takes the previous
 * tier index, compares it with the current tier and fills a row of tier icons. It then sets the
 * caption with the current tier name and plays the matching sound and animation. Process counts
 * unscaled time until _animationPlaySec has passed, then AutoCloseProcess waits _autoCloseSec more
 * before calling OnClick. OnClick tells the object given through SetEventTrigger to move to the
 * next result step; clicks made earlier are ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ArenaChangeTierEffect : MonoBehaviour
{
	public Animation _animation;
	public UILabel _labelText;
	public UISprite[] _spriteList = null;

	public string _iconName = "None";
	public string _tierUp = "ArenaTierUp_anim";
	public string _tierDown = "ArenaTierDown_anim";
	public int _tierUpLocalCode = 1671;
	public int _tierDownLocalCode = 1672;
	public float _animationPlaySec = 5.0f;
	public float _autoCloseSec = 5.0f;

	StringBuilder _sb = new StringBuilder();
	/// <summary>
	/// Unscaled seconds since the effect started; reset on every SetTierEffect call and read by
	/// OnClick to block early clicks.
	/// </summary>
	float _delaySec = 0.0f;
	GameObject _objectEventTrigger;

	void SetEventTrigger( GameObject _object )
	{
		_objectEventTrigger = _object;
	}
	
	void SetTierEffect( int _prevTierIndex )
	{
		_delaySec = 0.0f;

		string stringAnimation = string.Empty;
		string stringSound = string.Empty;
		int localCode = 0;

		ArenaBattleTierBasic prevBasic = ArenaBattleInfoData.GetTierBasicByIndex( _prevTierIndex );	//이전 단계
		ArenaBattleTierBasic curBasic = ArenaManager.GetCurrentArenaTierBasic();	//현재 단계

		if( prevBasic == null || curBasic == null )
		{
			gameObject.SetActive( false );
			return;
		}

		// Neighbouring icons start three tiers before the current one. In the up case with current
		// index 5: slot 0 gets tier 2, slot 1 tier 3, slot 2 the current tier, slot 3 the previous
		// tier and slot 4 tier 6.
		int index = curBasic._index - 3;
		// A lower index counts as a tier up; an equal or higher index takes the down branch.
		if( curBasic._index < prevBasic._index )
		{
			for( int i = 0 , count = _spriteList.Length; i < count; ++i )
			{
				if( i == 2 )
				{
					SetTierIconByPath( i, curBasic._tierIcon );
				}
				else if( i == 3 )
				{
					SetTierIconByPath( i, prevBasic._tierIcon );
				}
				else
				{
					string iconStr = string.Empty;
					ArenaBattleTierBasic tierBasic = ArenaBattleInfoData.GetTierBasicByIndex( index );
					if( tierBasic != null )
					{
						iconStr = tierBasic._tierIcon;
					}
					
					SetTierIconByPath( i, iconStr );
				}
				
				++index;
			}
			stringAnimation = _tierUp;
			stringSound = SoundExtendData.Data._arenaGradeUp;
			localCode = _tierUpLocalCode;
		}
		else
		{
			// Slots are filled from last to first while index still counts upward, so the outer
			// neighbours come in reverse order to the up case.
			for( int i = _spriteList.Length - 1, count = 0; i >= count; --i )
			{
				if( i == 2 )
				{
					SetTierIconByPath( i, curBasic._tierIcon );
				}
				else if( i == 3 )
				{
					SetTierIconByPath( i, prevBasic._tierIcon );
				}
				else
				{
					string iconStr = string.Empty;
					ArenaBattleTierBasic tierBasic = ArenaBattleInfoData.GetTierBasicByIndex( index );
					if( tierBasic != null )
					{
						iconStr = tierBasic._tierIcon;
					}
					
					SetTierIconByPath( i, iconStr );
				}
				
				++index;
			}
			stringAnimation = _tierDown;
			stringSound = SoundExtendData.Data._arenaGradeDown;
			localCode = _tierDownLocalCode;

		}

		// The builder is reused, so its length is reset before the localized caption is appended
		// and "@" is replaced by the current tier name.
		_sb.Length = 0;
		_sb.Append( LocalTextData.GetLocalText( localCode ) );
		_sb.Replace( "@", curBasic._tierName );
		_labelText.text = _sb.ToString();
		SoundManager.instance.PlayAudio( SoundType.ST_EFFECT, stringSound );
		_animation.Play( stringAnimation );
		StartCoroutine( "Process" );
	}

	IEnumerator Process()
	{
		float _realTime = Time.realtimeSinceStartup;
		
		while( true )
		{
			// Adds the real time elapsed since the last frame, so the count keeps running when
			// Time.timeScale is zero.
			_delaySec += Time.realtimeSinceStartup - _realTime;
			_realTime = Time.realtimeSinceStartup;
		
			if( _delaySec > _animationPlaySec )
			{
				break;
			}
			yield return null;
		}

		StartCoroutine( "AutoCloseProcess" );
	}

	void SetTierIconByPath( int _array, string _name )
	{
		// Icon paths take the form "atlas*sprite", so "A*B" sets atlas A and sprite B. An empty
		// path or one without '*' only sets the sprite name to _iconName and leaves the atlas
		// unchanged.
		if( !string.IsNullOrEmpty( _name ) && _name != string.Empty )
		{			
			string[] _splits = _name.Split( new char[] { '*' } );	//atlasname * spritename
			if( _splits.Length >= 2 )
			{
				_spriteList[_array].atlas = nguiSpriteManager.GetAtlas( _splits[0] );	//atlasname
				_spriteList[_array].spriteName = _splits[1];	//spritename
				return;
			}
		}
		
		_spriteList[_array].spriteName = _iconName;
	}
	
	public void OnClick()
	{
		// This guard makes both user clicks and the auto-close call wait until the animation time
		// has passed.
		if( _delaySec > _animationPlaySec )
		{
			if( _objectEventTrigger != null )
			{
				_objectEventTrigger.SendMessage( "SetGameResultStep", GameResultStepManagerState.GRSM_TIER_CHANGE_E );
			}
		}
	}

	IEnumerator AutoCloseProcess()
	{
		// WaitForSeconds uses scaled time, unlike the unscaled count in Process.
		yield return new WaitForSeconds( _autoCloseSec );

		OnClick();
	}
}
