/*
 * Shows the remaining time of the rate-up event tied to a card scout tab, refreshing once per
 * second. SetTabIndex finds the event whose rounded banner code equals the tab and starts the
 * countdown. When the time runs out or the event stops being live, the tab number goes back to the
 * shop window through a ScoutRateUpTimeOut message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class ScoutShopTabRateUpRemainTimeCheck : MonoBehaviour
{
    public GameObject _objectScoutShopWindow;
    public GameObject _objectEnd;
    public UILabel _labelRemainTime;

    private EventDateData _eventDateData;

    void SetTabIndex(int _tab)
    {
        // Cleared first, so tabs below 6 or tabs with no matching event start no countdown.
        _eventDateData = null;
        if (_tab >= 6) // 카드 스카웃 TAB Index
        {
            List<EventDateData> eventList = EventDateManager.GetEventListByType(EventType.ET_SCOUTTEN_TOURCHANGE);

            for (int i = 0, max = eventList.Count; i < max; ++i)
            {
                EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)eventList[i].GetCode());

                if (eventDataBasic == null) continue;

                if (_tab != Mathf.RoundToInt(eventDataBasic._magicValue1)) continue;

                _eventDateData = eventList[i];

                // Starts a countdown for each matching event; each reads the field, so all of them
                // use the last match.
                StartCoroutine("CheckRateUpRemainTimeCheck");
            }
        }
    }

    void OnDisable()
    {
        _eventDateData = null;
        StopAllCoroutines();
    }

    IEnumerator CheckRateUpRemainTimeCheck()
    {
        if (_eventDateData == null) yield break;

        StringBuilder _sb = new StringBuilder();
        // CheckChangeEvent runs before the remaining seconds are read once; after that the count
        // is decremented locally.
        _eventDateData.CheckChangeEvent();
        int _seconds = _eventDateData.GetEventRemainSec();

        int _day = 0;
        int _hour = 0;
        int _min = 0;
        int _sec = 0;

        while (true)
        {
            // The builder is emptied each tick, because Replace changed the previous text in
            // place.
            _sb.Length = 0;

            if (_eventDateData.IsLiveEvent())
            {
                // One or more days shows only the day count with the end marker hidden. Under a
                // day it shows hours and minutes, then minutes, then a fixed text for the final
                // seconds, with the end marker shown.
                _day = GameUtil.GetRemainDay(_seconds);
                _sb.Append(LocalTextData.GetLocalText(2309));
                if (_day > 0)
                {
                    _labelRemainTime.text = _sb.Replace("@", string.Format("{0}{1}", _day.ToString(), LocalTextData.GetLocalText(11))).ToString();
                    _objectEnd.SetActive(false);
                }
                else
                {
                    _hour = GameUtil.GetRemainHour(_seconds);
                    _min = GameUtil.GetRemainMin(_seconds);
                    _sec = GameUtil.GetRemainSec(_seconds);
                    
                    if(_hour > 0)
                    {
                        _labelRemainTime.text = _sb.Replace("@", string.Format("{0}{1} {2}{3}", _hour, LocalTextData.GetLocalText(10),  _min, LocalTextData.GetLocalText(9))).ToString();
                    }
                    else if(_min > 0)
                    {
                        _labelRemainTime.text = _sb.Replace("@", string.Format("{0}{1}", _min.ToString(), LocalTextData.GetLocalText(9))).ToString();
                    }
                    else if(_sec > 0)
                    {
                        _labelRemainTime.text = _sb.Replace("@", LocalTextData.GetLocalText(1418)).ToString();
                    }
                    else
                    {
                        ScoutRateUpTimeOut();
                        yield break;
                    }

                    _objectEnd.SetActive(true);
                }

                // The event's live state is still checked each tick, so an event that ends early
                // stops the countdown.
                _seconds--;
            }
            else
            {
                ScoutRateUpTimeOut();
                yield break;
            }
            yield return new WaitForSeconds(1f);

        }
    }
    
    /// <summary>
    /// Sends the goods tab from the event's rounded _magicValue1, and only while the shop window is
    /// active in the hierarchy.
    /// </summary>
    void ScoutRateUpTimeOut()
    {
        if (_eventDateData != null)
        {
            EventDataBasic eventDataBasic = EventData.GetEventDataBasicByCode((int)_eventDateData.GetCode());
            
            if(eventDataBasic != null)
            {
                int goodsTab = Mathf.RoundToInt(eventDataBasic._magicValue1);

                if(_objectScoutShopWindow.activeInHierarchy)
                {
                    _objectScoutShopWindow.SendMessage("ScoutRateUpTimeOut", goodsTab);
                }
            }
        }
    }
}
