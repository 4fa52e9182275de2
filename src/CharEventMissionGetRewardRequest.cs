/// <summary>
/// Claims the reward for a character event mission.
/// </summary>
public class CharEventMissionGetRewardRequest : WebRequestBasic
{
    private UnityEngine.GameObject _ownerWindow;

    //# 캐릭터 이벤트 미션 완료에 대한 보상 정보를 요청한다.
    //request_event_mission_reward
    //1. 전송 JSON (Client -> Server)
    //1.1. 기본 정보
    //{"request_type":3014, "mobile_key":"abcd", "event_code":1}
    //1.2. 사용 필드
    //필드명		타입		필수여부		디폴트값		설명
    //event_code	int		필수			없음			이벤트 코드
    //1.3. 주석
    //event_code - 이벤트 코드

    //2. 반환 JSON (Server -> Client)
    //2.1. 기본 정보
    //{"result":0, "code":14}
    //2.2. 반환 필드
    //필드명		타입		설명
    //code		int		보상 타입별 코드 테이블 번호
    //index		int		보상 타입별 코드 테이블의 각 인덱스와 대응하는 유저 보유 인덱스
    //2.3. 주석
    //code - 보상 타입별 코드 테이블 번호
    //index - 보상 타입별 코드 테이블의 각 인덱스와 대응하는 유저 보유 인덱스

    //3. 에러 코드
    //RR_OK
    //RR_ERROR		= -1
    //RR_NOT_YET	= 1000
    //RR_EVENT_CLOSE	= 1001
    //주석
    //RR_OK				- 정상 처리
    //RR_ERROR			- 그 밖의 오류
    //RR_NOT_YET		- 이벤트 미션 보상이 아직 가능하지 않음
    //RR_EVENT_CLOSE	- 이벤트 종료 상태

    enum CharEventMissionRewardRequestResult
    {
        CEMR_OK = (int)RequestResult.RR_OK,		// 성공.
        CEMR_NOT_YET = 1000,					// 이벤트 미션 보상이 아직 가능하지 않음.
        CEMR_EVENT_CLOSE = 1001,				// 이벤트 종료 상태.
    }

    public CharEventMissionGetRewardRequest(UnityEngine.GameObject _object, int _eventCode, RequestCompleteDelegate _onDelegate)
		: base("eventMissonReward", _onDelegate)
	{
		_ownerWindow = _object;
        _requestJson.AddField("event_code", _eventCode.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
        int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((CharEventMissionRewardRequestResult)nResult)
        {
            case CharEventMissionRewardRequestResult.CEMR_OK:
                {
                    // Every entry with a count field is granted as an item and plays a scout
                    // effect.
                    for (int i = 0, max = _json.Count; i < max; i++)
                    {
                        JSONObject jsonObj = _json[i];

                        if (jsonObj.GetField("count") == null)
                            continue;

                        RandomGoodsBasic randomData = new RandomGoodsBasic();

						uint invenIndex = System.Convert.ToUInt32(GetJsonToString(jsonObj, "index"));
						randomData._type = System.Convert.ToInt32(GetJsonToString(jsonObj, "type"));
						randomData._code = System.Convert.ToInt32(GetJsonToString(jsonObj, "code"));
						randomData._count = System.Convert.ToInt32(GetJsonToString(jsonObj, "count"));
						UserDataManager.AddUserItemByClient(invenIndex, randomData._type, randomData._code, randomData._count, false);

                        // 이 이벤트는 옵저버가 캐릭터에 대응 하므로.. 
                        if (FindObjectManager.instance != null )
                        {
                                FindObjectManager.instance.SetDefaultCharScoutEffect(new DefaultCharScoutEffectData(randomData,
                                    "DefaultCharscout_Anim"), null);
                        }
                    }
                }
                break;
            case CharEventMissionRewardRequestResult.CEMR_NOT_YET:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2474), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                // Not yet claimable still falls through to the completion delegate.
                break;
            case CharEventMissionRewardRequestResult.CEMR_EVENT_CLOSE:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(5031), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }

					// The owner window must not be null here.
					_ownerWindow.SendMessage("OnClose");
                }
                // Returns 2 instead of the server code and skips the completion delegate.
                return 2;
        }

		return RequestComplete(nResult);
	}
}
