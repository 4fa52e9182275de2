/// <summary>
/// Sends a new costume code and keeps it in the request. Only when the server answers OK is that
/// same code stored on the user data, and every code reaches RequestComplete.
/// </summary>
public class UpdateUserInfoCostume : WebRequestBasic
{
    private int _costume;

    public UpdateUserInfoCostume(int _costume, RequestCompleteDelegate _onDelegate) : base("updateUserInfoCostume", _onDelegate)
    {
        this._costume = _costume;
        this._requestJson.AddField("costume_code", _costume.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = int.Parse(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
            UserDataManager.UserData.SetInfoCostumeCode(this._costume);

        return this.RequestComplete(_result);
    }
}
