/*
 * Selects the first-time package on the server and, on success, sets that package's remaining time
 * from the reply's end seconds.
 */
using System;

public class FirstPackageRequest : WebRequestBasic
{
	public FirstPackageRequest(RequestCompleteDelegate _onDelegate)
		: base("selectFirstPackage", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)num;
		// Any non-zero result returns at once and skips RequestComplete.
		if (requestResult != 0)
		{
			return num;
		}
		// The festival entry is found by package type 12. If none exists, no time is set, but the
		// request still completes.
		FestivalDataBasic festivalDataBasicByPackageType = FestivalData.GetFestivalDataBasicByPackageType(12);
		if (festivalDataBasicByPackageType != null)
		{
			PackageManager.SetPackageRemainTime(festivalDataBasicByPackageType._index, Convert.ToInt32(GetJsonToString(_json, "end_seconds")));
		}
		return RequestComplete(num);
	}
}
