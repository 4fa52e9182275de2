/*
 * Reports the end of a party raid battle. The constructor sends the result and an exp-event flag.
 * It also sends each present enemy slot's current HP, a progress rate derived from their summed
 * HP, the wave count and the party's total damage. The parser then updates the mission, the play
 * count and the progress on success.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Text;

public class PartyRaidBattleClearRequest : WebRequestBasic
{
    public PartyRaidBattleClearRequest(int _battleResult, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("partyRaidBattleClear", _onDelegate)
    {
        // 이벤트 체크 - 경험치 2배
        int _eventCheck = 0;
        if (EventDateManager.GetEventCountByEventType(EventDataType.EDT_EXP, -1) > 0)
        {
            _eventCheck = 1;
        }

        _requestJson.AddField("battle_result", _battleResult.ToString());
        _requestJson.AddField("event_check", _eventCheck.ToString());

        int i, j;

        // 서버에서 아군 HP를 체크하기 위한 데이터
        int _currentHP = 0;
        int _tempHP = 0;
        StringBuilder _builder_HP = new StringBuilder();
        // HP comes from the enemy battle list. Empty slots and slots without a character are
        // skipped, and a null list leaves the HP string empty and the sum at 0.
        List<BattleCharData> _teamDataList = BattlePlayManager.GetEnemyBattleCharList();
        if (_teamDataList != null)
        {
            // 적 캐릭 처리
            for (i = 0, j = _teamDataList.Count; i < j; ++i)
            {
                if (_teamDataList[i] == null)
                    continue;

                if (_teamDataList[i].GetChar() == null)
                    continue;

                _tempHP = (int)_teamDataList[i].GetTotalStat().GetCurrentHealth();
                _currentHP += _tempHP;

                // Each entry is the list position and the HP, separated by *, with a trailing *.
                // Enemies at positions 0 and 2 with 120 and 80 HP give 0*120*2*80* and a sum of
                // 200.
                _builder_HP.Append(i).Append("*").Append(_tempHP).Append("*");
            }
        }

        PartyInvenBasic _partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
        int _progressRate = PartyRaidData.GetProgressRate(_partyInvenBasic, _currentHP);

        _requestJson.AddField("deck_hp_list", _builder_HP.ToString());
        _requestJson.AddField("progress", _progressRate.ToString());
        // 추가
        _requestJson.AddField("end_wave", BattlePlayManager.GetWaveCount().ToString());
        _requestJson.AddField("damage", ((int)_partyInvenBasic.TotalDamage).ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                {
                    // 성공되면 진행도를 갱신해준다
                    PartyInvenBasic _partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
                    if (_partyInvenBasic != null)
                    {
                        // The mission value packs dungeon index and level as index times 10 plus
                        // level, so dungeon 4 at level 2 gives 42.
                        int _missionValue = (_partyInvenBasic.DungeonIndex * 10) + _partyInvenBasic.DungeonLevel;
                        MissionManager.CompleteMission(MissionActionType.MAT_PARTY_RAID, _missionValue, 1);
                    }

                    // 도전횟수 갱신
                    UserDataManager.DailyData.MinusPartyRaidPlayCount();

                    // Progress is replaced by the server's value, and the result screen gets
                    // all-zero currency.
                    _partyInvenBasic.ProgressRate = System.Convert.ToInt32(GetJsonToString(_json, "progress"));

                    BattlePlayManager.ResultData.SetCurrency(0, 0, 0, 0, 0);
                }
                break;
            // Result 2 shows a message and zeroes the result currency, then still reaches
            // RequestComplete.
            case 2:
                {
                    // 이미 완료된 것들은 결과창 호출하지 않음....
                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6647),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }

                    BattlePlayManager.ResultData.SetCurrency(0, 0, 0, 0, 0);
                }
                break;
            // Result 1 calls the not-match handlers and, like unlisted codes, returns without
            // RequestComplete.
            case 1:
                WebServerModule.instance.ExceptionXigncodeNotMatch();

                BrowndustPluginManager.Instance.OnNotMatch();
                return _resultType;
            default:
                GameUtil.Log("PartyRaidBattleClearRequest _resultType : " + _resultType);
                return _resultType; // 추가된 동작이 없음
        }

        return RequestComplete(_resultType);
    }
}
