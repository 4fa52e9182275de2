/*
 * Fills one pooled history row from a season or new-star record and reports review clicks back to
 * the grid that created it. The grid sends SetEventTrigger once, then SetDuelHistory or
 * SetNewStarDuelHistory each time the row is refreshed. Each of these works out the opponent's
 * name and the win or loss from the side the local user played, builds the rating text and shows
 * how long ago the battle was. The record's UI state drives the New badge: 1 plays the slide-in
 * once and becomes 2, 2 keeps the badge without animation, and a review click resets it to 0.
 */
using UnityEngine;
using System;

public class DuelHistoryGridItem : MonoBehaviour
{
    public Animation _anim;
    public string _animName;
    public Transform _animTransform;
    /// <summary>
    /// Start offset for the slide-in animation; rows that are not animating sit at zero.
    /// </summary>
    public Vector3 _outPos;

    public GameObject _objectUINew;

    public UISprite _spriteBattleResult;
    public UILabel _labelUserName;
    public UILabel _labelBattleResult;
    public UILabel _labelIncreaceValue;
    public UILabel _labelTime;

    public Color _colorwinTop;
    public Color _colorwinBot;

    public Color _colorLoseTop;
    public Color _colorLoseBot;

    public string _uiWinSpriteName = "bg_win";
    public string _uiLoseSpriteName = "bg_lose";

    /// <summary>
    /// Grid object set by SetEventTrigger; it receives OnSelectItemDuel or OnSelectItemNewStarDuel
    /// on review clicks.
    /// </summary>
    private GameObject _objectEventTrigger;

    private DuelHistoryBasic _duelHistoryBasic;
    private NewStarDuelHistoryBasic _newStarDuelHistoryBasic;
    /// <summary>
    /// Reused by GetStringIncreaceValue and emptied at the start of each call.
    /// </summary>
    private System.Text.StringBuilder _sb = new System.Text.StringBuilder();

    //-----------------------------------------------------------------------
    //	Desc : 이벤트 콜백 등록
    //-----------------------------------------------------------------------
    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    //-----------------------------------------------------------------------
    //	Desc : 시즌전 히스토리 설정
    //-----------------------------------------------------------------------
    private void SetDuelHistory(DuelHistoryBasic _basic)
    {
        _duelHistoryBasic = _basic;

        // Setting state 2 here makes the animation play only the first time the record is shown,
        // even though pooled rows are refreshed many times while scrolling.
        if (_duelHistoryBasic.GetUIState() == 1)
        {
            _animTransform.localPosition = _outPos;
            _anim.Play(_animName);
            _objectUINew.SetActive(true);
            _duelHistoryBasic.SetUIState(2);
        }
        else if (_duelHistoryBasic.GetUIState() == 2)
        {
            _animTransform.localPosition = Vector3.zero;
            _objectUINew.SetActive(true);
        }
        else
        {
            _animTransform.localPosition = Vector3.zero;
            _objectUINew.SetActive(false);
        }

        _labelUserName.text = string.Empty;
        // When the user is on the blue side, the opponent is red and win team 1 is a win; the red
        // branch mirrors this with win team 2. If neither index matches, the name stays empty and
        // the result sprite and labels keep what they last showed.
        if (_duelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
        {
            _labelUserName.text = _duelHistoryBasic.GetRedID();
            if (_duelHistoryBasic.GetWinTeam() == 1)
            {
                // Text code 144 goes with the win sprite and colours, and 145 with the lose ones.
                SetInfo(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _duelHistoryBasic.GetBlueIncreaceRating()));
            }
            else
            {
                SetInfo(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _duelHistoryBasic.GetBlueIncreaceRating()));
            }
        }
        else if (_duelHistoryBasic.GetRedIndex() == UserDataManager.UserData.GetUserIndex())
        {
            _labelUserName.text = _duelHistoryBasic.GetBlueID();
            if (_duelHistoryBasic.GetWinTeam() == 2)
            {
                SetInfo(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _duelHistoryBasic.GetRedIncreaceRating()));
            }
            else
            {
                SetInfo(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _duelHistoryBasic.GetRedIncreaceRating()));
            }
        }
        SetBattleTime();
    }

    //-----------------------------------------------------------------------
    //	Desc : 뉴스타 히스토리 설정
    //-----------------------------------------------------------------------
    private void SetNewStarDuelHistory(NewStarDuelHistoryBasic _basic)
    {
        _newStarDuelHistoryBasic = _basic;

        if (_newStarDuelHistoryBasic.GetUIState() == 1)
        {
            _animTransform.localPosition = _outPos;
            _anim.Play(_animName);
            _objectUINew.SetActive(true);
            _newStarDuelHistoryBasic.SetUIState(2);
        }
        else if(_newStarDuelHistoryBasic.GetUIState() == 2)
        {
            _animTransform.localPosition = Vector3.zero;
            _objectUINew.SetActive(true);
        }
        else
        {
            _animTransform.localPosition = Vector3.zero;
            _objectUINew.SetActive(false);
        }

         // Same side and result logic as SetDuelHistory, except that the name label is not emptied
         // first.
         if (_newStarDuelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
         {
             _labelUserName.text = _newStarDuelHistoryBasic.GetRedID();
             if (_newStarDuelHistoryBasic.GetWinTeam() == 1)
             {
                 SetInfo(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _newStarDuelHistoryBasic.GetBlueIncreaceRating()));
             }
             else
             {
                 SetInfo(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _newStarDuelHistoryBasic.GetBlueIncreaceRating()));
             }
         }
         else if (_newStarDuelHistoryBasic.GetRedIndex() == UserDataManager.UserData.GetUserIndex())
         {
             _labelUserName.text = _newStarDuelHistoryBasic.GetBlueID();
             if (_newStarDuelHistoryBasic.GetWinTeam() == 2)
             {
                 SetInfo(_uiWinSpriteName, 144, _colorwinTop, _colorwinBot, GetStringIncreaceValue(true, _newStarDuelHistoryBasic.GetRedIncreaceRating()));
             }
             else
             {
                 SetInfo(_uiLoseSpriteName, 145, _colorLoseTop, _colorLoseBot, GetStringIncreaceValue(false, _newStarDuelHistoryBasic.GetRedIncreaceRating()));
             }
         }

         SetBattleTime();
    }

    //-----------------------------------------------------------------------
    //	Desc : 랭킹 포인트 스트링 값 가져오기
    //-----------------------------------------------------------------------
    private string GetStringIncreaceValue(bool _isWin, int _increaceRating)
    {
        // Appends local text 1406, then the change: zero gives " -", a win with 15 gives "+15" and
        // a loss with 12 gives "-12". The sign comes from _isWin, not from the value.
        _sb.Length = 0;
        _sb.Append(LocalTextData.GetLocalText(1406));

        if (_increaceRating == 0)
            _sb.Append(" -");
        else if (_isWin)
            _sb.Append("+").Append(_increaceRating.ToString());
        else
            _sb.Append("-").Append(_increaceRating.ToString());

        return _sb.ToString();
    }

    //-----------------------------------------------------------------------
    //	Desc : 그리드 UI 정보
    //-----------------------------------------------------------------------
    private void SetInfo(string _spriteName, int _resultLocalCode, Color _top, Color bot, string _value)
    {
        // The result label and the rating label share one gradient, so both take the win or lose
        // colours.
        _spriteBattleResult.spriteName = _spriteName;
        _labelBattleResult.text = LocalTextData.GetLocalText(_resultLocalCode);
        _labelBattleResult.gradientTop = _top;
        _labelBattleResult.gradientBottom = bot;

        _labelIncreaceValue.text = _value;
        _labelIncreaceValue.gradientTop = _top;
        _labelIncreaceValue.gradientBottom = bot;
    }
    
    //-----------------------------------------------------------------------
    //	Desc : 전투 날짜
    //-----------------------------------------------------------------------
    private void SetBattleTime()
    {
        long totalSeconds = 0;

        // Reads the record field that matches the current mode; the other field may never have
        // been set for this row.
        if (BattlePlayManager.IsDuelBattleMainMode())
            totalSeconds = _duelHistoryBasic.GetDateSeconds();
        else if (BattlePlayManager.IsNewStarDuelMainMode())
            totalSeconds = _newStarDuelHistoryBasic.GetDateSeconds();

        // The long is cast to int before it builds the TimeSpan.
        TimeSpan ts = new TimeSpan(0, 0, 0, (int)totalSeconds);

        string timeString = string.Empty;

        // Only the largest non-zero unit is shown, and it is truncated: 90000 seconds is 1 day 1
        // hour and shows as 1 day, 3725 seconds shows as 1 hour, and under 60 seconds shows local
        // text 1418.
        if (ts.Days > 0)
            timeString = string.Format("{0}{1}", ts.Days.ToString(), LocalTextData.GetLocalText(2012)); //일
        else if (ts.Hours > 0)
            timeString = string.Format("{0}{1}", ts.Hours.ToString(), LocalTextData.GetLocalText(2011)); //시간
        else if (ts.Minutes > 0)
            timeString = string.Format("{0}{1}", ts.Minutes.ToString(), LocalTextData.GetLocalText(2010)); //분
        else
            timeString = LocalTextData.GetLocalText(1418); //지금
        
        _labelTime.text = timeString;
    }

    //-----------------------------------------------------------------------
    //	Desc : 리뷰 버튼 클릭
    //-----------------------------------------------------------------------
    public void OnClickReview()
    {
        // Sends the record to the grid for the deck lookup, then clears its New state so that a
        // later refresh of this pooled row shows a plain row.
        if (BattlePlayManager.IsDuelBattleMainMode())
        {
            if (_objectEventTrigger != null && _duelHistoryBasic != null)
                _objectEventTrigger.SendMessage("OnSelectItemDuel", _duelHistoryBasic);

            if (_duelHistoryBasic.GetUIState() != 0)
            {
                _duelHistoryBasic.SetUIState(0);
                _objectUINew.SetActive(false);
            }                
        }
        else if (BattlePlayManager.IsNewStarDuelMainMode())
        {
            if (_objectEventTrigger != null && _newStarDuelHistoryBasic != null)
                _objectEventTrigger.SendMessage("OnSelectItemNewStarDuel", _newStarDuelHistoryBasic);

            if (_newStarDuelHistoryBasic.GetUIState() != 0)
            {
                _newStarDuelHistoryBasic.SetUIState(0);
                _objectUINew.SetActive(false);
            }
        }
    }
}
