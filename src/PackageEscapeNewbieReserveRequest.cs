/*
 * Reserves one package by index and reflects the outcome locally. The index is kept from
 * construction so the parser can mark that same package reserved. The owner window, which may be
 * null, is told to refresh its list when the server reports an existing reservation.
 */
using UnityEngine;

using System;

public class PackageEscapeNewbieReserveRequest : WebRequestBasic
{
    int _festivalIndex;

    GameObject _ownerWindow;

    public PackageEscapeNewbieReserveRequest(int _index, GameObject _objectWindow, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("buyReservation", _onDelegate)
    {
        _festivalIndex = _index;
        _ownerWindow = _objectWindow;

        _requestJson.AddField("festival_index", _festivalIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        // The result is cast to PackageReserveRequestResultType; codes without a case change
        // nothing.
        PackageReserveRequestResultType _eResult = (PackageReserveRequestResultType)_resultType;
        switch (_eResult)
        {
            case PackageReserveRequestResultType.PRRRT_OK:
                {
                    // Both OK and already-reserved set the reserve flag to true; only the
                    // already-reserved case sends OnReserveComplete to the window.
                    PackageManager.SetPackageReserve(_festivalIndex, true);

                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(5022),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                break;
            case PackageReserveRequestResultType.PRRRT_ALREADY_RESERVE:
                {
                    // 일단 예약이 적용
                    PackageManager.SetPackageReserve(_festivalIndex, true);

                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2452), // 이미 예약이 되어있습니다
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }

                    // 리스트 갱신을 위해
                    if (_ownerWindow != null)
                    {
                        _ownerWindow.SendMessage("OnReserveComplete");
                    }
                }
                break;
        }

        // Both handled codes and every other code end in RequestComplete.
        return RequestComplete(_resultType);
    }
}
