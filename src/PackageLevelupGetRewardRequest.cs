/*
 * Claims one reward from a level-up package and updates the local package state. The package type
 * and reward index from construction are reused when parsing, and the stored state slot is one
 * below the sent reward index. The owner window receives reward popups and list or last-reward
 * messages. Its reference is dropped before RequestComplete, except in the already-claimed case,
 * which returns early and keeps it.
 */
using UnityEngine;

using System;

public class PackageLevelupGetRewardRequest : WebRequestBasic
{
    private int _targetPackageType = 0;
    private int _targetRewardIndex = 0;
    
    /// <summary>
    /// This may be null; each use checks for that.
    /// </summary>
    GameObject _ownerWindow;

    public PackageLevelupGetRewardRequest(GameObject _objectWindow, int _packageType, int _rewardType, int _rewardIndex,
        WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("rewardLevelUpPackage", _onDelegate)
    {
        _targetPackageType = _packageType;
        _targetRewardIndex = _rewardIndex;
        _ownerWindow = _objectWindow;

        _requestJson.AddField("package_type", _packageType.ToString());
        _requestJson.AddField("reward_type", _rewardType.ToString());
        _requestJson.AddField("reward_index", _rewardIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        PackageRewardRequestResultType _resultValue = (PackageRewardRequestResultType)_resultType;

        switch (_resultValue)
        {
            case PackageRewardRequestResultType.PRRRT_OK:
                {
                    int _value = System.Convert.ToInt32(GetJsonToString(_json, "reward_value"));
                    // The sent reward index is one-based while SetState takes a zero-based slot,
                    // so reward index 3 writes slot 2 with the returned reward_value.
                    PackageManager.SetState(_targetPackageType, _targetRewardIndex - 1, _value);
                    // The state is set before CheckLastReward so that the completeness check sees
                    // the newly claimed reward.
                    CheckLastReward();

                    int i;
                    // Items are the response children that have a count field. Each is added to
                    // the inventory, flagged as cash when a cash field is present, and shown in
                    // its own popup tied to the owner window.
                    for (i = 0; i < _json.Count; ++i)
                    {
                        JSONObject _itemJson = _json[i];

                        RandomGoodsBasic _goods = new RandomGoodsBasic();

                        // 필드가 없다면 컨티뉴
                        if (_itemJson.GetField("count") == null)
                            continue;


                        // 인덱스는 int 형변환 모두다 -1 떨어지는 현상이
                        UInt32 _resultIndex = System.Convert.ToUInt32(GetJsonToString(_itemJson, "index"));
                        _goods._type = System.Convert.ToInt32(GetJsonToString(_itemJson, "type"));
                        _goods._code = System.Convert.ToInt32(GetJsonToString(_itemJson, "code"));
                        _goods._count = System.Convert.ToInt32(GetJsonToString(_itemJson, "count"));

                        // 유저 인벤 아이템에 추가(클라, 캐쉬, 인덱스)
                        UserDataManager.AddUserItemByClient(_resultIndex, _goods._type, _goods._code, _goods._count, (_itemJson.GetField("cash") != null));

                        // 보상창 출력
                        if (FindObjectManager.instance)
                        {
                            FindObjectManager.instance.SetRewardPopup(_goods, _ownerWindow);
                        }
                    }
                }
                break;
            // An already-claimed reward is resynced locally by setting the slot to
            // PRCT_COMPLETE_GET, and the window is asked to rebuild its list with SetList.
            case PackageRewardRequestResultType.PRRRT_ALREADY_GETREWARD:
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1178), // 보상은 1회만 지급 가능합니다
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                    // 이미 보상을 획득했으니까 일단 강제 갱신
                    PackageManager.SetState(_targetPackageType, _targetRewardIndex - 1, (int)PackageRewardCheckType.PRCT_COMPLETE_GET);
                    if (_ownerWindow != null)
                    {
                        _ownerWindow.SendMessage("SetList");
                    }
                }
                return _resultType; // 오너윈도우 참조를 지우지 않는다
            case PackageRewardRequestResultType.PRRRT_ERROR:
                {
                }
                break;
        }

        _ownerWindow = null;
        return RequestComplete(_resultType);
    }

    // 레벨업 패키지의 경우 보상획득하면 창을 닫게 해준다
    void CheckLastReward()
    {
        // Package type 1 maps to FPT_LEVELUP1, 2 maps to FPT_LEVELUP2, and anything else maps to
        // FPT_NONE, whose completeness is then checked in the same way.
        FestivalPackageType _type = (_targetPackageType == 1) ? FestivalPackageType.FPT_LEVELUP1 :
        (_targetPackageType == 2) ? FestivalPackageType.FPT_LEVELUP2 : FestivalPackageType.FPT_NONE;

        if (PackageManager.IsComplete(_type) == true)
        {
            // SetLastReward is sent only while the window is still active.
            if (_ownerWindow != null && _ownerWindow.activeSelf == true)
            {
                _ownerWindow.SendMessage("SetLastReward", true);
            }
        }
    }
}
