/*
 * Manages world boss battle effects. SetEffect loads the boss's standing battle effect.
 * SetWoundedEffect replays the boss wounded effect when an enemy-team character is hit. Both act
 * only in the two world boss modes. Effects are loaded from prefab bundles, parented at this
 * object's origin and cached by prefab name in _effectMap, so each name is loaded once and later
 * calls reuse the same instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleModeEffectManager : MonoBehaviour
{
	/// <summary>
	/// The instance is found by a scene search on first access and then cached. If none exists, it
	/// logs, returns null, and searches again on the next access.
	/// </summary>
	public static BattleModeEffectManager instance
	{
		get
		{
			if (null == BattleModeEffectManager.s_instance)
			{
				BattleModeEffectManager.s_instance = (UnityEngine.Object.FindObjectOfType(typeof(BattleModeEffectManager)) as BattleModeEffectManager);
				if (null == BattleModeEffectManager.s_instance)
				{
					GameUtil.Log("BattleModeEffectManager Fail to Get");
				}
			}
			return BattleModeEffectManager.s_instance;
		}
	}

	private void Awake()
	{
		// Cached because every loaded effect is parented to this transform.
		this._transform = base.transform;
	}

	public void SetEffect()
	{
		BattleModeType battleModeType = (BattleModeType)BattlePlayManager.GetBattleModeType();
		// Modes other than the two world boss modes add no effect.
		switch (battleModeType)
		{
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			this.SetWorldBossEffect();
			break;
		}
	}

	public void SetWoundedEffect(BattleCharData _battleCharData)
	{
		BattleModeType battleModeType = (BattleModeType)BattlePlayManager.GetBattleModeType();
		switch (battleModeType)
		{
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			// Only characters on the enemy team trigger the wounded effect.
			if (_battleCharData.GetTeam() == BattlePlayManager.GetEnemyTeam())
			{
				this.SetWorldBossWoundedEffect();
			}
			break;
		}
	}

	private void SetWorldBossEffect()
	{
		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
		{
			return;
		}
		// An empty name or "none" means the boss has no battle effect.
		if (string.IsNullOrEmpty(worldBossBasic._battleEffectPrefab) || worldBossBasic._battleEffectPrefab.CompareTo("none") == 0)
		{
			return;
		}
		// Already loaded, so a second call does not create a duplicate.
		if (this._effectMap.ContainsKey(worldBossBasic._battleEffectPrefab))
		{
			return;
		}
		GameObject effect = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, worldBossBasic._battleEffectPrefab);
		if (effect == null)
		{
			GameUtil.Log("SetWorldBossEffect Load Effect null : " + worldBossBasic._battleEffectPrefab);
			return;
		}
		// Unlike AddEffect, this effect is left active, so it shows as soon as it is loaded.
		this._effectMap.Add(worldBossBasic._battleEffectPrefab, effect);
		Transform effectTransform = effect.transform;
		effectTransform.parent = this._transform;
		effectTransform.localPosition = Vector3.zero;
		effectTransform.localScale = Vector3.one;
		effectTransform.localEulerAngles = Vector3.zero;
	}

	private void SetWorldBossWoundedEffect()
	{
		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
		{
			return;
		}
		this.CreateEffect(worldBossBasic._bossWoundedPrefab);
	}

	private void CreateEffect(string _effectName)
	{
		GameObject effect = this.GetEffect(_effectName);
		if (effect)
		{
			// Turning an active effect off first makes the next SetActive(true) a real activation,
			// so anything that starts on enable plays again.
			if (effect.activeSelf)
			{
				effect.SetActive(false);
			}
			effect.SetActive(true);
		}
	}

	private GameObject GetEffect(string _effectName)
	{
		GameObject effect = this.FindEffect(_effectName);
		if (effect == null)
		{
			// Loads the effect on the first request; after that the cached instance is returned.
			effect = this.AddEffect(_effectName);
		}
		return effect;
	}

	private GameObject FindEffect(string _effectName)
	{
		GameObject result = null;
		if (this._effectMap.TryGetValue(_effectName, out result))
		{
			return result;
		}
		return null;
	}

	private GameObject AddEffect(string _effectName)
	{
		// Empty and "none" give null, which CreateEffect treats as nothing to play.
		if (_effectName == string.Empty || _effectName == "none")
		{
			return null;
		}
		if (this._effectMap.ContainsKey(_effectName))
		{
			return this.FindEffect(_effectName);
		}
		GameObject effect = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _effectName);
		if (effect == null)
		{
			GameUtil.Log("AddEffect null : " + _effectName);
			return null;
		}
		// Loaded hidden, so it only appears when CreateEffect activates it.
		effect.SetActive(false);
		this._effectMap.Add(_effectName, effect);
		Transform effectTransform = effect.transform;
		effectTransform.parent = this._transform;
		effectTransform.localPosition = Vector3.zero;
		effectTransform.localScale = Vector3.one;
		effectTransform.localEulerAngles = Vector3.zero;
		return effect;
	}

	private static BattleModeEffectManager s_instance;

	private Transform _transform;

	private Dictionary<string, GameObject> _effectMap = new Dictionary<string, GameObject>();
}
