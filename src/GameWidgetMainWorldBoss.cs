/*
 * Drives the world-boss score panel during battle. Awake runs only in world-boss or training
 * battles; in any other mode, or when there is no boss data, the object is turned off. Otherwise
 * it hooks the total-point container into GameBattlePointManager. Other components reach it
 * through SendMessage-style calls. SetPoint reads the battle state and passes a value to
 * OnChangePoint, which writes the first value directly and animates later ones with the UpdateText
 * coroutine. StartWorldBossBattle moves the containers under the battle-start transform.
 * _currentPoint, _isFirst and the deck-empty display are shared state among OnChangePoint,
 * CheckDeckEmpty and UpdateText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// These values match the int passed to EnableWidget and DisableWidget; WBCT_ALL and any unlisted
/// number act on both point containers.
/// </summary>
public enum GameWidgetWorldBossContainType
{
    WBCT_ALL = 0,
    WBCT_CHAR_POINT = 1,
    WBCT_TOTAL_POINT = 2,
}

public class GameWidgetMainWorldBoss : MonoBehaviour
{
    public GameObject _obejctWorldBossPointDetailInfoWindow;
    public GameObject _objectCharPointContain;
    public GameObject _objectTotalPointContain;
    public GameObject _objectWorldBossBattleInfoContain;
    public GameObject _objectPoint;
    public GameObject _objectPointTitle;
    public GameObject _objectDeckEmptyIcon;
    public GameObject _objectDeckEmptyHelpMent;
    public Transform _transformBattleStart;
    public Vector3 _posBattleStartBossInfo;
    public Vector3 _posBattleStartTotalPoint;
    public Vector3 _posBattleStartCharPointContain;
    public Vector3 _posOriginTotalPoint;
    public Vector3 _posOriginCharPoint;

    /// <summary>
    /// This is -1 until the first point arrives. After that it holds the last target given to
    /// OnChangePoint, or 0 once the deck is found empty. UpdateText reads it both as its start
    /// value and as its final text.
    /// </summary>
    private int _currentPoint = -1;
    /// <summary>
    /// Set once the first point has been written without animation. CheckDeckEmpty also sets it, so
    /// the next change animates up from 0 instead of jumping.
    /// </summary>
    private bool _isFirst = false;
    /// <summary>
    /// Lets SetHide ignore its first call.
    /// </summary>
    private bool _isBattleStart = false;
    private WorldBossBasic _worldBossBasic;
    private List<BattleCharData> _battleCharDataList;
    /// <summary>
    /// Local position used to park a container out of view. MoveScreenOut compares against it to
    /// skip a write when the container is already there.
    /// </summary>
    private Vector3 _posMove = new Vector3(10000.0f, 0.0f, 0.0f);

    public void OnClickPointDetailInfo()
    {
        if (_obejctWorldBossPointDetailInfoWindow != null)
        {
            _obejctWorldBossPointDetailInfoWindow.SetActive(true);
        }
    }

    void Awake ()
    {
        // With no boss data the whole object is switched off before any container or manager is
        // touched.
        if (BattlePlayManager.IsWorldBossOrTraing() == true)
        {
            _worldBossBasic = BattlePlayManager.GetWorldBossBasic();
            if (_worldBossBasic == null) 
            {
                gameObject.SetActive(false);
                return;
            }

            _objectCharPointContain.SetActive(true);
            _objectTotalPointContain.SetActive(true);
            // The boss battle-info container is only shown outside training mode.
            _objectWorldBossBattleInfoContain.SetActive(BattlePlayManager.IsWorldBossTrainingMode() == false);
            _battleCharDataList = BattlePlayManager.GetOwnerBattleCharList();
            
            // The background prefab and the "0" text are set up before the widget registers with
            // GameBattlePointManager. SetShow(0.0f) then shows the containers at once.
            CreateBgPrefab();
            SetPointTitle(2763);
            _objectPoint.SendMessage("SetText", "0");
            GameBattlePointManager.instance.SetObjectWidget(gameObject);
            GameBattlePointManager.instance.SetObjectTransform(_objectTotalPointContain.transform);
            SetShow(0.0f);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void SetShow(float _seconds)
    {
        _objectCharPointContain.SendMessage("SetShow", _seconds);
        _objectTotalPointContain.SendMessage("SetShow", _seconds);

        if (BattlePlayManager.IsWorldBossTrainingMode() == false)
        {
            _objectWorldBossBattleInfoContain.SendMessage("SetShow", _seconds);
            _objectWorldBossBattleInfoContain.SendMessage("SetData");
        }
    }

    void SetHide()
    {
        // The first call only records that it happened; from the second call on, the battle-start
        // group is told to hide.
        if (_isBattleStart == false)
        {
            _isBattleStart = true;
            return;
        }

        _transformBattleStart.gameObject.SendMessage("SetHide");
    }

    void EnableWidget(int _containType)
    {
        // The int is cast to the enum: 1 moves only the character panel, 2 only the total panel,
        // and 0 or any other number moves both back to their origin positions.
        switch ((GameWidgetWorldBossContainType)_containType )
        {
            case GameWidgetWorldBossContainType.WBCT_CHAR_POINT:
                {
                    MoveScreenIn(_objectCharPointContain, _posOriginCharPoint);
                }
                break;
            case GameWidgetWorldBossContainType.WBCT_TOTAL_POINT:
                {
                    MoveScreenIn(_objectTotalPointContain, _posOriginTotalPoint);
                }
                break;
            default:
                {
                    MoveScreenIn(_objectCharPointContain, _posOriginCharPoint);
                    MoveScreenIn(_objectTotalPointContain, _posOriginTotalPoint);
                }
                break;
        }
    }

    void DisableWidget(int _containType)
    {
        switch ((GameWidgetWorldBossContainType)_containType )
        {
            case GameWidgetWorldBossContainType.WBCT_CHAR_POINT:
                {
                    MoveScreenOut(_objectCharPointContain);
                }
                break;
            case GameWidgetWorldBossContainType.WBCT_TOTAL_POINT:
                {
                    MoveScreenOut(_objectTotalPointContain);
                }
                break;
            default:
                {
                    MoveScreenOut(_objectCharPointContain);
                    MoveScreenOut(_objectTotalPointContain);
                }
                break;
        }
    }

    void MoveScreenOut(GameObject _obj)
    {
        Transform _trans = _obj.transform;
        if (_trans.localPosition == _posMove)
        {
            return;
        }
        _trans.localPosition = _posMove;
    }

    void MoveScreenIn(GameObject _obj, Vector3 _origin)
    {
        Transform _trans = _obj.transform;
        _trans.localPosition = _origin;
    }

    /// <summary>
    /// Each container is re-parented under the battle-start transform and then placed. Because
    /// localPosition is set after the parent change, the position is relative to the new parent.
    /// </summary>
    void StartWorldBossBattle()
    {
        SetPointTitle(2762);
        Transform _trans = _objectCharPointContain.transform;
        _trans.parent = _transformBattleStart;
        _trans.localPosition = _posBattleStartCharPointContain;
        _trans = _objectTotalPointContain.transform;
        _trans.parent = _transformBattleStart;
        _trans.localPosition = _posBattleStartTotalPoint;
        _trans = _objectWorldBossBattleInfoContain.transform;
        _trans.parent = _transformBattleStart;
        _trans.localPosition = _posBattleStartBossInfo;
        _transformBattleStart.gameObject.SendMessage("SetShow", 0.0f);

        _objectCharPointContain.SendMessage("StartBattle");

        if (BattlePlayManager.IsWorldBossTrainingMode() == false)
        {
            _objectWorldBossBattleInfoContain.SendMessage("StartBattle");
        }
    }

    void SetPoint()
    {
        // In the ready state only the default point is shown. During play the play point is added:
        // a default of 1000 and a play point of 250 show 1250. Any other state changes nothing.
        if((int)BattlePlayManager.GetBattlePlayStateType() == (int)BattlePlayStateType.BPST_BATTLE_READY)
        {
            OnChangePoint(WorldBossManager.DefaultPoint);
            _objectCharPointContain.SendMessage("SetCharPointItem");
        }
        else if (BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY)
        {
            OnChangePoint(WorldBossManager.DefaultPoint + WorldBossManager.PlayPoint);
            UpdateBossInfo();
            _objectCharPointContain.SendMessage("UpdateCharPointItem");
        }
    }

    void UpdateBossInfo()
    {
        // Only attack-type bosses refresh the battle info here, and only outside training mode.
        WorldBossType _type = (WorldBossType)_worldBossBasic._bossType;
        switch (_type)
        {
            case WorldBossType.WBT_ATTACK :
                {
                    if (BattlePlayManager.IsWorldBossTrainingMode() == false)
                    {
                        _objectWorldBossBattleInfoContain.SendMessage("UpdateData");
                    }
                }
                break;
        }
    }

    void SetPointTitle(int _localTextCode)
    {
        _objectPointTitle.SendMessage("SetText", LocalTextData.GetLocalText(_localTextCode));
    }

    void OnChangePoint(int _changePoint)
    {
        // An empty deck overrides any incoming value: the empty icon and help text stay up and the
        // point is dropped.
        if (CheckDeckEmpty() == true)
        {
            return;
        }

        if (_isFirst == false)
        {
            _isFirst = true;
            _currentPoint = _changePoint;
            _objectPoint.SendMessage("SetText", _currentPoint.ToString());
            return;
        }

        if (_currentPoint != _changePoint)
        {
            // StartCoroutine by name runs UpdateText up to its first yield immediately. So it
            // captures the old _currentPoint as its start value before the line below overwrites
            // it with the new target.
            StopCoroutine("UpdateText");
            StartCoroutine("UpdateText", _changePoint);
            // Paired with the StopRepeatScale that UpdateText sends when the count finishes.
            gameObject.SendMessage("StartRepeatScale");
            _currentPoint = _changePoint;
        }
    }

    bool CheckDeckEmpty()
    {
        // Visibility is reset to the normal state before the scan, so a deck that has gained a
        // character shows the point again.
        _objectPoint.SetActive(true);
        _objectDeckEmptyIcon.SetActive(false);
        _objectDeckEmptyHelpMent.SetActive(false);

        // One character whose GetChar() is not null is enough to return false. An empty list, or
        // one where every GetChar() is null, falls through to the empty-deck state.
        for (int i = 0, max = _battleCharDataList.Count; i < max; ++i)
        {
            if (_battleCharDataList[i].GetChar() == null)
            {
                continue;
            }

            return false;
        }

        // Stops any count in progress and sets _currentPoint to 0 with _isFirst true. When
        // characters appear later, the next point animates up from 0.
        StopCoroutine("UpdateText");
        _isFirst = true;
        _currentPoint = 0;
        _objectPoint.SetActive(false);
        _objectDeckEmptyIcon.SetActive(true);
        _objectDeckEmptyHelpMent.SetActive(true);

        return true;
    }

    void CreateBgPrefab()
    {
        WorldBossTypeBasic _basic = WorldBossData.GetWorldBossTypeBasic(_worldBossBasic._bossType);
        if (_basic != null)
        {
            // An empty name or the literal "none" means no background. Otherwise the prefab is
            // loaded from Resources under "Prefabs/WorldBoss/" and attached to the total-point
            // container with a unit scale, zero position and zero rotation.
            if (string.IsNullOrEmpty(_basic._scoreBgPrefab) == true ||
                _basic._scoreBgPrefab.CompareTo("none") == 0)
            {
                return;
            }

            GameObject _inst = Object.Instantiate(Resources.Load("Prefabs/WorldBoss/" + _basic._scoreBgPrefab,
                typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;

            if (_inst == null)
            {
                return;
            }

            Transform _transform = _inst.transform;
            _transform.parent = _objectTotalPointContain.transform;
            _transform.localScale = Vector3.one;
            _transform.localPosition = Vector3.zero;
            _transform.localEulerAngles = Vector3.zero;
        }
    }

    IEnumerator UpdateText(int _targetPoint)
    {
        // Counts over one second from the previous value toward the target, truncating each step.
        // From 100 to 300, at 0.25 s the text shows 100 + (int)(200 × 0.25) = 150.
        float _timeSec = 1.0f;
        float _currentTime = 0.0f;
        int _prev = _currentPoint;
        int _current = _prev;

        while (true)
        {
            _currentTime += Time.deltaTime;
            if (_currentTime >= _timeSec)
            {
                // The final frame writes _currentPoint, which OnChangePoint set to this target
                // right after starting the coroutine.
                _objectPoint.SendMessage("SetText", _currentPoint.ToString());
                break;
            }

            float _rate = _currentTime / _timeSec;
            _current = _prev + (int)((_targetPoint - _prev) * _rate);
            
            _objectPoint.SendMessage("SetText", _current.ToString());
            yield return null;
        }

        gameObject.SendMessage("StopRepeatScale");
    }

    /// <summary>
    /// SetTurnChar, SetPhase and SetCurrentTurn only pass their argument on to the character-point
    /// container.
    /// </summary>
    void SetTurnChar(BattleCharData _data)
    {
        _objectCharPointContain.SendMessage("SetTurnChar", _data);
    }

    void SetPhase(int _phase)
    {
        _objectCharPointContain.SendMessage("SetPhase", _phase);
    }

    void SetCurrentTurn(int _turnCount)
    {
        _objectCharPointContain.SendMessage("SetCurrentTurn", _turnCount);
    }
}
