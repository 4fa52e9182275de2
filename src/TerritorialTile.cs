/*
 * Shows one territory object on the territory map and keeps it in step with that territory's data:
 * its position, animated model, name, status text, reward panel, enemy highlight and click area.
 * SetObjectIndex must run before UpdateItem, since UpdateItem reads the object data SetObjectIndex
 * loads and then fetches the matching inventory entry, for the player's own territory or for
 * another one. UpdateItem then sets up each part of the tile and starts coroutines that poll and
 * count down once a second. Coroutines are started by name so that StopCoroutine with the same
 * string can end them on refresh, on pause and on disable.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class TerritorialTile : MonoBehaviour
{
    public Transform _transformPrefabParent = null;

    public GameObject _objectName = null;
    public GameObject _objectStateText = null;
    public GameObject _objectRewardInfo = null;
    public GameObject _objectEnemyEffect = null;
    public GameObject _objectSelectEffect = null;
    public float _enemyEffectFadeSec = 0.3f;
    public float _rewardInfoMoveSec = 0f;
    public Vector3 _vRewardPosStart = Vector3.zero;
    public Vector3 _vRewardPosEnd = Vector3.zero;
    /// <summary>
    /// Enabled for every tile in the player's own territory; elsewhere only for tiles whose state
    /// is not empty (see SetUIAction).
    /// </summary>
    public BoxCollider _collider;

    [SerializeField]
    public LabelGradationColor[] _gradationColors = new LabelGradationColor[5];
    
    /// <summary>
    /// TOS_MAX means no animation has been sent yet. GetObjectState never returns it, so the first
    /// poll after a reset always plays an animation.
    /// </summary>
    private TerritoryObjectState _eAnimState = TerritoryObjectState.TOS_MAX;
    
    /// <summary>
    /// True while the enemy effect has been faded in. It makes fade-in and fade-out messages go out
    /// only when the state changes, not on every refresh.
    /// </summary>
    private bool _isPrevEnemyState = false;

    private GameObject _objectAnimPrefab = null;
    private TerritoryInvenBasic _territoryInvenBasic = null;
    private TerritorialObjectBasic _territoryObjectBasic = null;

    private void SetObjectIndex(int _index)
    {
        SetEffectObject(false);

        _territoryObjectBasic = TerritorialData.GetObjectData(_index);

        if (_territoryObjectBasic == null)
            return;

        transform.localPosition = GameUtil.GetStringByVector(_territoryObjectBasic._position);

        // The first call builds the prefab for this object's type and moves it to the tile's
        // layer. Later calls keep that same instance and only re-parent it and reset its local
        // scale and position.
        if (_objectAnimPrefab == null)
        {
            _objectAnimPrefab = GameUtil.GetPrefabs(string.Format("Prefabs/TerritorialGUI/{0}", _territoryObjectBasic._objectPrefab), _transformPrefabParent);
            GameUtil.ObjectLayerChange(_objectAnimPrefab.transform, gameObject.layer);
        }
        else
        {
            _objectAnimPrefab.transform.parent = _transformPrefabParent;
            _objectAnimPrefab.transform.localScale = Vector3.one;
            _objectAnimPrefab.transform.localPosition = Vector3.zero;
        }
        
        _objectAnimPrefab.SetActive(true);
    }

    private void UpdateItem()
    {
        // Ends the countdown, reward slide and animation poll started for the data shown before,
        // so they do not keep writing to the tile.
        StopAllCoroutines();

        if (_territoryObjectBasic == null)
            return;

        _territoryInvenBasic = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_territoryObjectBasic._index, TerritorialManager.IsMyTerritory());

        if (_territoryInvenBasic == null)
            return;

        SetNameText();
        SetStateText();
        SetEnemyEffect();
        SetRewardInfo();
        SetUIAction();

        StopCoroutine("ProcessObjectAnimation");
        StartCoroutine("ProcessObjectAnimation");
    }

    private void SetUIAction()
    {
        bool isMyTerritory = TerritorialManager.IsMyTerritory();
        if (_collider != null)
            _collider.enabled = isMyTerritory ? true : _territoryInvenBasic.GetInvenState() != TerritoryInvenState.TIS_EMPTY;

        // The reward panel slides into place only for a tile being extracted in another player's
        // territory.
        if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EXTRACTION && isMyTerritory == false)
            PlayRewardMove();
    }

    private void PlayRewardMove()
    {
        StopCoroutine("ProcessRewardMove");
        StartCoroutine("ProcessRewardMove");
    }

    private IEnumerator ProcessRewardMove()
    {
        float _processTime = 0f;
        Vector3 _rewardInfoPos = _vRewardPosStart;

        while (true)
        {
            _processTime += Time.deltaTime;

            // If _rewardInfoMoveSec is 0, the first frame already meets this test, so the panel
            // jumps straight to the end position.
            if (_processTime >= _rewardInfoMoveSec)
            {
                _objectRewardInfo.transform.localPosition = _vRewardPosEnd;
                break;
            }

            // Eases in along a quarter cosine. With a 0.4 s move, at 0.2 s the factor is 1 −
            // cos(π/4) ≈ 0.293, so the panel has covered about 29% of the way.
            _objectRewardInfo.transform.localPosition = _rewardInfoPos - (_rewardInfoPos - _vRewardPosEnd) * (1f - Mathf.Cos(_processTime / _rewardInfoMoveSec * (Mathf.PI * 0.5f)));
            yield return null;
        }
    }

    public void OnItemClick()
    {
        if (_territoryInvenBasic == null)
            return;

        if (TerritorialManager.IsMyTerritory() == false)
        {
            if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EMPTY)
                return;
        }
       
        // The parent gets the inventory entry for this tile, then the selection effect is turned
        // on.
        transform.parent.SendMessage("OnItemClick", _territoryInvenBasic);
      
        SetEffectObject(true);
    }

    private void SetNameText()
    {
        _objectName.SendMessage("SetText", _territoryInvenBasic.GetObjectBasic()._name);
    }

    private void SetStateText()
    {
        int _localIndex = 0;

        if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EXTRACTION)
        {
            // The player's own tile that is still extracting gets a live countdown in place of
            // fixed text. It returns here so the fixed text at the end does not overwrite the
            // first tick.
            if (TerritorialManager.IsMyTerritory())
            {
                if (_territoryInvenBasic.IsComplete())
                {
                    _localIndex = 12305;
                    SetStateTextColor(TerritorialTileStateLabelType.TTSLT_EXTRACTION_COMPLETE);
                }
                else
                {
                    StopCoroutine("ProcessTime");
                    StartCoroutine("ProcessTime", _territoryInvenBasic.GetCompleteSeconds());
                    return;
                }
            }
            else
            {
                // Another player's tile shows whether any looting is left for it, worked out for
                // the value 3 passed to GetPossibleLootingCount.
                if (TerritorialData.GetPossibleLootingCount(_territoryInvenBasic, 3) > 0)
                {
                    _localIndex = 2612;
                    SetStateTextColor(TerritorialTileStateLabelType.TTSLT_LOOTING_POSSIBLE);
                }
                else
                {
                    _localIndex = 2613;
                    SetStateTextColor(TerritorialTileStateLabelType.TTSLT_LOOTING_IMPOSSIBLE);
                }
            }
        }
        else if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EMPTY)
        {
            _localIndex = 1636;
            SetStateTextColor(TerritorialTileStateLabelType.TTSLT_EMPTY);
        }

        // Any state not handled above keeps _localIndex at 0 and shows that text without changing
        // the colour.
        _objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(_localIndex));
    }

    private IEnumerator ProcessTime(int _completeSeconds)
    {
        SetStateTextColor(TerritorialTileStateLabelType.TTSLT_EXTRACTION);
        StringBuilder _sb = new StringBuilder();

        // Splits the remaining seconds into parts. 3725 s gives 1 hour, 2 minutes and 5 seconds.
        // Units that are zero at the front are left out of the text.
        int _remainHour = Mathf.RoundToInt(_completeSeconds / 3600);
        int _remainMin = Mathf.RoundToInt(_completeSeconds / 60 % 60);
        int _remainSec = Mathf.RoundToInt(_completeSeconds % 60);

        while (true)
        {
            _sb.Length = 0;

            if (_remainHour > 0)
            {
                _sb.Append(_remainHour).Append(LocalTextData.GetLocalText(10));
                _sb.Append(_remainMin).Append(LocalTextData.GetLocalText(09));
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(08));
            }
            else if (_remainMin > 0)
            {
                _sb.Append(_remainMin).Append(LocalTextData.GetLocalText(09));
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(08));
            }
            else if (_remainSec > 0)
            {
                _sb.Append(_remainSec).Append(LocalTextData.GetLocalText(08));
            }

            // The suffix is always appended, so when every part is zero the label shows only the
            // space and the suffix.
            _sb.Append(" ").Append(LocalTextData.GetLocalText(333));

            _objectStateText.SendMessage("SetText", _sb.ToString());

            yield return new WaitForSeconds(1f);

            // Borrows like a clock: going below 0 seconds wraps to 59 and takes a minute, and
            // going below 0 minutes takes an hour. The loop ends one second after 0:0:0 is shown,
            // when the hour drops below zero.
            _remainSec--;
            if (_remainSec < 0)
            {
                _remainSec += 60;
                _remainMin--;

                if (_remainMin < 0)
                {
                    _remainMin += 60;
                    _remainHour--;

                    if (_remainHour < 0)
                        break;
                }
            }
        }

        _objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(12305));
        SetStateTextColor(TerritorialTileStateLabelType.TTSLT_EXTRACTION_COMPLETE);
    }

    private void SetRewardInfo()
    {
        if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EXTRACTION)
        {
            _objectRewardInfo.SetActive(true);
            _objectRewardInfo.SendMessage("SetInfo", _territoryInvenBasic);
        }
        else
        {
            _objectRewardInfo.SetActive(false);
        }
    }

    private void SetEnemyEffect()
    {
        if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EMPTY)
        {
            // An empty tile fades the effect out only if it was shown before and is still active
            // in the hierarchy.
            if (_isPrevEnemyState == true && _objectEnemyEffect.activeInHierarchy == true)
            {
                _isPrevEnemyState = false;
                _objectEnemyEffect.SendMessage("InActiveProcess");
            }

            return;
        }

        if (TerritorialManager.IsMyTerritory())
        {
            if (_isPrevEnemyState == true)
            {
                _isPrevEnemyState = false;
                _objectEnemyEffect.SendMessage("InActiveProcess");
            }   
        }
        else
        {
            if (_isPrevEnemyState == false)
            {
                _isPrevEnemyState = true;
                _objectEnemyEffect.SetActive(true);
                // Sets the colour to 0 first so the fade-in always starts from that value.
                _objectEnemyEffect.SendMessage("SetColor", 0f);
                _objectEnemyEffect.SendMessage("ActiveProcess", _enemyEffectFadeSec);
            }
        }
    }

    private void SetEffectObject(bool _isSet)
    {
        _objectSelectEffect.SetActive(_isSet);
    }

    private void SetStateTextColor(TerritorialTileStateLabelType _type)
    {
        int _index = (int)_type;

        if (_index < 0 || _index >= _gradationColors.Length)
            return;

        _objectStateText.SendMessage("SetTextTopGradation", _gradationColors[_index]._top);
        _objectStateText.SendMessage("SetTextBottomGradation", _gradationColors[_index]._bottom);
    }

    private IEnumerator ProcessObjectAnimation()
    {
        // Reset so the first poll always sends PlayAnimation, even when the state matches the one
        // shown before.
        _eAnimState = TerritoryObjectState.TOS_MAX;
      
        while (true)
        {
            TerritoryObjectState _tmpState = GetObjectState();

            if (_tmpState != _eAnimState)
            {
                _eAnimState = _tmpState;
                _objectAnimPrefab.SendMessage("PlayAnimation", (int)_eAnimState);
            }

            // Checks once a second and sends PlayAnimation only when the stage changes.
            yield return new WaitForSeconds(1f);
        }
    }

    private TerritoryObjectState GetObjectState()
    {
        if (_territoryObjectBasic == null || _territoryInvenBasic == null)
            return TerritoryObjectState.TOS_DEFAULT;

        if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EMPTY)
            return TerritoryObjectState.TOS_DEFAULT;

        int _totalSeconds = _territoryObjectBasic._successSeconds;
        int _remainSeconds = _territoryInvenBasic.GetCompleteSeconds();

        if (_remainSeconds <= 0)
            return TerritoryObjectState.TOS_COMPLETE;

        // Fraction of the extraction that is done. Total 600 s and 500 s left gives 0.167, stage
        // 1. With 200 s left it gives 0.667, which is not below the second limit of 0.666, so
        // stage 3.
        float _value = 1f - ((float)_remainSeconds / (float)_totalSeconds);
            
        if (_value < 1f * 0.333f)
            return TerritoryObjectState.TOS_EXTRACTION_1;
        else if (_value < 2f * 0.333f)
            return TerritoryObjectState.TOS_EXTRACTION_2;

        return TerritoryObjectState.TOS_EXTRACTION_3;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // A tile that is enabled again then plays its animation again on its next poll.
        _eAnimState = TerritoryObjectState.TOS_MAX;
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Only the countdown and the animation poll stop here; a reward slide that is running
            // goes on.
            StopCoroutine("ProcessTime");
            StopCoroutine("ProcessObjectAnimation");
        }
        else
        {
            if (_territoryInvenBasic == null)
                return;

            // On resume the countdown restarts from a fresh GetCompleteSeconds, so the time that
            // passed while paused is taken into account.
            StartCoroutine("ProcessObjectAnimation");

            if (_territoryInvenBasic.GetInvenState() == TerritoryInvenState.TIS_EXTRACTION && TerritorialManager.IsMyTerritory())
            {
                if (_territoryInvenBasic.GetCompleteSeconds() > 0)
                {
                    StartCoroutine("ProcessTime", _territoryInvenBasic.GetCompleteSeconds());
                }
                else
                {
                    _objectStateText.SendMessage("SetText", LocalTextData.GetLocalText(12305));
                    SetStateTextColor(TerritorialTileStateLabelType.TTSLT_EXTRACTION_COMPLETE);
                }
            }
        }
    }
}
