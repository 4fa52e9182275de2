/*
 * PlayerDeckEffectData pairs a set-effect code with its icon object.
 * BattleReadyExtendPlayerDeckEffectList shows one team's deck set icons. UpdateSetEffectList
 * reuses entries in order, takes extra icons from a pool of inactive ones or creates them, hides
 * the leftovers and moves each icon onto an anchor transform. UpdateSetEffect and
 * RemoveCheckSetEffect drop icons once a character's union or normal set no longer holds.
 * OnSelectTrigger and OnAllTooltipClose pass a selection to the window and mark it on every active
 * icon.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDeckEffectData {

	int _effectCode;
	GameObject _objectIcon;
	Transform _transformIcon;

	public PlayerDeckEffectData(int _code, GameObject _object) {
		_effectCode = _code;
		_objectIcon = _object;
		_transformIcon = _object.transform;
	}

	public int GetCode() {
		return _effectCode;
	}

	public void SetCode( int _value ) {
		_effectCode = _value;
	}

	public GameObject GetObject() {
		return _objectIcon;
	}

	public Transform GetTransform() {
		return _transformIcon;
	}
}

public class BattleReadyExtendPlayerDeckEffectList : MonoBehaviour {

	public GameObject _battleReadyExtendWindow;
	
	public TeamType _teamType;
	public float _setIconScale;
	public Transform[] _transformSetIcons;

	List<GameObject> _objectSetIconList = new List<GameObject>();
	
	List<int> _setEffectPrevCodeList = new List<int>();
	List<PlayerDeckEffectData> _setEffectList = new List<PlayerDeckEffectData>();
	
	/// <summary>
	/// Returns the first inactive pooled icon. Otherwise it loads the prefab, parents it, scales it
	/// evenly, hides it and adds it to the pool, so the caller always gets an inactive icon to
	/// switch on.
	/// </summary>
	GameObject GetNewSetEffectIcon() {
		
		for (int _index = 0, _count = _objectSetIconList.Count; _index < _count; _index++) {
			if(_objectSetIconList[_index].activeInHierarchy == false) {
				return _objectSetIconList[_index];
			}
		}
		
		GameObject _object = (GameObject)GameObject.Instantiate( Resources.Load("Prefabs/Icon/DeckSetIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
		Transform _transform = _object.transform;
		_transform.parent = this.transform;
		_transform.localScale = new Vector3(_setIconScale, _setIconScale, _setIconScale);
		_transform.localPosition = Vector3.zero;
		_object.SetActive(false);
		_objectSetIconList.Add(_object);
		
		return _object;
	}

	void UpdateSetEffectList( List<CharDeckSetBasic> _setList ) {
		int _point = 0;
		int _count = 0;
		// Old codes are saved before being overwritten so that codes already shown play
		// ShowTouchEffect. For example, old [10,20] and new [20,30]: slot 0 now shows 20 with the
		// effect, and slot 1 shows 30 without it.
		_setEffectPrevCodeList.Clear();

		// 이전 코드저장
		for(_point=0; _point<_setEffectList.Count; _point++) {
			_setEffectPrevCodeList.Add( _setEffectList[_point].GetCode() );
		}

		// effectList 변경 및 추가
		for(_point=0, _count=_setList.Count; _point<_count; _point++) {
			if(_point < _setEffectList.Count) {
				GameObject _effect = _setEffectList[_point].GetObject();
				_effect.SetActive(true);
				_effect.SendMessage( "SetUniqueIndex", ( uint )_setList[_point]._code );
				_effect.SendMessage( "SetCharDeckSetBasic", _setList[_point] );
				_effect.SendMessage( "SetActiveEffect", true );
				if(_setEffectPrevCodeList.Contains( _setList[_point]._code )) {
					_effect.SendMessage( "ShowTouchEffect" );
				}
				_setEffectList[_point].SetCode( _setList[_point]._code );
			}
			else
			{
				// Only new icons get the event trigger, SetDisable and team direction; reused
				// entries keep theirs.
				GameObject _effect = GetNewSetEffectIcon();
				if(_effect) {
					_effect.SetActive(true);
					_effect.SendMessage( "SetEventTrigger", this.gameObject);
					_effect.SendMessage( "SetUniqueIndex", ( uint )_setList[_point]._code );
					_effect.SendMessage( "SetCharDeckSetBasic", _setList[_point] );
					_effect.SendMessage( "SetDisable", false);
					_effect.SendMessage( "SetActiveEffect", true );
					_effect.SendMessage( "SetBubbleCountParentDirection", _teamType );
					if(_setEffectPrevCodeList.Contains( _setList[_point]._code )) {
						_effect.SendMessage( "ShowTouchEffect" );
					}

					_setEffectList.Add( new PlayerDeckEffectData(_setList[_point]._code, _effect) );
				}
			}
		}	

		// There is no increment: each Remove moves the next entry into _point, so the loop stops
		// once the list shrinks to the new count. Hidden icons stay in the pool.
		for( _point=_setList.Count; _point<_setEffectList.Count; ) {
			_setEffectList[_point].GetObject().SetActive(false);
			_setEffectList.Remove( _setEffectList[_point] );
		}

		RePositionEffectList();
	}

	void RePositionEffectList() {
		// Skipped when there are more icons than anchors, so the icons keep their old positions.
		if(_transformSetIcons == null || _setEffectList.Count > _transformSetIcons.Length) return;

		for (int _index = 0, _count = _setEffectList.Count; _index < _count; _index++) {
			_setEffectList[_index].GetTransform().localPosition = _transformSetIcons[_index].localPosition;
		}
	}

	/// <summary>
	/// For union sets, it counts living members including this character. Self alive plus one
	/// living union member gives 2, which updates the bubble count; self alone gives 1, which
	/// removes the set's icon. Normal sets are checked only once this character has died.
	/// </summary>
	void UpdateSetEffect( BattleCharData _charData ) {

		if (_charData.GetUnionSetList ().Count > 0) {

			// 유니온 팀원들 갯수 파악
			int _count = 0;
			List<BattleCharData> _unionCharDataList = _charData.GetUnionCharList ();
			
			if (!_charData.IsDie ()) {
				++ _count;
			}
				
			for (int _index = 0, _point = _unionCharDataList.Count; _index < _point; ++_index) {
				if (_unionCharDataList [_index].IsDie ()) {
					continue;
				} else {
					++ _count;
				}
			}

			CharBasic _charBasic = _charData.GetChar();
			if(_charBasic == null) return;

			CharDeckSetBasic _charDeckSetBasic = CharDeckSetData.GetDeckSetPartyCountByCharUniqueCode( _charBasic.GetUniqueCode() );
			if(_charDeckSetBasic == null) return;

			if (_count > 1) {

				for( int _index = 0, _point = _setEffectList.Count; _index < _point; _index++ ) {
					if( _setEffectList[_index].GetCode() != _charDeckSetBasic._code ) {
						continue;
					}

					GameObject obj = _setEffectList[_index].GetObject();
					obj.SendMessage( "SetCurrentBubleCount", _charData.GetUnionBubbleCount() );
				}
			} else {
				RemoveSetEffectListByCode( _charDeckSetBasic._code );
			}
		}
		else if (_charData.GetNormalSetList ().Count > 0 && _charData.IsDie ()) {

			RemoveCheckSetEffect (_charData);
		}
	}
	
	/// <summary>
	/// For each normal set, the icon is removed only when no living teammate still has a live
	/// normal buff with that set's code.
	/// </summary>
	void RemoveCheckSetEffect( BattleCharData _charData ) {

		if( _charData.GetChar() == null ) return;

		List<CharDeckSetBasic> _charDeckSetList = _charData.GetNormalSetList();
		
		bool _checkFlag = true;

		for(int _index = 0, _count = _charDeckSetList.Count; _index < _count; _index++ ) {
			
			_checkFlag = true;
			
			BattlePlayData _playData = BattlePlayManager.GetPlayData( _charData.GetTeam() );
			List<BattleCharData> _battleCharDataList = _playData.GetBattleCharDataList();
			
			for(int _point=0, _pointCount=_battleCharDataList.Count; _point<_pointCount; _point++) {
				
				if(_battleCharDataList[_point].IsDie())
					continue;
				
				if(_battleCharDataList[_point].IsLiveNormalBuffEffectByCode( _charDeckSetList[_index]._code ))
				{
					_checkFlag = false;
				}
			}

			if(_checkFlag) RemoveSetEffectListByCode( _charDeckSetList[_index]._code );
		}
	}

	/// <summary>
	/// Removes only the first entry with a matching code, then repositions the rest.
	/// </summary>
	void RemoveSetEffectListByCode( int _code ) {

		for( int _index = 0, _count = _setEffectList.Count; _index < _count; _index++ ) {
			if( _setEffectList[_index].GetCode() != _code ) {
				continue;
			}
			
			_setEffectList[_index].GetObject().SetActive(false);
			_setEffectList.Remove( _setEffectList[_index] );
			
			break;
		}

		RePositionEffectList();
	}
	
	/// <summary>
	/// The window shows this team's set effect and hides the other team's, and every active icon
	/// gets the chosen code.
	/// </summary>
	void OnSelectTrigger( uint _uniqueIndex ) {
		if(_battleReadyExtendWindow.activeInHierarchy) {
			if(_teamType == BattlePlayManager.GetOwnerTeam())
			{
				_battleReadyExtendWindow.SendMessage("OnOwnerDeckSetEffectShow", ( int )_uniqueIndex);
				_battleReadyExtendWindow.SendMessage("OnEnemyDeckSetEffectHide");
			}
			else
			{
				_battleReadyExtendWindow.SendMessage("OnEnemyDeckSetEffectShow", ( int )_uniqueIndex);
				_battleReadyExtendWindow.SendMessage("OnOwnerDeckSetEffectHide");
			}
		}

		for (int _index = 0, _count = _objectSetIconList.Count; _index < _count; _index++) {
			if(_objectSetIconList[_index].activeInHierarchy == false) {
				continue;
			}
			
			_objectSetIconList[_index].SendMessage( "SetSelectCode", ( int )_uniqueIndex );
		}
	}
	
	void OnAllTooltipClose() {
		// Sends 0 in place of the code from OnSelectTrigger, then hides this team's effect in the
		// window.
		int _selectCode = 0;
		for (int _index = 0, _count = _objectSetIconList.Count; _index < _count; _index++) {
			if(_objectSetIconList[_index].activeInHierarchy == false) {
				continue;
			}
			
			_objectSetIconList[_index].SendMessage( "SetSelectCode", _selectCode );
		}

		if(_battleReadyExtendWindow.activeInHierarchy) {
			if(_teamType == BattlePlayManager.GetOwnerTeam())
			{
				_battleReadyExtendWindow.SendMessage("OnOwnerDeckSetEffectHide");
			}
			else
			{
				_battleReadyExtendWindow.SendMessage("OnEnemyDeckSetEffectHide");				
			}
		}
	}
}
