/*
 * Keeps one instance per effect name for a battle character. Each is loaded from bundles on first
 * request, parented under this object and kept inactive until shown. Every fetch re-applies
 * team-based depth and moves the effect to the character's x and y. Buff effects go through a
 * queue that shows them one by one, 0.6 seconds apart, each a little deeper than the last. The
 * skill's team-specific third action effect also makes the shadow follow its "IdleChar" child.
 * SetBattleCharData must run before any fetch, since it caches the transform and data that
 * fetching reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleCharEffect : MonoBehaviour {
	
	/// <summary>
	/// Keyed by effect name; the instances are owned here and destroyed in SetDeckOut.
	/// </summary>
	private Dictionary<string, GameObject> _effectMap = new Dictionary<string, GameObject>();
	/// <summary>
	/// Buff requests waiting to be shown; the head is the one DelayBuffEffect is working on.
	/// </summary>
	private List<BuffBasic> _buffEffectSequenceList = new List<BuffBasic>();
	
	private CharBasic _charBasic;
	private SkillBasic _skillBasic;
	private BattleCharData _battleCharData;
	
	public Transform _transformShadow;
	private float _buffEffectZPositionAdd;
	// 성능 향상을 위해 BattleCharEffect transform 캐쉬
	private Transform _transform;
	private TeamType _teamType;
	// 사도의 그림자
	private Transform _transformShadowPosMaker;

	private void OnDisable () 
	{
		// Disabling wipes all effects and the buff queue, so a re-enabled character loads them
		// again.
		SetDeckOut ();
	}

	void ClearShadow ()
	{
		if (_transformShadow == null)
		{
			return;
		}
		Vector3 _vecShadow = _transformShadow.localPosition;
		_vecShadow.x = 0f;
		_transformShadow.localPosition = _vecShadow;
	}

	void SetDeckOut ()
	{
		// Stopping coroutines first ends the shadow follower and the buff queue before their
		// objects are destroyed.
		StopAllCoroutines ();
		var _iter = _effectMap.GetEnumerator();
		
		while(_iter.MoveNext()){
			Destroy(_iter.Current.Value);
		}
		
		_effectMap.Clear();
		_buffEffectSequenceList.Clear();
		
		ClearShadow ();
	}

	void SetTeam (TeamType _team)
	{
		_teamType = _team;
	}

	void SetDepthZero ()
	{
		// BattleCharEffect가 관리하는 이펙트들은 BattleCharEffect에 의해서 Depth결정을 해야 한다. 
		var _iter = _effectMap.GetEnumerator();
		while(_iter.MoveNext()){
			SetEffectDepthZero (_iter.Current.Value.transform);
		}
	}

	GameObject GetEffect(string _effectName){
		
		GameObject _object = FindEffect(_effectName);
		
		if (_object == null){
			_object = AddEffect(_effectName);
		}
		// 이펙트 위치 보정
		if (_object)
		{
			// 배틀캐릭터 이펙트 Depth 전담
			Transform _transEff = _object.transform;
			SetEffectDepthZero (_transEff);
			// World x and y follow the character while z keeps the depth just set.
			_transEff.position = new Vector3 (_transform.position.x, _transform.position.y, _transEff.position.z);
		}

		return _object;
	}
	
	GameObject FindEffect(string _effectName){
		GameObject _object = null;
		
		if (_effectMap.TryGetValue(_effectName, out _object)){
			return _object;
		}
		
		return null;
	}
	
	GameObject AddEffect(string _effectName){
		// An empty name or "none" means no effect and is never cached.
		if (_effectName == string.Empty || _effectName == "none"){
			return null;
		}
		
		if (_effectMap.ContainsKey(_effectName)){
			return FindEffect(_effectName);
		}
		
		GameObject _object = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _effectName);
		
		if (_object == null){
			GameUtil.Log("AddEffect null : " + _effectName);
			return null;
		}
		
		_object.SetActive(false);
		
		_effectMap.Add(_effectName, _object);
		Transform _tr = _object.transform;
		_tr.parent = _transform;
		_tr.localPosition = Vector3.zero;
		_tr.localScale = Vector3.one;
		_tr.localEulerAngles = Vector3.zero;
		
		// This effect carries a child that drives the shadow; any earlier follower is stopped
		// before a new one starts.
		if (_effectName == _battleCharData.GetSkillDesignBasic().GetActionEffect3ByTeam(_teamType)){
			StopCoroutine("ShadowMoveProcess");
			_transformShadowPosMaker = FindChildByTransform (_tr, "IdleChar");
			if (_transformShadowPosMaker != null){
				StartCoroutine("ShadowMoveProcess");
			}
		}
		
		if (_teamType == TeamType.TEAM_RED){
			_tr.localScale = new Vector3(_tr.localScale.x, _tr.localScale.y, -1);
		}
		
		SetEffectDepthZero (_tr);

		return _object;	
	}

	/// <summary>
	/// Searches depth-first: each child is checked, then its own subtree, before the next sibling;
	/// the first match found is returned, or null.
	/// </summary>
	Transform FindChildByTransform(Transform _transChild, string _childName)
	{
		for(int i = 0; i < _transChild.childCount; i++)
		{
			Transform _objectChild = _transChild.GetChild(i);
			if(_objectChild.name == _childName)
			{
				return _objectChild;
			}

			_objectChild = FindChildByTransform(_transChild.GetChild(i), _childName);

			if(_objectChild != null)
			{
				return _objectChild;
			}
		}
		return null;
	}
	
	void SetEffectDepthZero (Transform _transformEffect)
	{
		
		
		Vector3 _pos = _transformEffect.localPosition;
		
		// Example: a character at world z 3 gives the effect local z 3 for red and -3 otherwise; x
		// and y keep their values.
		if (_teamType == TeamType.TEAM_RED){
			Vector3 _vec3Pos = _transform.position;
			_pos.z = _vec3Pos.z;
		}
		else{
			_pos.z = -_transform.position.z;
		}
		
		_transformEffect.localPosition = _pos;
	}

	// 사도의 그림자
	IEnumerator ShadowMoveProcess ()
	{
		if (_transformShadowPosMaker == null)
		{
			yield break;
		}
		Vector3 _position = _transformShadow.localPosition;


		GameObject _objectShadowPosMaker = _transformShadowPosMaker.gameObject;
		// Runs every frame until stopped by SetDeckOut or a later restart; the shadow snaps back
		// to x 0 whenever the marker is hidden.
		while (true)
		{
			if (_objectShadowPosMaker.activeInHierarchy == false)
			{
				_position.x = 0;
				_transformShadow.localPosition = _position;
			}
			else
			{
				if (_transformShadowPosMaker != null)
				{
					_position.x = _transformShadowPosMaker.localPosition.x;
					_transformShadow.localPosition = _position;
				}
			}
			
			yield return null;
		}
	}
	
	void SetBattleCharData(BattleCharData _data){
		_battleCharData = _data;
		
		_charBasic = _battleCharData.GetChar();
		_skillBasic = _battleCharData.GetSkill();
		_transform = transform;
		
		if (_charBasic == null){
			return;
		}
		
		if (_skillBasic == null){
			return;
		}
		
		// Duel and new-star duel main and setting modes go to the batch loader; every other mode
		// goes to the battle loader.
		if ((BattlePlayManager.IsDuelBattleMainMode() == true) ||
			(BattlePlayManager.IsDuelBattleSettingMode() == true) ||
			(BattlePlayManager.IsNewStarDuelMainMode() == true) || 
			(BattlePlayManager.IsNewStarDuelSettingMode() == true)) { // 배치 로딩 이면.
			CharacterLoadingManager.instance.InsertBatchLoad(_battleCharData);
		} else {
			CharacterLoadingManager.instance.InsertBattleLoad(_battleCharData);						
		}
		// Shadow scale is the same design value on all three axes, and stays unchanged when the
		// early returns above are taken.
		_transformShadow.localScale = new Vector3(
			_battleCharData.GetCharDesignBasic()._shadowScale, 
			_battleCharData.GetCharDesignBasic()._shadowScale, 
			_battleCharData.GetCharDesignBasic()._shadowScale);
	}
	
	void CreateEffect(string _effectName){
		GameObject _object = GetEffect(_effectName);
		if (_object){
			// Turning an active effect off and on again makes Unity run its enable handling anew,
			// restarting it.
			if (_object.activeSelf){
				_object.SetActive(false);
			}
			_object.SetActive(true);
		}
	}
	
	// BuffDepth 처리를 위하여 개선
	void CreateBuffEffect (BuffBasic _buffBasic)
	{
		_buffEffectSequenceList.Add(_buffBasic);
		// Only the first queued buff starts the coroutine; later ones wait for DelayBuffEffect to
		// reach them, and the depth offset resets for each new run.
		if(_buffEffectSequenceList.Count == 1)
		{
			_buffEffectZPositionAdd = 0f;
			StopCoroutine("DelayBuffEffect");
			StartCoroutine("DelayBuffEffect");
		}
	}
	
	IEnumerator DelayBuffEffect(){

		if (_buffEffectSequenceList.Count == 0){
			yield break;
		}
		
		BuffBasic _buffBasic = _buffEffectSequenceList[0];
		
		// A buff is shown when its _turn is zero or the data still lists its effect; otherwise it
		// is dropped without the 0.6-second wait.
		if (_buffBasic._turn == 0 || _battleCharData.IsBuffEffectByString(_buffBasic._buffEffect))
		{
			GameObject _effect = GetEffect(_buffBasic._buffEffect);
			if (_effect){
				
				Transform _transEff = _effect.transform;
				
				// GetEffect has just reset z to the base depth, so the offset builds on it: three
				// buffs in a row sit at offsets 0, 0.01 and 0.02.
				Vector3 _pos = _transEff.localPosition;
				if (_teamType == TeamType.TEAM_RED){
					_pos.z = _pos.z + _buffEffectZPositionAdd;
				}
				else{
					_pos.z = _pos.z - _buffEffectZPositionAdd;
				}
				
				_transEff.localPosition = _pos;
				
				if (_effect.activeSelf){
					_effect.SetActive(false);
				}
				
				_effect.SetActive(true);
				
				_buffEffectZPositionAdd += 0.01f;
			}
			yield return  new WaitForSeconds(0.6f);
		}
		// 캐릭터가 죽으면 안그래도 되는 처리를 Return한다.
		if(_battleCharData.IsDie())
		{
			yield break;
		}
		
		if (_buffEffectSequenceList.Count == 0)
		{
			yield break;
		}

		// DestroyBuffEffect may have removed the head during the wait, so only the same entry is
		// dropped.
		if (_buffBasic == _buffEffectSequenceList[0]){
			_buffEffectSequenceList.RemoveAt(0);
		}
		
		if (_buffEffectSequenceList.Count >= 1)
		{
			StartCoroutine("DelayBuffEffect");
		}
	}
	
	void DieToEffectDestory(){
		var _iter = _effectMap.GetEnumerator();
		while(_iter.MoveNext()){
			if (_charBasic == null){
				continue;
			}
			if (_battleCharData.GetCharDesignBasic() == null){
				continue;
			}
			// Die and escape effects are left active; every other cached effect is deactivated,
			// not destroyed.
			if (_iter.Current.Key == _battleCharData.GetCharDesignBasic()._dieEffect){
				continue;
			}
			if (_iter.Current.Key == _battleCharData.GetCharDesignBasic()._escapeEffect){
				continue;
			}
			
			_iter.Current.Value.SetActive(false);
		}
	}
	
	bool InActiveEffect (string _effectName)
	{
		var _iter = _effectMap.GetEnumerator();
		while(_iter.MoveNext())
		{
			if (_iter.Current.Key == _effectName)
			{
				_iter.Current.Value.SetActive(false);
				// Returns true when an instance with that name exists, whether or not it was
				// active.
				return true;
			}
		}
		return false;
	}
	
	void DestroyEffect (string _effectName)
	{
		if (_effectName == string.Empty || _effectName == "none")
		{
			return;
		}
		InActiveEffect (_effectName);
	}
	
	void DestroyBuffEffect (string _effectName)
	{
		if (!InActiveEffect (_effectName))
		{
			// An effect not yet loaded may still be queued, so the first queued entry with that
			// name is removed to keep it from being shown.
			for(int i = 0, max = _buffEffectSequenceList.Count; i < max; ++i)
			{
				if (_buffEffectSequenceList[i]._buffEffect == _effectName)
				{
					_buffEffectSequenceList.RemoveAt(i);
					break;
				}
			}
		}
	}
	
	
	void DestroyIdleEffect () 
	{
		if (_battleCharData == null)
		{
			return;
		}
		
		if (_battleCharData.GetChar() == null)
		{
			return;
		}

		DestroyEffect (_battleCharData.GetCharDesignBasic()._idleEffect);
	}

	void OnChangeCostumePrepareProcess()
	{
		// Uses GetEffect, so the idle effect is loaded first if it was not cached, then hidden.
		GameObject _object = GetEffect(_battleCharData.GetCharDesignBasic()._idleEffect);
		
		if (_object != null){
			_object.SetActive(false);
		}
	}

	void OnChangeCostume(BattleCharData _data)
	{
		SetBattleCharData (_data);
	}
	
	// 쿨타임 이펙트
	private void SetCoolTimeEffect(bool _isSet){
		
		string _effectName = _battleCharData.GetSkillDesignBasic()._coolTimeEffect;
		if (string.IsNullOrEmpty(_effectName) || _effectName.CompareTo("none") == 0){
			return;
		}
		
		// The cool-time count is appended to the base name, so a count of 2 fetches the effect
		// named after the base followed by 2.
		GameObject _object = GetEffect(_effectName + (_battleCharData.GetCoolTimeCount()));
		
		if (_object != null){
			_object.SetActive(_isSet);
		}
		
	}
}
