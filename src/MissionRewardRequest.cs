/*
 * Claims a mission reward and applies each part locally. On success it adds the reported
 * experience, credits each item child, registers each active-item child in UseItemInvenManager,
 * and shows each reward in the quest window given at construction or, without one, as a reward
 * popup. It then looks up the claimed mission by the index sent, removes its event alarm, adds its
 * achievement score, and for main-quest terms saves its code in PlayerPrefs under a key built from
 * the user index.
 */
using UnityEngine;
using System;

public class MissionRewardRequest : WebRequestBasic
{
    private GameObject _objectMainQuestWindow = null;
    /// <summary>
    /// Kept so the response can be tied back to the claimed mission, since the parse step reads no
    /// mission index.
    /// </summary>
    private uint _invenIndex = 0;

    public MissionRewardRequest(uint _invenIndex, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("missionReward", _onDelegate)
    {
        this._invenIndex = _invenIndex;
        _objectMainQuestWindow = _object;
        _requestJson.AddField("inven_index", _invenIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        if (_ret == 0)
        {
            //경험치 획득
            uint _getExp = System.Convert.ToUInt32(GetJsonToString(_json, "reward_exp"));
            // Zero experience adds nothing and shows no experience entry.
            if (_getExp > 0)
            {
                UserDataManager.UserData.AddExpByClient(_getExp, true);

                //퀘스트 보상(경험치) 연출
                if (_objectMainQuestWindow != null)
                {
                    RandomGoodsBasic _exp_basic = new RandomGoodsBasic();
                    _exp_basic._type = 15;
                    _exp_basic._code = 0;
                    _exp_basic._count = (int)_getExp;
                    // Experience is shown only in the quest window; unlike item rewards it has no
                    // popup fallback.
                    _objectMainQuestWindow.SendMessage("AddResultGoods", _exp_basic);
                }
            }

            //퀘스트 누적 수집
            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject _object = _json[i];
                RandomGoodsBasic _basic = new RandomGoodsBasic();

                // Children are either item rewards, marked by "count", or active items, marked by
                // "active_item_index"; all others are ignored.
                if (_object.GetField("count") != null)
                {
                    uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "index"));
                    _basic._type = System.Convert.ToInt32(GetJsonToString(_object, "type"));
                    _basic._code = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                    _basic._count = System.Convert.ToInt32(GetJsonToString(_object, "count"));

                    UserDataManager.AddUserItemByClient(_index, _basic._type, _basic._code, _basic._count);
                    //퀘스트 보상(아이템) 연출
                    SetRandomGoodsBasic(_basic);
                }
                else if (_object.GetField("active_item_index") != null)
                {
                    uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "active_item_index"));
                    int _remainSeconds = System.Convert.ToInt32(GetJsonToString(_object, "remain_seconds"));                
                    int _useItemCode = System.Convert.ToInt32(GetJsonToString(_object, "active_item_code"));

                    //액티브 추가
                    UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(_index, _useItemCode, _remainSeconds));

                    // The entry is inserted first so this lookup by code can find it.
                    UseItemInvenBasic _useBasic = UseItemInvenManager.GetUseItemInvenBasicByCode(_useItemCode);
                    if (_useBasic != null)
                    {
                        ResourcesBasic _resourceBasic = _useBasic.GetResourceBasic();
                        if (_resourceBasic != null)
                        {
                            // Only this resource type fills the display entry; otherwise _basic
                            // stays unfilled and is still passed on for display.
                            if (_resourceBasic._resourceType == 3)//장비
                            {
                                _basic._type = 6; //장비 아이템 타입
                                _basic._code = _resourceBasic._code;
                                _basic._count = 1;
                            }
                        }
                    }

                    //퀘스트 보상(아이템) 연출
                    SetRandomGoodsBasic(_basic);
                }
            }

            //Event Alarm Item Remove
            MissionInvenBasic _main_missionInvenBasic = MissionManager.GetMissionBasicByIndex(_invenIndex);
            // If the mission is not found locally, alarm removal, score and the saved code are all
            // skipped.
            if(_main_missionInvenBasic != null)
            {
                EventAlarmManager.RemoveEventAlarmItemByMissionCode(_main_missionInvenBasic.GetMissionInvenCode());
                UserDataManager.UserData.AddAchievementScore(_main_missionInvenBasic.GetMissionDataBasic()._achievementScore);

                //Main Quest MissionTerm일 경우 로컬 저장
                if (MissionManager.IsMainQuestMissionTerm(_main_missionInvenBasic.GetMissionDataBasic()._term))
                {
                    PlayerPrefs.SetInt("_lgrmc_" + UserDataManager.UserData.GetUserIndex(), _main_missionInvenBasic.GetMissionDataBasic()._code);
                    // Writes the preference to disk at once instead of waiting for application
                    // exit.
                    PlayerPrefs.Save();
                }
            }
        }

        return RequestComplete(_ret);
    }

    /// <summary>
    /// Sends a reward display to the quest window if one was supplied, else to FindObjectManager's
    /// reward popup, and else nowhere.
    /// </summary>
    private void SetRandomGoodsBasic(RandomGoodsBasic _basic)
    {
        if (_objectMainQuestWindow != null)
        {
            _objectMainQuestWindow.SendMessage("AddResultGoods", _basic);
        }
        else if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetRewardPopup(_basic, null);
        }
    }
}
