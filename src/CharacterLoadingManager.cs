/*
 * Queues characters for background prefab preloading in three independent lists: one for inventory
 * display, one for battle characters and one for batch loads. Each Insert call appends a
 * CharLoadData unless an entry with the same CharBasic and SkillBasic is already queued, and
 * starts that list's loader coroutine only when the list goes from empty to one entry. The
 * coroutine preloads the head entry's prefabs one after another, then removes index 0 and starts
 * itself again for the new head, so the head of each list is the entry being worked on. The
 * component survives scene loads as a lazily found singleton, and ReGameInit empties all three
 * queues and stops every loader.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queued load request, set only by the constructor: the character and skill tables to read and
/// the costume code that selects their design data.
/// </summary>
public struct CharLoadData
{
	CharLoadType					_charLoadType;
	CharBasic						_charBasic;
	SkillBasic						_skillBasic;
	int								_costumeCode;

	public CharLoadData(CharLoadType _loadType, CharBasic _cBasic, SkillBasic _sBasic, int _cCode)
	{
		_charLoadType = _loadType;
		_charBasic = _cBasic;
		_skillBasic = _sBasic;
		_costumeCode = _cCode;
	}

	public CharLoadType GetCharLoadType()		{ return _charLoadType; }
	public CharBasic GetCharBasic()				{ return _charBasic; }
	public SkillBasic GetSkillBasic()			{ return _skillBasic; }
	public int GetCostumeCode()					{ return _costumeCode; }

	/// <summary>
	/// Compares only the CharBasic and SkillBasic with ==, ignoring load type and costume code, so
	/// the same character and skill with a different costume counts as a duplicate and is not
	/// queued again.
	/// </summary>
	public bool IsSame(CharBasic _cBasic, SkillBasic _sBasic)
	{
		if( _charBasic == _cBasic && _skillBasic == _sBasic )
			return true;

		return false;
	}
}

public class CharacterLoadingManager : MonoBehaviour
{
	static CharacterLoadingManager		s_instance;
	/// <summary>
	/// Finds the scene's CharacterLoadingManager on first access and caches it; if none exists it
	/// logs and returns null, and the search runs again on the next access.
	/// </summary>
	public static CharacterLoadingManager instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = FindObjectOfType(typeof(CharacterLoadingManager)) as CharacterLoadingManager;
				if( null == s_instance )
				{
					GameUtil.Log("CharacterLoadingManager Fail to Get");
				}
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Gate for InsertInvenLoad: while it is false, inventory load requests are dropped without
	/// being queued.
	/// </summary>
	bool								_newInvenLoad = false;
	/// <summary>
	/// In each queue, index 0 is the entry its loader coroutine is currently preloading; the rest
	/// wait in insertion order.
	/// </summary>
	List<CharLoadData>					_invenLoadingList = new List<CharLoadData>();
	List<CharLoadData>					_battleCharLoadingList = new List<CharLoadData>();
	List<CharLoadData>					_batchCharLoadingList = new List<CharLoadData>();

	/// <summary>
	/// Delay in seconds after each PreLoad that returns true; a false result waits only one frame.
	/// With 0.02, a character whose three inventory prefabs all load takes roughly 0.06 s before
	/// the next queued character starts.
	/// </summary>
	float								_loadingSeconds = 0.02f;

	void Awake()
	{
		// Keeps the manager and its queues alive across scene changes and also registers the
		// object with GameUtil.
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}

	void OnDestroy()
	{
		// Clears the cached instance so the next access searches again instead of returning a
		// destroyed object.
		s_instance = null;
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	/// <summary>
	/// Clearing alone is not enough: a running loader ends with RemoveAt(0) and restarts itself,
	/// which would act on the emptied list or on a newly inserted entry, so every coroutine on this
	/// component is stopped as well.
	/// </summary>
	public void ReGameInit()
	{
		_invenLoadingList.Clear();
		_battleCharLoadingList.Clear();
		_batchCharLoadingList.Clear();

		StopAllCoroutines();
	}

	public int GetInvenLoadCount()
	{
		return _invenLoadingList.Count;
	}

	public int GetBattleLoadCount()
	{
		return _battleCharLoadingList.Count;
	}

	public int GetBatchLoadCount()
	{
		return _batchCharLoadingList.Count;
	}

	/// <summary>
	/// Returns without queuing when the gate is off or the pair is already queued. New entries are
	/// CLT_BACK with the inventory item's costume code; the loader is started only for the first
	/// entry, and later ones wait for the running loader to chain to them.
	/// </summary>
	public void InsertInvenLoad(CharInvenBasic _invenBasic)
	{
		if( _newInvenLoad == false )
			return;

		for( int i=0; i<_invenLoadingList.Count; ++i )
		{
			if( _invenLoadingList[i].IsSame(_invenBasic.GetCharBasic(), _invenBasic.GetSkillBasic()) )
				return;
		}

		_invenLoadingList.Add(new CharLoadData(CharLoadType.CLT_BACK, _invenBasic.GetCharBasic(), _invenBasic.GetSkillBasic(), _invenBasic.GetCostumeCode()));

		if( _invenLoadingList.Count == 1 )
			StartCoroutine("LoadingInven", _invenLoadingList[0]);
	}

	/// <summary>
	/// StopCoroutine by name ends the running inventory loader, then the first queued entry
	/// matching each requested item is removed and loading restarts on the new head. A head that
	/// survives the removal is preloaded again from its first prefab; requested items not in the
	/// queue are ignored.
	/// </summary>
	public void RemoveInvenList(List<CharLoadData> _charLoadList)
	{
		StopCoroutine("LoadingInven");

		for( int i=0; i<_charLoadList.Count; ++i )
		{
			for( int j=0; j<_invenLoadingList.Count; ++j )
			{
				if( _invenLoadingList[j].IsSame(_charLoadList[i].GetCharBasic(), _charLoadList[i].GetSkillBasic()) )
				{
					_invenLoadingList.RemoveAt(j);
					// One removal per request is enough because IsSame duplicates are never
					// queued, and breaking also avoids continuing the index loop over a list that
					// just shifted.
					break;
				}
			}
		}

		if( _invenLoadingList.Count >=1 )
			StartCoroutine("LoadingInven", _invenLoadingList[0]);
	}

	/// <summary>
	/// Same dedupe-and-start rule as the inventory queue but with no gate; the battle data's
	/// costume code selects the design data.
	/// </summary>
	public void InsertBattleLoad(BattleCharData _battleCharData)
	{
		for( int i=0; i<_battleCharLoadingList.Count; ++i )
		{
			if( _battleCharLoadingList[i].IsSame(_battleCharData.GetChar(), _battleCharData.GetSkill()) )
				return;
		}

		_battleCharLoadingList.Add(new CharLoadData(CharLoadType.CLT_BACK, _battleCharData.GetChar(), _battleCharData.GetSkill(), _battleCharData.GetCostumeCode()));

		if( _battleCharLoadingList.Count == 1 )
			StartCoroutine("LoadingBattleCharData", _battleCharLoadingList[0]);
	}

	/// <summary>
	/// The batch queue is independent of the battle queue, so one character can sit in both and the
	/// two loaders run side by side.
	/// </summary>
	public void InsertBatchLoad(BattleCharData _battleCharData)
	{
		for( int i=0; i<_batchCharLoadingList.Count; ++i )
		{
			if( _batchCharLoadingList[i].IsSame(_battleCharData.GetChar(), _battleCharData.GetSkill()) )
				return;
		}

		_batchCharLoadingList.Add(new CharLoadData(CharLoadType.CLT_BACK, _battleCharData.GetChar(), _battleCharData.GetSkill(), _battleCharData.GetCostumeCode()));

		if( _batchCharLoadingList.Count == 1 )
			StartCoroutine("LoadingBatchCharData", _batchCharLoadingList[0]);
	}

	/// <summary>
	/// Preloads the idle bone and idle effect from the character design for the stored costume,
	/// then the skill design's projectile prefab. A null CharBasic or SkillBasic ends the coroutine
	/// at that point.
	/// </summary>
	IEnumerator LoadingInven(CharLoadData _charLoadData)
	{
		CharBasic cBasic = _charLoadData.GetCharBasic();
		if( cBasic == null )
			yield break;

		bool reValue;
		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleBone);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleEffect);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		SkillBasic skBasic = _charLoadData.GetSkillBasic();
		if( skBasic == null )
			yield break;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, skBasic.GetSkillDesignBasic(_charLoadData.GetCostumeCode())._projectilesName);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		// Dequeues the finished head and chains to the next entry; entries inserted while this one
		// loaded are picked up here.
		_invenLoadingList.RemoveAt(0);
		if( _invenLoadingList.Count != 0 )
			StartCoroutine("LoadingInven", _invenLoadingList[0]);
	}

	/// <summary>
	/// Battle preload order: idle bone, dodge, die and idle effects of the character design, then
	/// buff effects for the skill's four buff slots, then the skill design's target effect and
	/// action effects 3, 1 and 2.
	/// </summary>
	IEnumerator LoadingBattleCharData(CharLoadData _charLoadData)
	{
		CharBasic cBasic = _charLoadData.GetCharBasic();
		if( cBasic == null )
			yield break;

		bool reValue;
		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleBone);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._dodgeEffect);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._dieEffect);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleEffect);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		SkillBasic skBasic = _charLoadData.GetSkillBasic();
		if( skBasic == null )
			yield break;

		// A buff slot is used only when its code is positive and BuffInfoData returns a buff; the
		// sub buff is checked inside that branch, so a sub buff whose main buff is not found is
		// not preloaded. Slots 2 to 4 repeat this pattern.
		if( skBasic._addBuff1 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff1);
			if( bBasic != null )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff1 > 0) {
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff1);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff2 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff2);
			if( bBasic != null )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff2 > 0) {
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff2);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff3 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff3);
			if( bBasic != null )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff3 > 0){
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff3);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff4 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff4);
			if( bBasic != null )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff4 > 0){
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff4);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		reValue = ResourceManager.PreLoad(BundleType.Prefab, skBasic.GetSkillDesignBasic(_charLoadData.GetCostumeCode())._targetEffect1);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;
				
		reValue = ResourceManager.PreLoad(BundleType.Prefab, skBasic.GetSkillDesignBasic(_charLoadData.GetCostumeCode())._actionEffect3);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, skBasic.GetSkillDesignBasic(_charLoadData.GetCostumeCode())._actionEffect1);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;
				
		reValue = ResourceManager.PreLoad(BundleType.Prefab, skBasic.GetSkillDesignBasic(_charLoadData.GetCostumeCode())._actionEffect2);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		_battleCharLoadingList.RemoveAt(0);
		if( _battleCharLoadingList.Count != 0 )
			StartCoroutine("LoadingBattleCharData", _battleCharLoadingList[0]);
	}

	/// <summary>
	/// Batch preload covers the idle bone, idle effect and buff effects only, without the
	/// projectile, target or action effects the other loaders use.
	/// </summary>
	IEnumerator LoadingBatchCharData(CharLoadData _charLoadData)
	{
		CharBasic cBasic = _charLoadData.GetCharBasic();
		if( cBasic == null )
			yield break; 

		bool reValue = false;
		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleBone);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		reValue = ResourceManager.PreLoad(BundleType.Prefab, cBasic.GetCharDesignBasic(_charLoadData.GetCostumeCode())._idleEffect);
		if( reValue )
			yield return new WaitForSeconds(_loadingSeconds);
		else
			yield return null;

		SkillBasic skBasic = _charLoadData.GetSkillBasic();
		if( skBasic == null )
			yield break; 

		if( skBasic._addBuff1 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff1);
			// Unlike the battle loader, slots 1 to 3 load a main buff, and with it its sub buff,
			// only when the main buff's _useType is 1.
			if( bBasic != null && bBasic._useType == 1 )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff1 > 0) {
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff1);
					if( bBasic != null)
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff2 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff2);
			if( bBasic != null && bBasic._useType == 1 )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff2 > 0) {
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff2);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff3 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff3);
			if( bBasic != null && bBasic._useType == 1 )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				if(skBasic._addSubBuff3 > 0){
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff3);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		if( skBasic._addBuff4 > 0 )
		{
			BuffBasic bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addBuff4);
			if( bBasic != null )
			{
				reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
				if( reValue )
					yield return new WaitForSeconds(_loadingSeconds);
				else
					yield return null;

				// In slot 4 the main buff loads whatever its _useType, and _useType 1 on that main
				// buff is instead the condition for its sub buff; bBasic still holds the main buff
				// at this test.
				if(skBasic._addSubBuff4 > 0 && bBasic._useType == 1) {
					bBasic = BuffInfoData.GetBuffBasicByCode(skBasic._addSubBuff4);
					if( bBasic != null )
					{
						reValue = ResourceManager.PreLoad(BundleType.Prefab, bBasic._buffEffect);
						if( reValue )
							yield return new WaitForSeconds(_loadingSeconds);
						else
							yield return null;
					}
				}
			}
		}

		_batchCharLoadingList.RemoveAt(0);
		if( _batchCharLoadingList.Count != 0 )
			StartCoroutine("LoadingBatchCharData", _batchCharLoadingList[0]);
	}
}
