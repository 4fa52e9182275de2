/*
 * Loads the claim state of both level-up packages. On DONE, the reward1 and reward2 objects each
 * hold one state per reward, keyed 0, 1, 2 and so on. The number of keys read comes from that
 * package's configured reward count. Non-DONE results return the code without RequestComplete.
 */
using UnityEngine;

using System;

public class PackageLevelupRequest : WebRequestBasic
{
    // 순서주의
    const int PACKAGE_LEVELUP_1 = 1;
    /// <summary>
    /// These numbers are the package type values passed to SetState; 1 is read with FPT_LEVELUP1's
    /// count and 2 with FPT_LEVELUP2's.
    /// </summary>
    const int PACKAGE_LEVELUP_2 = 2;

    public PackageLevelupRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectLevelUpPackage", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        RequestResult _eResult = (RequestResult)_resultType;
        switch (_eResult)
        {
            case RequestResult.DONE:
                {
                    int i, j;
                    int _count = 0;

                    for (i = 0; i < _json.Count; ++i)
                    {
                        // 제1패키지의 경우
                        if (_json.keys[i].CompareTo("reward1") == 0)
                        {
                            JSONObject _json2 = _json[i];

                            _count = PackageManager.GetLevelupPackageRewardCount(FestivalPackageType.FPT_LEVELUP1);
                            // With a configured count of 3, keys 0, 1 and 2 are read into slots 0,
                            // 1 and 2. Extra keys are ignored, and a count of 0 reads nothing.
                            for (j = 0; j < _count; ++j)
                            {
                                PackageManager.SetState(PACKAGE_LEVELUP_1, j, System.Convert.ToInt32(GetJsonToString(_json2, j.ToString())));
                            }
                        }

                        // 제2패키지의 경우
                        if (_json.keys[i].CompareTo("reward2") == 0)
                        {
                            JSONObject _json2 = _json[i];

                            _count = PackageManager.GetLevelupPackageRewardCount(FestivalPackageType.FPT_LEVELUP2);
                            for (j = 0; j < _count; ++j)
                            {
                                PackageManager.SetState(PACKAGE_LEVELUP_2, j, System.Convert.ToInt32(GetJsonToString(_json2, j.ToString())));
                            }
                        }
                    }
                }
                break;
            default:
                return _resultType;
        }

        return RequestComplete(_resultType);
    }
}
