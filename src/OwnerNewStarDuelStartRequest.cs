/*
 * Starts a duel match. The constructor turns on the match-sync delay flag, and parsing either
 * keeps it on and stores the match, or turns it off on failure. Success stores the owner's rank
 * and rating, the enemy's index, rank, rating, ID and deck, and the restart delay. It also deducts
 * the sword cost on the client, seeds PlayRandomManager and records the starting tier. Failures 1
 * to 4 are sent as SendMessage names to the trigger GameObject, and 5 shows a message box; each
 * returns its raw code without RequestComplete. Only success and unlisted codes reach
 * RequestComplete.
 */
using UnityEngine;

public class OwnerNewStarDuelStartRequest : WebRequestBasic
{
    private GameObject _objectEventTrigger = null;

    public OwnerNewStarDuelStartRequest(GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("newStarDuelBattleStart", _onDelegate)
    {
        _objectEventTrigger = _object;
        // 연타 금지
        NewStarDuelManager.SetMatchSyncDelay(true);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                {
                    // 연타 금지
                    NewStarDuelManager.SetMatchSyncDelay(true);

                    // 전투팀 셋팅
                    NewStarDuelManager.SetMatchOwnerTeam(TeamType.TEAM_BLUE);

                    // 신성 결투
                    NewStarDuelManager.UserInfo.DuelRank = System.Convert.ToInt32(GetJsonToString(_json, "owner_rank"));
                    NewStarDuelManager.UserInfo.DuelRating = System.Convert.ToInt32(GetJsonToString(_json, "owner_rating"));
                    NewStarDuelManager.SetMatchEnemyIndex(System.Convert.ToUInt32(GetJsonToString(_json, "enemy_index")));
                    NewStarDuelManager.SetMatchEnemyRank(System.Convert.ToInt32(GetJsonToString(_json, "enemy_rank")));
                    NewStarDuelManager.SetMatchEnemyRating(System.Convert.ToInt32(GetJsonToString(_json, "enemy_rating")));
                    NewStarDuelManager.SetMatchEnemyId(GetJsonToString(_json, "enemy_id"));
                    // The enemy deck is stored as the raw reply string.
                    NewStarDuelManager.SetMatchEnemyDeck(GetJsonToString(_json, "enemy_deck"));
                    NewStarDuelManager.SetRestartableSec(System.Convert.ToInt32(GetJsonToString(_json, "battle_delay_time")));

                    // 신성을 차감한다. 서버에서는 차감하지 않고 있다. 다시 시작하기 버튼때 실제 차감한다.
                    UserDataManager.UserData.AddNewStarDuelSwordByClient(-NewStarDuelData.GetData()._newStarDuelSwordPoint);

                    // random seed
                    PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));

                    // xignCode
                    if (_json.HasField("xigncode_seed"))
                    {
                        BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
                    }

                    // 전투 종료 후 계산을 서버에서 한다고 해서 클라이언트에서 버틴해두는 부분을 없앤다.
                    NewStarDuelManager.SetBattleStartTierIndex(NewStarDuelManager.GetCurrentDuelTierBasic()._index);
                }
                break;

            case 1:
                // Each SendMessage is skipped when no trigger object was given, but the flag is
                // still cleared.
                if (_objectEventTrigger != null)
                {
                    _objectEventTrigger.SendMessage("StartFailNotEnough");
                }
                NewStarDuelManager.SetMatchSyncDelay(false);
                return requestResult;

            case 2:     // 매치 실패.
                if (_objectEventTrigger != null)
                {
                    _objectEventTrigger.SendMessage("StartFailMatch");
                }
                NewStarDuelManager.SetMatchSyncDelay(false);
                return requestResult;

            case 3:
                if (_objectEventTrigger != null)
                {
                    _objectEventTrigger.SendMessage("StartFailClose");
                }
                NewStarDuelManager.SetMatchSyncDelay(false);
                return requestResult;

            case 4:     // 금지 캐릭터 사용케이스
                if (_objectEventTrigger != null)
                {
                    _objectEventTrigger.SendMessage("StartFailBanCharUse");
                }
                NewStarDuelManager.SetMatchSyncDelay(false);
                return requestResult;

            // Like the other failures, case 5 clears the match-sync delay.
            case 5:     // 보유하고있지 않은 캐릭터를 사용하려 함
                // Case 5 notifies through a message box instead of the trigger object.
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1821), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                NewStarDuelManager.SetMatchSyncDelay(false);
                return requestResult;

            default:
                // Unknown codes clear the flag and then, unlike 1 to 5, go through
                // RequestComplete.
                NewStarDuelManager.SetMatchSyncDelay(false);
                break;
        }

        return RequestComplete(requestResult);
    }
}
