/*
 * Manages a character's idle bone, a prefab chosen per team, parented under _objectBoneParent and
 * cached by name in _idleBoneMap. SetTeam should run before SetBattleCharData, since the bone,
 * clip and additive sprite names are all looked up by _teamType. Cast and die clips play through
 * AnimationCallback, which returns to idle afterwards unless the character is dead. Move and
 * action can hide the bone. Disabling the object stops coroutines and destroys every cached bone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleCharBone : MonoBehaviour 
{
#region variables
	public GameObject		_objectBoneParent;
	public GameObject 		_objectCharAdditive;
	
	BattleCharData 			_battleCharData;
	/// <summary>
	/// Maps a bone name to its instance, so each bone loads once, is reused across costume changes,
	/// and is destroyed by DeleteIdleBone.
	/// </summary>
	Dictionary<string, GameObject> _idleBoneMap = new Dictionary<string, GameObject>();
	GameObject				_objectIdleBone = null;
	Animation				_animationIdle = null;

	TeamType				_teamType;
#endregion
#region Unity
	void OnDisable()
	{
		SetDeckOut();
	}
#endregion
#region Public
	void SetDeckOut()
	{
		StopAllCoroutines();
		DeleteIdleBone();
	}

	void DeleteIdleBone()
	{
		// Destroys every cached bone and only then clears the map, so it is not modified while
		// being enumerated.
		var iter = _idleBoneMap.GetEnumerator();
		while(iter.MoveNext() )
			Destroy( iter.Current.Value );

		_idleBoneMap.Clear();
		_objectIdleBone = null;
		_animationIdle = null;
	}

	void SetTeam( TeamType _team )
	{
		_teamType = _team;
	}

	void SetBattleCharData( BattleCharData _data )
	{
		_battleCharData = _data;		
		_battleCharData.SetCharObject(gameObject);

		if(_objectBoneParent)
		{
			_objectBoneParent.SetActive(true);
			_objectBoneParent.transform.localScale = Vector3.one;
		}

		// The object is activated briefly so the CreateSprite message reaches it, because Unity
		// does not send messages to inactive objects; it is hidden again afterwards.
		_objectCharAdditive.SetActive(true);
		_objectCharAdditive.SendMessage("CreateSprite", _battleCharData.GetCharDesignBasic().GetImageAdditiveNameByTeam(_teamType) );
		_objectCharAdditive.SetActive(false);
		
		LoadIdleBone();
	}
#endregion
#region Idle
	void LoadIdleBone()
	{
		// An empty or "none" bone name means no idle bone: any running callback is stopped and
		// both references are cleared.
		if( _battleCharData.GetCharDesignBasic().GetIdleBoneByTeam(_teamType) == string.Empty || _battleCharData.GetCharDesignBasic().GetIdleBoneByTeam(_teamType) == "none" )
		{
			StopCoroutine("AnimationCallback");
			_objectIdleBone = null;
			_animationIdle = null;
			return;
		}

		_objectIdleBone = GetBoneObject(_battleCharData.GetCharDesignBasic().GetIdleBoneByTeam(_teamType));
		if( _objectIdleBone == null )
			return;


		_animationIdle = _objectIdleBone.GetComponent<Animation>();
		
		Transform transformCharBoneSystem = _objectIdleBone.transform;
		transformCharBoneSystem.parent = _objectBoneParent.transform;
		transformCharBoneSystem.localScale = Vector3.one;
		transformCharBoneSystem.localPosition = Vector3.zero;
		transformCharBoneSystem.localEulerAngles = Vector3.zero;

		// Red team bones are mirrored by setting their z scale to -1.
		if( _teamType == TeamType.TEAM_RED )
			transformCharBoneSystem.localScale = new Vector3( transformCharBoneSystem.localScale.x, transformCharBoneSystem.localScale.y, -1f );

		// Anim
		if( _battleCharData.GetPrevCostumeCode() != -1 )
			SetBoneIdle();
		else
		{
			StopAllCoroutines();
			StartCoroutine("StartIdle", 0.0f);
		}
	}

	IEnumerator StartIdle(float _seconds)
	{	
		yield return new WaitForSeconds(_seconds);
		
		SetBoneIdle();
	}

	void SetBoneIdle()
	{
		// A dead character gets neither the idle effect nor the idle clip.
		if( _battleCharData.IsDie() == true )
			return;
		
		// The idle effect is created even when no bone object exists.
		gameObject.SendMessage("CreateEffect", _battleCharData.GetCharDesignBasic().GetIdleEffectByTeam(_teamType) );
		
		if( _objectIdleBone == null )
			return;
		
		if( _objectIdleBone.activeSelf == false )
			_objectIdleBone.SetActive(true);
		
		if( _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) == string.Empty || _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) == "none" )
			return;
		
		// The clip is loaded and added on first use; a failed load logs and plays nothing.
		if( _animationIdle.GetClip( _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) ) == null )
		{
			AnimationClip anim = ResourceManager.Load(BundleType.Anim, _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) ) as AnimationClip;
			if( anim == null )
			{
				GameUtil.Log("BattleCharBone SetBoneIdle : AddClip None : " + _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) );
				return;
			}
			else
				_animationIdle.AddClip(anim, _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) );
		}
		
		// If the idle clip is already playing, only its pause state is refreshed, so repeated
		// calls do not restart it.
		if( _animationIdle.IsPlaying(_battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType)) == true )
			CheckIdleBonePause( _battleCharData.IsBuffBoneAnimPause(null) );
		else
		{
			StopCoroutine("AnimationCallback");
			StartCoroutine("AnimationCallback", _battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType) );
			// StartCoroutine runs AnimationCallback up to its first yield, so Play has already
			// happened and this pause check sees the clip playing.
			CheckIdleBonePause( _battleCharData.IsBuffBoneAnimPause(null) );
		}
	}

	/// <summary>
	/// Speed 0 freezes the idle clip and speed 1 resumes it; the method returns quietly when there
	/// is no Animation or character, or the idle clip is not playing.
	/// </summary>
	void CheckIdleBonePause( bool _animPause )
	{
		if( _animationIdle == null ) return;
		if( _battleCharData.GetChar() == null ) return;
		if( _animationIdle.IsPlaying(_battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType)) == false ) return;
		if( _animationIdle[_battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType)] == null ) return;
		
		// 일단 애니메이션 정지
		if( _animPause == true )
			_animationIdle[_battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType)].speed = 0.0f;
		else
			_animationIdle[_battleCharData.GetCharDesignBasic().GetIdleBoneAnimIdleByTeam(_teamType)].speed = 1.0f;
	}

	void SetBoneCast()
	{
		if( _battleCharData.IsDie() == true )
			return;
		
		if( _objectIdleBone == null )
			return;
		
		if( _objectIdleBone.activeSelf == false )
			_objectIdleBone.SetActive(true);
		
		if( _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) == string.Empty || _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) == "none" )
			return;
		
		// Unlike SetBoneIdle, a failed load here logs and still goes on to start
		// AnimationCallback.
		if( _animationIdle.GetClip( _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) ) == null )
		{
			AnimationClip anim = ResourceManager.Load(BundleType.Anim, _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) ) as AnimationClip;
			if( anim == null )
				GameUtil.Log("BattleCharBone SetBoneCast : AddClip None : " + _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) );
			else
				_animationIdle.AddClip(anim, _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) );
		}
		
		StopCoroutine("AnimationCallback");
		StartCoroutine("AnimationCallback", _battleCharData.GetCharDesignBasic().GetIdleBoneAnimCastByTeam(_teamType) );
	}

	void SetBoneMove()
	{
		if( _objectIdleBone == null )
			return;
		
		// The bone is hidden on move only when _idleBoneMoveHide is non-zero. StopAllCoroutines
		// also keeps AnimationCallback from returning it to idle.
		if( _battleCharData.GetCharDesignBasic()._idleBoneMoveHide == 0 )
			return;
		
		StopAllCoroutines();
		_objectIdleBone.SetActive(false);
	}

	void SetBoneAction()
	{
		if( _objectIdleBone == null )
			return;

		if( _battleCharData.GetCharDesignBasic()._idleBoneActionHide == 0 )
			return;

		StopAllCoroutines();
		_objectIdleBone.SetActive(false);
	}

	void SetBoneDie()
	{
		// SetBoneDie does not check IsDie, and it shows the bone even if move or action hid it.
		if( _objectIdleBone == null )
			return;
		
		if( _objectIdleBone.activeSelf == false )
			_objectIdleBone.SetActive(true);
		
		if( _battleCharData.GetCharDesignBasic()._dieAnim == string.Empty || _battleCharData.GetCharDesignBasic()._dieAnim == "none" )
			return;
		
		if( _animationIdle.GetClip( _battleCharData.GetCharDesignBasic()._dieAnim ) == null )
		{
			AnimationClip anim = ResourceManager.Load(BundleType.Anim, _battleCharData.GetCharDesignBasic()._dieAnim ) as AnimationClip;
			if( anim == null )
				GameUtil.Log("BattleCharBone SetBoneDie : AddClip None : " + _battleCharData.GetCharDesignBasic()._dieAnim );
			else
				_animationIdle.AddClip(anim, _battleCharData.GetCharDesignBasic()._dieAnim );
		}
		
		StopCoroutine("AnimationCallback");
		StartCoroutine("AnimationCallback", _battleCharData.GetCharDesignBasic()._dieAnim );
	}


	/// <summary>
	/// Plays the clip and waits until the Animation stops. If the character is still alive it calls
	/// SetBoneIdle, which can start a new AnimationCallback for the idle clip.
	/// </summary>
	IEnumerator AnimationCallback(string _animName)
	{
		if( _animationIdle == null ) yield break;

		_animationIdle.Stop();
		_animationIdle.Play(_animName);
		
		while( _animationIdle.isPlaying == true )
			yield return null;
		
		if( _battleCharData.IsDie() == false )
			SetBoneIdle();
	}
#endregion

#region ChangeCostume
	void OnChangeCostumePrepareProcess()
	{
		// Hides the bone for the current design before the costume data changes; the old bone
		// stays in the cache.
		GameObject _objectPrevBone = GetBoneObject(_battleCharData.GetCharDesignBasic().GetIdleBoneByTeam(_teamType));
		if(_objectPrevBone != null)
			_objectPrevBone.SetActive(false);
	}
	
	void OnChangeCostume( BattleCharData _data )
	{
		// Reruns the full setup with the new data, so the bone is looked up under the new
		// costume's name.
		SetBattleCharData(_data);
	}
	
#endregion
#region Cache

	/// <summary>
	/// Returns the cached bone or loads it. Null comes back for an empty or "none" name or a failed
	/// load.
	/// </summary>
	GameObject GetBoneObject(string _effectName)
	{
		GameObject _object = FindBoneObject(_effectName);
		if( _object == null )
			_object = AddBoneObject(_effectName);
		return _object;
	}

	GameObject FindBoneObject(string _effectName)
	{
		GameObject _object = null;
		if( _idleBoneMap.TryGetValue(_effectName, out _object) )
			return _object;
		return null;
	}

	GameObject AddBoneObject(string bone_name)
	{
		if( bone_name == string.Empty || bone_name == "none" ) 
			return null;

		if( _idleBoneMap.ContainsKey(bone_name) )
			return FindBoneObject(bone_name);
		

		GameObject _object = ResourceManager.LoadBundleToGameObject(BundleType.Prefab,bone_name);
		if( _object == null )
		{
			GameUtil.Log("AddBoneObject null : " +bone_name);
			return null;
		}
		// New bones stay hidden until SetBoneIdle, SetBoneCast or SetBoneDie activates them.
		_object.SetActive(false);
		
		_idleBoneMap.Add(bone_name, _object);
		
		Transform transformEffectBone = _object.transform;
		transformEffectBone.parent = _objectBoneParent.transform;
		transformEffectBone.localPosition = Vector3.zero;
		transformEffectBone.localScale = Vector3.one;
		transformEffectBone.localEulerAngles = Vector3.zero;


		if( _teamType == TeamType.TEAM_RED )
			transformEffectBone.localScale = new Vector3( transformEffectBone.localScale.x, transformEffectBone.localScale.y, -1f );
		
		return _object;
	}
#endregion
}
