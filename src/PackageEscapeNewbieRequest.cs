/*
 * Reads which packages are reserved. On DONE, every response key that parses as an integer is
 * taken as a package index, and its value sets that package's reserve flag.
 */
using UnityEngine;

using System;

public class PackageEscapeNewbieRequest : WebRequestBasic
{
    public PackageEscapeNewbieRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectReservation", _onDelegate)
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
                    int i = 0;
                    for (i = 0; i < _json.keys.Count; ++i)
                    {
                        int _index = 0;
                        // Non-numeric keys such as result fail TryParse and are skipped. A value
                        // of 1 marks the package reserved, and any other value clears the flag.
                        if (int.TryParse(_json.keys[i], out _index) == true)
                        {
                            int _value = System.Convert.ToInt32(_json[_json.keys[i]]);

                            PackageManager.SetPackageReserve(_index, (_value == 1) ? true : false);
                        }
                    }
                }
                break;
        }

        return RequestComplete(_resultType);
    }
}
