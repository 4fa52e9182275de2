/*
 * Reports the end of a rune-mode battle and applies the rewards the server returns. The
 * constructor stores the battle result and turn count and sends both with an event flag. The
 * parser later reuses them to decide whether the stage counts as cleared and which turn to record.
 * Result 0 credits gold, experience and items on the client and fills the result screen; result 1
 * calls the not-match handlers.
 */
using UnityEngine;

using System;

public class OwnerRuneModeBattleClear : WebRequestBasic
{
    int _battleResult;
    int _battleTurn;

    public OwnerRuneModeBattleClear(int _result, int _turn, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("runeBattleClear", _onDelegate)
    {
        // 이벤트 체크 - 경험치 2배
        int _eventCheck = 0;
        // event_check is 1 when any EXP-type event is counted for the -1 argument, otherwise 0.
        if (EventDateManager.GetEventCountByEventType(EventDataType.EDT_EXP, -1) > 0)
        {
            _eventCheck = 1;
        }

        _battleResult = _result;
        _battleTurn = _turn;

        _requestJson.AddField("battle_result", _battleResult.ToString());
        _requestJson.AddField("event_check", _eventCheck.ToString());
        _requestJson.AddField("turn_count", _battleTurn.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                // 러븐 재화
                int _gold = System.Convert.ToInt32(GetJsonToString(_json,"clear_gold"));
                uint _exp = System.Convert.ToUInt32(GetJsonToString(_json, "clear_exp"));

                WeekBoostData.CrrentWeek = System.Convert.ToInt32(GetJsonToString(_json, "global_week"));

                // 베이스 클라 설정
                UserDataManager.UserData.AddGoldByClient(_gold);

                // 계정 경험치 처리
                UserDataManager.UserData.AddExpByClient(_exp, false);

                // Only gold and experience go to the result screen; the other three currency slots
                // are zeroed.
                BattlePlayManager.ResultData.SetCurrency(_gold, _exp, 0, 0, 0);

                // 기본 아이템 처리
                for (int i = 0; i < _json.Count; ++i)
                {
                    // Every child of the response is scanned, but only children with a count field
                    // are treated as items, so the other top-level values are skipped.
                    JSONObject _itemJson = _json[i];

                    // 필드가 없다면 컨티뉴
                    if (_itemJson.GetField("count") == null)
                        continue;

                    RandomGoodsBasic _goods = new RandomGoodsBasic();

                    // 인덱스는 int 형변환 모두다 -1 떨어지는 현상이
                    uint _resultIndex = System.Convert.ToUInt32(GetJsonToString(_itemJson, "index"));
                    _goods._type = System.Convert.ToInt32(GetJsonToString(_itemJson, "type"));
                    _goods._code = System.Convert.ToInt32(GetJsonToString(_itemJson, "code"));
                    _goods._count = System.Convert.ToInt32(GetJsonToString(_itemJson, "count"));

                    // 유저 인벤 아이템에 추가
                    UserDataManager.AddUserItemByClient(_resultIndex, _goods._type, _goods._code, _goods._count, false);

                    // 연출된 아이템은 결과창에 나타낸다
                    BattlePlayManager.ResultData.AddGoodsBasic(_goods);
                }

                // 러븐모드의 클리어는 몬스터 vs 스폰된 유저 팀의 결과로 판단해야한다
                if (((_battleResult == 1) && (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)) ||
                    ((_battleResult == 2) && (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)))
                {
                    // 클라 데이터 설정
                    SpecialModeBattleBasic _runeModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
                    // Clear data is updated only when the owner's team won: result 1 pairs with
                    // TEAM_BLUE and result 2 with TEAM_RED. A result of 1 while the owner is on
                    // TEAM_RED leaves the stage and turn data untouched.
                    SpecialModeManager.UpdateRuneStageClearData(_runeModeBattleBasic);

                    // 턴 데이터
                    BackgroundBattleManager.Instance.SetClearTurnByBattleIndex(_runeModeBattleBasic._enemyBattleIndex, _battleTurn);
                }
                break;
            case 1:
                WebServerModule.instance.ExceptionXigncodeNotMatch();

                BrowndustPluginManager.Instance.OnNotMatch();
                break;
            default:
                break;
        }

        return RequestComplete(_resultType);
    }
}
