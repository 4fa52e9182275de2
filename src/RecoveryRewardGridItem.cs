/*
 * Shows one recovery reward event: the character it applies to, its reward text, a live countdown
 * and a button. SetData, reached by message, reads the event's entry, whose three magic values
 * give the character, the skill book code and the reward text id. It then sets the button from the
 * player's inventory and from RecoveryRewardManager. A coroutine ticks the remaining time once a
 * second and disables the button at zero. The button hands the matching characters, the event
 * index and the book code to the event target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class RecoveryRewardGridItem : MonoBehaviour
{
    public UILabel _RecoveryCharacterName;
    public UILabel _RecoveryRewardInfo;
    public UILabel _LimitTime;

    public GameObject _objectButton;
    public GameObject _objectItem;
    public GameObject _objectDot;

    GameObject _eventTriggerObject;

    List<CharInvenBasic> _charInvenBasicList;
    int _skillBookCode;

    EventDateData _eventDateData;

    void SetEventTrigger(GameObject _object)
    {
        _eventTriggerObject = _object;
    }

    void SetData(EventDateData _eventData)
    {
        if (_eventData == null)
        {
            _objectItem.SetActive(false);
            return;
        }

        _eventDateData = _eventData;

        // Rows are reused for other events, so the previous countdown is stopped before a new one
        // starts.
        StopCoroutine("ProcessRemainTime");

        EventDataBasic _basic = EventData.GetEventDataBasicByCode((int)_eventDateData.GetCode());

        CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(Convert.ToInt32(_basic._magicValue1));
        _skillBookCode = (int)_basic._magicValue2;

        _RecoveryCharacterName.text = _charBasic._name;
        _RecoveryRewardInfo.text = LocalTextData.GetLocalText(Convert.ToInt32(_basic._magicValue3));;

        // The button is enabled only when the player holds a character with this unique code whose
        // skill level is not zero.
        CheckInvenCharCode(_charBasic.GetUniqueCode());

        // 이벤트를 선택했는지 체크
        if (RecoveryRewardManager.IsRecoveryEventData(_eventDateData.GetIndex()))
        {
            // An event already recorded in RecoveryRewardManager overrides the inventory result
            // with a disabled button.
            SetButtonState(false, 6755);
        }

        StartCoroutine("ProcessRemainTime");
    }

    IEnumerator ProcessRemainTime()
    {
        int _sec = 0;
        int _min = 0;
        int _hour = 0;
        int _day = 0;

        int _remainSec = EventDateManager.GetEventRemainSecByTypeAndIndex((byte)EventGroupType.EVENT_MAGIC, _eventDateData.GetIndex());

        // For example, 90061 remaining seconds gives 90061 / 86400 = 1.04, so 1 day.
        _day = (int)(_remainSec / 86400f);
        if (_day <= 0)
        {
            _day = 0;
        }

        _hour = GameUtil.GetRemainHour(_remainSec);
        if (_hour <= 0)
        {
            _hour = 0;
        }

        _min = GameUtil.GetRemainMin(_remainSec);
        if (_min <= 0)
        {
            _min = 0;
        }

        _sec = GameUtil.GetRemainSec(_remainSec);
        if (_sec <= 0)
        {
            _sec = 0;
        }

        StringBuilder _sb = new StringBuilder();

        while (true)
        {
            _sb.Length = 0;

            if (_day > 0)
            {
                _sb.Append(_day.ToString()).Append(LocalTextData.GetLocalText(11));
            }
            _sb.Append(_hour.ToString()).Append(LocalTextData.GetLocalText(10));
            _sb.Append(_min.ToString()).Append(LocalTextData.GetLocalText(9));
            // Seconds are shown only when less than a day is left; with days left the label stops
            // at minutes.
            if (_day <= 0)
            {
                _sb.Append(_sec.ToString()).Append(LocalTextData.GetLocalText(8));
            }

            _LimitTime.text = _sb.ToString();

            // 만료 되면
            if (_day <= 0 && _hour <= 0 && _min <= 0 && _sec <= 0)
            {
                SetButtonState(false, 6764);
                break;
            }

            yield return new WaitForSeconds(1);

            // Counts down locally with borrowing: 0h 1m 0s becomes 0h 0m 59s after one tick.
            _sec--;
            if (_sec < 0)
            {
                _sec += 60;
                _min--;
                if (_min < 0)
                {
                    _min += 60;
                    _hour--;

                    //day도 계산
                    if (_hour < 0)
                    {
                        _hour += 24;
                        _day--;

                        if (_day < 0)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    void CheckInvenCharCode(int _charUniqueCode)
    {
        _charInvenBasicList = CharSkilllevelCheck(CharInvenManager.GetCharInvenListByUniqueCode(_charUniqueCode));

        if (_charInvenBasicList.Count > 0)
        {
            SetButtonState(true, 6750);
        }
        else
        {
            SetButtonState(false, 6754);
        }
    }

    void SetButtonState(bool _active, int _textNumber)
    {
        _objectDot.SetActive(_active);
        _objectButton.SendMessage("SetText", LocalTextData.GetLocalText(_textNumber));
        _objectButton.SendMessage("SetButtonEnable", _active);
    }

    List<CharInvenBasic> CharSkilllevelCheck(List<CharInvenBasic> _invenBasicList)
    {
        // Keeps only characters whose skill level is not zero; these are the ones the resolve
        // window receives.
        return _invenBasicList.FindAll(r => r.GetSkillLevel() != 0);
    }

    public void OnClickSkillBookResolveButton()
    {
        // Sent first because it activates the resolve panel that the event index and book code are
        // then relayed to.
        _eventTriggerObject.SendMessage("OpenResolveWindow", _charInvenBasicList);
        _eventTriggerObject.SendMessage("SetEventIndex", _eventDateData.GetIndex());
        _eventTriggerObject.SendMessage("SetSkillBookCode", _skillBookCode);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            StopCoroutine("ProcessRemainTime");
        }
        else
        {
            // Restarting re-reads the remaining seconds from EventDateManager, so time spent
            // paused is counted.
            StartCoroutine("ProcessRemainTime");
        }
    }
}
