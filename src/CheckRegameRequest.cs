/// <summary>
/// Sends a pingCheck request and overrides IsReGameError to return true for every result. Any
/// result, ERR_NONE included, then passes through RequestComplete.
/// </summary>
public class CheckRegameRequest : WebRequestBasic
{
    public CheckRegameRequest(RequestCompleteDelegate _onDelegate)
        : base("pingCheck", _onDelegate)
    {

    }

    public override bool IsReGameError(int _result)
    {
        // 오류 팝업이 활성화되지 않도록 예외시킨다.
        return true;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case (int)ErrorCode.ERR_NONE:
                break;
        }

        return RequestComplete(result);
    }
}
