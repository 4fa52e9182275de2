/*
 * Claims the reward for a returned territory deck and applies it on the client. On code 0 it
 * reports the experience to the window, rebuilds the battle result data and advances two missions.
 * It then clears the TerritoryInvenBasic, hands it back to the character inventory and adds each
 * reward item to the user and to the window, before raising a join-waiting alarm. Codes 1 and 2
 * show the same message box; they and any other non-zero code return without calling
 * RequestComplete.
 */
using UnityEngine;

public class TerritoryReturnRequest : WebRequestBasic
{
    private GameObject _objectRequestWindow;
    private TerritoryInvenBasic _territoryInvenBasic;

    public TerritoryReturnRequest(TerritoryInvenBasic _invenBasic, GameObject _object, RequestCompleteDelegate _onDelegate) : base("territoryReturn", _onDelegate)
    {
        this._territoryInvenBasic = _invenBasic;
        this._requestJson.AddField("object_index", this._territoryInvenBasic.GetObjectIndex().ToString());
        this._objectRequestWindow = _object;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                // 영토컬렉션 Deck 파괴 보상 획득 완료
                int _rewardExp = System.Convert.ToInt32(this.GetJsonToString(_json, "reward_exp"));

                this._objectRequestWindow.SendMessage("AddResultExpert", _rewardExp);

                // Earlier reward entries are dropped before this return's experience is recorded
                // against the object index.
                BattlePlayManager.ResultData.ClearRewardData();
                BattlePlayManager.ResultData.BattleResultAddCharByTerritory(this._territoryInvenBasic.GetObjectIndex(), _rewardExp);

                MissionManager.CompleteMission(68, 0, 1);

                // WinCount is read here, before the Clear call below. The mission advances by the
                // whole count, e.g. 3 wins adds 3, and is skipped at zero.
                if (this._territoryInvenBasic.WinCount > 0)
                    MissionManager.CompleteMission(69, 0, this._territoryInvenBasic.WinCount);

                this._territoryInvenBasic.Clear();

                CharInvenManager.ReturnTerritoryInven(this._territoryInvenBasic.GetObjectIndex());

                // Only entries with a count field are reward items; each one is added to the
                // user's items and then sent to the window.
                for (int i = 0; i < _json.Count; i++)
                {
                    JSONObject _rewardData = _json[i];

                    if (_rewardData.GetField("count") == null)
                        continue;

                    RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();

                    uint _goodsIndex = System.Convert.ToUInt32(this.GetJsonToString(_rewardData, "index"));
                    _goodsBasic._type = System.Convert.ToInt32(this.GetJsonToString(_rewardData, "type"));
                    _goodsBasic._code = System.Convert.ToInt32(this.GetJsonToString(_rewardData, "code"));
                    _goodsBasic._count = System.Convert.ToInt32(this.GetJsonToString(_rewardData, "count"));

                    UserDataManager.AddUserItemByClient(_goodsIndex, _goodsBasic._type, _goodsBasic._code, _goodsBasic._count);

                    this._objectRequestWindow.SendMessage("AddResultGoods", _goodsBasic);
                }

                if (NotificationManager.instance != null)
                    NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationListType.NLT_JOIN_WAITING));

                break;

            case 1:
                // 영토 보상 획득 실패(캐릭터 정보 Error)
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2644), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;

            case 2:
                // 영토 보상 획득 실패(이미 이전 보상 획득)
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2644), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;

            default:
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
