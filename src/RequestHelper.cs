/// <summary>
/// Reply field reading for code outside a WebRequestBasic.
/// </summary>
public static class RequestHelper
{
	/// <summary>
	/// A number reads as an int, anything else as its text without double quotes; a missing field
	/// is logged.
	/// </summary>
	public static string GetJsonToString(JSONObject _json, string _field)
	{
		if (_json.HasField(_field) == false)
		{
			GameUtil.Log("GetJsonToString None Field :" + _field);
			return string.Empty;
		}

		if (_json[_field].type == JSONObject.Type.NUMBER)
		{
			int _int = 0;
			_json.GetField(ref _int, _field);
			return _int.ToString();
		}

		return _json[_field].ToString().Replace("\"", string.Empty);
	}
}
