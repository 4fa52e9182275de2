/*
 * Shows a short-lived effect at a character's position when that character enters its team's grid,
 * in the duel modes, party raid enemy and arena history. OnOwnerCharDeckIn looks up the team's
 * character by grid index, takes a hidden pooled effect or loads a new one, places and shows it,
 * and restarts a countdown. When the countdown ends, every pooled effect is destroyed and the pool
 * is emptied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExtendBattleGridBatch : MonoBehaviour {
    public TeamType _teamType;
    public string _prefabsName = "move_eff_000";

    private List<GameObject> _objectList = new List<GameObject>();
    private float _waitSec = 3.0f;

    /// <summary>
    /// _gridIndex indexes the team's battle character list; an out-of-range index, a missing list
    /// or a character without an object does nothing.
    /// </summary>
    private void OnOwnerCharDeckIn(int _gridIndex)
    {
        if(BattlePlayManager.IsDuelBattlePlayMode() == true || 
            BattlePlayManager.IsDuelBattleHistoryMode() == true ||
            BattlePlayManager.IsNewStarDuelPlayMode() == true ||
            BattlePlayManager.IsNewStarDuelHistoryMode() == true ||
            BattlePlayManager.IsPartyRaidEnemy(_teamType) == true ||
            BattlePlayManager.IsArenaHistory() == true)
        {
            BattleCharData _charData = GetBattleCharData(_gridIndex);
            if(_charData != null && _charData.GetCharObject() != null)
            {
                Transform _charTr = _charData.GetCharObject().transform;

                GameObject _effect = GetEffect();
                Transform _effectTr = _effect.transform;
                _effectTr.localPosition = _charTr.localPosition;
                // The world position set here replaces the copied localPosition, so the effect
                // ends up at the character's world position.
                SetEffectDepthZero(_effectTr, _charTr);
                _effect.SetActive(true);

                // Each new entry restarts the countdown, so the pool is cleared only _waitSec
                // seconds after the last entry.
                StopCoroutine("AllDestoryProcess");
                StartCoroutine("AllDestoryProcess", _waitSec);
            }
        }
    }

    private BattleCharData GetBattleCharData(int _gridIndex)
    {
        List<BattleCharData> _battleCharList = BattlePlayManager.GetTeamBattleCharList(_teamType);
        if (_battleCharList == null)
            return null;

        if (_gridIndex < 0 || _gridIndex >= _battleCharList.Count)
            return null;

        return _battleCharList[_gridIndex];
    }

    /// <summary>
    /// Keeps the last inactive entry found. This class never hides a shown effect, so a pooled
    /// entry is reused only if something else has hidden it; otherwise each entry adds a new
    /// object.
    /// </summary>
    private GameObject GetEffect()
    {
        GameObject _effectObject = null;
        for (int i = 0, max = _objectList.Count; i < max; ++i)
        {
            if (_objectList[i].activeSelf == false)
                _effectObject = _objectList[i];
        }

        if(_effectObject == null)
        {
            _effectObject = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _prefabsName);
            Transform _tr = _effectObject.transform;
            _tr.localScale = Vector3.one;
            _tr.localPosition = Vector3.zero;
            _tr.localEulerAngles = Vector3.zero;
            _effectObject.SetActive(false);
            _objectList.Add(_effectObject);
        }

        return _effectObject;
    }

    private void SetEffectDepthZero(Transform _transformEffect, Transform _charTransform)
    {
        _transformEffect.position = _charTransform.position;
    }

    /// <summary>
    /// Destroys every pooled effect, including any still showing.
    /// </summary>
    private IEnumerator AllDestoryProcess()
    {
        yield return new WaitForSeconds(_waitSec);

        for (int i = 0, max = _objectList.Count; i < max; ++i)
        {
            Destroy(_objectList[i]);
        }

        _objectList.Clear();
    }
}
