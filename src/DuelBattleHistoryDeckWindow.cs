/*
 * Shows one recorded duel match in a history panel and can start a replay of it. A caller sends
 * SetOwnerDuelHistroyDeck or SetOwnerNewStarDuelHistroyDeck with a history record. That method
 * stores the record, forwards both decks to the deck objects, fills names, ratings and tier icons
 * with the local user's side in owner colours, picks the win or lose banner, and writes the
 * elapsed time. SetInfo, SetBattleTime and the replay button branch on the main mode that
 * BattlePlayManager reports, not on which setter was called. So the stored record must match that
 * mode.
 */
using UnityEngine;
using System.Text;

public class DuelBattleHistoryDeckWindow : MonoBehaviour
{
    public GameObject _objectBludeDeck = null;
    public GameObject _objectRedDeck = null;

    public UILabel _labelBlueName = null;
    public UILabel _labelRedName = null;

    public UILabel _labeBlueRating = null;
    public UILabel _labeRedRating = null;

    public Transform _tierIconParent = null;
    public Vector3 _tierIconPosBlue = Vector3.zero;
    public Vector3 _tierIconPosRed = Vector3.zero;
    public Vector3 _tierIconScale = Vector3.one;

    public UISprite _spriteBattleResult = null;
    public UILabel _labelBattleResult = null;
    public UILabel _labelIncreaceValue = null;

    public UILabel _labelTime = null;

    /// <summary>
    /// Banner sprite names that SetResult puts on _spriteBattleResult for a win or a loss.
    /// </summary>
    public string _uiWinSpriteName = "bg_win";
    public string _uiLoseSpriteName = "bg_lose";

    /// <summary>
    /// Gradient pairs: owner and enemy colours go on the name labels, and win and lose colours go
    /// on both result labels.
    /// </summary>
    public Color _colorOwnerTop;
    public Color _colorOwnerBot;
    public Color _colorEnermyTop;
    public Color _colorEnermyBot;
    public Color _colorwinTop;
    public Color _colorwinBot;
    public Color _colorLoseTop;
    public Color _colorLoseBot;

    /// <summary>
    /// Created in Awake and reused for every record; SetInfo sends tier data to them.
    /// </summary>
    GameObject _objectBlueTierIcon = null;
    GameObject _objectRedTierIcon = null;

    /// <summary>
    /// Only the field that matches the setter being called is assigned; the other keeps whatever it
    /// held before.
    /// </summary>
    DuelHistoryBasic _duelHistoryBasic = null;
    NewStarDuelHistoryBasic _newStarDuelHistoryBasic = null;
    GamePlayerInfoCardBasic _playerinfobasic = null;

    /// <summary>
    /// Reused builder, cleared by setting Length to 0 before each use instead of allocating a new
    /// one.
    /// </summary>
    StringBuilder _sb = new StringBuilder();

    /// <summary>
    /// Builds both tier icons from the same prefab, under _tierIconParent at the same scale,
    /// differing only in local position. SetInfo needs them to exist before any record is applied.
    /// </summary>
    void Awake()
    {
        _objectBlueTierIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/DuelTierIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        Transform _trans = _objectBlueTierIcon.transform;
        _trans.parent = _tierIconParent;
        _trans.localScale = _tierIconScale;
        _trans.localPosition = _tierIconPosBlue;

        _objectRedTierIcon = (GameObject)Instantiate(Resources.Load("Prefabs/Icon/DuelTierIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
        _trans = _objectRedTierIcon.transform;
        _trans.parent = _tierIconParent;
        _trans.localScale = _tierIconScale;
        _trans.localPosition = _tierIconPosRed;
    }

    /// <summary>
    /// Shows a regular duel record. The local user is found by comparing each side's index with the
    /// user's own index, blue first. If the user is on neither side, names, ratings, icons and the
    /// result banner keep their previous content, while the decks and the time are still updated.
    /// </summary>
    void SetOwnerDuelHistroyDeck(DuelHistoryBasic _basic)
    {
        _duelHistoryBasic = _basic;

        // Each deck object receives its list by message, so it must have a SetSimpleBattleDataList
        // handler, as DuelHistoryDeckGrid does.
        _objectBludeDeck.SendMessage("SetSimpleBattleDataList", _duelHistoryBasic.GetBlueBattleDeck());
        _objectRedDeck.SendMessage("SetSimpleBattleDataList", _duelHistoryBasic.GetRedBattleDeck());

        if (_duelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
        {
            SetInfo(_objectBlueTierIcon, _labelBlueName, _labeBlueRating, _duelHistoryBasic.GetBlueID(), _duelHistoryBasic.GetBlueRank(), _duelHistoryBasic.GetBlueRating(), _colorOwnerTop, _colorOwnerBot);
            SetInfo(_objectRedTierIcon, _labelRedName, _labeRedRating, _duelHistoryBasic.GetRedID(), _duelHistoryBasic.GetRedRank(), _duelHistoryBasic.GetRedRating(), _colorEnermyTop, _colorEnermyBot);

            // Win team 1 stands for the blue side here, so a blue owner wins only on 1; any other
            // value takes the lose banner with local text 145.
            if (_duelHistoryBasic.GetWinTeam() == 1)
            {
                // The rating change shown is always the owner's own: blue's in this branch, red's
                // in the branch below.
                SetResult(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _duelHistoryBasic.GetBlueIncreaceRating()));
            }
            else
            {
                SetResult(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _duelHistoryBasic.GetBlueIncreaceRating()));
            }
        }
        else if (_duelHistoryBasic.GetRedIndex() == UserDataManager.UserData.GetUserIndex())
        {
            SetInfo(_objectRedTierIcon, _labelRedName, _labeRedRating, _duelHistoryBasic.GetRedID(), _duelHistoryBasic.GetRedRank(), _duelHistoryBasic.GetRedRating(), _colorOwnerTop, _colorOwnerBot);
            SetInfo(_objectBlueTierIcon, _labelBlueName, _labeBlueRating, _duelHistoryBasic.GetBlueID(), _duelHistoryBasic.GetBlueRank(), _duelHistoryBasic.GetBlueRating(), _colorEnermyTop, _colorEnermyBot);

            // Mirror of the blue branch: a red owner wins only when the win team is 2.
            if (_duelHistoryBasic.GetWinTeam() == 2)
            {
                SetResult(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _duelHistoryBasic.GetRedIncreaceRating()));
            }
            else
            {
                SetResult(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _duelHistoryBasic.GetRedIncreaceRating()));
            }
        }

        // Runs last and reads the stored record again, chosen by the current mode, so the field
        // must already hold this record.
        SetBattleTime();
    }

    /// <summary>
    /// Same flow as SetOwnerDuelHistroyDeck, but for a NewStar record kept in
    /// _newStarDuelHistoryBasic; the regular duel field is not touched.
    /// </summary>
    void SetOwnerNewStarDuelHistroyDeck(NewStarDuelHistoryBasic _basic)
    {
        _newStarDuelHistoryBasic = _basic;

        _objectBludeDeck.SendMessage("SetSimpleBattleDataList", _newStarDuelHistoryBasic.GetBlueBattleDeck());
        _objectRedDeck.SendMessage("SetSimpleBattleDataList", _newStarDuelHistoryBasic.GetRedBattleDeck());

        if (_newStarDuelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
        {
            SetInfo(_objectBlueTierIcon, _labelBlueName, _labeBlueRating, _newStarDuelHistoryBasic.GetBlueID(), _newStarDuelHistoryBasic.GetBlueRank(), _newStarDuelHistoryBasic.GetBlueRating(), _colorOwnerTop, _colorOwnerBot);
            SetInfo(_objectRedTierIcon, _labelRedName, _labeRedRating, _newStarDuelHistoryBasic.GetRedID(), _newStarDuelHistoryBasic.GetRedRank(), _newStarDuelHistoryBasic.GetRedRating(), _colorEnermyTop, _colorEnermyBot);

            if (_newStarDuelHistoryBasic.GetWinTeam() == 1)
            {
                SetResult(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _newStarDuelHistoryBasic.GetBlueIncreaceRating()));
            }
            else
            {
                SetResult(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _newStarDuelHistoryBasic.GetBlueIncreaceRating()));
            }
        }
        else if (_newStarDuelHistoryBasic.GetRedIndex() == UserDataManager.UserData.GetUserIndex())
        {
            SetInfo(_objectRedTierIcon, _labelRedName, _labeRedRating, _newStarDuelHistoryBasic.GetRedID(), _newStarDuelHistoryBasic.GetRedRank(), _newStarDuelHistoryBasic.GetRedRating(), _colorOwnerTop, _colorOwnerBot);
            SetInfo(_objectBlueTierIcon, _labelBlueName, _labeBlueRating, _newStarDuelHistoryBasic.GetBlueID(), _newStarDuelHistoryBasic.GetBlueRank(), _newStarDuelHistoryBasic.GetBlueRating(), _colorEnermyTop, _colorEnermyBot);

            if (_newStarDuelHistoryBasic.GetWinTeam() == 2)
            {
                SetResult(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _newStarDuelHistoryBasic.GetRedIncreaceRating()));
            }
            else
            {
                SetResult(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _newStarDuelHistoryBasic.GetRedIncreaceRating()));
            }
        }

        SetBattleTime();
    }

    /// <summary>
    /// Builds the rating-change text: local text 1406 followed by the amount. The sign comes from
    /// _isWin, not from the value. A win of 15 gives "+15", a loss of 15 gives "-15", and 0 gives "
    /// -" whether won or lost.
    /// </summary>
    string GetStringIncreaceValue(bool _isWin, int _increaceRating)
    {
        _sb.Length = 0;

        _sb.Append(LocalTextData.GetLocalText(1406));
        if (_increaceRating == 0)
        {
            _sb.Append(" -");
        }
        else if (_isWin == true)
        {
            _sb.Append("+").Append(_increaceRating.ToString());
        }
        else
        {
            _sb.Append("-").Append(_increaceRating.ToString());
        }

        return _sb.ToString();
    }

    /// <summary>
    /// Fills one side's tier icon, name and rating. The tier lookup takes rank and rating together
    /// and uses the data of the current main mode. In any other mode the icon keeps its previous
    /// tier, but both labels are still written.
    /// </summary>
    void SetInfo(GameObject _objectIcon, UILabel _labelId, UILabel _labelRating, string _id, int _rank, int _rating, Color _idTop, Color _idBot)
    {
        if (BattlePlayManager.IsDuelBattleMainMode() == true)
        {
            DuelBattleTierBasic _tierBasic = DuelModeData.GetTierBasic(_rank, _rating);
            _objectIcon.SendMessage("SetDuelTierBasic", _tierBasic);
            _objectIcon.SendMessage("SetDuelRanking", _rank);
        }
        else if (BattlePlayManager.IsNewStarDuelMainMode() == true)
        {
            NewStarDuelTierBasic _tierBasic = NewStarDuelData.GetTierBasic(_rank, _rating);
            _objectIcon.SendMessage("SetNewStarDuelTierBasic", _tierBasic);
            _objectIcon.SendMessage("SetDuelRanking", _rank);
        }

        _labelId.text = _id;
        _labelId.gradientTop = _idTop;
        _labelId.gradientBottom = _idBot;

        _labelRating.text = _rating.ToString();
    }

    /// <summary>
    /// Both labels get the same gradient, so a win and a loss each use a single colour pair across
    /// the banner text and the rating change.
    /// </summary>
    void SetResult(string _spriteName, int _resultLocalCode, Color _top, Color bot, string _value)
    {
        _spriteBattleResult.spriteName = _spriteName;

        _labelBattleResult.text = LocalTextData.GetLocalText(_resultLocalCode);
        _labelBattleResult.gradientTop = _top;
        _labelBattleResult.gradientBottom = bot;

        _labelIncreaceValue.text = _value;
        _labelIncreaceValue.gradientTop = _top;
        _labelIncreaceValue.gradientBottom = bot;
    }

    //Set Time
    void SetBattleTime()
    {
        // The stored value is treated as a number of seconds, and only its largest non-zero unit
        // is shown. For example, 90000 seconds is 1 day 1 hour and shows "1" followed by local
        // text 2012, 3000 seconds shows "50" with text 2010, and anything under 60 seconds shows
        // text 1418 alone. Outside both modes the value stays 0 and takes that last case.
        long _date = 0;

        if (BattlePlayManager.IsDuelBattleMainMode() == true)
        {
            _date = _duelHistoryBasic.GetDateSeconds();
        }
        else if (BattlePlayManager.IsNewStarDuelMainMode() == true)
        {
            _date = _newStarDuelHistoryBasic.GetDateSeconds();
        }

        System.TimeSpan _ts = new System.TimeSpan(0, 0, 0, (int)_date);


        string _strTime = string.Empty;


        if (_ts.Days > 0)
        {
            _strTime = string.Format("{0}{1}", _ts.Days.ToString(), LocalTextData.GetLocalText(2012));
        }
        else if (_ts.Hours > 0)
        {
            _strTime = string.Format("{0}{1}", _ts.Hours.ToString(), LocalTextData.GetLocalText(2011));
        }
        else if (_ts.Minutes > 0)
        {
            _strTime = string.Format("{0}{1}", _ts.Minutes.ToString(), LocalTextData.GetLocalText(2010));
        }
        else
        {
            _strTime = LocalTextData.GetLocalText(1418);
        }

        _labelTime.text = _strTime;
    }

    /// <summary>
    /// Replay button handler; it dispatches by the current main mode and does nothing in any other
    /// mode.
    /// </summary>
    public void OnClickHitoryReplay()
    {
        if (BattlePlayManager.IsDuelBattleMainMode() == true)
        {
            SetDuelHistoryReplay();
        }
        else if (BattlePlayManager.IsNewStarDuelMainMode() == true)
        {
            SetNewStarDuelHistoryReplay();
        }
    }

    /// <summary>
    /// Refuses to replay a record saved under a battle balance version other than the current
    /// default data. It shows a message box with local text 2352 when the object manager exists,
    /// and returns before any battle state changes.
    /// </summary>
    void SetDuelHistoryReplay()
    {
        if(_duelHistoryBasic.GetBattleBalanceVersion() != GameDefaultData.Data._battleBalanceVersion)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2352), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // The random generator is created from the record's seed before the battle is initialized
        // and started, so all setup that follows draws from the recorded seed.
        PlayRandomManager.CreateRandom(_duelHistoryBasic.GetRandSeed());

        BattlePlayManager.Initialize();

        // The map comes from duel mode data, not from the record.
        int _mapIndex = DuelModeData.GetData()._duelBattleMapIndex;

        BattlePlayManager.SetBackgroundMapIndex(_mapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_HISTORY, true);
        // The record itself becomes the play data for the history battle mode set just above.
        BattlePlayManager.SetPlayDataDuelHistory(_duelHistoryBasic);

        //Start the battle.
        BattlePlayManager.StartBattle();

        //Load Scene
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    /// <summary>
    /// NewStar counterpart of SetDuelHistoryReplay, with the same version check and seeding order
    /// but NewStar map data, battle mode and play data.
    /// </summary>
    void SetNewStarDuelHistoryReplay()
    {
        if (_newStarDuelHistoryBasic.GetBattleBalanceVersion() != GameDefaultData.Data._battleBalanceVersion)
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2352), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        PlayRandomManager.CreateRandom(_newStarDuelHistoryBasic.GetRandSeed());

        BattlePlayManager.Initialize();

        int _mapIndex = NewStarDuelData.GetData()._newStarDuelBattleMapIndex;

        BattlePlayManager.SetBackgroundMapIndex(_mapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY, true);
        BattlePlayManager.SetPlayDataNewStarDuelHistory(_newStarDuelHistoryBasic);

        //Start the battle.
        BattlePlayManager.StartBattle();

        //Load Scene
        BlackScene.instance.SetFadeIn(LoadBattleViewScene);
    }

    /// <summary>
    /// Given to BlackScene's fade-in as its callback. It resets the repeat manager, then loads the
    /// battle view level asynchronously, using the UI map path of the background index set during
    /// replay setup.
    /// </summary>
    void LoadBattleViewScene()
    {
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");

        BattleRepeatManager.Initialize();

        //Load battle view Scene Level.

        LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }
}
