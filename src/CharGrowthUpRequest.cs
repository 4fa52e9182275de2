using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grows target cards by using material cards, several targets per request.
/// </summary>
public class CharGrowthUpRequest : WebRequestBasic
{
    //1. 캐릭터 성장 요청 : # 기준 카드로 재료 카드를 먹어 기준 카드의 경험치를 올리거나 등급을 상승시킨다.//request_character_grows_up
    //1.1 : 기본 정보#
    //{"request_type":3011, "mobile_key":"abcd", "inven_list":{{"inven_index":1001, "stuff_list":{{"inven_index":1002},{"inven_index":1003}, "list_count":2} },"list_count":1}}
    //type - 요청 종류
    //mobile_key - 요청한 모바일의 서비스 마스터가 부여한 식별키
    //inven_list - inven_index(=대상캐릭터),stuff_list(=재료캐릭터), list_count
    //list_count - inven_list 리스트의 배열 수

    //1.2 : 사용 필드#
    //필드명		타입		필수여부		디폴트값		설명
    //inven_list	array		필수			없음			인벤토리 리스트
    //inven_index	int			필수			없음			성장요청 캐릭터(=대상캐릭터) 인벤토리 인덱스
    //stuff_list	array		필수			없음			재료 캐릭터 인벤토리 인덱스 정보 리스트
    //list_count	int			필수			없음			재료 캐릭터 인벤토리 인덱스 배열 수

    //1.3 : 반환 JSON#
    //{"result":0, "inven_index":1234}

    //1.4 : 반환 필드#
    //필드명		타입		설명
    //inven_index	int		인벤토리 인덱스

    //1.5 : 에러코드#
    //RR_OK							// 0
    //RR_ERROR = -1
    //RR_NOT_ENOUGH_GOLD			// 1
    //RR_NO_SAME_TYPE_OPERATION		// 2, 종족이 같아도 속성이 다르면 업그래이드 되지 않는다.

    //주석
    //RR_OK							- 정상 처리
    //RR_ERROR						- 그 밖의 오류
    //RR_NOT_ENOUGH_GOLD			- 보유 자원(골드)부족
    //RR_NO_SAME_TYPE_OPERATION		- 등급증가작업에서 속성이 같지 않을때 (없는 결과)


    /// <summary>
    /// 바로 게임 화면 전체를 새로고침 해야 하는 값이 바뀐경우 사용
    /// ex) 골드, 카드 세팅 덱 등등...
    /// </summary>
    public GameObject _thisObj;
    /// <summary>
    /// Kept so max upgrade materials can be removed on success.
    /// </summary>
    private List<CharGrowthUpRequestData> _requestList;
    /// <summary>
    /// Gold is taken from the caller's figure, not from the reply.
    /// </summary>
    private int _requireGold;
    // 재료 아이템 타입에 사용.
    private int _growthWindowType;

    public CharGrowthUpRequest(int _type, List<CharGrowthUpRequestData> _requestList, int _gold, GameObject _obj, RequestCompleteDelegate _onDelegate)
		: base("charGrowsUp", _onDelegate)
	{
		_thisObj = _obj;
        _requireGold = _gold;
        _growthWindowType = _type;
        this._requestList = _requestList;

        JSONObject jsonObj, invenArray, stuffArray, reqJsonObj;

        int invenCount = 0;
        int stuffCount = 0;

        invenArray = new JSONObject();

        for (int i = 0; i < _requestList.Count; i++)
        {
            // 업그래이드 카드가 유효하지 않는 경우.
            if (_requestList[i].TargetIndex == 0)
                continue;

            if (_type == (int)CharInvenManager.GrowthWindowType.GWT_MAX_UPGRADE)
            {
                if (!_requestList[i].IsMaxUpgradeStuff())
                    continue;
            }
            
            stuffCount = 0;
            stuffArray = new JSONObject();

            // Zero material entries are left out; each target's list_count counts only the ones
            // sent, e.g. 5, 0, 7 gives keys "0","1" and list_count 2.
            for (int j = 0; j < _requestList[i]._stuffList.Count; j++)
            {
                // 등급상승 재료 캐릭터들.
                if (_requestList[i]._stuffList[j] == 0)
                    continue;

                reqJsonObj = new JSONObject();
                reqJsonObj.AddField("inven_index", _requestList[i]._stuffList[j].ToString());
                stuffArray.AddField((stuffCount++).ToString(), reqJsonObj);
            }

            stuffArray.AddField("list_count", stuffCount.ToString());

            jsonObj = new JSONObject();
            jsonObj.AddField("inven_index", _requestList[i].TargetIndex.ToString());

            // 대상 캐릭터(성장) 리스트.
            jsonObj.AddField("stuff_list", stuffArray);
            invenArray.AddField((invenCount++).ToString(), jsonObj);
        }

        invenArray.AddField("list_count", invenCount.ToString());

        _requestJson.AddField("inven_list", invenArray);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {                    
                    // Gold is taken before growth results are applied.
                    UserDataManager.UserData.AddGoldByClient(-(_requireGold));

                    for (int i = 0, max = _json.Count; i < max; i++)
                    {
                        JSONObject jsonObj = _json[i];

                        if (!jsonObj.HasField("inven_index"))
                            continue;

                        uint nInvenIndex = Convert.ToUInt32(GetJsonToString(jsonObj, "inven_index"));

                        CharInvenManager.GrowthUpInven(nInvenIndex, (int)Convert.ToUInt32(GetJsonToString(jsonObj, "code")), _thisObj);

                        if (_growthWindowType == (int)CharInvenManager.GrowthWindowType.GWT_ETERNITY_UPGRADE)
                        {
                            // 영원강화 인벤 인덱스의 경우 우선 알람 메시지로 띄우고 편수에 반영되도록 처리.
                            ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, 5, nInvenIndex);
                        }

                        // Runs for each grown card after its growth is applied.
                        CharInvenManager.CheckCollectionUpdate(nInvenIndex, _growthWindowType);
                    }

                    // Materials are removed only in max upgrade mode, using the same filter as the
                    // request.
                    if (_growthWindowType == (int)CharInvenManager.GrowthWindowType.GWT_MAX_UPGRADE)
                    {
                        // 맥스 업글의 경우 쓰이지 않는 맥스업그래이드된 카드를 지워준다.
                        if (_requestList != null)
                        {
                            for (int i = 0, max = _requestList.Count; i < max; i++)
                            {
                                if (!_requestList[i].IsMaxUpgradeStuff())
                                    continue;

                                CharInvenManager.RemoveInvenByClient(_requestList[i]._stuffList, IssueUpdateStateType.NONE);
                            }
                        }        
                    }
                }
                break;
            // Not enough gold or a type mismatch goes to the owner, and completion is skipped.
            case (RequestResult)1:
            case (RequestResult)2:
                {
                    _thisObj.SendMessage("ErrorMsgBox", nResult);
                }
                return nResult;
        }

        return RequestComplete(nResult);
    }
}
