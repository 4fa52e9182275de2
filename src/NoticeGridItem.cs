/*
 * Draws one row of the notice list. The list sends SetEventTrigger once when the row is created,
 * then SetSelectBasicIndex before each SetNoticeBasic, so the highlight compares against the
 * current choice. SetNoticeBasic fills the icon, the new mark, the title colours and a
 * remaining-time label. A click forwards the row's notice to the trigger object as OnSelectItem.
 */
using System.Text;
using UnityEngine;

public class NoticeGridItem : MonoBehaviour
{
    public GameObject _objectIcon;
    public GameObject _objectNew;
    public GameObject _objectSelect;
    public UILabel _labelTitle;
    public UILabel _labelRemainSec;

    public Color _normalColorTop;
    public Color _normalColorBot; // 일반 공지사항
    public Color _newColorTop;
    public Color _newColorBot; // 신규 공지사항

    NoticeBasic _basic;
    GameObject _objectEventTrigger;

    /// <summary>
    /// Index of the notice currently selected in the list; the row is highlighted when its own
    /// notice has this index.
    /// </summary>
    uint _selectBasicIndex;
    string _iconPath = "LobbyGUI2*icon_npc2";
    StringBuilder _sb = new StringBuilder();

    void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    void SetSelectBasicIndex( uint _index )
    {
        _selectBasicIndex = _index;
    }

    void SetNoticeBasic (NoticeBasic _noticeBasic)
    {
        // Labels are cleared first, so a row given no notice shows blank text, with its icon, new
        // mark and highlight hidden.
        _labelTitle.text    = string.Empty;
        _labelRemainSec.text= string.Empty;

        _basic              = _noticeBasic;        
        
        if ( _basic == null )
        {
            _objectIcon.SetActive(false);
            _objectNew.SetActive(false);
            _objectSelect.SetActive(false);
        }
        else
        {
            _objectIcon.SetActive( true );
            _objectIcon.SendMessage("ChangeSpriteByPath", _iconPath);
            _objectSelect.SetActive( _basic._index == _selectBasicIndex );
            _objectNew.SetActive( _basic.IsNew( ) );

            if (_basic.IsNew() == true)
            {
                _labelTitle.gradientTop = _newColorTop;
                _labelTitle.gradientBottom = _newColorBot;
            }
            else
            {
                _labelTitle.gradientTop = _normalColorTop;
                _labelTitle.gradientBottom = _normalColorBot;
            }

            _labelTitle.text    = _basic._title;

            int _precessSec     = _basic.GetRemainSeconds( ); // 남은 시간이 0일 경우는 상시 이벤트이다.
            
            // Zero remaining seconds takes the fixed text 1613 instead of a countdown.
            if ( _precessSec == 0 )
            {
                _labelRemainSec.text = LocalTextData.GetLocalText(1613);
            }
            else
            {
                // The row's one builder is reused across refreshes, so it is emptied before each
                // new text.
                _sb.Length          = 0;

                int _remainDay      = GameUtil.GetRemainDay(_precessSec);

                // Text 1041 leads every countdown. With days left, only the days are shown. On the
                // last day, hours and minutes are shown, or just minutes when the hour part is
                // zero. Text 1418 is used when both the hour and minute parts are zero.
                if (_remainDay == 0) // 오늘 마감. 분으로 표현된다.
                {
                    int _remainHour = GameUtil.GetRemainHour(_precessSec);
                    int _remainMin  = GameUtil.GetRemainMin(_precessSec);

                    if (_remainHour == 0)
                    {
                        if (_remainMin == 0) // 1분 미만은 즉시로 표현한다.
                        {
                            _sb.Append(LocalTextData.GetLocalText(1041)).Append(" ").Append(LocalTextData.GetLocalText(1418));
                        }
                        else
                        {
                            _sb.Append(LocalTextData.GetLocalText(1041)).Append(" ").Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
                        }
                    }
                    else
                    {
                        _sb.Append(LocalTextData.GetLocalText(1041)).Append(" ").Append(_remainHour.ToString()).Append(LocalTextData.GetLocalText(10)).Append(_remainMin.ToString()).Append(LocalTextData.GetLocalText(9));
                    }
                }
                else
                {
                    _sb.Append(LocalTextData.GetLocalText(1041)).Append(" ").Append(_remainDay.ToString()).Append(LocalTextData.GetLocalText(11));
                }
                
                _labelRemainSec.text = _sb.ToString();
            }   
        }
    }
        
    public void OnClickItem()
    {
        if (_basic == null)
        {
            return;
        }

        // The click is forwarded only while the trigger exists and is active in the hierarchy; a
        // row with no notice ignores clicks.
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
        {
            _objectEventTrigger.SendMessage("OnSelectItem", _basic);
        }
    }
}
