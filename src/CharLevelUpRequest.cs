/*
 * Builds a charLevelUp request from a list of character growth entries and, on success, applies
 * the result to local state. The constructor packs each target that has materials into nested JSON
 * and counts the non-zero material indexes in _useStuffCount. OnRequestParse writes each
 * per-target success type back into the caller's request objects, matching them by TargetIndex. It
 * then builds effect data, applies experience and removes materials for each target, deducts
 * _requireGold and reports the material count to a mission. The stored list is the caller's own
 * list, so changes to it before the response arrives change what parse applies.
 */
using System;
using System.Collections.Generic;

public class CharLevelUpRequest : WebRequestBasic
{
    /// <summary>
    /// Gold cost supplied by the caller. It is deducted locally, negated, only when the server
    /// reports success.
    /// </summary>
    private int _requireGold = 0;
    /// <summary>
    /// Total of non-zero material indexes sent across all targets. It is used as the progress
    /// amount for the growth mission.
    /// </summary>
    private int _useStuffCount = 0;
    /// <summary>
    /// Kept by reference so OnRequestParse can store results on the caller's objects.
    /// </summary>
    private List<CharGrowthUpRequestData> _requestList = null;
    public CharLevelUpRequest(List<CharGrowthUpRequestData> _requestList, int _gold, RequestCompleteDelegate _onDelegate)
    : base("charLevelUp", _onDelegate)
    {
        _requireGold = _gold;
        this._requestList = _requestList;
        // jsonCount numbers the outgoing target entries. stuffCount numbers materials inside one
        // entry and is reset for each target.
        int jsonCount = 0, stuffCount = 0;
        JSONObject list = new JSONObject();
        for (int i = 0; i < _requestList.Count; i++)
        {
            // Targets with index 0 or with an empty material list produce no entry, which keeps
            // the keys "0".."n-1" contiguous. For example, targets [5 with two materials, 0, 7
            // with none] yield a single entry "0" and list_count "1".
            if (_requestList[i].TargetIndex == 0)
            {
                continue;
            }

            if (_requestList[i]._stuffList.Count == 0)
            {
                continue;
            }

            JSONObject data = new JSONObject();
            data.AddField("inven_index", _requestList[i].TargetIndex.ToString());
            // Sent as the string "1" when the target is at max level, otherwise "0".
            data.AddField("max_level", (_requestList[i].IsTargetMaxLevel() == true) ? 1.ToString() : 0.ToString());
            stuffCount = 0;
            for (int j = 0; j < _requestList[i]._stuffList.Count; j++)
            {
                // Zero slots are skipped and not counted. A material list [12, 0, 14] gives keys
                // "0" and "1" and list_count "2".
                if (_requestList[i]._stuffList[j] == 0)
                {
                    continue;
                }

                _useStuffCount++;

                JSONObject innerData = new JSONObject();
                innerData.AddField("inven_index", _requestList[i]._stuffList[j].ToString());
                data.AddField((stuffCount++).ToString(), innerData);
            }

            data.AddField("list_count", stuffCount.ToString());
            list.AddField((jsonCount++).ToString(), data);
        }

        list.AddField("list_count", jsonCount.ToString());
        // Shape sent: inven_list → {"0": {inven_index, max_level, "0": {inven_index}, ...,
        // list_count}, ..., list_count}.
        _requestJson.AddField("inven_list", list);

        GameUtil.Log("사용된 재료 용병 갯수 : " + _useStuffCount);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case (int)CharGrowthResultype.CGRT_SUCCESS:
                // Only response children that carry inven_index are per-target results. Other
                // fields such as result are skipped.
                for (int i = 0, count = _json.Count; i < count; i++)
                {
                    JSONObject data = _json[i];
                    if (!data.HasField("inven_index"))
                    {
                        continue;
                    }

                    uint inven_index = Convert.ToUInt32(GetJsonToString(data, "inven_index"));
                    // The first request with a matching TargetIndex receives the success type, and
                    // any later duplicate is left unchanged.
                    for (int j = 0, jCount = _requestList.Count; j < jCount; j++)
                    {
                        if (_requestList[j].TargetIndex == inven_index)
                        {
                            _requestList[j].LevelUpSuceesType = (CharLevelUpSuccessType)Convert.ToUInt32(GetJsonToString(data, "success_type"));
                            break;
                        }
                    }
                }

                // This pass checks only TargetIndex, so a non-zero target that was sent without
                // materials still runs these steps.
                for (int i = 0, count = _requestList.Count; i < count; i++)
                {
                    if (_requestList[i].TargetIndex == 0)
                    {
                        continue;
                    }

                    _requestList[i].CreateGrowEffectWindowData();
                    _requestList[i].ApplyExpert();
                    CharInvenManager.RemoveInvenByClient(_requestList[i]._stuffList);
                }
                // Local gold is reduced by the amount the caller passed in, not by a value from
                // the response.
                UserDataManager.UserData.AddGoldByClient(-_requireGold);
                MissionManager.CompleteMission((int)(MissionEventType.MET_GROWUP_CHARACTER), 0, _useStuffCount);
                break;
            // Not enough gold shows a timed message box and returns before RequestComplete is
            // reached.
            case (int)CharGrowthResultype.CGRT_NOT_ENOUGHE_GOLD:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_TIMECLOSE));
                }
                return result;
        }
        // Success and every result not handled above go through RequestComplete, and its return
        // value becomes this method's result.
        return RequestComplete(result);
    }
}
