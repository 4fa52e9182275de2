/*
 * Runs the pre-battle intro for duel and new-star duel play and history modes as a small state
 * machine. Awake builds a match effect under the high panel and two team title effects, then
 * enters DMBS_INIT. DuelBattleProcess stores the state in _duelModeBattleState, shows that state's
 * visuals and starts SetDelayProcess, which waits and then reads the same field to choose the next
 * state. The chain runs INIT, MATCH_EFFECT and DECK_SETTING; DuelDeckSettingProcess then places
 * both teams' characters in turn before BATTLE_START tells the game manager the intro is done. In
 * any other mode Awake does not start the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DuelModeBattleManager : MonoBehaviour {
    // ********************************************************************************
    // static
    // ********************************************************************************
    private static DuelModeBattleManager s_instance;
    /// <summary>
    /// Finds the scene instance on first access and caches it; if none exists it logs and returns
    /// null, and the search is repeated on the next access.
    /// </summary>
    public static DuelModeBattleManager instance
    {
        get
        {
            if (null == s_instance)
            {
                s_instance = FindObjectOfType(typeof(DuelModeBattleManager)) as DuelModeBattleManager;
                if (null == s_instance)
                {
                    GameUtil.Log("DuelModeBattleManager Fail to Get");
                }
            }

            return s_instance;
        }
    }

    public GameObject _objectGameManager;
    public GameObject _objectBattleReadyWindow;
    public GameObject _objectWidgetMain;
    public Transform _transformBattleReadyHighPanel;
    public string _prefabsTitleNameRed;
    public string _prefabsTitleNameBlue;
    public Vector3 _titlePosRed;
    public Vector3 _titlePosBlue;

    private GameObject _objectTitleBlue;
    private GameObject _objectTitleRed;
    private GameObject _objectDuelMatchEffect;
    private DuelModeBattleState _duelModeBattleState;

    /// <summary>
    /// _objectDuelMatchEffect is created only here and only in these four modes, and
    /// DuelBattleProcess uses it for INIT, MATCH_EFFECT and DECK_SETTING.
    /// </summary>
    private void Awake()
    {
        if (BattlePlayManager.IsDuelBattlePlayMode() == true ||
            BattlePlayManager.IsDuelBattleHistoryMode() == true ||
            BattlePlayManager.IsNewStarDuelPlayMode() == true ||
            BattlePlayManager.IsNewStarDuelHistoryMode() == true)
        {
            GameObject _matchEffectPrefab = Resources.Load("Prefabs/Effect/DuelMatchEffect", typeof(GameObject)) as GameObject;
            _objectDuelMatchEffect = Instantiate(_matchEffectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _matchEffectTr = _objectDuelMatchEffect.transform;
            _matchEffectTr.parent = _transformBattleReadyHighPanel;
            _matchEffectTr.localPosition = Vector3.zero;
            _matchEffectTr.localScale = Vector3.one;
            // Kept hidden until DMBS_INIT turns it on.
            _objectDuelMatchEffect.SetActive(false);

            // The chain is started before the titles are created; this works because
            // SetDelayProcess yields on its WaitForSeconds before any state reads the titles.
            DuelBattleProcess(DuelModeBattleState.DMBS_INIT);

            // GetEffect returns null for a null or empty prefab name, so either title may be
            // absent; each later use checks for null.
            _objectTitleBlue = GetEffect(_prefabsTitleNameBlue);
            if (_objectTitleBlue != null)
            {
                _objectTitleBlue.transform.localPosition = _titlePosBlue;
                _objectTitleBlue.SetActive(false);
            }

            _objectTitleRed = GetEffect(_prefabsTitleNameRed);
            if (_objectTitleRed != null)
            {
                _objectTitleRed.transform.localPosition = _titlePosRed;
                _objectTitleRed.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The state is stored first because SetDelayProcess reads _duelModeBattleState after its wait
    /// to pick the next step, so a state set during that wait changes where the chain goes.
    /// BATTLE_START starts no coroutine, so the chain ends there.
    /// </summary>
    public void DuelBattleProcess(DuelModeBattleState _state)
    {
        _duelModeBattleState = _state;

        switch (_duelModeBattleState)
        {
            case DuelModeBattleState.DMBS_INIT:
                _objectDuelMatchEffect.SetActive(true);
                // Even a zero delay yields once, so the level-change check starts on a later
                // frame.
                StartCoroutine("SetDelayProcess", 0f);
                break;

            case DuelModeBattleState.DMBS_MATCH_EFFECT:
                _objectDuelMatchEffect.SendMessage("PlayAnim");
                _objectDuelMatchEffect.SendMessage("PlayVoice");
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._duelMatchEffect);
                // Gives the match animation and voice three seconds before the ready view and deck
                // setting.
                StartCoroutine("SetDelayProcess", 3f);
                break;

            case DuelModeBattleState.DMBS_DECK_SETTING:
                _objectDuelMatchEffect.SetActive(false);
                if (_objectTitleBlue != null)
                    _objectTitleBlue.SetActive(true);
                if (_objectTitleRed != null)
                    _objectTitleRed.SetActive(true);

                _objectWidgetMain.SetActive(true);
                _objectWidgetMain.SendMessage("SetShow", 0f);
                // Placement of the characters starts 0.2 seconds after the widgets are shown.
                StartCoroutine("SetDelayProcess", 0.2f);
                break;

            case DuelModeBattleState.DMBS_BATTLE_START:
                if (_objectTitleBlue != null)
                    _objectTitleBlue.SetActive(false);
                if (_objectTitleRed != null)
                    _objectTitleRed.SetActive(false);

                // Last step: hides the titles and sends OnCompleteBattleScript to the game
                // manager.
                _objectGameManager.SendMessage("OnCompleteBattleScript");
                break;
        }
    }

    /// <summary>
    /// After waiting _sec seconds, advances from whatever state is current at that moment; a state
    /// with no case here ends the chain.
    /// </summary>
    private IEnumerator SetDelayProcess(float _sec)
    {
        yield return new WaitForSeconds(_sec);

        switch (_duelModeBattleState)
        {
            case DuelModeBattleState.DMBS_INIT:
                // Holds the match effect, checking once per frame, until the loading manager no
                // longer reports a level change.
                while (LoadingManager.IsNotChangeLevel() == true)
                    yield return null;

                DuelBattleProcess(DuelModeBattleState.DMBS_MATCH_EFFECT);
                break;

            case DuelModeBattleState.DMBS_MATCH_EFFECT:
                // The game manager switches to the ready view before DECK_SETTING shows the main
                // widget.
                _objectGameManager.SendMessage("SetBattleReadyView");
                DuelBattleProcess(DuelModeBattleState.DMBS_DECK_SETTING);
                break;

            case DuelModeBattleState.DMBS_DECK_SETTING:
                StartCoroutine("DuelDeckSettingProcess");
                break;
        }
    }

    /// <summary>
    /// Puts one character into the team's duel deck, tells the ready window which side and grid
    /// position to animate, then has it refresh that team's set-effect list.
    /// </summary>
    private void SetDeckSetting(BattlePlayData _battlePlayData, SimpleBattleData _battleData)
    {
        _battlePlayData.SetDuelDeckChar(_battleData);

        if (_battlePlayData.GetTeam() == TeamType.TEAM_BLUE)
            _objectBattleReadyWindow.SendMessage("OnBlueCharDeckInByPosition", _battleData._position);
        else
            _objectBattleReadyWindow.SendMessage("OnRedCharDeckInByPosition", _battleData._position);

        _objectBattleReadyWindow.SendMessage("UpdateSetEffectList", _battlePlayData.GetTeam());
    }

    /// <summary>
    /// Places the teams in turn by sequence (blue[0], red[0], blue[1], red[1] and so on), waiting
    /// 0.3 seconds after each. Example: 3 blue and 2 red entries give 5 placements, ending with
    /// blue[2], about 1.5 seconds in all. With both lists empty there is no wait and BATTLE_START
    /// follows at once.
    /// </summary>
    private IEnumerator DuelDeckSettingProcess()
    {
        float _delaySec = 0.3f;

        List<SimpleBattleData> _blueSimpleDataList = GetSimpleDataList(TeamType.TEAM_BLUE);
        List<SimpleBattleData> _redSimpleDataList = GetSimpleDataList(TeamType.TEAM_RED);

        // Ascending _sequence sets the placement order; List.Sort is not stable, so entries with
        // equal _sequence have no fixed order.
        _blueSimpleDataList.Sort((SimpleBattleData x, SimpleBattleData y) => x._sequence.CompareTo(y._sequence));
        _redSimpleDataList.Sort((SimpleBattleData x, SimpleBattleData y) => x._sequence.CompareTo(y._sequence));

        BattlePlayData _redPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
        BattlePlayData _bluePlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);

        int _count = Mathf.Max(_blueSimpleDataList.Count, _redSimpleDataList.Count);
        for (int i = 0; i < _count; ++i)
        {
            if (i < _blueSimpleDataList.Count)
            {
                SetDeckSetting(_bluePlayData, _blueSimpleDataList[i]);
                yield return new WaitForSeconds(_delaySec);
            }

            if (i < _redSimpleDataList.Count)
            {
                SetDeckSetting(_redPlayData, _redSimpleDataList[i]);
                yield return new WaitForSeconds(_delaySec);
            }
        }

        DuelBattleProcess(DuelModeBattleState.DMBS_BATTLE_START);
    }

    /// <summary>
    /// Chooses the deck source by mode, checked in the same order as Awake; blue comes from the
    /// player's deck or the history's blue side, red from the enemy or the history's red side. Any
    /// other mode or team gives an empty list, and the placement loop then does nothing.
    /// </summary>
    private List<SimpleBattleData> GetSimpleDataList(TeamType _type)
    {
        if (BattlePlayManager.IsDuelBattlePlayMode() == true)
        {
            if (_type == TeamType.TEAM_BLUE)
                return CharDeckManager.GetDuelDeckToSimpleBattleDataList();
            if (_type == TeamType.TEAM_RED)
                return DuelModeManager.GetEnemySimpleBattleData();
        }
        else if (BattlePlayManager.IsDuelBattleHistoryMode() == true)
        {
            DuelHistoryBasic _history = BattlePlayManager.GetDuelHistoryBasic();
            if (_type == TeamType.TEAM_BLUE)
                return _history.GetBlueBattleDeck();
            if (_type == TeamType.TEAM_RED)
                return _history.GetRedBattleDeck();
        }
        else if (BattlePlayManager.IsNewStarDuelPlayMode() == true)
        {
            if (_type == TeamType.TEAM_BLUE)
                return CharDeckManager.GetNewStarDuelDeckToSimpleBattleDataList();
            if (_type == TeamType.TEAM_RED)
                return NewStarDuelManager.GetEnemySimpleBattleData();
        }
        else if (BattlePlayManager.IsNewStarDuelHistoryMode() == true)
        {
            NewStarDuelHistoryBasic _history = BattlePlayManager.GetNewStarDuelHistoryBasic();
            if (_type == TeamType.TEAM_BLUE)
                return _history.GetBlueBattleDeck();
            if (_type == TeamType.TEAM_RED)
                return _history.GetRedBattleDeck();
        }

        return new List<SimpleBattleData>();
    }

    /// <summary>
    /// Loads the prefab from a bundle, resets its local scale, position and rotation, and returns
    /// it hidden; a null or empty name returns null without loading.
    /// </summary>
    private GameObject GetEffect(string _prefabsName)
    {
        if (string.IsNullOrEmpty(_prefabsName) == true)
            return null;

        GameObject _effectObject = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _prefabsName);
        Transform _tr = _effectObject.transform;
        _tr.localScale = Vector3.one;
        _tr.localPosition = Vector3.zero;
        _tr.localEulerAngles = Vector3.zero;
        _effectObject.SetActive(false);

        return _effectObject;
    }
}
