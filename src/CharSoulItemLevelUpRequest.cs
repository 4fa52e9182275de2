/*
 * Builds a soulItemLevelUp request from soul item growth entries and, on success, applies each
 * reported upgrade locally. The constructor packs targets that have materials into nested JSON and
 * counts the non-zero materials. OnRequestParse matches each response entry to a request by
 * TargetIndex and looks up the local item. It then builds effect data, removes materials, sets the
 * new code and expert values from the response and reports a per-item mission. After that loop it
 * deducts the caller's gold once and reports the total material count to a second mission.
 */
using System;
using System.Collections.Generic;

public class CharSoulItemLevelUpRequest : WebRequestBasic
{
    /// <summary>
    /// Gold cost supplied by the caller. It is deducted locally only on success.
    /// </summary>
    private int _requireGold = 0;
    /// <summary>
    /// Count of non-zero material indexes sent. It is used as the progress amount for the
    /// rune-count mission.
    /// </summary>
    private int _useStuffCount = 0;
    private List<SoulItemGrowthUpRequestData> _requestList = null;
    public CharSoulItemLevelUpRequest(List<SoulItemGrowthUpRequestData> _requestList, int _gold, RequestCompleteDelegate _onDelegate)
    : base("soulItemLevelUp", _onDelegate)
    {
        _requireGold = _gold;
        this._requestList = _requestList;
        int jsonCount = 0, stuffCount = 0;
        JSONObject list = new JSONObject();
        for (int i = 0; i < _requestList.Count; i++)
        {
            // Zero targets and targets without materials are left out, keeping the entry keys
            // contiguous. Unlike the character version, no max_level flag is sent.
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
            stuffCount = 0;
            for (int j = 0; j < _requestList[i]._stuffList.Count; j++)
            {
                // Zero slots are skipped, so [3, 0, 8] gives material keys "0" and "1" and
                // list_count "2".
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
        _requestJson.AddField("inven_list", list);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case (int)CharGrowthResultype.CGRT_SUCCESS:
                // Scans every response child, and only children with inven_index are treated as
                // upgrade results.
                for (int i = 0, count = _json.Count; i < count; i++)
                {
                    JSONObject data = _json[i];
                    if (!data.HasField("inven_index"))
                    {
                        continue;
                    }

                    uint inven_index = Convert.ToUInt32(GetJsonToString(data, "inven_index"));
                    for (int j = 0, jCount = _requestList.Count; j < jCount; j++)
                    {
                        if (_requestList[j].TargetIndex == inven_index)
                        {
                            SoulItemInvenBasic invenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_requestList[j].TargetIndex);
                            // If the item is not found locally, this entry is dropped entirely: no
                            // effect data, no material removal and no mission. Gold is still
                            // deducted below.
                            if (invenBasic == null)
                            {
                                break;
                            }

                            _requestList[j].CreateGrowEffectWindowData();
                            SoulItemInvenManager.RemoveInvenByClient(_requestList[j]._stuffList);
                            // The code and expert values are overwritten from the response so the
                            // local item reflects the server's result.
                            invenBasic.SetCode(Convert.ToInt32(GetJsonToString(data, "code")));
                            invenBasic.SetExpert(Convert.ToInt32(GetJsonToString(data, "expert")));

                            // One mission event per upgraded item, keyed by a value read from the
                            // item after its update.
                            MissionManager.CompleteMission((int)MissionEventType.MET_GROW_UP_RUNE, invenBasic.GetMissionSuccessValue(), 1);
                            break;
                        }
                    }
                }
                // Gold is deducted once however many response entries matched, even if none did.
                UserDataManager.UserData.AddGoldByClient(-_requireGold);
                MissionManager.CompleteMission((int)(MissionEventType.MET_GROW_UP_RUNE_COUNT), 0, _useStuffCount);
                break;
            case (int)CharGrowthResultype.CGRT_NOT_ENOUGHE_GOLD:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_TIMECLOSE));
                }
                // Not enough gold shows a timed message and returns before RequestComplete.
                return result;
        }
        return RequestComplete(result);
    }
}
