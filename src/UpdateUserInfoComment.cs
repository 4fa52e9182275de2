/// <summary>
/// Sends a new profile comment and keeps it in the request. Only when the server answers OK is the
/// same text stored on the user data, and every code reaches RequestComplete.
/// </summary>
public class UpdateUserInfoComment : WebRequestBasic
{
    private string _comment;

    public UpdateUserInfoComment(string _comment, RequestCompleteDelegate _onDelegate) : base("updateUserInfoComment", _onDelegate)
    {
        this._comment = _comment;
        this._requestJson.AddField("comment", _comment);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = int.Parse(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
            UserDataManager.UserData.SetInfoComment(this._comment);

        return this.RequestComplete(_result);
    }
}
