/*
 * Plays one-shot animation clips on a character's Animation component, loading clips from the anim
 * bundle on demand and recording which ones it added. SetBattleCharData preloads the dodge and
 * escape clips, the Set methods play clips by name, and disabling the object runs SetDeckOut to
 * remove every clip this component added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleCharAnim : MonoBehaviour 
{
	public Animation 	_animationParent;

	CharBasic			_charBasic = null;
	BattleCharData 		_battleCharData = null;
	/// <summary>
	/// Holds only the names of clips this component added; SetDeckOut removes these and no others.
	/// </summary>
	List<string>		_clipNameList = new List<string>();

#region Unity
	void OnDisable()
	{
		SetDeckOut();
	}
#endregion
#region Public
	void SetDeckOut()
	{
		for(int i = 0, max = _clipNameList.Count; i < max; ++i)
		{
			if( _animationParent.GetClip(_clipNameList[i]) != null )
				_animationParent.RemoveClip(_clipNameList[i]);
		}
		
		_clipNameList.Clear();
	}

	void AddAnimClip(string _animName)
	{
		// "none" marks an unset clip name.
		if( _animName == "none" )
			return;

		AnimationClip anim = ResourceManager.Load(BundleType.Anim, _animName ) as AnimationClip;
		if( anim == null )
		{
			GameUtil.Log("BattleCharAnim : AddClip None : " + _animName );
			return;
		}

		// A name is recorded only after the clip loads.
		_clipNameList.Add(_animName);
		_animationParent.AddClip(anim, _animName);
	}

	void SetBattleCharData( BattleCharData _data )
	{
		_battleCharData = _data;
		_charBasic = _battleCharData.GetChar();

		_animationParent.transform.localPosition = Vector3.zero;
		_animationParent.transform.localScale = Vector3.one;

		// Without a character the transform is still reset, but no clips are preloaded.
		if( _charBasic == null )
			return;		

		// Clip setting
		AddAnimClip(_battleCharData.GetCharDesignBasic()._dodgeAnim);
		AddAnimClip(_battleCharData.GetCharDesignBasic()._escapeAnim);
	}



	void SetDodge()
	{
		SetPlayAnim(_battleCharData.GetCharDesignBasic()._dodgeAnim);

		gameObject.SendMessage("CreateEffect", _battleCharData.GetCharDesignBasic()._dodgeEffect );
		gameObject.SendMessage("SetColor", new ColorData( _battleCharData.GetCharDesignBasic()._dodgeEffectColor,
		                                                 _battleCharData.GetCharDesignBasic()._dodgeEffectColorSec,
		                                                 _battleCharData.GetCharDesignBasic()._dodgeEffectColorInSec,
		                                                 _battleCharData.GetCharDesignBasic()._dodgeEffectColorOutSec,false,false) );
	}

	void SetWounded(string _animName)
	{
		// Plays only when _isTargetAction equals 1; any other value ignores the wound.
		if( _battleCharData.GetCharDesignBasic()._isTargetAction == 1 )
			SetPlayAnim(_animName);
	}

	void SetPlayAnim( string _animName )
	{
		if( _animName == string.Empty || _animName == "none"  )
			return;

		// A clip that was not preloaded is loaded on its first play.
		if( _animationParent.GetClip(_animName) == null )
			AddAnimClip( _animName );

		// Stopping earlier coroutines means only the newest play request is followed.
		StopAllCoroutines();
		StartCoroutine("AnimationCallback", _animName );
	}
#endregion

#region Private
	IEnumerator AnimationCallback(string _animName)
	{
		// Stop before Play makes the clip restart from its beginning even if it is already
		// playing.
		_animationParent.Stop();
		_animationParent.Play(_animName);
		
		while( _animationParent.isPlaying == true )
			yield return null;
	}
#endregion
}
