/*
 * Switches the recovery window between the event list and the skill book resolve view, setting the
 * title for each. Grid rows call OpenResolveWindow, SetEventIndex and SetSkillBookCode in that
 * order. The last two are only relayed to the char resolve object, which OpenResolveWindow has
 * just activated.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecoveryRewardWindow : MonoBehaviour
{
    public GameObject _objectRecoveryPanel;
    public GameObject _objectResolvePanel;

    public GameObject _objectRecovery;
    public GameObject _objectResolve;

    public GameObject _objectCharResolve;

    public UILabel _labelTitle;

    void SetRecoveryRewardData()
    {
        List <EventDateData> _eventData = EventDateManager.GetEventListByType((int)EventGroupType.EVENT_MAGIC, (int)EventType.EVENT_RECOVERY_REWARD_TYPE);

        _labelTitle.text = LocalTextData.GetLocalText(6749);

        _objectRecoveryPanel.SetActive(true);
        _objectResolvePanel.SetActive(false);
        _objectCharResolve.SetActive(false);

        _objectRecovery.SendMessage("SetEventData", _eventData);
    }

    void OpenResolveWindow(List<CharInvenBasic> _charInvenBasicList)
    {
        _labelTitle.text = LocalTextData.GetLocalText(6750);

        _objectRecoveryPanel.SetActive(false);
        _objectResolvePanel.SetActive(true);
        _objectCharResolve.SetActive(true);

        _objectResolve.SendMessage("SetData", _charInvenBasicList);
    }

    void SetEventIndex(uint _eventindex)
    {
        _objectCharResolve.SendMessage("SetEventIndex", _eventindex);
    }

    void SetSkillBookCode(int _skillBookCode)
    {
        _objectCharResolve.SendMessage("SetSkillBookCode", _skillBookCode);
    }

    void OnSelectTrigger(uint _index)
    {
        // Registers this window as the resolve object's trigger before the index is passed on.
        _objectCharResolve.SendMessage("SetObjectTrriger", gameObject);
        _objectCharResolve.SendMessage("SetResolveData", _index);
    }
}
